/*
 * Shows the quote ladder; clicking a level raises PriceClick with that level's price, so a page
 * can copy it into its price box.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DB.Database;

namespace EIRT.Controls.View
{
    /// <summary>
    /// 五档行情：卖五…卖一，买一…买五
    /// </summary>
    public partial class CtrlFivePostion : UserControl
    {
        public event Action<decimal> PriceClick;

        public CtrlFivePostion()
        {
            InitializeComponent();
        }

        private void Postion_Click(object sender, MouseButtonEventArgs e)
        {
            // A click outside any item gives null and raises nothing; the item content is cast to
            // QuotePostion.
            var item = ItemsControl.ContainerFromElement((ListBox)sender, (DependencyObject)e.OriginalSource) as ListBoxItem;
            if (item != null)
            {
                PriceClick?.Invoke(((QuotePostion)item.Content).Price);
            }
        }
    }
}
