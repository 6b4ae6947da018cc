/*
 * Tests the order pool, symbol parsing, the symbol conversion table and log-file selection,
 * without a live connection. PoolBroker subclasses BaseBroker with connect, send, cancel and query
 * all doing nothing, so replies reach the pool only through SendWork. Each Process*Reply override
 * records its kind and then hands the reply to the matching pool callback. The pool tests queue
 * replies first and register the order afterwards with OnOrderSend or OnOrderCancel. They then
 * pump the message loop until enough kinds are recorded. The last three tests are standalone
 * checks of Symbol, CapitalSymbolConverter and CapitalLogUploadAttribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.Tests.Support;
using Xunit;

namespace Core.Tests.Broker
{
    public class BrokerFrameworkTests
    {
        /// <summary>只為驅動委託池的券商：記下處理了哪一種回報，並像 CapitalBroker 一樣回報給委託池。</summary>
        sealed class PoolBroker : BaseBroker.BaseBroker
        {
            /// <summary>
            /// Written from the pool's processing side and read by the test thread, so every access
            /// locks the list itself.
            /// </summary>
            public readonly List<string> Processed = new List<string>();
            /// <summary>
            /// Exposes the protected pool so tests can queue replies and register orders directly.
            /// </summary>
            public BaseOrderPool Pool { get { return _orderPool; } }
            public override string BrokerID { get { return "T"; } }
            public override string ArkOrdID { get { return "T"; } }
            /// <summary>
            /// No broker traffic happens at all: every reply a test sees is one it queued itself.
            /// </summary>
            protected override bool doConnect(IBrokerConnectParam p) { return false; }
            protected override void doDisconnect() { }
            protected override bool doSendOrder(Order order) { return false; }
            protected override bool doCancelOrder(Order order) { return false; }
            protected override void doQueryInventory(AccRec acc) { }
            protected override void doQueryOrder(AccRec acc) { }
            public override Order CreateOrder(AccRec acc, Symbol symb, double pri, int qty, OrderPType ptype, OrderEType etype, TimeInForce tif, string log = "")
            {
                return new Order(acc, symb, pri, qty, ptype, etype, tif, log);
            }
            void Record(string kind) { lock (Processed) Processed.Add(kind); }
            protected override void ProcessSendReply(ReplyWork reply, Order order) { Record("Send"); _orderPool.OnSendOk(reply, order); }
            protected override void ProcessOrderReply(ReplyWork reply, Order order) { Record("Order"); _orderPool.OnOrderOk(reply, order); }
            protected override void ProcessCancelReply(ReplyWork reply, Order order) { Record("Cancel"); _orderPool.OnCancelOk(reply, order); }
            protected override void ProcessDealReply(ReplyWork reply, Order order)
            {
                Record("Deal");
                // Turns the reply into a single fill at the reply's price and quantity, with an
                // empty deal id.
                _orderPool.OnDeal(DealReplyData.BuildDealbySingle("", reply.DealPrice, reply.DealQty), reply, order);
            }

            public void WaitProcessed(int count)
            {
                // PumpUntil keeps polling the condition for up to 5000 ms; a false result fails
                // the test with the timeout message.
                Assert.True(Dialogs.PumpUntil(() => { lock (Processed) return Processed.Count >= count; }, 5000), "等候逾時");
            }
        }

        /// <summary>
        /// Limit ROD order at 17000 on a fixed futures account; the sign of qty is passed through
        /// as given.
        /// </summary>
        static Order NewOrder(int qty)
        {
            return new Order(AccRec.FetchAccRec(AccMarket.TW_FUTURE_Account, "F020000", "1234567", "", ""),
                new Symbol("TXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE), 17000, qty, OrderPType.Limit, OrderEType.New, TimeInForce.ROD, "");
        }

        [Fact]
        public void RepliesBeforeTheirOrderWaitThenReachItByTheKeysTheyBring()
        {
            TestEnvironment.Reset();
            using (PoolBroker broker = new PoolBroker())
            {
                Order order = NewOrder(3);
                // Three replies for an order the pool does not know yet. Send-OK links send key
                // "7" to K7. Order-OK carries keys K7 and O7 plus serial S7. The deal is keyed
                // only by S7.
                broker.Pool.SendWork(ReplyWork.BuildSendOKReply("7", "K7", "", null));
                broker.Pool.SendWork(ReplyWork.BuildOrderOKReply(new[] { "K7", "O7" }, "S7", "O7", "", null));
                broker.Pool.SendWork(ReplyWork.BuildDealReply("S7", 1, 17000, "", "", null));
                // The pool must hold replies that match no order rather than process or drop them,
                // so after 200 ms nothing is recorded.
                Thread.Sleep(200);
                Assert.Empty(broker.Processed);

                // Registering under "7" releases the chain in order: send-OK joins 7 to K7,
                // order-OK then joins K7 to S7, and only then can the deal be found by S7.
                broker.Pool.OnOrderSend("7", order);
                broker.WaitProcessed(3);
                Assert.Equal(new[] { "Send", "Order", "Deal" }, broker.Processed);
                // One of three lots filled, so the order is partly filled, not all filled.
                Assert.Equal(OrderState.ParFilled, order.State);

                // 刪單回報以確認鍵 K7 與成交序號 S7 找到同一張單；已成交 1 口，剩下的 2 口算已刪。
                broker.Pool.OnOrderCancel("K7", order);
                broker.Pool.SendWork(ReplyWork.BuildCancelOKReply(new[] { "K7", "S7" }, 0, 17000, "", null));
                broker.WaitProcessed(4);
                Assert.Equal(OrderState.Canceled, order.State);
                Assert.Equal(2, order.CanceledQuantity);
            }
        }

        [Fact]
        public void AReplyForNoKnownOrderDoesNotHoldBackTheOthers()
        {
            TestEnvironment.Reset();
            using (PoolBroker broker = new PoolBroker())
            {
                // A two-lot order with negative quantity, sent under key "1".
                Order order = NewOrder(-2);
                broker.Pool.OnOrderSend("1", order);
                // Key "99" never matches an order; its reply must keep waiting without stopping
                // the key "1" replies queued behind it.
                broker.Pool.SendWork(ReplyWork.BuildSendOKReply("99", "K99", "", null));
                broker.Pool.SendWork(ReplyWork.BuildSendOKReply("1", "K1", "", null));
                broker.Pool.SendWork(ReplyWork.BuildDealReply("K1", 2, 17000, "", "", null));
                broker.WaitProcessed(2);
                // Gives the unmatched reply a chance to be processed late; the list must still
                // hold only the two kinds.
                Thread.Sleep(100);

                Assert.Equal(new[] { "Send", "Deal" }, broker.Processed);
                // A deal of 2 on a quantity of -2 fills the whole order, and FilledQuantity is
                // counted as a positive 2.
                Assert.Equal(OrderState.AllFilled, order.State);
                Assert.Equal(2, order.FilledQuantity);
            }
        }

        [Fact]
        public void SymbolTextSplitsIntoRootMonthsAndExchange()
        {
            // Dotted form is root.YYYYMM.exchange. O_SymbolCode keeps only the last two year
            // digits, giving CL2409, and M_Code drops the exchange.
            Symbol oversea = new Symbol("CL.202409.NYMEX");
            Assert.Equal(new object[] { "CL", 202409, "NYMEX", "CL2409", "CL.202409" },
                new object[] { oversea.SymbolID, oversea.YYYYMM, oversea.M_Exchange, oversea.O_SymbolCode, oversea.M_Code });

            // A slash adds a second month, stored in YYYYMM2. The default O_SymbolCode shortens
            // both months; SetOMonthFormat(YM) switches to full year-months.
            Symbol spread = new Symbol("TXO.202409/202410", "TAIFEX", MarketType.StockOption, CommodityCategory.OPTION);
            Assert.Equal(new object[] { "TXO", 202409, 202410, "TXO2409/2410" }, new object[] { spread.SymbolID, spread.YYYYMM, spread.YYYYMM2, spread.O_SymbolCode });
            spread.SetOMonthFormat(MonthFormat.YM);
            Assert.Equal("TXO202409/202410", spread.O_SymbolCode);

            // A bare code with no dot has month 0, and both codes equal the id itself.
            Symbol stock = new Symbol("2330", null, MarketType.bcTAIEX, CommodityCategory._null);
            Assert.Equal(new object[] { "2330", 0, "2330", "2330" }, new object[] { stock.SymbolID, stock.YYYYMM, stock.O_SymbolCode, stock.M_Code });

            // A month part with a non-digit throws ArgumentException, while a four-digit month
            // "2409" is widened to 202409.
            Assert.Throws<ArgumentException>(() => new Symbol("CL.2024X9.NYMEX"));
            Assert.Equal(202409, new Symbol("CL.2409").YYYYMM);
        }

        [Fact]
        public void CapitalSymbolTableConvertsBothWays()
        {
            // The table is read from an XML file in the SymbolConverter folder beside the test
            // binaries.
            var converter = new global::CapitalBroker.CapitalSymbolConverter(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SymbolConverter", "CapitalBroker.xml"));

            // Listed roots become their table codes plus a two-digit month; a spread appends the
            // second month after a slash. An unlisted root is passed through with the full month.
            Assert.Equal("TX12", converter.GetSymbolString_FenviviaToCapital("TXF", "202412"));
            Assert.Equal("MTX12/01", converter.GetSymbolString_FenviviaToCapital("MXF", "202412", "202501"));
            Assert.Equal("ABC202412", converter.GetSymbolString_FenviviaToCapital("ABC", "202412"));
            // 兩碼月份補上年份：12 月不會早於本月，所以是今年。
            Assert.Equal("TXF." + DateTime.Now.ToString("yy") + "12", converter.GetSymbolString_CapitalToFenvivia("TX12"));
            // In the reverse direction an unlisted root is split from its digits and gets a dot,
            // and a slash spread keeps both four-digit months.
            Assert.Equal("ABC.2412/2501", converter.GetSymbolString_CapitalToFenvivia("ABC2412/2501"));
            // A code with no month digits cannot be split and throws ArgumentException.
            Assert.Throws<ArgumentException>(() => converter.GetSymbolString_CapitalToFenvivia("TX"));
        }

        [Fact]
        public void LogUploadKeepsOnlyTheLastDaysFiles()
        {
            // The attribute gathers files from the CapitalLog folder under the application startup
            // path, so the test writes there.
            string dir = Path.Combine(Application.StartupPath, "CapitalLog");
            Directory.CreateDirectory(dir);
            string recent = Path.Combine(dir, "recent.log"), old = Path.Combine(dir, "old.log");
            File.WriteAllText(recent, "");
            File.WriteAllText(old, "");
            // Backdating the write time by four days puts the old file outside the span of days
            // the attribute collects, while the new file stays inside it.
            File.SetLastWriteTime(old, DateTime.Now.AddDays(-4));

            string[] files = new global::CapitalBroker.CapitalLogUploadAttribute().LogFiles.ToArray();
            Assert.Contains(recent, files);
            Assert.DoesNotContain(old, files);
        }
    }
}
