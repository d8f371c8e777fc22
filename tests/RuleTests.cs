/*
 * Checks the view models' price and amount rules through the messages returned by CheckPrice and
 * CheckAmount. They reject a zero price, a price meeting the user's own open order, a zero amount,
 * an amount below the goods' minimum or above the maximum, and an unknown code.
 */
using EntrustAll.ViewModel;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        [Fact]
        public void PriceMustBePositiveAndNotMeetOwnOpenOrder()
        {
            // A buy at 1 is placed first so that this account has an open order for 600002 that a
            // sell at 1 would meet.
            var buy = new HangBuyViewModel();
            buy.Code = "600002";
            buy.Price = 1m;
            buy.Amount = 1;
            buy.SubmitTrade();

            var sell = new HangSellViewModel();
            sell.refreshTrans();
            sell.Code = "600002";
            string msg = "";
            sell.Price = 0;
            Assert.False(sell.CheckPrice(ref msg));
            Assert.Equal("价格必须大于0", msg);
            sell.Price = 1m;
            Assert.False(sell.CheckPrice(ref msg));
            Assert.Equal("自己已经挂单，不能与自己的委托成交", msg);
            // A sell at 2 is above the open buy at 1, so it cannot cross it and passes.
            sell.Price = 2m;
            Assert.True(sell.CheckPrice(ref msg));
        }

        [Fact]
        public void AmountMustBeWithinMinimumAndMaximum()
        {
            var vm = new HangBuyViewModel();
            vm.Code = "600001";
            string msg = "";
            // Amount is left unset here, and that counts as zero.
            Assert.False(vm.CheckAmount(ref msg));
            Assert.Equal("数量必须大于0", msg);
            vm.Amount = 5;
            Assert.False(vm.CheckAmount(ref msg));
            Assert.Equal("数量不能小于最小申报数量10", msg);
            vm.Amount = 100000000;
            Assert.False(vm.CheckAmount(ref msg));
            Assert.Equal("数量超过最大可委托数量", msg);
            vm.Amount = 10;
            Assert.True(vm.CheckAmount(ref msg));
            // Changing to an unknown code must make the amount check fail with the goods-not-found
            // message instead of using the old limits.
            vm.Code = "999999";
            Assert.False(vm.CheckAmount(ref msg));
            Assert.Equal("商品不存在", msg);
        }
    }
}
