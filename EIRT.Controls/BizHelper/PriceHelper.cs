/*
 * WPF helpers: an attached Focus property that bindings can use to move keyboard focus, a
 * digit-key test, and a show or hide switch.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace EIRT.Controls.BizHelper
{
    public static class PriceHelper
    {
        /// <summary>
        /// Focuses its element when set to true.
        /// </summary>
        public static readonly DependencyProperty FocusProperty =
            DependencyProperty.RegisterAttached("Focus", typeof(bool), typeof(PriceHelper), new PropertyMetadata(false, OnFocusChanged));

        public static bool GetFocus(DependencyObject element)
        {
            return (bool)element.GetValue(FocusProperty);
        }

        public static void SetFocus(DependencyObject element, bool value)
        {
            element.SetValue(FocusProperty, value);
        }

        private static void OnFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true does anything, and WPF calls this only when the value actually
            // changes, so the value must go back to false before it can focus again.
            if ((bool)e.NewValue)
            {
                // Focus is queued at Input priority so it runs after pending layout and binding
                // work; the element must be a UIElement, or the cast throws.
                d.Dispatcher.BeginInvoke(new Action(() => ((UIElement)d).Focus()), DispatcherPriority.Input);
            }
        }

        /// <summary>
        /// 数字键，含小键盘
        /// </summary>
        public static bool IsNumberKey(Key key)
        {
            // D0 to D9 and NumPad0 to NumPad9 are each a contiguous range in the Key enum, so two
            // range tests cover every digit key.
            return key >= Key.D0 && key <= Key.D9 || key >= Key.NumPad0 && key <= Key.NumPad9;
        }

        public static void ShowHide(UIElement element, bool show)
        {
            // Collapsed also frees the layout space, unlike Hidden.
            element.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
