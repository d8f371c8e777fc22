/*
 * Double-clicking a holding row must fill the sell form with its code, its whole enable amount and
 * the best bid. A sell of 10 then lowers holdings by 10 and raises the balance by 10 times the
 * bid.
 */
using System;
using System.Data;
using System.Linq;
using EntrustAll.ViewModel;
using Xunit;

namespace Tests
{
    public class SellTests
    {
        [Fact]
        public void DoubleClickedHoldingSellsAtTheBestBid()
        {
            var vm = new HangSellViewModel();
            vm.refreshTrans();
            DataRowView hold = vm.EntrustDg.Tables["Hold"].DefaultView.Cast<DataRowView>().First(r => (string)r["stock_code"] == "600001");
            decimal enable = Convert.ToDecimal(hold["enable_amount"]);
            // The DataRowView from the Hold table's default view is passed, as a grid row would
            // supply it.
            vm.DgDoubleClick(hold);
            Assert.Equal("600001", vm.Code);
            Assert.Equal(enable, vm.Amount);
            Assert.Equal(vm.Quote.BuyOnePic, vm.Price);

            decimal held = BuyTests.Held(vm, "600001");
            decimal balance = vm.Balance;
            decimal bid = vm.Price;
            // The amount is cut to 10 so the sell stays within the enable amount taken from the
            // row.
            vm.Amount = 10;
            vm.SubmitTrade();
            Assert.Equal(held - 10, BuyTests.Held(vm, "600001"));
            Assert.Equal(balance + 10 * bid, vm.Balance);
        }
    }
}
