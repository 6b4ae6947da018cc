/*
 * Runs CapitalBroker end to end: created through BrokerManager and logging on against the broker
 * API library and the data file named by BrokerApi.DataFile. Session sets the ack timeout in the
 * registry, creates and connects the broker, and appends every event it raises to lists under a
 * lock on itself. Tests then wait on those lists through WaitFor while the message loop is pumped.
 * A few tests reach private fields, methods and a static lock by reflection to check or steer the
 * broker's internal state. Tests that alter the data file or the API's event fields undo or reset
 * them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Core.BaseBroker;
using Core.Tests.MileRen;
using Core.Tests.Support;
using CydaTo;
using MileRen;
using Microsoft.Win32;
using Xunit;

namespace Core.Tests.Broker
{
    // 經由 BrokerManager 建立的 CapitalBroker，跑在 stubs/ 的券商 API 替代品與程式旁的 BrokerApiData.txt 上。
    public class CapitalBrokerTests
    {
        /// <summary>
        /// The login id listed in the data file; the default password that goes with it is "1234".
        /// </summary>
        const string Id = "A123456789";

        /// <summary>一個連線中的券商與它送出的每一個通知。</summary>
        sealed class Session : IDisposable
        {
            public readonly BaseBroker.BaseBroker Broker;
            public readonly List<StateFlag> States = new List<StateFlag>();
            public readonly List<AccRec[]> AccountLists = new List<AccRec[]>();
            public readonly List<Tuple<OrderReplyFlag, Order, int>> Replies = new List<Tuple<OrderReplyFlag, Order, int>>();
            public readonly List<Tuple<DealReplyFlag, Order, DealReplyData>> Deals = new List<Tuple<DealReplyFlag, Order, DealReplyData>>();
            public readonly List<RpInventory> Inventories = new List<RpInventory>();

            /// <summary>
            /// The registry value must be written before CreateBrokerInstance, because the broker
            /// reads its ack timeout while it is being built.
            /// </summary>
            public Session(string id = Id, string password = "1234", double ackTimeOut = 10)
            {
                TestEnvironment.Reset();
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TestEnvironment.RegPath + @"\Broker\CapitalBroker"))
                    key.SetValue("AckTimeOut", ackTimeOut);
                Broker = BrokerManager.Manager.CreateBrokerInstance("CapitalBroker");
                // Events arrive on broker threads. Each handler locks the session, the same lock
                // WaitFor and RepliesOf take, so the lists are never read mid-update.
                Broker.OnConnectionState += (flag, msg) => { lock (this) States.Add(flag); };
                Broker.OnCanTradeAccList += (accs, err) => { lock (this) AccountLists.Add(accs.ToArray()); };
                Broker.OnOrderReply += (flag, order, msg, qty) => { lock (this) Replies.Add(Tuple.Create(flag, order, qty)); };
                Broker.OnDealReply += (flag, order, deal, msg) => { lock (this) Deals.Add(Tuple.Create(flag, order, deal)); };
                Broker.OnQueryInventoryReply += invs => { lock (this) Inventories.AddRange(invs); };
                // Connect only starts the log-on; its outcome arrives later through
                // OnConnectionState, which is why tests call LogOn or WaitFor next.
                Broker.Init("群益期貨");
                Broker.Connect(new BrokerConnectParam { ConnectID = id, ConnectPwd = password, ConnectHost = "", ConnectParam_1 = "", ConnectParam_2 = "" });
            }

            public void WaitFor(Func<bool> done, int seconds = 15)
            {
                // The condition runs under the session lock, so it sees the lists at one
                // consistent point; the default limit is 15 seconds.
                Assert.True(Dialogs.PumpUntil(() => { lock (this) return done(); }, seconds * 1000), "等候逾時");
            }

            public void LogOn()
            {
                WaitFor(() => States.Contains(StateFlag.CS_LOGON));
            }

            public AccRec Account(AccMarket market)
            {
                // First account whose market flags include the given market; First throws when the
                // broker has none.
                return Broker.AccRecs.First(a => a.AccMarket.HasFlag(market));
            }

            public Order Send(AccMarket market, Symbol symbol, double price, int qty, OrderPType type)
            {
                Order order = Broker.CreateOrder(Account(market), symbol, price, qty, type, OrderEType.New, TimeInForce.ROD);
                // A false return from SendOrder fails the test at once instead of waiting for
                // replies that will never come.
                Assert.True(Broker.SendOrder(order));
                return order;
            }

            public OrderReplyFlag[] RepliesOf(Order order)
            {
                // Matches by reference to the given order and keeps arrival order, so tests can
                // compare whole reply sequences.
                lock (this) return Replies.Where(r => r.Item2 == order).Select(r => r.Item1).ToArray();
            }

            public void Dispose()
            {
                // Disconnect comes before Dispose so the broker leaves the connected state before
                // it is torn down.
                Broker.Disconnect();
                Broker.Dispose();
            }
        }

        static Symbol Txf() { return new Symbol("TXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE); }
        /// <summary>
        /// Overseas symbol in dotted form with a full year-month and an explicit exchange.
        /// </summary>
        static Symbol Es() { return new Symbol("ES.202412", "CME", MarketType.FR_FUTURE, CommodityCategory.FUTURE); }

        [Fact]
        public void LogInWithAListedIdGivesTheAccountsAndLogsOn()
        {
            using (Session s = new Session())
            {
                s.LogOn();
                // 取不到帳號（沒有分公司）的帳號回報，而憑證讀取成功：略過它，不丟出例外。
                s.Broker.GetType().GetMethod("SKCom_OnAccount", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(s.Broker, new object[] { Id, "TF,,,7777777," + Id + ",王大明" });

                // AccKey is branch-account-subaccount, with an empty sub-account part for these
                // ids.
                Assert.Equal(new[] { "F020000-1234567-", "F020000-7654321-", "9A95-0012345-" }, s.AccountLists.Last().Select(a => a.AccKey));
                Assert.Equal(AccMarket.TO_FUTURE_Account, s.AccountLists.Last()[1].AccMarket);
                Assert.Equal(StateFlag.CS_LOGON, s.States.Last());
                // 建構子裡的記錄也寫進 GlobalData 的 Log 資料夾。
                string log = Path.Combine(TestEnvironment.LogPath, "CapitalBroker_" + DateTime.Now.ToString("yyyyMMdd") + ".log");
                // Opened with FileShare.ReadWrite so the log can be read while the broker still
                // holds it open for writing.
                using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    Assert.Contains("讀取 LoadAckTimeOut", reader.ReadToEnd());
            }
        }

        [Fact]
        public void WrongPasswordEndsInLoginFailed()
        {
            using (Session s = new Session(password: "0000"))
            {
                // Waits for the first state only; Single below then requires it to stay the only
                // one, so no log-on state follows.
                s.WaitFor(() => s.States.Count > 0);

                Assert.Equal(StateFlag.LoginFailed, s.States.Single());
                Assert.Empty(s.AccountLists);
                // 失敗後等候重試時再要求連線：不再開一個逾時重連機制。
                Thread watcher = Private.Field<Thread>(s.Broker, "_waitThread");
                // Connect is repeated only once the private log-in state reads Failed, so the call
                // lands during the retry wait.
                s.WaitFor(() => Private.Field<object>(s.Broker, "_loginState").ToString() == "Failed");
                s.Broker.Connect(new BrokerConnectParam { ConnectID = Id, ConnectPwd = "0000", ConnectHost = "", ConnectParam_1 = "", ConnectParam_2 = "" });
                Assert.Same(watcher, Private.Field<Thread>(s.Broker, "_waitThread"));
            }
        }

        [Fact]
        public void RestingFuturesLimitOrderIsAcknowledgedThenCancelled()
        {
            using (Session s = new Session())
            {
                s.LogOn();
                // A limit buy at 17000 that rests unfilled, so the test can cancel it.
                Order order = s.Send(AccMarket.TW_FUTURE_Account, Txf(), 17000, 1, OrderPType.Limit);
                s.WaitFor(() => s.RepliesOf(order).Contains(OrderReplyFlag.OrderOK));
                Assert.True(s.Broker.CancelOrder(order));
                s.WaitFor(() => s.RepliesOf(order).Contains(OrderReplyFlag.CancelOK));

                Assert.Equal(new[] { OrderReplyFlag.SendOK, OrderReplyFlag.OrderOK, OrderReplyFlag.CancelOK }, s.RepliesOf(order));
                // The quantity carried by the cancel reply is the one lot that was still open.
                Assert.Equal(1, s.Replies.Last().Item3);
                Assert.Equal(OrderState.Canceled, order.State);
                Assert.Equal(1, order.CanceledQuantity);
                Assert.Equal("q", order.OrderNo.Substring(0, 1));
                // TTime must be one to six digits and nothing else.
                Assert.Matches("^[0-9]{1,6}$", order.TTime);
            }
        }

        [Fact]
        public void MarketableFuturesOrderFills()
        {
            using (Session s = new Session())
            {
                s.LogOn();
                // Market sell of two lots at price 0; the data file fills it in one deal.
                Order order = s.Send(AccMarket.TW_FUTURE_Account, Txf(), 0, -2, OrderPType.Market);
                s.WaitFor(() => s.Deals.Any(d => d.Item2 == order));

                Tuple<DealReplyFlag, Order, DealReplyData> deal = s.Deals.Single(d => d.Item2 == order);
                Assert.Equal(DealReplyFlag.AllFilled, deal.Item1);
                // The deal quantity is reported as a positive 2 even though the order quantity is
                // -2.
                Assert.Equal(2, deal.Item3.Quantity);
                Assert.Equal(17500, deal.Item3.Price);
                Assert.Equal(OrderState.AllFilled, order.State);
            }
        }

        [Fact]
        public void ManyOrdersInARowAreAcknowledgedWithoutTheAckWatchdogDisconnecting()
        {
            using (Session s = new Session())
            {
                s.LogOn();
                // Keeps a reference to the live list of send keys still waiting for
                // acknowledgement, so its contents can be checked as they change.
                List<string> unacknowledged = Private.Field<List<string>>(s.Broker, "_unMappedSendingKey");
                Order first = s.Broker.CreateOrder(s.Account(AccMarket.TW_FUTURE_Account), Txf(), 0, 1, OrderPType.Market, OrderEType.New, TimeInForce.ROD);
                bool listedAtAck = false;
                // Samples the list at the moment the first order's send-OK is raised; a key added
                // only after the reply would leave this false.
                s.Broker.OnOrderReply += (flag, order, msg, qty) => { if (order == first && flag == OrderReplyFlag.SendOK) listedAtAck = unacknowledged.Count > 0; };
                // 第一張送單停在 Ack 檢測清單的鎖前，回報先到委託池：送單鍵此時必須已在清單中。
                lock (s.Broker.GetType().GetField("_SENDINGKEY_LOCK", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))
                {
                    // The send runs on its own thread so it can block at the static lock held here
                    // while the test pumps messages.
                    new Thread(() => s.Broker.SendOrder(first)).Start();
                    // Waits up to one second for any reply to the first order, which arrives while
                    // the lock is still held.
                    Dialogs.PumpUntil(() => s.RepliesOf(first).Length > 0, 1000);
                }
                // Twenty-nine more market orders right after the first, thirty in all, each sent
                // only after the previous SendOrder returns.
                Order[] orders = Enumerable.Range(1, 29).Select(i => s.Send(AccMarket.TW_FUTURE_Account, Txf(), 0, 1, OrderPType.Market)).ToArray();
                s.WaitFor(() => orders.Concat(new[] { first }).All(o => s.RepliesOf(o).Contains(OrderReplyFlag.SendOK)));

                Assert.True(listedAtAck);
                // Every key must leave the list within two seconds of acknowledgement; on failure
                // the message lists the keys left behind.
                Assert.True(Dialogs.PumpUntil(() => unacknowledged.Count == 0, 2000), string.Join(",", unacknowledged));
                // The ack watchdog must not have disconnected at any point during the burst.
                Assert.DoesNotContain(StateFlag.CS_DISCONNECTED, s.States);
            }
        }

        [Fact]
        public void StockAndOverseaFuturesOrdersAreAcknowledged()
        {
            using (Session s = new Session())
            {
                s.LogOn();
                // A stock limit order for 1000 shares and an overseas limit order, checked for the
                // same two-step acknowledgement.
                Order stock = s.Send(AccMarket.TW_STOCK_Account, new Symbol("2330", "TWSE", MarketType.STOCK, CommodityCategory._null), 590, 1000, OrderPType.Limit);
                Order oversea = s.Send(AccMarket.TO_FUTURE_Account, Es(), 5900, 1, OrderPType.Limit);
                s.WaitFor(() => s.RepliesOf(stock).Contains(OrderReplyFlag.OrderOK) && s.RepliesOf(oversea).Contains(OrderReplyFlag.OrderOK));

                Assert.Equal(new[] { OrderReplyFlag.SendOK, OrderReplyFlag.OrderOK }, s.RepliesOf(stock));
                Assert.Equal(new[] { OrderReplyFlag.SendOK, OrderReplyFlag.OrderOK }, s.RepliesOf(oversea));
                // The cancel results are not asserted.
                s.Broker.CancelOrder(stock);
                s.Broker.CancelOrder(oversea);
            }
        }

        [Fact]
        public void PositionQueryReturnsFilledDomesticAndOverseaFutures()
        {
            BrokerApi.DataFile = BrokerApi.DataFile; // 從頭開始：沒有別的測試留下的庫存
            using (Session s = new Session())
            {
                s.LogOn();
                // A domestic market buy of 2 and an overseas market sell of 1; both must fill
                // before inventory is queried.
                s.Send(AccMarket.TW_FUTURE_Account, Txf(), 0, 2, OrderPType.Market);
                s.Send(AccMarket.TO_FUTURE_Account, Es(), 0, -1, OrderPType.Market);
                s.WaitFor(() => s.Deals.Count == 2);
                s.Broker.QueryInventory(s.Account(AccMarket.TW_FUTURE_Account));
                s.Broker.QueryInventory(s.Account(AccMarket.TO_FUTURE_Account));
                // One position per account is expected, so exactly two entries in all.
                s.WaitFor(() => { lock (s) return s.Inventories.Count == 2; });

                RpInventory domestic = s.Inventories.Single(i => i.Market == MarketType.FUTURE);
                // The domestic position is a long of 2 at the fill price, held under the first
                // futures account.
                Assert.Equal(new object[] { "F020000-1234567-", "TXFL4", BuySell.Buy, 2, 17500.0, CommodityCategory.FUTURE },
                    new object[] { domestic.Account.AccKey, domestic.Symbol.M_Code, domestic.BuySell, domestic.Quantity, domestic.Price, domestic.Cate });
                RpInventory oversea = s.Inventories.Single(i => i.Market == MarketType.FR_FUTURE);
                // The overseas position is a short of 1 under the second account, with its dotted
                // month code and exchange kept apart.
                Assert.Equal(new object[] { "F020000-7654321-", "ES.202412", "CME", BuySell.Sell, 1, 6000.0 },
                    new object[] { oversea.Account.AccKey, oversea.Symbol.M_Code, oversea.Symbol.M_Exchange, oversea.BuySell, oversea.Quantity, oversea.Price });
            }
        }

        [Fact]
        public void SubAccountPositionsAreMatchedToTheSubAccount()
        {
            // Builds a temporary copy of the data file with one more log-in and an account for a
            // sub-account id. The original path is restored in finally so later tests read the
            // unchanged file.
            string original = BrokerApi.DataFile;
            string file = Path.Combine(Path.GetTempPath(), "BrokerApiData.sub.txt");
            File.WriteAllLines(file, File.ReadAllLines(original).Concat(new[] { "LOGIN,SUB12345678,1234", "ACCOUNT,SUB12345678,TF,F020000,1234567,,王大明" }));
            BrokerApi.DataFile = file;
            try
            {
                using (Session s = new Session("SUB12345678"))
                {
                    s.LogOn();
                    s.Send(AccMarket.TW_FUTURE_Account, Txf(), 0, 1, OrderPType.Market);
                    s.WaitFor(() => s.Deals.Count == 1);
                    s.Broker.QueryInventory(s.Account(AccMarket.TW_FUTURE_Account));
                    s.WaitFor(() => { lock (s) return s.Inventories.Count == 1; });

                    // The position's AccKey carries the sub-account id as its third part, matching
                    // it to the sub-account rather than the plain account.
                    Assert.Equal("F020000-1234567-SUB12345678", s.Inventories[0].Account.AccKey);
                }
            }
            finally
            {
                BrokerApi.DataFile = original;
            }
        }

        [Fact]
        public void DisconnectEndsDisconnectedAndOrdersAreRefusedUntilTheIdLogsInAgain()
        {
            using (Session s = new Session())
            {
                s.LogOn();
                // The account is taken while logged on, so it can still be used to build an order
                // after disconnecting.
                AccRec account = s.Account(AccMarket.TW_FUTURE_Account);
                s.Broker.Disconnect();
                s.WaitFor(() => s.States.Last() == StateFlag.CS_DISCONNECTED);
                Order refused = s.Broker.CreateOrder(account, Txf(), 0, 1, OrderPType.Market, OrderEType.New, TimeInForce.ROD);

                // SendOrder refuses synchronously while disconnected and raises exactly one
                // SendFailed reply.
                Assert.False(s.Broker.SendOrder(refused));
                Assert.Equal(new[] { OrderReplyFlag.SendFailed }, s.RepliesOf(refused));
                // The same id logs in again on the same broker object.
                s.Broker.Connect(new BrokerConnectParam { ConnectID = Id, ConnectPwd = "1234", ConnectHost = "", ConnectParam_1 = "", ConnectParam_2 = "" });
                s.WaitFor(() => s.States.Last() == StateFlag.CS_LOGON);
                Order filled = s.Send(AccMarket.TW_FUTURE_Account, Txf(), 0, 1, OrderPType.Market);
                s.WaitFor(() => s.Deals.Count > 0);
                // Only the order sent after the new log-on is dealt; the refused one never reached
                // the broker API.
                Assert.Equal(new[] { filled }, s.Deals.Select(d => d.Item2));
            }
        }

        [Fact]
        public void AckWatchdogDisconnectsWhenNoAcknowledgementComes()
        {
            // An ack timeout of one second keeps the wait short.
            using (Session s = new Session(ackTimeOut: 1))
            {
                s.LogOn();
                // 券商 API 不再送出 OnAsyncOrder：清掉 SKCom 這個事件的訂閱者。
                typeof(SKCom).GetField("SKCom_OnAsyncOrder", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SKCom.GetInstance(), null);
                Stopwatch watch = Stopwatch.StartNew();
                Order order = s.Send(AccMarket.TW_FUTURE_Account, Txf(), 17000, 1, OrderPType.Limit);
                // The only way this state arrives is the watchdog giving up on the missing
                // acknowledgement.
                s.WaitFor(() => s.States.Last() == StateFlag.CS_DISCONNECTED);

                // 看門狗從它上一次檢查算起，可能比送單早一個輪詢間隔（10 毫秒，忙碌時更長）。
                Assert.True(watch.Elapsed >= TimeSpan.FromSeconds(0.9), watch.Elapsed.ToString());
                // No send-OK may arrive, since the acknowledgement path is cut.
                Assert.DoesNotContain(OrderReplyFlag.SendOK, s.RepliesOf(order));
            }
        }
    }
}
