/*
 * Gathers the T2 function numbers and the data-grid names that the spot-sale code shares. The Dg
 * string constants are fixed at compile time. Most function numbers are static properties that
 * read COM.XmlOperate.T2FuncPara on every access, so a change to those values shows up here
 * without rebuilding this class. QueryHistoryOrder and SubmitIntime are const literals instead and
 * do not follow T2FuncPara.
 */
namespace Galriro.SpotSale.T2
{
    public class T2FuncCons
    {
        /// <summary>
        /// The grid names are const, so C# copies each value into every calling assembly at compile
        /// time, and an edit here reaches those callers only after they are rebuilt.
        /// </summary>
        public const string DgQueryReceipt = "dgvSpotSaleReceipt";
        /// <summary>
        /// The constant names and the grid names do not pair up one to one: DgHold holds the name
        /// ending in Asset, and DgAsset holds the one ending in Query, so find a grid by its string
        /// value, not by the constant's name.
        /// </summary>
        public const string DgHold = "dgvSpotSaleAsset";
        public const string DgAsset = "dgvSpotSaleQuery";
        public const string DgCancelOrder = "dgvSpotSaleRevokeCancel";
        public const string DgCancelApply = "dgvSpotSaleKillApplyQuery";
        public const string DgDelivery = "dgvSpotSaleDelivery";
        public const string DgConfirmAddition = "dgvSpotSaleConfirmRationQeuty";
        public const string DgTodayOrder = "dgvSpotSaleQueryOrder";
        public const string DgTodayDeal = "dgvSpotSaleNowDayDeal";
        public const string DgHistoryDeal = "dgvSpotSaleHistoryDeal";

        public const string DgGatherOp = "dgvSpotSaleGatherOp";
        public const string DgGatherOpDate = "dgvSpotSaleGatherOpDate";

        public const int QueryHistoryOrder = 300612;
        public const string DgHistoryOrder = "";

        public const string DgMatch = "dgvSpotSalePeiHao";
        public const string DgLuck = "dgvSpotSaleZhongQian";

        public const string DgQueryCanApply = "dgvSpotSaleNewShareQuery";

        /// <summary>
        /// Unlike the other grid names, this value has no dgv prefix and matches the constant's own
        /// name.
        /// </summary>
        public const string DgFinanceMatch = "DgFinanceMatch";
        public const string DgQueryFinance = "dgvQueryFinance";

        /// <summary>
        /// Each getter has no backing field or cache and returns whatever the matching T2FuncPara
        /// member holds when it is read, so a caller that stores the number keeps that earlier
        /// value.
        /// </summary>
        public static int QueryReceipt { get { return COM.XmlOperate.T2FuncPara.QueryReceipt; } }
        public static int QueryHold { get { return COM.XmlOperate.T2FuncPara.QueryHold; } }
        public static int QueryAsset { get { return COM.XmlOperate.T2FuncPara.QueryAsset; } }
        public static int QueryCancelOrder { get { return COM.XmlOperate.T2FuncPara.QueryCancelOrder; } }
        public static int QueryCancelApply { get { return COM.XmlOperate.T2FuncPara.QueryCancelApply; } }
        public static int QueryDelivery { get { return COM.XmlOperate.T2FuncPara.QueryDelivery; } }
        public static int QueryConfirmAddition { get { return COM.XmlOperate.T2FuncPara.QueryConfirmAddition; } }
        public static int QueryTodayOrder { get { return COM.XmlOperate.T2FuncPara.QueryTodayOrder; } }
        public static int QueryTodayDeal { get { return COM.XmlOperate.T2FuncPara.QueryTodayDeal; } }
        public static int QueryHistoryDeal { get { return COM.XmlOperate.T2FuncPara.QueryHistoryDeal; } }
        /// <summary>
        /// This sits among the configured Submit numbers but is a fixed literal, so changing
        /// T2FuncPara has no effect on it.
        /// </summary>
        public const int SubmitIntime = 305658;
        public static int SubmitRation { get { return COM.XmlOperate.T2FuncPara.SubmitRation; } }
        public static int QueryMatch { get { return COM.XmlOperate.T2FuncPara.QueryMatch; } }
        public static int QueryLuck { get { return COM.XmlOperate.T2FuncPara.QueryLuck; } }
        public static int SubmitDeliver { get { return COM.XmlOperate.T2FuncPara.SubmitDeliver; } }
        public static int SubmitEntrust { get { return COM.XmlOperate.T2FuncPara.SubmitEntrust; } }
        public static int SubmitEntrustFs { get { return COM.XmlOperate.T2FuncPara.SubmitEntrustFs; } }
        public static int SubmitCancel { get { return COM.XmlOperate.T2FuncPara.SubmitCancel; } }
        public static int SubmitApplyCancel { get { return COM.XmlOperate.T2FuncPara.SubmitApplyCancel; } }
        public static int GetMaxEntrust { get { return COM.XmlOperate.T2FuncPara.GetMaxEntrust; } }

        public static int QueryGoodInfo { get { return COM.XmlOperate.T2FuncPara.QueryGoodInfo; } }
        public static int QueryCanApply { get { return COM.XmlOperate.T2FuncPara.QueryCanApply; } }
        public static int SubmitApply { get { return COM.XmlOperate.T2FuncPara.SubmitApply; } }
        public static int FinanceEvaluate { get { return COM.XmlOperate.T2FuncPara.FinanceEvaluate; } }

        public static int FinanceMatch { get { return COM.XmlOperate.T2FuncPara.FinanceMatch; } }
        public static int SaveFinanceOrder { get { return COM.XmlOperate.T2FuncPara.SaveFinanceOrder; } }
        public static int QueryFinance { get { return COM.XmlOperate.T2FuncPara.QueryFinance; } }
        public static int FinanceMatchCancel { get { return COM.XmlOperate.T2FuncPara.FinanceMatchCancel; } }
        public static int QueryInfo { get { return COM.XmlOperate.T2FuncPara.QueryInfo; } }
        public static int QueryWhreceiptToStockAmount { get { return COM.XmlOperate.T2FuncPara.QueryWhreceiptToStockAmount; } }

    }
}
