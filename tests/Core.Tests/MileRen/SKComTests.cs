/*
 * Tests for SKCom and the domestic and overseas symbol converters after a login. Each converter
 * has to be started and then asked for commodities before it reports Completed. The converters and
 * SKCom are mostly reached through shared Instance or GetInstance objects, so their state carries
 * across tests. Waits pump the message loop for up to 15 seconds. Private members are reached by
 * reflection to change a wait or to hold a lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using CydaTo;
using Core.Tests.Support;
using MileRen;
using Xunit;

namespace Core.Tests.MileRen
{
    // 經由 SKCom 與兩個商品轉換器，跑在 stubs/ 的券商 API 替代品與程式旁的 BrokerApiData.txt 上。
    public class SKComTests
    {
        const string Id = "A123456789";

        static void Login()
        {
            // A return value of 0 is taken as a successful login.
            Assert.Equal(0, SKCom.GetInstance().CenterLib.SKCenterLib_Login(Id, "1234"));
        }

        static void WaitFor(Func<bool> done)
        {
            Assert.True(Dialogs.PumpUntil(done, 15000), "等候逾時");
        }

        /// <summary>
        /// Start comes before RequestCommodity, and the table is ready only once Completed is true.
        /// Instance is shared, so a later call may get a table that is already loaded.
        /// </summary>
        static SKFutureSymbolConverter LoadedFutureConverter()
        {
            Login();
            SKFutureSymbolConverter converter = SKFutureSymbolConverter.Instance;
            converter.Start();
            converter.RequestCommodity();
            WaitFor(() => converter.Completed);
            return converter;
        }

        [Fact]
        public void DomesticFuturesCodeTableLoadsAndConvertsBothWays()
        {
            SKFutureSymbolConverter converter = LoadedFutureConverter();

            // Futures map both ways between TXFL4 and TX12. Option codes map too, so TXO17500X4
            // gives TXO17500P12 and TXO17500C12 gives TXO17500L4.
            Assert.Equal("TX12", converter.GetCapitalCode("TXFL4"));
            Assert.Equal("TXFL4", converter.GetExchangeCode("TX12"));
            Assert.Equal("TXO17500P12", converter.GetCapitalCode("TXO17500X4"));
            Assert.Equal("TXO17500L4", converter.GetExchangeCode("TXO17500C12"));
        }

        [Fact]
        public void AfterHoursCodesAreLeftOutAndUnknownCodesComeBackUnchanged()
        {
            SKFutureSymbolConverter converter = LoadedFutureConverter();

            // 盤後的 TX12AM 在資料裡排在同一個交易所代碼 TXFL4 的 TX12 前面，不進對照表。
            Assert.Equal("TX12AM", converter.GetExchangeCode("TX12AM"));
            // Unknown codes come back unchanged, and so does an empty string.
            Assert.Equal("XYZ", converter.GetCapitalCode("XYZ"));
            Assert.Equal("", converter.GetExchangeCode(""));
        }

        [Fact]
        public void ANewConverterConnectsOnItsFirstRequestAndWaitsForALateReply()
        {
            BrokerApi.DataFile = BrokerApi.DataFile; // 從頭開始：報價尚未連線
            Login();
            // The non-public constructor is called through reflection to get a fresh converter
            // rather than the shared Instance.
            SKFutureSymbolConverter converter = (SKFutureSymbolConverter)Activator.CreateInstance(typeof(SKFutureSymbolConverter), true);
            List<string> messages = new List<string>();
            converter.OnMsg += m => { lock (messages) messages.Add(m); };
            converter.Start();
            Thread.Sleep(1000); // 佇列是空的：還不連線
            // 回覆在送出請求兩秒後才處理。
            lock (Private.Field<object>(converter, "_responseLocker"))
            {
                converter.RequestCommodity();
                // The lock is held while waiting for CommodityFinding. The two-second sleep then
                // delays handling of the reply until the lock is released.
                WaitFor(() => converter.ConnectStatus == SKSymbolConverterBase.EState.CommodityFinding);
                Thread.Sleep(2000);
            }
            WaitFor(() => converter.Completed);

            // A reply that arrives late must not lead to a timeout message.
            lock (messages) Assert.DoesNotContain(messages, m => m.Contains("逾時"));
        }

        [Fact]
        public void OverseaProductTableLoads()
        {
            Login();
            SKOverseaFutureSymbolConverter converter = SKOverseaFutureSymbolConverter.Instance;
            converter.Start();
            converter.RequestCommodity();
            // The wait also requires ZB2412 to be in the table, not only Completed.
            WaitFor(() => converter.Completed && SKOverseaFutureSymbolConverter._OVERSEA_PRODUCTS.ContainsKey("ZB2412"));

            Assert.Equal("CME;芝加哥商業交易所;ES;E-mini S&P 500;202412;0.25;1;0;0", SKOverseaFutureSymbolConverter._OVERSEA_PRODUCTS["ES2412"]);
            Assert.True(SKOverseaFutureSymbolConverter._OVERSEA_PRODUCTS.ContainsKey("CL2501"));
        }

        [Fact]
        public void RefusedPositionQueryReportsTheCodeAndItsText()
        {
            Login();
            List<string> results = new List<string>();
            // A private instance property on SKCom. It is set to 2 here and set back to 0 in
            // finally, so later tests on the shared instance do not wait.
            PropertyInfo wait = typeof(SKCom).GetProperty("_queryFunctionWaitSeconds", BindingFlags.Instance | BindingFlags.NonPublic);
            wait.SetValue(SKCom.GetInstance(), 2);
            try
            {
                // B223456789 的帳號，以 A123456789 查詢。
                SKCom.GetInstance().SendQueryWork(EMarketType.Twf, Id, "F0200002345678", m => { lock (results) results.Add(m); });
                // The refused query must give exactly one result.
                WaitFor(() => { lock (results) return results.Count == 1; });
                // 查詢後的間隔中，再排一筆查詢不必等間隔結束（畫面執行緒不會停住）。
                Stopwatch watch = Stopwatch.StartNew();
                // The callback is null here, so only the time the call takes is checked.
                SKCom.GetInstance().SendQueryWork(EMarketType.Twf, Id, "F0200002345678", null);
                // The call has to return within one second even though the wait is two seconds.
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(1), watch.Elapsed.ToString());
            }
            finally
            {
                wait.SetValue(SKCom.GetInstance(), 0);
            }

            // The regex captures the numeric code and the text after it.
            Match fail = Regex.Match(results[0], @"^QueryInventory\(F0200002345678\): Future Fail, \[(\d+)\] (.+)$");
            Assert.True(fail.Success, results[0]);
            Assert.NotEqual("0", fail.Groups[1].Value);
            // The text shown must equal what GetCodeMessage gives for that code.
            Assert.Equal(SKCom.GetInstance().GetCodeMessage(int.Parse(fail.Groups[1].Value)), fail.Groups[2].Value);
        }

        [Fact]
        public void DisposeStopsTheQueryThread()
        {
            // A new SKCom is built directly, so the shared instance is not disposed.
            SKCom com = new SKCom();
            Thread thread = Private.Field<Thread>(com, "_queryThread");

            com.Dispose();

            // Join returns true only if the query thread ended within two seconds.
            Assert.True(thread.Join(2000));
        }
    }
}
