// 範例：交易平台（主程式）呼叫券商插件的那一方。經 BrokerManager 建立群益期貨，以券商 API 替代品
// 資料檔（BrokerApiData.txt）的帳密登入，列出帳號，送一張掛著的限價單再刪掉，送一張會成交的市價單，
// 查詢庫存，最後斷線；每一步把收到的回報印出來。
using System;
using System.IO;
using System.Linq;
using System.Collections.Concurrent;
using Core.BaseBroker;

namespace CapitalBrokerExample
{
    static class Program
    {
        /// <summary>
        /// Handlers run on the broker's threads and add short event names here; Expect takes them
        /// off in order on the main thread.
        /// </summary>
        static readonly BlockingCollection<string> _events = new BlockingCollection<string>();

        /// <summary>等到名為 name 的回報，略過其間的其他回報；失敗的回報或逾時丟出例外。</summary>
        static void Expect(string name)
        {
            string got;
            do
            {
                // The 60-second timeout applies to each reply, not to the whole wait.
                if (!_events.TryTake(out got, TimeSpan.FromSeconds(60)))
                    throw new TimeoutException("等候逾時: " + name);
                // Any failure name stops the run, even when a different event is being waited for.
                if (got.EndsWith("Failed"))
                    throw new InvalidOperationException("失敗: " + got);
            } while (got != name);
        }

        static void Main()
        {
            // 主程式啟動時設定登錄機碼與 Log 資料夾。
            Core.GlobalData.GlobalData data = Core.GlobalData.GlobalData.GetInstance();
            // These settings must come before the broker is created, because the BaseBroker
            // constructor reads LogDefaultPath.
            data.ApplicationRegPath = @"Software\CapitalBrokerExample";
            data.LogDefaultPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

            // First throws if no plugin was found; only the first plugin is used.
            BrokerTypeInfo info = BrokerManager.Manager.BrokerTypeInfos.First();
            Console.WriteLine("券商: {0} ({1})，預設連線: {2}", info.Name, info.Type.Name, string.Join("、", info.Params.Select(p => p.ToString())));
            BaseBroker broker = BrokerManager.Manager.CreateBrokerInstance(info.Type.Name);

            broker.OnConnectionState += (flag, msg) =>
            {
                Console.WriteLine("連線狀態: {0} {1}", flag, msg);
                // Only the logon and disconnected states have their own names; every other state
                // queues a generic name that Expect skips.
                _events.Add(flag == StateFlag.CS_LOGON ? "登入" : flag == StateFlag.CS_DISCONNECTED ? "斷線" : "連線狀態");
            };
            broker.OnOrderReply += (flag, order, msg, qty) =>
            {
                Console.WriteLine("委託回報: {0} 委託 {1} 書號 {2} 數量 {3} {4}", flag, order.OrderID, order.OrderNo, qty, msg);
                // Order replies are queued by flag name, such as SendOK and OrderOK, and Expect
                // matches these names.
                _events.Add(flag.ToString());
            };
            broker.OnDealReply += (flag, order, deal, msg) =>
            {
                Console.WriteLine("成交回報: {0} 委託 {1} {2} 口 @ {3}", flag, order.OrderID, deal.Quantity, deal.Price);
                _events.Add("成交");
            };
            broker.OnQueryInventoryReply += invs =>
            {
                foreach (RpInventory inv in invs)
                    Console.WriteLine("庫存: {0} {1} {2} {3} 口 均價 {4}", inv.Account.AccKey, inv.Symbol.M_Code, inv.BuySell, inv.Quantity, inv.Price);
                _events.Add("庫存");
            };

            // Init runs before Connect so log lines carry the display name and any symbol
            // converter exists before orders are sent.
            broker.Init(info.Name);
            broker.Connect(new BrokerConnectParam { ConnectID = "A123456789", ConnectPwd = "1234", ConnectHost = "", ConnectParam_1 = "", ConnectParam_2 = "" });
            Expect("登入");
            foreach (AccRec acc in broker.AccRecs)
                Console.WriteLine("帳號: {0} 市場 {1}", acc.AccKey, acc.AccMarket);

            // Picks the first account whose market flags include Taiwan futures; First throws if
            // there is none.
            AccRec future = broker.AccRecs.First(a => a.AccMarket.HasFlag(AccMarket.TW_FUTURE_Account));
            Symbol txf = new Symbol("TXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE);

            // A positive quantity makes this a one-lot buy, limit 17000, good for the day. The
            // flow expects OrderOK and then CancelOK.
            Order resting = broker.CreateOrder(future, txf, 17000, 1, OrderPType.Limit, OrderEType.New, TimeInForce.ROD);
            broker.SendOrder(resting);
            Expect("OrderOK");
            broker.CancelOrder(resting);
            Expect("CancelOK");

            // A two-lot market buy, immediate-or-cancel. Expect returns on the first deal reply,
            // so a second partial fill may print after the inventory query.
            broker.SendOrder(broker.CreateOrder(future, txf, 0, 2, OrderPType.Market, OrderEType.New, TimeInForce.IOC));
            Expect("成交");

            broker.QueryInventory(future);
            Expect("庫存");

            broker.Disconnect();
            Expect("斷線");
            // Dispose comes after the disconnected event because it only stops the order pool's
            // thread.
            broker.Dispose();
        }
    }
}
