/*
 * Holds string keys naming the minimum, buyable and sellable amount fields, plus the two
 * trading-mode codes "7" and "6".
 */
namespace Galriro.SpotSale.T2
{
    public class T2OutCons
    {
        public const string minAmount = "min_limit_amount_h";
        public const string enableBuyAmount = "enable_buy_h";
        public const string enableSellAmount = "enable_sell_h";

        /// <summary>
        /// 定价
        /// </summary>
        public const string FSMode = "7";

        /// <summary>
        /// 竞价
        /// </summary>
        public const string JQMode = "6";
    }
}
