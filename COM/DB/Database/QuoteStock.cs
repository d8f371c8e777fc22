/*
 * Builds a quote from one row of the goods-info result: code, name, trade mode and a ten-entry
 * price ladder. The ladder runs sell five down to sell one at indexes 0 to 4, then buy one to buy
 * five at indexes 5 to 9. SellOnePic and BuyOnePic depend on that layout, reading indexes 4 and 5.
 * Each QuotePostion turns its raw cell values into decimals when it is built.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DB.Database
{
    /// <summary>
    /// 商品行情，由 QueryGoodInfo 的一行构造
    /// </summary>
    public class QuoteStock
    {
        /// <summary>
        /// Names for levels one to five, looked up by level minus one.
        /// </summary>
        private static readonly string[] Levels = { "一", "二", "三", "四", "五" };

        public QuoteStock(DataRow row)
        {
            StockCode = row["stock_code"].ToString();
            StockName = row["stock_name"].ToString();
            TradeMode = row["trade_mode"].ToString();
            Postions = new List<QuotePostion>();
            // Counting down from 5 puts sell one at index 4, directly before buy one at index 5.
            for (int i = 5; i >= 1; i--)
            {
                Postions.Add(new QuotePostion("卖" + Levels[i - 1], row["sell_price" + i], row["sell_amount" + i]));
            }
            for (int i = 1; i <= 5; i++)
            {
                Postions.Add(new QuotePostion("买" + Levels[i - 1], row["buy_price" + i], row["buy_amount" + i]));
            }
        }

        public string StockCode { get; private set; }
        public string StockName { get; private set; }

        /// <summary>
        /// T2OutCons.FSMode or T2OutCons.JQMode
        /// </summary>
        public string TradeMode { get; private set; }

        /// <summary>
        /// 卖一价，没有卖单时为0
        /// </summary>
        public decimal SellOnePic { get { return Postions[4].Price; } }

        /// <summary>
        /// 买一价，没有买单时为0
        /// </summary>
        public decimal BuyOnePic { get { return Postions[5].Price; } }

        /// <summary>
        /// 卖五…卖一，买一…买五
        /// </summary>
        public List<QuotePostion> Postions { get; private set; }
    }

    public class QuotePostion
    {
        public QuotePostion(string name, object price, object amount)
        {
            Name = name;
            // Cells arrive as objects and Convert.ToDecimal turns them into decimals; a DBNull
            // cell throws InvalidCastException.
            Price = Convert.ToDecimal(price);
            Amount = Convert.ToDecimal(amount);
        }

        public string Name { get; private set; }
        public decimal Price { get; private set; }
        public decimal Amount { get; private set; }
    }
}
