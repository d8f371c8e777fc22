/*
 * Tests the buy view model. Setting Code loads that goods' quote into the shared
 * Database.QuoteStock and prices the order at the best ask. A buy below the ask stays open, while
 * a buy at the ask deals, and holdings and balance are compared before and after. Held is also
 * used by SellTests.
 */
using System;
using System.Data;
using System.Linq;
using DB.Database;
using EntrustAll.ViewModel;
using Xunit;

namespace Tests
{
    public class BuyTests
    {
        /// <summary>
        /// Sums current_amount over every Hold row for the code, so a code with no row gives 0.
        /// Convert.ToDecimal is needed because the cell is not read as a typed decimal.
        /// </summary>
        internal static decimal Held(EntrustViewModel vm, string code)
        {
            return vm.EntrustDg.Tables["Hold"].Rows.Cast<DataRow>()
                .Where(r => (string)r["stock_code"] == code).Sum(r => Convert.ToDecimal(r["current_amount"]));
        }

        [Fact]
        public void UpdateTakesTheQuoteAndTheBestAsk()
        {
            var vm = new HangBuyViewModel();
            vm.Code = "600001";
            // Same checks identity, not equality: the view model's quote must be the very object
            // held in Database.QuoteStock.
            Assert.Same(vm.Quote, Database.QuoteStock);
            Assert.Equal("600001", vm.Quote.StockCode);
            Assert.Equal(vm.Quote.SellOnePic, vm.Price);
            Assert.Equal(10, vm.Quote.Postions.Count);
            // A code with no goods behind it must clear the shared quote to null rather than keep
            // the previous one.
            vm.Code = "999999";
            Assert.Null(Database.QuoteStock);
        }

        [Fact]
        public void BelowTheAskRestsAndAtTheAskDeals()
        {
            var vm = new HangBuyViewModel { IsNoName = true };
            // Refreshing first fills VmOrder with today's orders, so the count taken below is the
            // baseline the new order adds to.
            vm.refreshTrans();
            vm.Code = "600001";
            // The new order is expected as the last row, at index orders.
            int orders = vm.VmOrder.Rows.Count;
            // A price of 1 is expected to stay below the best ask, so the order finds nothing to
            // meet and rests unfilled.
            vm.Price = 1m;
            vm.Amount = 10;
            vm.SubmitTrade();
            Assert.Equal(orders + 1, vm.VmOrder.Rows.Count);
            DataRow resting = vm.VmOrder.Rows[orders];
            Assert.Equal("已报", resting["entrust_status"]);
            // IsNoName set in the initializer must reach the order as is_anonymous "1".
            Assert.Equal("1", resting["is_anonymous"]);

            // Holdings, balance, deal count and ask are captured before the second buy so that
            // only its effect is measured.
            decimal held = Held(vm, "600001");
            decimal balance = vm.Balance;
            int deals = vm.VmDeal.Rows.Count;
            decimal ask = vm.Quote.SellOnePic;
            vm.Price = ask;
            vm.SubmitTrade();
            Assert.Equal(deals + 1, vm.VmDeal.Rows.Count);
            Assert.Equal(held + 10, Held(vm, "600001"));
            // The balance must fall by exactly amount times ask. For example, with an ask of 12 it
            // falls by 120, so the deal is charged at the resting seller's price.
            Assert.Equal(balance - 10 * ask, vm.Balance);
        }
    }
}
