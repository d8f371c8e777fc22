/*
 * Dialog that submits a single entrust for the given quote and direction. It shows the goods and
 * direction, then fills the price from the brought-in value or from the best opposite level. In
 * browse mode the OK button is disabled. OK sends the entrust through T2Biz, and success sets
 * DialogResult to true. An ErrorMessage is shown in a message box and the dialog stays open.
 */
using System.Windows;
using COM.Message;
using COM.XmlOperate;
using DB.Database;
using Galriro.SpotSale.T2.Biz;
using HSUCF.WPF.Controls;

namespace EIRT.Controls.Dialog.View
{
    /// <summary>
    /// 摘牌：takes the best listings that the price reaches
    /// </summary>
    public partial class WinHangTrade : Window
    {
        private readonly QuoteStock quote;
        private readonly string bs;
        private readonly bool isAnonymous;

        /// <param name="bs">委托方向，1买 2卖</param>
        /// <param name="isBrowse">浏览状态，不能下单</param>
        /// <param name="hangNo">挂牌编号，0 为按价格摘最优挂牌</param>
        /// <param name="isBring">带入数量和价格</param>
        public WinHangTrade(QuoteStock quote, string bs, bool isBrowse, int hangNo, bool isAnonymous, int amount, bool isBring, decimal price)
        {
            InitializeComponent();
            this.quote = quote;
            this.bs = bs;
            this.isAnonymous = isAnonymous;
            txtStock.Text = quote.StockCode + " " + quote.StockName;
            txtBs.Text = bs == "1" ? "买入" : "卖出";
            // Without a brought-in price, a buy ("1") starts at sell one and a sell starts at buy
            // one; either is 0 when that side has no orders.
            txtPrice.Value = isBring ? price : bs == "1" ? quote.SellOnePic : quote.BuyOnePic;
            if (isBring)
            {
                txtAmount.Value = amount;
            }
            btnOk.IsEnabled = !isBrowse;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Empty price or amount boxes are sent as 0.
                T2Biz.SubmitEntrust(quote, bs, txtPrice.Value ?? 0, txtAmount.Value ?? 0, isAnonymous);
                // Setting DialogResult closes a window that was opened with ShowDialog.
                DialogResult = true;
            }
            catch (ErrorMessage ex)
            {
                HsMessageBox.Show(this, ex.Message, EirtConfig.MsgInfo, MessageBoxButton.OK);
            }
        }
    }
}
