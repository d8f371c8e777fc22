/*
 * View model for the entrust pages, fixed to one direction: bs "1" buys and "2" sells. Choosing
 * goods through Code or Update fetches goods info, builds a QuoteStock, publishes it to
 * Database.QuoteStock, and can set Price to the best opposite level. refreshTrans refills the
 * hold, asset, today's-order and today's-deal tables from T2 requests. SubmitTrade runs
 * CheckPrice, which uses today's orders, then CheckAmount, which queries the maximum entrust, then
 * Send; on success Send refreshes the tables and the quote. Every property change goes through
 * Set, which notifies without checking whether the value changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using COM.Message;
using COM.XmlOperate;
using DB.Database;
using Galriro.SpotSale.T2;
using Galriro.SpotSale.T2.Biz;
using HSUCF.WPF.Controls;

namespace EntrustAll.ViewModel
{
    /// <summary>
    /// 委托页面公用的 ViewModel
    /// </summary>
    public class EntrustViewModel : INotifyPropertyChanged
    {
        private readonly string bs;
        private string code;
        private decimal price;
        /// <summary>
        /// Null stands for an empty amount box.
        /// </summary>
        private decimal? amount;
        private bool isFollow;
        private decimal balance;
        private QuoteStock quote;
        private bool priceFocus;
        /// <summary>
        /// Set by SetPriceFocus and never cleared in this class, so every later Update moves focus
        /// to the price box.
        /// </summary>
        private bool focusPriceOnUpdate;

        /// <param name="bs">委托方向，1买 2卖</param>
        public EntrustViewModel(string bs)
        {
            this.bs = bs;
            // refreshTrans looks these tables up by the names Hold and Asset.
            EntrustDg = new DataSet();
            EntrustDg.Tables.Add("Hold");
            EntrustDg.Tables.Add("Asset");
            // These instances are kept for the view model's lifetime; Fill clears and refills them
            // in place.
            VmOrder = new DataTable();
            VmDeal = new DataTable();
            AmountCommand = new RelayCommand(SetAmount);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 商品代码，改变时刷新行情
        /// </summary>
        public string Code
        {
            get { return code; }
            set
            {
                // Setting the same code again does not fetch the quote again.
                if (value != code)
                {
                    Update(value);
                }
            }
        }

        public decimal Price
        {
            get { return price; }
            set { Set(ref price, value); }
        }

        public decimal? Amount
        {
            get { return amount; }
            set { Set(ref amount, value); }
        }

        /// <summary>
        /// 跟价：刷新行情时价格取对手一档
        /// </summary>
        public bool IsFollow
        {
            get { return isFollow; }
            set { Set(ref isFollow, value); }
        }

        /// <summary>
        /// 匿名委托
        /// </summary>
        public bool IsNoName { get; set; }

        /// <summary>
        /// 可用资金
        /// </summary>
        public decimal Balance
        {
            get { return balance; }
            set { Set(ref balance, value); }
        }

        public QuoteStock Quote
        {
            get { return quote; }
            set { Set(ref quote, value); }
        }

        public bool PriceFocus
        {
            get { return priceFocus; }
            set { Set(ref priceFocus, value); }
        }

        /// <summary>
        /// Tables Hold and Asset
        /// </summary>
        public DataSet EntrustDg { get; private set; }

        public DataTable VmOrder { get; private set; }

        public DataTable VmDeal { get; private set; }

        /// <summary>
        /// 数量按钮：参数 n 取最大可委托数量的 1/n
        /// </summary>
        public ICommand AmountCommand { get; private set; }

        /// <summary>
        /// 刷新行情后把焦点移到价格框
        /// </summary>
        public void SetPriceFocus()
        {
            focusPriceOnUpdate = true;
        }

        /// <summary>
        /// 选择商品并刷新行情
        /// </summary>
        public void Update(string code)
        {
            // The name is passed explicitly because CallerMemberName would otherwise give
            // "Update".
            Set(ref this.code, code, "Code");
            DataTable goods = T2Biz.Request(T2FuncCons.QueryGoodInfo, new Dictionary<string, string> { { "stock_code", code } });
            // No row for the code leaves Quote null.
            Quote = goods.Rows.Count == 0 ? null : new QuoteStock(goods.Rows[0]);
            // Also published to the shared static slot, null included, so other windows such as
            // the keyboard wizard's callers see the same goods.
            Database.QuoteStock = Quote;
            // Example: a sell page with Price 0 and buy one at 12.5 gets Price 12.5; a price the
            // user typed is kept unless following is on.
            if (Quote != null && (IsFollow || Price == 0))
            {
                Price = bs == "1" ? Quote.SellOnePic : Quote.BuyOnePic;
            }
            if (focusPriceOnUpdate)
            {
                // Going false and then true is needed because PriceHelper acts only on a change to
                // true.
                PriceFocus = false;
                PriceFocus = true;
            }
        }

        /// <summary>
        /// 点击行情中的价格
        /// </summary>
        public void DealClick(decimal price)
        {
            Price = price;
            // Turning following off stops the next quote refresh from overwriting the clicked
            // price.
            IsFollow = false;
        }

        /// <summary>
        /// 双击持仓：选中该商品
        /// </summary>
        public virtual void DgDoubleClick(object item)
        {
            Update(((DataRowView)item)["stock_code"].ToString());
        }

        /// <summary>
        /// 刷新持仓、资金、当日委托和当日成交
        /// </summary>
        public void refreshTrans()
        {
            // Each call refills its table from a T2 request with no parameters.
            Fill(EntrustDg.Tables["Hold"], T2FuncCons.QueryHold);
            Fill(EntrustDg.Tables["Asset"], T2FuncCons.QueryAsset);
            Fill(VmOrder, T2FuncCons.QueryTodayOrder);
            Fill(VmDeal, T2FuncCons.QueryTodayDeal);
            // Balance is read from enable_balance in the first asset row; an empty asset result
            // makes Rows[0] throw.
            Balance = Convert.ToDecimal(EntrustDg.Tables["Asset"].Rows[0]["enable_balance"]);
        }

        public void RefreshCurrent()
        {
            // Does nothing until goods have been chosen.
            if (!string.IsNullOrEmpty(code))
            {
                Update(code);
            }
        }

        /// <summary>
        /// 价格须大于0，且不能与自己未成交的反向委托成交
        /// </summary>
        public bool CheckPrice(ref string msg)
        {
            if (price <= 0)
            {
                msg = "价格必须大于0";
                return false;
            }
            foreach (DataRow order in VmOrder.Rows)
            {
                decimal orderPrice = Convert.ToDecimal(order["entrust_price"]);
                // A conflict is an unfilled order of this goods on the other side that the new
                // price would reach. For example, buying at 10 conflicts with your own sell at
                // 9.8, and selling at 10 conflicts with your own buy at 10.2. Partly filled orders
                // count while business_amount is below entrust_amount.
                if (order["stock_code"].ToString() == code && order["entrust_bs"].ToString() != bs
                    && Convert.ToDecimal(order["business_amount"]) < Convert.ToDecimal(order["entrust_amount"])
                    && (bs == "1" ? orderPrice <= price : orderPrice >= price))
                {
                    msg = "自己已经挂单，不能与自己的委托成交";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 数量须大于0，不小于最小申报数量，不超过最大可委托数量
        /// </summary>
        public bool CheckAmount(ref string msg)
        {
            // The lifted comparison with null is false, so an empty amount is rejected here too.
            if (!(amount > 0))
            {
                msg = "数量必须大于0";
                return false;
            }
            try
            {
                // One GetMaxEntrust request supplies both the minimum and the maximum; request
                // errors become the message, and other exceptions propagate.
                DataRow max = MaxEntrust();
                decimal min = Convert.ToDecimal(max[T2OutCons.minAmount]);
                if (amount < min)
                {
                    msg = "数量不能小于最小申报数量" + min;
                    return false;
                }
                if (amount > EnableAmount(max))
                {
                    msg = "数量超过最大可委托数量";
                    return false;
                }
                return true;
            }
            catch (ErrorMessage ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        public void SubmitTrade()
        {
            string msg = "";
            // Checks short-circuit in order, and amount.Value is reached only after CheckAmount
            // has rejected null.
            if (!CheckPrice(ref msg) || !CheckAmount(ref msg) || !Send(price, amount.Value, ref msg))
            {
                ShowMessage(msg);
            }
        }

        /// <summary>
        /// 发送当前商品的委托，成功后刷新列表和行情
        /// </summary>
        protected bool Send(decimal entrustPrice, decimal entrustAmount, ref string msg)
        {
            try
            {
                // Uses the current Quote, so callers must Update to the right goods first.
                T2Biz.SubmitEntrust(Quote, bs, entrustPrice, entrustAmount, IsNoName);
            }
            catch (ErrorMessage ex)
            {
                msg = ex.Message;
                return false;
            }
            refreshTrans();
            RefreshCurrent();
            return true;
        }

        /// <summary>
        /// The only place that touches WPF, so the other paths run without it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static void ShowMessage(string msg)
        {
            // The message box is owned by the application's main window and titled with MsgInfo.
            HsMessageBox.Show(Application.Current.MainWindow, msg, EirtConfig.MsgInfo, MessageBoxButton.OK);
        }

        private void SetAmount(object parameter)
        {
            try
            {
                // Example: 1000 enabled with parameter 3 gives 333.33, floored to 333; the
                // parameter must convert to a non-zero integer.
                Amount = Math.Floor(EnableAmount(MaxEntrust()) / Convert.ToInt32(parameter));
            }
            catch (ErrorMessage ex)
            {
                ShowMessage(ex.Message);
            }
        }

        private DataRow MaxEntrust()
        {
            // The price is formatted with the invariant culture so the decimal separator is always
            // a dot; only the first result row is used.
            return T2Biz.Request(T2FuncCons.GetMaxEntrust, new Dictionary<string, string>
            {
                { "stock_code", code },
                { "entrust_bs", bs },
                { "entrust_price", price.ToString(CultureInfo.InvariantCulture) }
            }).Rows[0];
        }

        private decimal EnableAmount(DataRow max)
        {
            // A buy reads the enable-buy column and a sell reads the enable-sell column.
            return Convert.ToDecimal(max[bs == "1" ? T2OutCons.enableBuyAmount : T2OutCons.enableSellAmount]);
        }

        private static void Fill(DataTable table, int funcNo)
        {
            // Clearing and merging keeps the same table instance, so existing bindings stay
            // attached; Merge adds columns from the result as needed.
            table.Clear();
            table.Merge(T2Biz.Request(funcNo, new Dictionary<string, string>()));
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // There is no equality check: every call raises PropertyChanged.
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
