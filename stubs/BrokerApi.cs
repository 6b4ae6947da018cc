// 券商 COM API（命名空間 CydaTo）的替代品：這裡拿不到券商的 COM 元件與主機，也沒有 COM。
// 本檔是替代品共用的部分：資料檔（登入、帳號、商品與參考價）、登入狀態、委託簿、庫存，
// 以及依呼叫順序送出事件的執行緒。README 的 stubs/ 一節說明資料檔。
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace CydaTo
{
    /// <summary>
    /// 整個程序共用一份：各個 …LibClass 物件都經由這裡登入、下單、刪單與查詢庫存。
    /// </summary>
    public static class BrokerApi
    {
        #region 回應碼
        internal const int Success = 0;
        internal const int BadLogin = 1001;
        internal const int NotLoggedIn = 1002;
        internal const int NotYourAccount = 1003;
        internal const int UnknownProduct = 1004;
        internal const int BadQuantity = 1005;
        internal const int NoSuchOrder = 1006;
        internal const int QuoteNotConnected = 1007;

        static readonly Dictionary<int, string> _messages = new Dictionary<int, string>
        {
            { Success, "成功" },
            { BadLogin, "登入ID或密碼錯誤" },
            { NotLoggedIn, "此ID尚未登入" },
            { NotYourAccount, "此ID沒有這個帳號" },
            { UnknownProduct, "查無此商品" },
            { BadQuantity, "委託數量必須大於0" },
            { NoSuchOrder, "查無可刪除的委託" },
            { QuoteNotConnected, "報價主機尚未連線" },
        };

        internal static string Message(int code)
        {
            string text;
            return _messages.TryGetValue(code, out text) ? text : "未定義的代碼 " + code;
        }
        #endregion

        #region 資料
        internal class Account
        {
            public string Id, Market, Branch, AccNo, SubNo, Name;
            public string Full { get { return Branch + AccNo; } }
            /// <summary>SUB 開頭的登入ID就是子帳；庫存回報以它標明屬於哪個子帳。</summary>
            public string SubId { get { return Id.StartsWith("SUB") ? Id : ""; } }
        }

        /// <summary>Kind：TF 國內期貨、TO 國內選擇權、OF 海外期貨、TS 國內證券。</summary>
        internal class Product
        {
            public string Kind, Code, ExchangeCode, Name, Exchange, YearMonth, Line;
            public int Denominator = 1;
            public decimal Price;
            /// <summary>國內期貨價差的兩隻腳（近月、遠月）；單一商品為 null。</summary>
            public Product[] Legs;
            public string AccountMarket { get { return Kind == "TO" ? "TF" : Kind; } }
        }

        internal class Order
        {
            public int Thread;
            public string Id, KeyNo, OrderNo, SeqNo, SmartKey, PriceText;
            public Account Account;
            public Product Product;
            public bool Buy, Market;
            public decimal Price;
            public int Qty;
            public bool Marketable { get { return Market || (Buy ? Price >= Product.Price : Price <= Product.Price); } }
        }

        internal static readonly object Sync = new object();
        static string _dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BrokerApiData.txt");
        static bool _loaded;
        static int _serial;
        static Dictionary<string, string> _passwords;
        static List<Account> _accounts;
        static List<Product> _products;
        static HashSet<string> _loggedIn;
        static string _lastLogin;
        static bool _quoteConnected;
        static HashSet<string> _replyConnected;
        /// <summary>回報連線開著時又登入的 ID：關掉那條舊連線不登出新的登入。</summary>
        static HashSet<string> _loggedInAgain;
        static List<Order> _resting;
        static Dictionary<Tuple<Account, Product>, int> _positions;

        /// <summary>
        /// 資料檔的路徑，預設是程式旁的 BrokerApiData.txt。改設後下一個呼叫重新讀檔，
        /// 登入、連線、掛單與庫存都從頭開始。
        /// </summary>
        public static string DataFile
        {
            get { return _dataFile; }
            set { lock (Sync) { _dataFile = value; _loaded = false; } }
        }

        static void Ready()
        {
            if (_loaded) return;
            _passwords = new Dictionary<string, string>();
            _accounts = new List<Account>();
            _products = new List<Product>();
            foreach (string text in File.ReadAllLines(_dataFile))
            {
                string line = text.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split(',');
                switch (f[0])
                {
                    case "LOGIN":
                        _passwords[f[1]] = f[2];
                        break;
                    case "ACCOUNT":
                        _accounts.Add(new Account { Id = f[1], Market = f[2], Branch = f[3], AccNo = f[4], SubNo = f[5], Name = f[6] });
                        break;
                    case "FUTURE":
                        _products.Add(new Product { Kind = f[1] == "3" ? "TO" : "TF", Code = f[2], Name = f[3], ExchangeCode = f[4], Exchange = "TAIFEX", Price = Number(f[5]) });
                        break;
                    case "OVERSEA":
                        string[] p = f[1].Split(';');
                        _products.Add(new Product { Kind = "OF", Line = f[1], Exchange = p[0], Code = p[2], Name = p[3], YearMonth = p[4], Denominator = int.Parse(p[6]), Price = Number(f[2]) });
                        break;
                    case "STOCK":
                        _products.Add(new Product { Kind = "TS", Code = f[1], Exchange = "TWSE", Price = Number(f[2]) });
                        break;
                }
            }
            _loggedIn = new HashSet<string>();
            _lastLogin = null;
            _quoteConnected = false;
            _replyConnected = new HashSet<string>();
            _loggedInAgain = new HashSet<string>();
            _resting = new List<Order>();
            _positions = new Dictionary<Tuple<Account, Product>, int>();
            _loaded = true;
        }

        static decimal Number(string text)
        {
            return decimal.Parse(text, CultureInfo.InvariantCulture);
        }
        #endregion

        #region 登入與連線
        internal static int Login(string id, string password)
        {
            lock (Sync)
            {
                Ready();
                string known;
                if (id == null || !_passwords.TryGetValue(id, out known) || known != password)
                    return BadLogin;
                _loggedIn.Add(id);
                if (_replyConnected.Contains(id)) _loggedInAgain.Add(id);
                _lastLogin = id;
                return Success;
            }
        }

        /// <summary>登出：再登入前，這個 ID 的委託、刪單與查詢都以 NotLoggedIn 拒絕。</summary>
        internal static void SignOut(string id)
        {
            lock (Sync) { Ready(); if (!_loggedInAgain.Remove(id)) _loggedIn.Remove(id); }
        }

        /// <summary>傳入 null 時只問是否有任何 ID 已登入。</summary>
        internal static int CheckLogin(string id)
        {
            lock (Sync)
            {
                Ready();
                return (id == null ? _lastLogin != null : _loggedIn.Contains(id)) ? Success : NotLoggedIn;
            }
        }

        internal static string LastLogin { get { lock (Sync) { Ready(); return _lastLogin; } } }

        internal static bool QuoteConnected
        {
            get { lock (Sync) { Ready(); return _quoteConnected; } }
            set { lock (Sync) { Ready(); _quoteConnected = value; } }
        }

        /// <summary>開或關回報連線，傳回原本是否開著。</summary>
        internal static bool ReplyConnection(string id, bool open)
        {
            lock (Sync)
            {
                Ready();
                bool wasOpen = _replyConnected.Contains(id);
                if (open) { _replyConnected.Add(id); _loggedInAgain.Remove(id); }
                else _replyConnected.Remove(id);
                return wasOpen;
            }
        }

        /// <summary>帳號回報：市場,分公司,子帳號,帳號,登入ID,姓名。</summary>
        internal static List<string> AccountRecords(string id)
        {
            lock (Sync)
            {
                Ready();
                return _accounts.Where(a => a.Id == id)
                    .Select(a => string.Join(",", a.Market, a.Branch, a.SubNo, a.AccNo, a.Id, a.Name)).ToList();
            }
        }

        internal static List<Product> Products(string kind)
        {
            lock (Sync) { Ready(); return _products.Where(p => p.Kind == kind).ToList(); }
        }
        #endregion

        #region 委託
        /// <summary>
        /// 檢查並建立委託；可成交的立即成交並記入庫存，其餘（含智慧單）掛著等刪單。
        /// priceText 不是數字（如市價的 "M"）就是市價單；numerator 是海外期貨價格的分子，分母取商品的。
        /// </summary>
        internal static int Place(string id, string kind, string fullAccount, Func<Product, bool> isProduct,
            short buySell, string priceText, string numerator, int qty, bool strategy, out Order order)
        {
            lock (Sync)
            {
                order = null;
                int code = CheckLogin(id);
                if (code != Success) return code;
                Product product = _products.Concat(Spreads()).FirstOrDefault(p => p.Kind == kind && isProduct(p));
                Account account = _accounts.FirstOrDefault(a => a.Id == id && a.Full == fullAccount && product != null && a.Market == product.AccountMarket);
                if (product == null) return UnknownProduct;
                if (account == null) return NotYourAccount;
                if (qty <= 0) return BadQuantity;

                int n = ++_serial;
                decimal price;
                bool market = !decimal.TryParse(priceText, NumberStyles.Number, CultureInfo.InvariantCulture, out price);
                decimal part;
                if (decimal.TryParse(numerator, NumberStyles.Number, CultureInfo.InvariantCulture, out part))
                    price += part / product.Denominator;
                order = new Order
                {
                    Thread = n, Id = id, Account = account, Product = product, Buy = buySell == 0, Qty = qty,
                    PriceText = priceText, Price = price, Market = market,
                    KeyNo = n.ToString("0000000000000"), OrderNo = "q" + n.ToString("0000"), SeqNo = "9" + n.ToString("000000000000"),
                    SmartKey = strategy ? "S" + n.ToString("00000000") : null,
                };
                if (!strategy && order.Marketable)
                    Move(account, product, order.Buy ? qty : -qty);
                else
                    _resting.Add(order);
                return Success;
            }
        }

        internal static int Cancel(string id, string fullAccount, Func<Order, bool> isOrder, out Order order)
        {
            lock (Sync)
            {
                order = null;
                int code = CheckLogin(id);
                if (code != Success) return code;
                order = _resting.FirstOrDefault(o => o.Id == id && o.Account.Full == fullAccount && isOrder(o));
                if (order == null) return NoSuchOrder;
                _resting.Remove(order);
                return Success;
            }
        }

        /// <summary>委託回報（OnNewData）：48 個欄位，只填得出的幾欄，其餘空白。</summary>
        internal static string Record(Order o, string type, int qty, int beforeQty, int afterQty, string price)
        {
            string[] f = Enumerable.Repeat("", 48).ToArray();
            DateTime now = DateTime.Now;
            f[0] = o.KeyNo;
            f[1] = o.Product.Kind;
            f[2] = type;
            f[3] = "N";
            f[4] = o.Account.Branch;
            f[5] = o.Account.AccNo;
            f[6] = (o.Buy ? "B" : "S") + (o.Product.Kind == "TS" ? "NS" : o.Product.Kind == "TO" ? "FO" : "FT");
            f[7] = o.Product.Exchange;
            f[8] = o.Product.Code;
            f[10] = o.OrderNo;
            f[11] = price;
            f[20] = qty.ToString();
            f[21] = beforeQty.ToString();
            f[22] = afterQty.ToString();
            f[23] = f[29] = now.ToString("yyyyMMdd");
            f[24] = now.ToString("HH:mm:ss");
            f[26] = o.Account.SubNo;
            f[47] = o.SeqNo;
            return string.Join(",", f);
        }

        internal static string Text(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region 價差
        /// <summary>
        /// 國內期貨價差「根MM/MM」或「根YYMM/YYMM」：資料檔中同一商品根、月份位數相同的兩個期貨組成，
        /// 參考價是第二隻腳減第一隻腳。
        /// </summary>
        static IEnumerable<Product> Spreads()
        {
            var legs = _products.Where(p => p.Kind == "TF").Select(p => new { Product = p, Root = p.Code.TrimEnd("0123456789".ToCharArray()) })
                .Where(l => l.Product.Code.Length - l.Root.Length == 2 || l.Product.Code.Length - l.Root.Length == 4).ToList();
            return from a in legs
                   from b in legs
                   where a.Product != b.Product && a.Root == b.Root && a.Product.Code.Length == b.Product.Code.Length
                   select new Product
                   {
                       Kind = "TF", Code = a.Product.Code + "/" + b.Product.Code.Substring(b.Root.Length), Name = a.Product.Name + "/" + b.Product.Name,
                       Exchange = a.Product.Exchange, Price = b.Product.Price - a.Product.Price, Legs = new[] { a.Product, b.Product },
                   };
        }

        /// <summary>成交記入庫存；價差的買進是賣出第一隻腳、買進第二隻腳。</summary>
        static void Move(Account account, Product product, int qty)
        {
            if (product.Legs != null)
            {
                Move(account, product.Legs[0], -qty);
                Move(account, product.Legs[1], qty);
                return;
            }
            var key = Tuple.Create(account, product);
            int held;
            _positions.TryGetValue(key, out held);
            _positions[key] = held + qty;
        }
        #endregion

        #region 庫存
        /// <summary>
        /// 帳號（分公司+帳號）在該市場的庫存回報，最後一筆是結束標記 "##"。
        /// 國內期權 12 欄、均價 3 位隱含小數；海外期貨 13 欄、均價 5 位隱含小數；證券 6 欄。
        /// 成交都在參考價，所以均價就是參考價。
        /// </summary>
        internal static int Positions(string id, string fullAccount, string market, out List<string> records)
        {
            lock (Sync)
            {
                records = null;
                int code = CheckLogin(id);
                if (code != Success) return code;
                if (!_accounts.Any(a => a.Id == id && a.Full == fullAccount && a.Market == market)) return NotYourAccount;
                records = new List<string>();
                foreach (var held in _positions.Where(h => h.Value != 0 && h.Key.Item1.Full == fullAccount && h.Key.Item2.AccountMarket == market))
                {
                    Account a = held.Key.Item1;
                    Product p = held.Key.Item2;
                    string side = held.Value > 0 ? "B" : "S";
                    int qty = Math.Abs(held.Value);
                    if (market == "TF")
                        records.Add(string.Join(",", p.Kind, a.Full, p.Code, side, qty, 0, Math.Round(p.Price * 1000).ToString("0000"), "", "", a.Full, a.SubId, p.Code));
                    else if (market == "OF")
                        records.Add(string.Join(",", p.Exchange, "", a.Full, p.Code.PadRight(7) + p.YearMonth, p.YearMonth, side, qty, "", Math.Round(p.Price * 100000).ToString("000000"), "", "", a.SubId, a.Full));
                    else
                        records.Add(string.Join(",", p.Kind, a.Full, p.Code, side, qty, Text(p.Price)));
                }
                records.Add("##");
                return Success;
            }
        }
        #endregion

        #region 事件
        static readonly BlockingCollection<Action> _events = new BlockingCollection<Action>();

        /// <summary>
        /// 事件在引起它的呼叫之後，由這條執行緒依呼叫的順序一個一個送出。
        /// 收事件的一方丟出例外時，後面的事件照送。
        /// </summary>
        static BrokerApi()
        {
            Thread dispatcher = new Thread(() =>
            {
                foreach (Action raise in _events.GetConsumingEnumerable())
                {
                    try { raise(); }
                    catch (Exception) { }
                }
            });
            dispatcher.IsBackground = true;
            dispatcher.Start();
        }

        /// <summary>
        /// 在 finally 中加入：CapitalBroker 斷線時以 Abort 中止正在呼叫這裡的連線執行緒，
        /// Abort 等 finally 做完，佇列不會只加一半（Mono 在 Add 中途中止時，事件進了佇列卻沒計數，之後每個事件都晚一個才送出）。
        /// </summary>
        internal static void Raise(Action raise)
        {
            try { }
            finally { _events.Add(raise); }
        }
        #endregion
    }
}
