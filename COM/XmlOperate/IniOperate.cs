using System;
using System.Collections.Generic;
using System.Linq;
using COM.Model;

namespace COM.XmlOperate
{
    /// <summary>
    /// Page texts from the settings: each part is an element whose attributes are its keys.
    /// </summary>
    public static class IniOperate
    {
        /// <summary>
        /// The attributes of the part under the business type's element, null when there is no such part.
        /// </summary>
        public static List<Tuple<string, string>> GetPagePartList(enumBizType bizType, string part)
        {
            return GetPartList(bizType.ToString(), part);
        }

        internal static List<Tuple<string, string>> GetPartList(string element, string part)
        {
            return XmlGrobal.Root.Element(element)?.Element(part)?.Attributes()
                .Select(a => Tuple.Create(a.Name.LocalName, a.Value)).ToList();
        }

        /// <summary>
        /// The value of the key, "" when the list is null or has no such key.
        /// </summary>
        public static string GetContentStr(List<Tuple<string, string>> list, string key)
        {
            return list?.FirstOrDefault(t => t.Item1 == key)?.Item2 ?? "";
        }

        public static string GetDisplaySetting(string part, string key, enumBizType bizType)
        {
            return GetContentStr(GetPagePartList(bizType, part), key);
        }
    }
}
