/*
 * Drives a sell-order entry page. The constructor loads labels from the "Sell" page configuration,
 * binds the page to a HangSellViewModel, and routes price clicks from the quote panels to
 * vm.DealClick. A list box switches between four query grids (hold, order, asset, deal). On
 * submit, the page reads the current quote in Database.QuoteStock. If the entered price is at or
 * below the best bid, it checks price and amount and opens a modal WinHangTrade dialog; otherwise
 * it hands the order to vm.SubmitTrade. Panel visibility comes from HangSettings and is applied by
 * Update on load.
 */
using COM.Interface;
using COM.Model;
using COM.Model.TradeModel;
using COM.XmlOperate;
using DB.Database;
using EifsUCF.Communication;
using EIRT.Controls.BizHelper;
using EIRT.Controls.ContrlOperate;
using EIRT.Controls.Dialog.View;
using EntrustAll.ViewModel;
using Galriro.SpotSale.T2;
using Eirt.Trade.HangCtrl;
using Galriro.SpotSale.T2.Biz;
using HSUCF.WPF.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace EntrustAll.View
{
    /// <summary>
    /// PgEntrustSell.xaml 的交互逻辑
    /// </summary>
    public partial class PgEntrustSell : Page,IUpdataUC
    {
        /// <summary>
        /// Created at field initialization, so it already exists when the constructor wires
        /// handlers and sets DataContext from it.
        /// </summary>
        HangSellViewModel vm = new HangSellViewModel();

        public PgEntrustSell()
        {
            InitializeComponent();
            InitContent();
            // Index 0 exists only after InitContent has added the function items; when the
            // configuration lists are null no items are added.
            lstBoxFunc.SelectedIndex = 0;
            if (!GlobalData.CanNoName)
            {
                chkShowName.Visibility = Visibility.Hidden;
            }

            if (!EirtConfig.ShowFollow)
            {
                chkFollow.Visibility = Visibility.Collapsed;

                // With the follow checkbox collapsed, the price box takes its width from the code
                // box's ActualWidth through a one-way binding, so the two boxes stay the same
                // width when the code box resizes.
                Binding bd = new Binding
                {
                    Path = new PropertyPath("ActualWidth"),
                    Source = txtCode,
                    Mode = BindingMode.OneWay
                };
                txtPrice.SetBinding(HsNumericUpDown.WidthProperty, bd);
            }

            this.DataContext = vm;
            //交易面板
            ctrlTime.PriceClick += vm.DealClick;
            // Closing the time panel writes false into the "Hang" section's IsShowTimePostion
            // setting.
            ctrlTime.Close += UpdateTradeSetting;
            ctrlPostion.PriceClick += vm.DealClick;

            //对价格输入框进行处理
            txtPrice.KeyDown += TxtPrice_KeyDown;

            // Each grid's columns are laid out from a named grid setting plus the function id of
            // the query that fills it.
            FormatterHelper.DisplayDatagrid(dgDeal.Columns, "dgvHangDeal", T2FuncCons.QueryTodayDeal);
            FormatterHelper.DisplayDatagrid(dgAsset.Columns, "dgvSpotSaleQuery", T2FuncCons.QueryAsset);
            FormatterHelper.DisplayDatagrid(dgHold.Columns, "dgvHangHold", T2FuncCons.QueryHold);
            FormatterHelper.DisplayDatagrid(dgOrder.Columns, "dgvHangOrder", T2FuncCons.QueryTodayOrder);
            // The hold and asset grids share vm.EntrustDg as their data context; deals and orders
            // each have their own.
            dgHold.DataContext = vm.EntrustDg;
            dgAsset.DataContext = vm.EntrustDg;
            dgDeal.DataContext = vm.VmDeal;
            dgOrder.DataContext = vm.VmOrder;
        }


        void UpdateTradeSetting()
        {
            XmlGrobal.OrdRansact["Hang"]["IsShowTimePostion"] = false;
        }


        private void TxtPrice_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a digit key clears vm.IsFollow; navigation and other keys leave the follow
            // state unchanged.
            if (PriceHelper.IsNumberKey(e.Key))
            {
                vm.IsFollow = false;
            }
        }

        /// <summary>
        /// 根据用户自定义的信息加载内容
        /// </summary>
        void InitContent()
        {
            // Without a "Sell" page configuration the method returns at once, so the labels keep
            // their XAML values and the function list stays empty.
            var pagePartList = IniOperate.GetPagePartList(enumBizType.XML_ORDRANSACT_ENTRUSTRATERULE, "Sell");
            if (pagePartList == null)
                return;

            txtCode.LabelContent = IniOperate.GetContentStr(pagePartList, "Code");
            txtName.Text         = IniOperate.GetContentStr(pagePartList, "Name");
            cmbAccount.LabelContent  = IniOperate.GetContentStr(pagePartList, "Account");
            txtPrice.LabelContent    = IniOperate.GetContentStr(pagePartList, "Price");
            txtBalance.Text      = IniOperate.GetContentStr(pagePartList, "CanUseBalance");
            txtAmount.LabelContent = IniOperate.GetContentStr(pagePartList, "Amount");
            txtCanAmount.Text    = IniOperate.GetContentStr(pagePartList, "CanEntrustAmount");

            btnAll.Content  = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmountAll");
            btn2.Content    = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount2");
            btn3.Content    = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount3");
            btn4.Content    = IniOperate.GetContentStr(CNResource.LstEntrustBase, "BtnAmount4");
            btnSubmit.Content = IniOperate.GetContentStr(pagePartList, "BtnSubmit");

            //功能按钮
            if (CNResource.LstEntrustBase == null)
                return;
            // The order Hold, Order, Asset, Deal must match the grid array in
            // lstBoxFunc_SelectionChanged, because the selected index picks the grid by position.
            lstBoxFunc.Items.Add(IniOperate.GetContentStr(CNResource.LstEntrustBase, "Hold"));
            lstBoxFunc.Items.Add(IniOperate.GetContentStr(CNResource.LstEntrustBase, "Order"));
            lstBoxFunc.Items.Add(IniOperate.GetContentStr(CNResource.LstEntrustBase, "Asset"));
            lstBoxFunc.Items.Add(IniOperate.GetContentStr(CNResource.LstEntrustBase, "Deal"));
            
            chkShowName.Content = IniOperate.GetContentStr(CNResource.LstEntrustBase, "NoName");
        }


        public void Update()
        {
            PriceHelper.ShowHide(ctrlPostion, HangSettings.IsShowFivePostion);
            PriceHelper.ShowHide(ctrlTime, HangSettings.IsShowTimePostion);
        }

        //替代按回车换到不可以编辑的控件上问题
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            var _element = e.OriginalSource as UIElement;
            // Enter moves focus to the next element instead of its default action, except on
            // buttons and inside chkShowName, where Enter still reaches the control.
            if (!(_element is Button) && e.Key == Key.Return && !chkShowName.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                _element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        private void ShowKeyboardWizard(object sender, KeyEventArgs e)
        {
            if (!HangSettings.IsUseKeyboard)
                return;
            
            // The wizard gets the code box, the pressed key, vm.Update as its callback, the
            // current code text and 1.
            TradeOperate.ShowKeyboardWizard(txtCode, e.Key, vm.Update, txtCode.Text, 1);
        }

        private void lstBoxFunc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UIElement[] grids = { dgHold, dgOrder, dgAsset, dgDeal };
            for (int i = 0; i < grids.Length; i++)
            {
                // Exactly the grid at the selected index is shown and the other three are hidden;
                // with index -1 all four are hidden.
                PriceHelper.ShowHide(grids[i], i == lstBoxFunc.SelectedIndex);
            }
        }

        private void dgHold_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                e.Handled = true;
                // The event is marked handled first. A double-click with no row selected does
                // nothing; any other error from the handling is shown to the user.
                vm.DgDoubleClick(dgHold.SelectedItem);
            }
            catch (Exception ex)
            {
                if (dgHold.SelectedItem != null)
                {
                    HsMessageBox.Show(Application.Current.MainWindow, ex.Message, EirtConfig.MsgInfo, MessageBoxButton.OK);
                }
            }
        }

        #region 委托卖出

        private void LoadBase(object sender, RoutedEventArgs e)
        {
            // Panel visibility is applied first. Then the code text is selected so the next
            // keystroke replaces it. Last, vm.refreshTrans reloads the page's data.
            Update();
            txtCode.Focus();
            txtCode.SelectAll();

            vm.refreshTrans();
        }

        private void btnSubmit_Click(object sender, RoutedEventArgs e)
        {

            //当买一价为0时，可以直接提交
            if (Database.QuoteStock == null)
            {
                // With no current quote nothing is sent, whatever the price.
                HsMessageBox.Show(Application.Current.MainWindow, "当前商品不存在", EirtConfig.MsgInfo, MessageBoxButton.OK);
                return;
            }
            else if(Database.QuoteStock.BuyOnePic == 0)
            {
                vm.SubmitTrade();
                return;
            }

            //卖方确认窗口，价格小于等于买一价时摘牌
            string errorStr = "";
            // Example: with a best bid of 10.00, a price of 9.80 goes through the checks and the
            // delist dialog, while 10.20 goes to vm.SubmitTrade. The price check must pass before
            // the amount is checked, and errorStr is cleared between the two so the amount message
            // is shown on its own.
            if (vm.Price <= Database.QuoteStock.BuyOnePic)
            {
                //校验价格是否合理
                if (vm.CheckPrice(ref errorStr))
                {

                    //进行数量校验
                    errorStr = "";
                    if (vm.CheckAmount(ref errorStr))
                    {
                        //弹出摘牌窗口
                        DelistBuy(e);
                        return;
                    }
                    else
                    {
                        HsMessageBox.Show(Application.Current.MainWindow, errorStr, EirtConfig.MsgInfo, MessageBoxButton.OK);
                        return;
                    }
                }
                else
                {
                    HsMessageBox.Show(Application.Current.MainWindow, errorStr, EirtConfig.MsgInfo, MessageBoxButton.OK);
                    return;
                }

            }
            else
            {
                vm.SubmitTrade();
            }
        }


        /// <summary>
        /// 弹出摘牌窗口
        /// </summary>
        private void DelistBuy(RoutedEventArgs e)
        {
            //防止冒泡，触发资金快捷键
            e.Handled = true;
            // An empty amount box is treated as 0.
            decimal p = txtAmount.Value ?? 0;

            bool isZero = (p == 0);
            int amountI = 0;
            try
            {
                // decimal.ToInt32 truncates toward zero, so 12.7 becomes 12 and 0.5 becomes 0,
                // which is then rejected below. It throws OverflowException for values outside the
                // Int32 range.
                amountI = decimal.ToInt32(p);
            }
            catch 
            {
                //数量超出int32范围时提示用户输入错误
                if (!isZero)
                {
                    string szMsg = IniOperate.GetDisplaySetting("TipBase", "DelistOverLimit", enumBizType.XML_ORDRANSACT_ENTRUSTRATERULE);
                    HsMessageBox.Show(Application.Current.MainWindow, szMsg, EirtConfig.MsgInfo, MessageBoxButton.OK);
                    return;
                }
            }

            // This also catches negative amounts and fractions that truncate to zero.
            if (amountI <= 0)
            {
                string szMsg = "数量必须大于0";
                HsMessageBox.Show(Application.Current.MainWindow, szMsg, EirtConfig.MsgInfo, MessageBoxButton.OK);
                txtAmount.Focus();
                return;
            }

            // The quote is checked again here because the dialog below is built from it.
            if (Database.QuoteStock == null)
            {
                string szMsg = IniOperate.GetDisplaySetting("TipBase", "MustSelect1Record", enumBizType.XML_ORDRANSACT_ENTRUSTRATERULE);
                HsMessageBox.Show(Application.Current.MainWindow, szMsg, EirtConfig.MsgInfo, MessageBoxButton.OK);
                return;
            }

            // The dialog is modal and prefilled from the page: direction "2", the truncated amount
            // and vm.Price.
            Window win = new WinHangTrade(Database.QuoteStock,
                "2",    //委托方向1买 2卖
                false,         //是否浏览状态
                0,
                false,          //是否匿名
                amountI,          //申报数量
                true,           //带入状态
                vm.Price                //带入价格
                ) { Owner = Application.Current.MainWindow };
            win.ShowDialog();
            // ShowDialog blocks until the dialog closes, so the refresh sees any order placed in
            // it.
            vm.refreshTrans();
        }

        #endregion
    }
}
