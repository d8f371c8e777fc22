/*
 * Saves validated buy orders to PreList and sends them later on request. Save runs the same price
 * and amount checks as a normal entrust against the current goods, then records code, name, price,
 * amount and time. SubmitSelect switches the quote to the saved goods, sends the saved price and
 * amount through Send, and removes the item only on success.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using COM.Model.TradeModel;

namespace EntrustAll.ViewModel
{
    /// <summary>
    /// 预埋买单：保存后择时下单
    /// </summary>
    public class PreBuyViewModel : HangBuyViewModel
    {
        public PreBuyViewModel()
        {
            PreList = new ObservableCollection<HangPreBuyModel>();
            SaveCommand = new RelayCommand(parameter => Save());
        }

        public ObservableCollection<HangPreBuyModel> PreList { get; private set; }

        public ICommand SaveCommand { get; private set; }

        private void Save()
        {
            string msg = "";
            // The checks use the current code and price, and the maximum is queried now rather
            // than when the order is sent.
            if (!CheckPrice(ref msg) || !CheckAmount(ref msg))
            {
                ShowMessage(msg);
                return;
            }
            PreList.Add(new HangPreBuyModel
            {
                StockCode = Code,
                StockName = Quote.StockName,
                EntrustPrice = Price,
                EntrustAmount = Amount.Value,
                EntrustTime = DateTime.Now
            });
        }

        /// <summary>
        /// 预埋单下单，成功后从列表中移除
        /// </summary>
        public void SubmitSelect(HangPreBuyModel item)
        {
            string msg = "";
            // The quote must switch to the saved goods first because Send uses the current Quote;
            // the saved price and amount are sent as stored, whatever Update sets on the page.
            Update(item.StockCode);
            if (Send(item.EntrustPrice, item.EntrustAmount, ref msg))
            {
                // A failed send keeps the item in the list and shows the message instead.
                PreList.Remove(item);
            }
            else
            {
                ShowMessage(msg);
            }
        }
    }
}
