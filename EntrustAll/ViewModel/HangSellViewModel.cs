/*
 * Entrust view model fixed to the sell direction, "2", where double-clicking a holding also fills
 * in its sellable amount.
 */
using System;
using System.Data;

namespace EntrustAll.ViewModel
{
    /// <summary>
    /// 委托卖出
    /// </summary>
    public class HangSellViewModel : EntrustViewModel
    {
        public HangSellViewModel()
            : base("2")
        {
        }

        /// <summary>
        /// 双击持仓：选中该商品并带入可卖数量
        /// </summary>
        public override void DgDoubleClick(object item)
        {
            base.DgDoubleClick(item);
            // This runs after the base Update, so the amount is filled once the goods are chosen.
            Amount = Convert.ToDecimal(((DataRowView)item)["enable_amount"]);
        }
    }
}
