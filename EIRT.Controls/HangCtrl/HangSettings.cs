using System;
using System.Runtime.CompilerServices;
using COM.XmlOperate;

namespace Eirt.Trade.HangCtrl
{
    /// <summary>
    /// The switches of &lt;OrdRansact&gt;&lt;Hang&gt;, read on every access; the pages may have written a bool there.
    /// </summary>
    public static class HangSettings
    {
        public static bool IsShowFivePostion { get { return Get(); } }
        public static bool IsShowTimePostion { get { return Get(); } }
        public static bool IsUseKeyboard { get { return Get(); } }

        private static bool Get([CallerMemberName] string key = null)
        {
            return Convert.ToBoolean(XmlGrobal.OrdRansact["Hang"][key]);
        }
    }
}
