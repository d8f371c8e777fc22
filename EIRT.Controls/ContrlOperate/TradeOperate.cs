/*
 * Goods-code autocomplete shared by every text box that calls it. A single popup and list are
 * created on first use, and the latest call's box and callback become the current target. Each box
 * gets its handlers once: text typed into the focused target is matched against all goods codes,
 * and losing focus commits the choice. Up and Down passed in by the caller move the selection, and
 * a click on an item commits at once. Pick writes the code back, closes the popup and calls the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Galriro.SpotSale.T2;
using Galriro.SpotSale.T2.Biz;
using HSUCF.WPF.Controls;

namespace EIRT.Controls.ContrlOperate
{
    public static class TradeOperate
    {
        /// <summary>
        /// Records the boxes that already have handlers so they are attached once; this static set
        /// keeps every such box referenced.
        /// </summary>
        private static readonly HashSet<HsTextBox> hooked = new HashSet<HsTextBox>();
        /// <summary>
        /// Lazily created and shared by all boxes; only one box can use the popup at a time.
        /// </summary>
        private static ListBox lstGoods;
        private static Popup popup;
        private static HsTextBox target;
        private static Action<string> pick;

        /// <summary>
        /// 键盘精灵: a popup under the box lists the goods whose code starts with the typed text (type 1,
        /// goods codes); Up and Down move, and a click or the box losing focus picks the selected one.
        /// </summary>
        public static void ShowKeyboardWizard(HsTextBox box, Key key, Action<string> callback, string text, int type)
        {
            if (popup == null)
            {
                // The list itself cannot take keyboard focus.
                lstGoods = new ListBox { MaxHeight = 200, Focusable = false };
                lstGoods.PreviewMouseLeftButtonDown += GoodsClick;
                popup = new Popup { Child = lstGoods, Placement = PlacementMode.Bottom };
            }
            target = box;
            pick = callback;
            popup.PlacementTarget = box;
            if (hooked.Add(box))
            {
                // Only the current target with keyboard focus refreshes the list, so text changes
                // on other boxes leave the popup alone.
                box.TextChanged += (s, e) => { if (box == target && box.IsKeyboardFocusWithin) ListGoods(box.Text); };
                // Losing focus commits the selection; Pick does nothing while the popup is closed.
                box.LostKeyboardFocus += (s, e) => Pick();
            }
            // Up and Down only act on a popup that is already open.
            if (popup.IsOpen && (key == Key.Up || key == Key.Down))
            {
                // The new index is clamped to the list: with 3 items, Down at index 2 stays at 2,
                // and Up at index 0 stays at 0.
                lstGoods.SelectedIndex = Math.Max(0, Math.Min(lstGoods.Items.Count - 1, lstGoods.SelectedIndex + (key == Key.Up ? -1 : 1)));
                lstGoods.ScrollIntoView(lstGoods.SelectedItem);
            }
        }

        private static void ListGoods(string prefix)
        {
            // Fetches every good with empty parameters on each text change and filters here; an
            // empty prefix matches nothing, which closes the popup.
            lstGoods.ItemsSource = T2Biz.Request(T2FuncCons.QueryGoodInfo, new Dictionary<string, string>()).Rows.Cast<DataRow>()
                .Where(r => prefix != "" && r["stock_code"].ToString().StartsWith(prefix))
                .Select(r => r["stock_code"] + " " + r["stock_name"]).ToList();
            // The first match is preselected so Pick always has an item while the popup is open.
            lstGoods.SelectedIndex = 0;
            popup.IsOpen = lstGoods.Items.Count > 0;
        }

        private static void GoodsClick(object sender, MouseButtonEventArgs e)
        {
            // Maps the clicked visual to its ListBoxItem; clicks on empty space or the scroll bar
            // give null and are ignored.
            var item = ItemsControl.ContainerFromElement(lstGoods, (DependencyObject)e.OriginalSource) as ListBoxItem;
            if (item != null)
            {
                // Marks the click handled so the ListBox does not process it too.
                e.Handled = true;
                lstGoods.SelectedItem = item.Content;
                Pick();
            }
        }

        private static void Pick()
        {
            // A closed popup means there is nothing to pick; this also stops a click followed by a
            // focus loss from picking twice.
            if (!popup.IsOpen)
            {
                return;
            }
            // Items read "code name", so the first space-separated token is the code: "A01 Goods"
            // gives "A01".
            string code = lstGoods.SelectedItem.ToString().Split(' ')[0];
            target.Text = code;
            // Closing after writing the text keeps the popup shut even if that text change listed
            // goods again.
            popup.IsOpen = false;
            pick(code);
        }
    }
}
