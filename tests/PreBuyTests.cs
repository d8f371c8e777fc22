/*
 * Saving a pre-order for 700001 with amount 5 must add exactly one PreList entry priced at the
 * best ask. Sending it removes the entry and adds one deal.
 */
using EntrustAll.ViewModel;
using Xunit;

namespace Tests
{
    public class PreBuyTests
    {
        [Fact]
        public void SavedOrderIsSentWhenSelected()
        {
            var vm = new PreBuyViewModel();
            vm.refreshTrans();
            vm.Code = "700001";
            vm.Amount = 5;
            vm.SaveCommand.Execute(null);
            var saved = Assert.Single(vm.PreList);
            Assert.Equal(vm.Quote.SellOnePic, saved.EntrustPrice);

            int deals = vm.VmDeal.Rows.Count;
            // The saved price equals the ask, so the order is expected to deal at once rather than
            // rest.
            vm.SubmitSelect(saved);
            Assert.Empty(vm.PreList);
            Assert.Equal(deals + 1, vm.VmDeal.Rows.Count);
        }
    }
}
