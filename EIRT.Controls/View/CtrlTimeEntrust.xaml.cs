/*
 * Lists today's orders; clicking an order raises PriceClick with its entrust price, and the close
 * button hides the control and then raises Close.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EIRT.Controls.View
{
    /// <summary>
    /// 时间委托：当日委托按时间排列
    /// </summary>
    public partial class CtrlTimeEntrust : UserControl
    {
        public event Action<decimal> PriceClick;

        public event Action Close;

        public CtrlTimeEntrust()
        {
            InitializeComponent();
        }

        private void Order_Click(object sender, MouseButtonEventArgs e)
        {
            var item = ItemsControl.ContainerFromElement((ListBox)sender, (DependencyObject)e.OriginalSource) as ListBoxItem;
            if (item != null)
            {
                // Items are DataRowView rows, and the price is read from their entrust_price
                // column.
                PriceClick?.Invoke(Convert.ToDecimal(((DataRowView)item.Content)["entrust_price"]));
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            // The control hides itself before Close is raised, so handlers already see it
            // collapsed.
            Visibility = Visibility.Collapsed;
            Close?.Invoke();
        }
    }
}
