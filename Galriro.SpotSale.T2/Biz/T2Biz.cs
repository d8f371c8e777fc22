using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using COM.Message;
using COM.Model;
using DB.Database;
using EifsUCF.Communication;

namespace Galriro.SpotSale.T2.Biz
{
    /// <summary>
    /// Requests to the trading back end by T2 function number.
    /// </summary>
    public static class T2Biz
    {
        /// <summary>
        /// Sends the request and answers its result set; an answer with a non-zero error_no
        /// raises ErrorMessage with its error_info.
        /// </summary>
        public static DataTable Request(int funcNo, Dictionary<string, string> param)
        {
            DataTable result = T2Connection.Send(funcNo, param);
            if (result.Columns.Contains("error_no") && Convert.ToInt32(result.Rows[0]["error_no"]) != 0)
            {
                throw new ErrorMessage(result.Rows[0]["error_info"].ToString());
            }
            return result;
        }

        /// <summary>
        /// Sends an entrust for the goods: SubmitEntrustFs for fixed-price goods, else SubmitEntrust;
        /// is_anonymous only where anonymous entrusts are allowed.
        /// </summary>
        public static DataTable SubmitEntrust(QuoteStock quote, string bs, decimal price, decimal amount, bool isAnonymous)
        {
            var param = new Dictionary<string, string>
            {
                { "stock_code", quote.StockCode },
                { "entrust_bs", bs },
                { "entrust_price", price.ToString(CultureInfo.InvariantCulture) },
                { "entrust_amount", amount.ToString(CultureInfo.InvariantCulture) }
            };
            if (GlobalData.CanNoName)
            {
                param["is_anonymous"] = isAnonymous ? "1" : "0";
            }
            return Request(quote.TradeMode == T2OutCons.FSMode ? T2FuncCons.SubmitEntrustFs : T2FuncCons.SubmitEntrust, param);
        }
    }
}
