// Stand-in for the vendor's T2 client and the trading back end behind it: the back end's work is
// done here in memory, seeded on first use from Counter.xml beside the program.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace EifsUCF.Communication
{
    /// <summary>
    /// Sends a request to the trading back end and answers its result set. A refused request
    /// answers one row with error_no and error_info.
    /// </summary>
    public static class T2Connection
    {
        private const int QueryHold = 300602;
        private const int QueryAsset = 300603;
        private const int QueryTodayOrder = 300608;
        private const int QueryTodayDeal = 300609;
        private const int SubmitEntrust = 305601;
        private const int SubmitEntrustFs = 305602;
        private const int GetMaxEntrust = 300620;
        private const int QueryGoodInfo = 300621;
        private const string FixedPriceMode = "7";

        private class Good
        {
            public string Code, Name, Mode;
            public decimal Min;
        }

        /// <summary>
        /// An entrust, or one deal of it.
        /// </summary>
        private class Order
        {
            public int No;
            public string Time, Account, Code, Bs, Anonymous;
            public decimal Price, Amount, Done;
        }

        private static readonly object sync = new object();
        private static Dictionary<string, Good> goods;
        private static Dictionary<string, decimal[]> holds;
        private static List<Order> orders;
        private static readonly List<Order> deals = new List<Order>();
        private static string account;
        private static decimal balance, enableBalance;
        private static int lastNo;

        public static DataTable Send(int funcNo, Dictionary<string, string> request)
        {
            lock (sync)
            {
                if (goods == null)
                {
                    Seed();
                }
                string code;
                request.TryGetValue("stock_code", out code);
                switch (funcNo)
                {
                    case QueryGoodInfo:
                        return GoodInfo(goods.Values.Where(g => code == null || g.Code == code));
                    case GetMaxEntrust:
                        return MaxEntrust(code, Number(request, "entrust_price"));
                    case SubmitEntrust:
                    case SubmitEntrustFs:
                        return Entrust(funcNo == SubmitEntrustFs, code, request);
                    case QueryHold:
                        return Table(new[] { "fund_account", "stock_code", "stock_name", "current_amount", "enable_amount" },
                            holds.Where(h => h.Value[0] > 0).Select(h => new object[] { account, h.Key, goods[h.Key].Name, h.Value[0], h.Value[1] }));
                    case QueryAsset:
                        return Table(new[] { "fund_account", "current_balance", "enable_balance", "frozen_balance" },
                            new[] { new object[] { account, balance, enableBalance, balance - enableBalance } });
                    case QueryTodayOrder:
                        return Table(new[] { "entrust_no", "entrust_time", "stock_code", "entrust_bs", "entrust_price", "entrust_amount", "business_amount", "entrust_status", "is_anonymous" },
                            orders.Where(o => o.Account == account).Select(o => new object[] { o.No, o.Time, o.Code, o.Bs, o.Price, o.Amount, o.Done, o.Done == 0 ? "已报" : o.Done < o.Amount ? "部成" : "已成", o.Anonymous }));
                    case QueryTodayDeal:
                        return Table(new[] { "entrust_no", "business_time", "stock_code", "entrust_bs", "business_price", "business_amount" },
                            deals.Where(d => d.Account == account).Select(d => new object[] { d.No, d.Time, d.Code, d.Bs, d.Price, d.Amount }));
                    default:
                        return Error(-1, "功能号" + funcNo + "不存在");
                }
            }
        }

        private static void Seed()
        {
            XElement root = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Counter.xml"));
            account = (string)root.Attribute("FundAccount");
            balance = enableBalance = (decimal)root.Attribute("Balance");
            holds = root.Elements("Hold").ToDictionary(e => (string)e.Attribute("Code"),
                e => new[] { (decimal)e.Attribute("Amount"), (decimal)e.Attribute("Amount") });
            orders = root.Elements("Order").Select(e => new Order
            {
                No = ++lastNo,
                Time = Now(),
                Account = (string)e.Attribute("Account"),
                Code = (string)e.Attribute("Code"),
                Bs = (string)e.Attribute("Bs"),
                Price = (decimal)e.Attribute("Price"),
                Amount = (decimal)e.Attribute("Amount"),
                Anonymous = "0"
            }).ToList();
            goods = root.Elements("Good").ToDictionary(e => (string)e.Attribute("Code"), e => new Good
            {
                Code = (string)e.Attribute("Code"),
                Name = (string)e.Attribute("Name"),
                Mode = (string)e.Attribute("Mode"),
                Min = (decimal)e.Attribute("Min")
            });
        }

        /// <summary>
        /// Five price levels a side from the resting orders: sells from the lowest price, buys from the highest.
        /// </summary>
        private static DataTable GoodInfo(IEnumerable<Good> list)
        {
            var columns = new List<string> { "stock_code", "stock_name", "trade_mode" };
            for (int i = 1; i <= 5; i++)
            {
                columns.AddRange(new[] { "buy_price" + i, "buy_amount" + i, "sell_price" + i, "sell_amount" + i });
            }
            return Table(columns.ToArray(), list.Select(g =>
            {
                var row = new List<object> { g.Code, g.Name, g.Mode };
                var buys = Levels(g.Code, "1");
                var sells = Levels(g.Code, "2");
                for (int i = 0; i < 5; i++)
                {
                    row.AddRange(new object[] { buys[i][0], buys[i][1], sells[i][0], sells[i][1] });
                }
                return row.ToArray();
            }));
        }

        private static List<decimal[]> Levels(string code, string bs)
        {
            return Resting(code, bs).GroupBy(o => o.Price)
                .Select(g => new[] { g.Key, g.Sum(o => o.Amount - o.Done) })
                .OrderBy(l => bs == "1" ? -l[0] : l[0])
                .Concat(Enumerable.Repeat(new decimal[2], 5)).ToList();
        }

        private static IEnumerable<Order> Resting(string code, string bs)
        {
            return orders.Where(o => o.Code == code && o.Bs == bs && o.Done < o.Amount);
        }

        private static DataTable MaxEntrust(string code, decimal price)
        {
            Good good;
            if (code == null || !goods.TryGetValue(code, out good))
            {
                return Error(1001, "商品不存在");
            }
            decimal[] hold;
            holds.TryGetValue(code, out hold);
            return Table(new[] { "enable_buy_h", "enable_sell_h", "min_limit_amount_h" }, new[] { new object[]
            {
                price > 0 ? Math.Floor(enableBalance / price) : 0m, hold == null ? 0m : hold[1], good.Min
            } });
        }

        private static DataTable Entrust(bool fixedPrice, string code, Dictionary<string, string> request)
        {
            Good good;
            string bs, anonymous;
            request.TryGetValue("entrust_bs", out bs);
            request.TryGetValue("is_anonymous", out anonymous);
            decimal price = Number(request, "entrust_price");
            decimal amount = Number(request, "entrust_amount");
            if (code == null || !goods.TryGetValue(code, out good))
            {
                return Error(1001, "商品不存在");
            }
            decimal[] hold;
            holds.TryGetValue(code, out hold);
            if (fixedPrice && good.Mode != FixedPriceMode)
            {
                return Error(1002, "该商品不是定价商品");
            }
            if (bs != "1" && bs != "2")
            {
                return Error(1003, "委托方向有误");
            }
            if (price <= 0)
            {
                return Error(1004, "委托价格必须大于0");
            }
            if (amount <= 0 || amount < good.Min)
            {
                return Error(1005, "委托数量不能小于最小申报数量" + good.Min);
            }
            if (bs == "1" && price * amount > enableBalance)
            {
                return Error(1006, "可用资金不足");
            }
            if (bs == "2" && (hold == null || amount > hold[1]))
            {
                return Error(1007, "可卖数量不足");
            }
            if (bs == "1")
            {
                enableBalance -= price * amount;
            }
            else
            {
                hold[1] -= amount;
            }
            var order = new Order { No = ++lastNo, Time = Now(), Account = account, Code = code, Bs = bs, Price = price, Amount = amount, Anonymous = anonymous ?? "0" };
            orders.Add(order);
            Match(order);
            return Table(new[] { "entrust_no" }, new[] { new object[] { order.No } });
        }

        /// <summary>
        /// Matches the resting opposite orders that the price reaches, best price first, then oldest,
        /// each at its own price.
        /// </summary>
        private static void Match(Order taker)
        {
            var makers = Resting(taker.Code, taker.Bs == "1" ? "2" : "1")
                .Where(o => taker.Bs == "1" ? o.Price <= taker.Price : o.Price >= taker.Price)
                .OrderBy(o => taker.Bs == "1" ? o.Price : -o.Price).ThenBy(o => o.No).ToList();
            foreach (Order maker in makers)
            {
                decimal amount = Math.Min(taker.Amount - taker.Done, maker.Amount - maker.Done);
                if (amount <= 0)
                {
                    break;
                }
                Fill(taker, amount, maker.Price);
                Fill(maker, amount, maker.Price);
            }
        }

        /// <summary>
        /// Records a deal of the order; for the user's own order, moves funds and holdings and
        /// releases what was frozen for it.
        /// </summary>
        private static void Fill(Order order, decimal amount, decimal price)
        {
            order.Done += amount;
            deals.Add(new Order { No = order.No, Time = Now(), Account = order.Account, Code = order.Code, Bs = order.Bs, Price = price, Amount = amount });
            if (order.Account != account)
            {
                return;
            }
            decimal[] hold;
            if (!holds.TryGetValue(order.Code, out hold))
            {
                holds[order.Code] = hold = new decimal[2];
            }
            if (order.Bs == "1")
            {
                balance -= price * amount;
                enableBalance += (order.Price - price) * amount;
                hold[0] += amount;
                hold[1] += amount;
            }
            else
            {
                balance += price * amount;
                enableBalance += price * amount;
                hold[0] -= amount;
            }
        }

        private static decimal Number(Dictionary<string, string> request, string key)
        {
            string text;
            decimal value;
            return request.TryGetValue(key, out text) && decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private static string Now()
        {
            return DateTime.Now.ToString("HH:mm:ss");
        }

        private static DataTable Error(int errorNo, string errorInfo)
        {
            return Table(new[] { "error_no", "error_info" }, new[] { new object[] { errorNo, errorInfo } });
        }

        private static DataTable Table(string[] columns, IEnumerable<object[]> rows)
        {
            var table = new DataTable();
            foreach (string column in columns)
            {
                table.Columns.Add(column, typeof(object));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
