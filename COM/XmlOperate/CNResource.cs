using System;
using System.Collections.Generic;

namespace COM.XmlOperate
{
    public static class CNResource
    {
        /// <summary>
        /// Texts shared by the entrust pages, null when the settings have none.
        /// </summary>
        public static List<Tuple<string, string>> LstEntrustBase
        {
            get { return IniOperate.GetPartList("CNResource", "EntrustBase"); }
        }
    }
}
