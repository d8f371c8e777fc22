/*
 * Reads the anonymous-entrust switch from the EirtConfig element on every access; a missing
 * attribute gives false.
 */
using COM.XmlOperate;

namespace COM.Model
{
    public static class GlobalData
    {
        /// <summary>
        /// 是否允许匿名委托
        /// </summary>
        public static bool CanNoName { get { return XmlGrobal.GetBool("EirtConfig", "CanNoName"); } }
    }
}
