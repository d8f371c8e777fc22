// Stand-in for the vendor's WPF controls: plain WPF controls with only the members this program
// uses; the labels are drawn left of their control by Themes/Generic.xaml.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace HSUCF.WPF.Controls
{
    public class HsTextBox : TextBox
    {
        public static readonly DependencyProperty LabelContentProperty =
            DependencyProperty.Register("LabelContent", typeof(object), typeof(HsTextBox));

        public static readonly DependencyProperty LabelFontBrushProperty =
            DependencyProperty.Register("LabelFontBrush", typeof(Brush), typeof(HsTextBox), new PropertyMetadata(Brushes.Black));

        static HsTextBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HsTextBox), new FrameworkPropertyMetadata(typeof(HsTextBox)));
        }

        public object LabelContent
        {
            get { return GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }

        public Brush LabelFontBrush
        {
            get { return (Brush)GetValue(LabelFontBrushProperty); }
            set { SetValue(LabelFontBrushProperty, value); }
        }
    }

    /// <summary>
    /// A number typed as text; Value is null while the text is not a number.
    /// </summary>
    public class HsNumericUpDown : HsTextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal?), typeof(HsNumericUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public decimal? Value
        {
            get { return (decimal?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private decimal? TextValue
        {
            get
            {
                decimal value;
                return decimal.TryParse(Text, out value) ? value : (decimal?)null;
            }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (HsNumericUpDown)d;
            if (box.TextValue != box.Value)
            {
                box.Text = box.Value.ToString();
            }
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            Value = TextValue;
        }
    }

    public class HsComboBox : ComboBox
    {
        public static readonly DependencyProperty LabelContentProperty =
            DependencyProperty.Register("LabelContent", typeof(object), typeof(HsComboBox));

        static HsComboBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HsComboBox), new FrameworkPropertyMetadata(typeof(HsComboBox)));
        }

        public object LabelContent
        {
            get { return GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }
    }

    public class HsCheckBox : CheckBox
    {
    }

    public class HsButton : Button
    {
    }

    public class HsListBox : ListBox
    {
    }

    public class HsDataGrid : DataGrid
    {
        public HsDataGrid()
        {
            AutoGenerateColumns = false;
        }
    }

    /// <summary>
    /// Shown only while something loads; nothing here loads in the background, so it stays hidden.
    /// </summary>
    public class HsProgressRing : ProgressBar
    {
        public HsProgressRing()
        {
            IsIndeterminate = true;
            Visibility = Visibility.Collapsed;
        }
    }

    public static class HsMessageBox
    {
        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(owner, text, caption, button);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(text, caption, button);
        }
    }
}
