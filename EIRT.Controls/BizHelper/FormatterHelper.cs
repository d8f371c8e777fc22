/*
 * Builds DataGrid columns from the settings. It takes every Grid under Grids whose Name and Func
 * attributes match, and adds one text column per Column child, using Header as the header and
 * Field as the binding path. Columns are appended to the collection, so a second call adds them
 * again; no matching grid adds nothing.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using COM.XmlOperate;

namespace EIRT.Controls.BizHelper
{
    public static class FormatterHelper
    {
        /// <summary>
        /// Adds a text column for each &lt;Column&gt; of the settings' &lt;Grid&gt; with this name and function number.
        /// </summary>
        public static void DisplayDatagrid(ObservableCollection<DataGridColumn> columns, string gridName, int funcNo)
        {
            var grids = XmlGrobal.Root.Elements("Grids").Elements("Grid")
                .Where(g => (string)g.Attribute("Name") == gridName && (string)g.Attribute("Func") == funcNo.ToString());
            foreach (XElement column in grids.Elements("Column"))
            {
                columns.Add(new DataGridTextColumn
                {
                    Header = (string)column.Attribute("Header"),
                    Binding = new Binding((string)column.Attribute("Field"))
                });
            }
        }
    }
}
