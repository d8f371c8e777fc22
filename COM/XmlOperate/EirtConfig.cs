/*
 * Reads display settings from the EirtConfig element on every access; a missing ShowFollow gives
 * false and a missing MsgInfo gives null.
 */
namespace COM.XmlOperate
{
    public static class EirtConfig
    {
        /// <summary>
        /// 是否显示跟价
        /// </summary>
        public static bool ShowFollow { get { return XmlGrobal.GetBool("EirtConfig", "ShowFollow"); } }

        /// <summary>
        /// 提示框标题
        /// </summary>
        public static string MsgInfo { get { return XmlGrobal.Get("EirtConfig", "MsgInfo"); } }
    }
}
