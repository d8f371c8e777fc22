/*
 * One saved pre-buy order, holding the goods, price, amount and save time, as filled by
 * PreBuyViewModel.
 */
using System;

namespace COM.Model.TradeModel
{
    /// <summary>
    /// 预埋买单
    /// </summary>
    public class HangPreBuyModel
    {
        public string StockCode { get; set; }
        public string StockName { get; set; }
        public decimal EntrustPrice { get; set; }
        public decimal EntrustAmount { get; set; }
        public DateTime EntrustTime { get; set; }
    }
}
