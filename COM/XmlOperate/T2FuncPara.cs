/*
 * Each property gets its T2 function number by passing its own name as the attribute to read on
 * the T2FuncPara element, then parsing that text as an int. Nothing is cached, so after
 * XmlGrobal.Load swaps the settings the next read uses the new file. A missing attribute hands
 * null to int.Parse, which throws ArgumentNullException, and non-numeric text throws
 * FormatException.
 */
using System.Runtime.CompilerServices;

namespace COM.XmlOperate
{
    /// <summary>
    /// T2 function numbers from &lt;T2FuncPara&gt;, read on every access.
    /// </summary>
    public static class T2FuncPara
    {
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so QueryHold reads the attribute
        /// QueryHold; renaming a property changes which attribute it reads.
        /// </summary>
        private static int Get([CallerMemberName] string name = null)
        {
            return int.Parse(XmlGrobal.Get("T2FuncPara", name));
        }

        /// <summary>
        /// Each property name must match an attribute name exactly, including case.
        /// </summary>
        public static int QueryReceipt { get { return Get(); } }
        public static int QueryHold { get { return Get(); } }
        public static int QueryAsset { get { return Get(); } }
        public static int QueryCancelOrder { get { return Get(); } }
        public static int QueryCancelApply { get { return Get(); } }
        public static int QueryDelivery { get { return Get(); } }
        public static int QueryConfirmAddition { get { return Get(); } }
        public static int QueryTodayOrder { get { return Get(); } }
        public static int QueryTodayDeal { get { return Get(); } }
        public static int QueryHistoryDeal { get { return Get(); } }
        public static int SubmitRation { get { return Get(); } }
        public static int QueryMatch { get { return Get(); } }
        public static int QueryLuck { get { return Get(); } }
        public static int SubmitDeliver { get { return Get(); } }
        public static int SubmitEntrust { get { return Get(); } }
        public static int SubmitEntrustFs { get { return Get(); } }
        public static int SubmitCancel { get { return Get(); } }
        public static int SubmitApplyCancel { get { return Get(); } }
        public static int GetMaxEntrust { get { return Get(); } }
        public static int QueryGoodInfo { get { return Get(); } }
        public static int QueryCanApply { get { return Get(); } }
        public static int SubmitApply { get { return Get(); } }
        public static int FinanceEvaluate { get { return Get(); } }
        public static int FinanceMatch { get { return Get(); } }
        public static int SaveFinanceOrder { get { return Get(); } }
        public static int QueryFinance { get { return Get(); } }
        public static int FinanceMatchCancel { get { return Get(); } }
        public static int QueryInfo { get { return Get(); } }
        public static int QueryWhreceiptToStockAmount { get { return Get(); } }
    }
}
