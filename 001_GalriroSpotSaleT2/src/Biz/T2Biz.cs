using System;
using System.Collections.Generic;
using System.Data;
using COM.Message;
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
    }
}
