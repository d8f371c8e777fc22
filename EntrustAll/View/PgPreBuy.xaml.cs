/*
 * Drives a pre-buy page with the same configuration-driven labels, quote panels and Enter-key
 * focus handling as the sell page, using a PreBuyViewModel. Its single grid lists pre-entrust
 * records. Double-clicking a row holding a HangPreBuyModel asks for Yes/No confirmation and, on
 * Yes, passes that record to vm.SubmitSelect. Update sets the quote panels' visibility from
 * HangSettings, and the Loaded handler calls it before focusing the code box.
 */
using COM.Interface;
using COM.Model;
using COM.Model.TradeModel;
using COM.XmlOperate;
using EifsUCF.Communication;
using EIRT.Controls.BizHelper;
using EIRT.Controls.ContrlOperate;
using EntrustAll.ViewModel;
using Eirt.Trade.HangCtrl;
using HSUCF.WPF.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace EntrustAll.View
{
    /// <summary>
    /// PgPreBuy.xaml 的交互逻辑
    /// </summary>
    public partial class PgPreBuy : Page,IUpdataUC
    {
        /// <summary>
        /// Null until the constructor assigns it after InitBuyContent; every handler that uses it
        /// is wired after that assignment.
        /// </summary>
        PreBuyViewModel vm;
        public PgPreBuy()
        {
            InitializeComponent();
            InitBuyContent();
            if (!GlobalData.CanNoName)
            {
                chkShowName.Visibility = Visibility.Hidden;
            }

            if (!EirtConfig.ShowFollow)
            {
                chkFollow.Visibility = Visibility.Collapsed;

                Binding bd = new Binding
                {
                    Path = new PropertyPath("ActualWidth"),
                    Source = txtCode,
                    Mode = BindingMode.OneWay
                };
                // Keeps the price box as wide as the code box whenever the follow checkbox is
                // collapsed.
                txtPrice.SetBinding(HsNumericUpDown.WidthProperty, bd);
            }
            // Lays out the grid's columns from the "dgvHangPreEntrust" setting with query id
            // 990000.
            FormatterHelper.DisplayDatagrid(dgHold.Columns, "dgvHangPreEntrust", 990000);

            vm = new PreBuyViewModel();
            this.DataContext = vm;
            //交易面板
            ctrlTime.PriceClick += vm.DealClick;
            ctrlTime.Close += UpdateTradeSetting;
            ctrlPostion.PriceClick += vm.DealClick;

            txtPrice.KeyDown += TxtPrice_KeyDown;
        }


        void UpdateTradeSetting()
        {
            // Writes false into the "Hang" section's IsShowTimePostion setting.
            XmlGrobal.OrdRansact["Hang"]["IsShowTimePostion"] = false;
        }

        private void TxtPrice_KeyDown(object sender, KeyEventArgs e)
        {
            if (PriceHelper.IsNumberKey(e.Key))
            {
                vm.IsFollow = false;
            }
        }

        void InitBuyContent()
        {
            // Colours the code label with the "ssBuyColor" application resource; the cast yields
            // null if the resource is missing or is not a SolidColorBrush.
            txtCode.LabelFontBrush = Application.Current.Resources["ssBuyColor"] as System.Windows.Media.SolidColorBrush;

            // Without a "PreBuy" page configuration the labels keep their XAML values.
            var pagePartList = IniOperate.GetPagePartList(enumBizType.XML_ORDRANSACT_ENTRUSTRATERULE, "PreBuy");
            if (pagePartList == null)
                return;

            txtCode.LabelContent = IniOperate.GetContentStr(pagePartList, "Code");
            txtName.Text = IniOperate.GetContentStr(pagePartList, "Name");
            cmbAccount.LabelContent = IniOperate.GetContentStr(pagePartList, "Account");
            txtPrice.LabelContent = IniOperate.GetContentStr(pagePartList, "Price");
            txtBalance.Text = IniOperate.GetContentStr(pagePartList, "CanUseBalance");
            txtAmount.LabelContent = IniOperate.GetContentStr(pagePartList, "Amount");
            txtCanAmount.Text = IniOperate.GetContentStr(pagePartList, "CanEntrustAmount");

            btnAll.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmountAll");
            btn2.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount2");
            btn3.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount3");
            btn4.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount4");
            btnSubmit.Content = IniOperate.GetContentStr(pagePartList, "BtnSubmit");

            chkShowName.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "NoName");
        }

        private void ShowKeyboardWizard(object sender, KeyEventArgs e)
        {
            if (!HangSettings.IsUseKeyboard)
                return;
            
            TradeOperate.ShowKeyboardWizard(txtCode, e.Key, vm.Update, txtCode.Text, 1);
        }

        //替代按回车换到不可以编辑的控件上问题
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            var _element = e.OriginalSource as UIElement;
            // Enter advances focus unless the source is a button or focus is inside chkShowName.
            if (!(_element is Button) && e.Key == Key.Return && !chkShowName.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                _element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Unlike the sell page, loading does not ask the view model to refresh.
            Update();
            txtCode.Focus();
            txtCode.SelectAll();
        }

        public void Update()
        {
            PriceHelper.ShowHide(ctrlPostion, HangSettings.IsShowFivePostion);
            PriceHelper.ShowHide(ctrlTime, HangSettings.IsShowTimePostion);
        }

        private void dgHold_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Each early return quietly ignores the double-click: no view model, no selected row,
            // or a row of another type.
            if (vm == null)
            {
                return;
            }
            object item = dgHold.SelectedItem;
            if (item == null)
            {
                return;
            }
            HangPreBuyModel itemCast = item as HangPreBuyModel;
            if (itemCast == null)
            {
                return;
            }
            // Only an explicit Yes submits the selected record; any other answer leaves it
            // untouched.
            if (HsMessageBox.Show("确定要执行委托下单吗？", "委托下单确认", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                vm.SubmitSelect(itemCast);
            }
        }
    }
}
