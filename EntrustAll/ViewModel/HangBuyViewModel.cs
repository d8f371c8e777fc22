/*
 * Entrust view model fixed to the buy direction, "1".
 */
namespace EntrustAll.ViewModel
{
    /// <summary>
    /// 委托买入
    /// </summary>
    public class HangBuyViewModel : EntrustViewModel
    {
        public HangBuyViewModel()
            : base("1")
        {
        }
    }
}
