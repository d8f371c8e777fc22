/*
 * Keeps the parsed settings root and a dictionary built from the children of OrdRansact, and sets
 * both together in Load. Root and OrdRansact load EirtConfig.xml from the base directory the first
 * time they are read. Load parses into a local first and assigns the fields only on success, so a
 * failed load keeps the previous settings. Malformed XML is rethrown as ErrorMessage with
 * Err_Format, and other IO errors with Err_Process; a missing file or folder passes through
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using COM.Message;

namespace COM.XmlOperate
{
    /// <summary>
    /// The settings file EirtConfig.xml, loaded from the program's folder on first use.
    /// </summary>
    public static class XmlGrobal
    {
        private static XElement root;
        private static Dictionary<string, Dictionary<string, object>> ordRansact;

        public static XElement Root
        {
            get
            {
                LoadOnFirstUse();
                return root;
            }
        }

        /// <summary>
        /// The attributes of each child of &lt;OrdRansact&gt;, by element name.
        /// </summary>
        public static Dictionary<string, Dictionary<string, object>> OrdRansact
        {
            get
            {
                LoadOnFirstUse();
                return ordRansact;
            }
        }

        private static void LoadOnFirstUse()
        {
            // Only root is tested, but Load assigns root last, so ordRansact is already set
            // whenever root is set.
            if (root == null)
            {
                Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EirtConfig.xml"));
            }
        }

        /// <summary>
        /// Loads another settings file in place of the current one.
        /// </summary>
        public static void Load(string path)
        {
            XElement loaded;
            try
            {
                loaded = XElement.Load(path);
            }
            catch (XmlException ex)
            {
                throw new ErrorMessage(ErrorMessage.Err_Format, ex);
            }
            catch (IOException ex) when (!(ex is FileNotFoundException || ex is DirectoryNotFoundException))
            {
                throw new ErrorMessage(ErrorMessage.Err_Process, ex);
            }
            // Children of every OrdRansact element are merged into one map; a repeated child name
            // throws ArgumentException. Values are typed object so that later entries can hold
            // other types than string.
            ordRansact = loaded.Elements("OrdRansact").Elements().ToDictionary(e => e.Name.LocalName,
                e => e.Attributes().ToDictionary(a => a.Name.LocalName, a => (object)a.Value));
            // Assigned last so that a root which is not null means the whole load has finished.
            root = loaded;
        }

        public static string Get(string element, string attribute)
        {
            // Returns null when either the element or the attribute is missing, because the string
            // cast of a null XAttribute gives null.
            return (string)Root.Element(element)?.Attribute(attribute);
        }

        public static bool GetBool(string element, string attribute)
        {
            // A null string converts to false, "True" and "false" are read in any case, and other
            // text throws FormatException.
            return Convert.ToBoolean(Get(element, attribute));
        }
    }
}
