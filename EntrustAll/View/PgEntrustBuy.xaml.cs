/*
 * A WPF page for entering buy orders. The constructor fills its labels from configured text lists,
 * makes one view model the DataContext, routes price clicks from the time and position controls to
 * that view model, and sets up four data grids. A list box shows one grid at a time. On submit,
 * the page reads the current quote in Database.QuoteStock. If the entered price reaches the best
 * sell price and the view model's price and amount checks pass, it opens a modal window to take
 * the existing offer. Otherwise it hands the order to vm.SubmitTrade.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using COM.Interface;
using COM.Model;
using COM.XmlOperate;
using DB.Database;
using EIRT.Controls.BizHelper;
using EIRT.Controls.ContrlOperate;
using EIRT.Controls.Dialog.View;
using EIRT.Controls.View;
using Galriro.SpotSale.T2;
using EntrustAll.ViewModel;
using Eirt.Trade.HangCtrl;
using HSUCF.WPF.Controls;

namespace EntrustAll.View
{
    /// <summary>
    /// PgEntrustBuy.xaml 的交互逻辑
    /// </summary>
    public partial class PgEntrustBuy : Page, IUpdataUC
    {
        #region 初始化
        /// <summary>
        /// This single view model instance serves as the page's DataContext and also supplies the
        /// grids' data, the click handlers and the submit logic.
        /// </summary>
        HangBuyViewModel vm = new HangBuyViewModel();
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public PgEntrustBuy()
        {
            InitializeComponent();
            // InitBuyContent adds the list box entries, so it must run first; selecting index 0
            // afterwards picks the first entry, the holdings list.
            InitBuyContent();
            lstBoxFunc.SelectedIndex = 0;
            chkShowName.IsChecked = true;
            // Hidden, unlike Collapsed, keeps the checkbox's layout space, and the box stays
            // checked, so an unavailable option still reads as checked.
            if (!GlobalData.CanNoName)
            {
                chkShowName.Visibility = Visibility.Hidden;
            }
            if (!EirtConfig.ShowFollow)
            {
                chkFollow.Visibility = Visibility.Collapsed;
                // With the follow checkbox collapsed, the price box copies the code box's
                // ActualWidth one way, so both boxes line up at the same width.
                var follow = new System.Windows.Data.Binding
                {
                    Path = new PropertyPath("ActualWidth"),
                    Source = txtCode,
                    Mode = System.Windows.Data.BindingMode.OneWay
                };
                txtPrice.SetBinding(WidthProperty, follow);
            }

            //委托和挂单公用一个UC和ViewModel
            DataContext = vm;
            // The time and position controls both send price clicks to vm.DealClick. Closing the
            // time control also runs UpdateTradeSetting.
            vm.SetPriceFocus();
            ctrlTime.PriceClick += vm.DealClick;
            ctrlTime.Close += UpdateTradeSetting;
            ctrlPostion.PriceClick += vm.DealClick;

            this.txtPrice.KeyDown += new KeyEventHandler(TxtPrice_KeyDown);
          
            //显示datagrid

            FormatterHelper.DisplayDatagrid(dgDeal.Columns, "dgvHangDeal", T2FuncCons.QueryTodayDeal);
            FormatterHelper.DisplayDatagrid(dgAsset.Columns, "dgvSpotSaleQuery", T2FuncCons.QueryAsset);
            FormatterHelper.DisplayDatagrid(dgHold.Columns, "dgvHangHold", T2FuncCons.QueryHold);
            FormatterHelper.DisplayDatagrid(dgOrder.Columns, "dgvHangOrder", T2FuncCons.QueryTodayOrder);
            // The holdings and asset grids share vm.EntrustDg as their DataContext, while deals
            // and orders each have their own source.
            dgHold.DataContext = vm.EntrustDg;
            dgAsset.DataContext = vm.EntrustDg;
            dgDeal.DataContext = vm.VmDeal;
            dgOrder.DataContext = vm.VmOrder;
        }
        private void UpdateTradeSetting()
        {
            // Records in the "Hang" settings table that the time control is no longer shown, so
            // closing it is remembered.
            XmlGrobal.OrdRansact["Hang"]["IsShowTimePostion"] =
                false;
        }

        private void TxtPrice_KeyDown(object sender, KeyEventArgs e)
        {
            // Typing a digit means the user is setting the price by hand, so the view model stops
            // following the quote.
            if (PriceHelper.IsNumberKey(e.Key))
            {
                vm.IsFollow = false;
            }
        }
        /// <summary>
        /// InitBuyContent
        /// </summary>
        private void InitBuyContent()
        {
            // The as-cast gives null if the "ssBuyColor" resource is not a SolidColorBrush.
            txtCode.LabelFontBrush = (Application.Current.Resources["ssBuyColor"]) as System.Windows.Media.SolidColorBrush;
            List<Tuple<string, string>> listBuy = IniOperate.GetPagePartList(enumBizType.HigherTrade, "Buy");
            // Without a buy text list the method returns before setting any text or adding any
            // list box items, so lstBoxFunc stays empty.
            if (listBuy == null) return;
            txtCode.LabelContent = IniOperate.GetContentStr(listBuy, "Code");
            txtName.Text = IniOperate.GetContentStr(listBuy, "Name");
            cmbAccount.LabelContent = IniOperate.GetContentStr(listBuy, "Account");
            txtPrice.LabelContent = IniOperate.GetContentStr(listBuy, "Price");
            txtBalance.Text = IniOperate.GetContentStr(listBuy, "CanUseBalance");
            txtAmount.LabelContent = IniOperate.GetContentStr(listBuy, "Amount");
            txtCanAmount.Text = IniOperate.GetContentStr(listBuy, "CanEntrustAmount");
            // The button captions come from the shared base list, not from the buy list.
            btnAll.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmountAll");
            btn2.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount2");
            btn3.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount3");
            btn4.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount4");
            btnSubmit.Content = IniOperate.GetContentStr(listBuy, "BtnSubmit");

            if (CNResource.LstEntrustBase == null) return;

                // The order Hold, Order, Asset, Deal must match the grid array in
                // lstBoxFunc_SelectionChanged, because the selected index picks the grid by
                // position.
                lstBoxFunc.Items.Add(IniOperate.GetContentStr(CNResource.LstEntrustBase, "Hold"));
                lstBoxFunc.Items.Add(IniOperate.GetContentStr(CNResource.LstEntrustBase, "Order"));
                lstBoxFunc.Items.Add(IniOperate.GetContentStr(CNResource.LstEntrustBase, "Asset"));
                lstBoxFunc.Items.Add(IniOperate.GetContentStr(CNResource.LstEntrustBase, "Deal"));
            chkShowName.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "NoName");
        }

        #endregion
        #region Base控件加载
        /// <summary>
        /// 加载时刷新显示并聚焦代码框
        /// </summary>
        void LoadBase(object sender, RoutedEventArgs e)
        {
            // Update applies the current HangSettings flags to show or hide the five-level and
            // time controls before the code box takes focus.
            Update();
            this.txtCode.Focus();
            this.txtCode.SelectAll();
            this.vm.refreshTrans();
            this.vm.RefreshCurrent();
           
        }
        public void Update()
        {
            PriceHelper.ShowHide(this.ctrlPostion, HangSettings.IsShowFivePostion);
            PriceHelper.ShowHide(this.ctrlTime, HangSettings.IsShowTimePostion);
        }
        #endregion

        #region 界面操作

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            var uie = e.OriginalSource as UIElement;
            // Enter on any element other than a button is consumed and moves focus to the next
            // control, so Enter steps through the input fields. Buttons still receive Enter, and
            // so does the name checkbox when it has focus.
            if (!(uie is Button) && e.Key == Key.Return && !chkShowName.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                uie.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
        /// <summary>
        /// 显示键盘精灵
        /// </summary>
        private void ShowKeyboardWizard(object sender, KeyEventArgs e)
        {
            //无论是买入还是卖出输入框都固定是证券代码
            if (HangSettings.IsUseKeyboard)
            {
                // The keyboard wizard works on the code box and calls back into vm.Update, and
                // only when the setting is enabled.
                TradeOperate.ShowKeyboardWizard(txtCode, e.Key, vm.Update, txtCode.Text, 1);
            }
        }

        private void lstBoxFunc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the grid whose position equals SelectedIndex stays visible. An index of -1
            // hides all four.
            UIElement[] grids = { dgHold, dgOrder, dgAsset, dgDeal };
            for (int i = 0; i < grids.Length; i++)
            {
                PriceHelper.ShowHide(grids[i], i == lstBoxFunc.SelectedIndex);
            }
        }

        private void dgHold_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The event is marked handled only when the handling succeeds. A double-click
                // with no row selected does nothing; any other error is shown to the user.
                vm.DgDoubleClick(dgHold.SelectedItem);
                e.Handled = true;
            }
            catch (Exception ex)
            {
                // Errors raised when no row is selected are swallowed without a message.
                if (dgHold.SelectedItem != null)
                {
                    HsMessageBox.Show(Application.Current.MainWindow, ex.Message, EirtConfig.MsgInfo, MessageBoxButton.OK);
                }
            }
        }

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {
            if (Database.QuoteStock == null)
            {
                HsMessageBox.Show(Application.Current.MainWindow, "当前商品不存在",
                       EirtConfig.MsgInfo, MessageBoxButton.OK);
                return;
            }
            // A sell-one price of 0 counts as having no ask, so the order goes straight to
            // SubmitTrade. For example, with an ask of 10.5, a price of 10.6 takes the crossing
            // path and a price of 10.4 is submitted normally.
            if (Database.QuoteStock.SellOnePic != 0)
            {
                string msg = "";
                if (vm.Price >= Database.QuoteStock.SellOnePic)
                {
                    // CheckPrice and CheckAmount return their failure text through the ref msg
                    // argument.
                    if (vm.CheckPrice(ref msg))
                    {
                        // msg is cleared so that the amount check's message does not carry over
                        // text from the price check.
                        msg = "";
                        if (vm.CheckAmount(ref msg))
                        {
                            DelistSell(e);
                        }
                        else
                        {
                            HsMessageBox.Show(Application.Current.MainWindow, msg,
                                              EirtConfig.MsgInfo, MessageBoxButton.OK);
                            return;
                        }
                    }
                    else
                    {
                        //自己已经挂单
                        HsMessageBox.Show(Application.Current.MainWindow, msg,
                                          EirtConfig.MsgInfo, MessageBoxButton.OK);
                        return;
                    }
                }
                else
                {
                    vm.SubmitTrade();
                }
            }
            else
            {
                vm.SubmitTrade();
            }
        }

        private void DelistSell(RoutedEventArgs e)
        {
            e.Handled = true;
            // A blank amount box counts as zero.
            var amount = txtAmount.Value ?? decimal.Zero;
            var isZero = amount == 0;

            int numAmount = 0;
            try
            {
                // decimal.ToInt32 truncates toward zero and throws an OverflowException when the
                // value is outside the Int32 range. For example, 2.7 becomes 2 and 0.5 becomes 0.
                numAmount = decimal.ToInt32(amount);
            }
            catch
            {
                //数量溢出
                if (!isZero)
                {
                    string msg = IniOperate.GetDisplaySetting("TipBase", "DelistOverLimit", enumBizType.HigherTrade);
                    HsMessageBox.Show(Application.Current.MainWindow, msg, EirtConfig.MsgInfo, MessageBoxButton.OK);
                    return;
                }
            }

            //买卖页面直接摘牌的方式  
            if (numAmount <= 0)
            {
                string msg = "数量必须大于0";
                HsMessageBox.Show(Application.Current.MainWindow, msg, EirtConfig.MsgInfo, MessageBoxButton.OK);
                txtAmount.Focus();
                return;
            }

            // The quote is checked again here, just before it is passed to the trade window.
            if (Database.QuoteStock == null)
            {
                //此需求会出现行情中没有点击过的情况，此时就会行情出现no record
                string msg = IniOperate.GetDisplaySetting("TipBase", "MustSelect1Record", enumBizType.HigherTrade);
                HsMessageBox.Show(Application.Current.MainWindow, msg, EirtConfig.MsgInfo, MessageBoxButton.OK);
                return;
            }
            //摘牌下单界面
            //打开摘牌界面
            Window win = new WinHangTrade(Database.QuoteStock, "1", false, 0, false, numAmount, true, vm.Price);
            win.Owner = Application.Current.MainWindow;
            win.ShowDialog();
            vm.refreshTrans();
        }

        #endregion

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
