using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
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
        const string FutureAccount = "F0200001234567";
        const string OverseaAccount = "F0200007654321";
        const string StockAccount = "9A950012345";

        static void Login()
        {
            Assert.Equal(0, SKCom.GetInstance().CenterLib.SKCenterLib_Login(Id, "1234"));
        }

        static void WaitFor(Func<bool> done)
        {
            Assert.True(Dialogs.PumpUntil(done, 15000), "等候逾時");
        }

        static SKFutureSymbolConverter LoadedFutureConverter()
        {
            Login();
            SKFutureSymbolConverter converter = SKFutureSymbolConverter.Instance;
            converter.Start();
            converter.RequestCommodity();
            WaitFor(() => converter.Completed);
            return converter;
        }

        // 委託的結構帶 [TypeIdentifier]，從別的組件參考時 Roslyn 看不到它們，所以經由反射送單。
        static void Send(string method, string structName, params object[] fields)
        {
            Type type = typeof(SKOrderLib).Assembly.GetType("CydaTo." + structName);
            object order = Activator.CreateInstance(type);
            for (int i = 0; i < fields.Length; i += 2)
                type.GetField((string)fields[i]).SetValue(order, fields[i + 1]);
            object[] args = { Id, true, order, null };
            Assert.Equal(0, typeof(SKOrderLib).GetMethod(method).Invoke(SKCom.GetInstance().OrderLib, args));
        }

        // SKCom 的查詢執行緒每查一筆停 10 秒；測試時改成 0，查完還原。
        internal static void QueryWithoutPause(Action<SKCom> queue, Func<bool> done)
        {
            SKCom com = SKCom.GetInstance();
            PropertyInfo pause = typeof(SKCom).GetProperty("_queryFunctionWaitSeconds", BindingFlags.Instance | BindingFlags.NonPublic);
            object seconds = pause.GetValue(com);
            pause.SetValue(com, 0);
            try
            {
                queue(com);
                WaitFor(done);
            }
            finally
            {
                pause.SetValue(com, seconds);
            }
        }

        [Fact]
        public void DomesticFuturesCodeTableLoadsAndConvertsBothWays()
        {
            SKFutureSymbolConverter converter = LoadedFutureConverter();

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
            Assert.Equal("XYZ", converter.GetCapitalCode("XYZ"));
            Assert.Equal("", converter.GetExchangeCode(""));
        }

        [Fact]
        public void OverseaProductTableLoads()
        {
            Login();
            SKOverseaFutureSymbolConverter converter = SKOverseaFutureSymbolConverter.Instance;
            converter.Start();
            converter.RequestCommodity();
            WaitFor(() => converter.Completed && SKOverseaFutureSymbolConverter._OVERSEA_PRODUCTS.ContainsKey("ZB2412"));

            Assert.Equal("CME;芝加哥商業交易所;ES;E-mini S&P 500;202412;0.25;1;0;0", SKOverseaFutureSymbolConverter._OVERSEA_PRODUCTS["ES2412"]);
            Assert.True(SKOverseaFutureSymbolConverter._OVERSEA_PRODUCTS.ContainsKey("CL2501"));
        }

        [Fact]
        public void QueuedPositionQueryOfEachMarketComesBackThroughSKComEvents()
        {
            BrokerApi.DataFile = BrokerApi.DataFile; // 從頭開始：沒有別的測試留下的庫存
            Login();
            SKCom com = SKCom.GetInstance();
            Send("SendFutureOrder", "FUTUREORDER", "bstrFullAccount", FutureAccount, "bstrStockNo", "TX12", "bstrPrice", "M", "nQty", 2);
            Send("SendOverseaFutureOrder", "OVERSEAFUTUREORDER", "bstrFullAccount", OverseaAccount, "bstrExchangeNo", "CME", "bstrStockNo", "ES",
                "bstrYearMonth", "202412", "sSpecialTradeType", (short)1, "nQty", 1);
            Send("SendStockOrder", "STOCKORDER", "bstrFullAccount", StockAccount, "bstrStockNo", "2330", "bstrPrice", "M", "nQty", 1000);

            List<string> records = new List<string>();
            List<string> results = new List<string>();
            SKCom.SKComOnOpenInterestWithDetails onFuture = data => { lock (records) records.Add("TF|" + data); };
            SKCom.SKComOnOverseaFutureOpenInterest onOversea = data => { lock (records) records.Add("OF|" + data); };
            SKCom.SKComOnRealBalanceReport onStock = data => { lock (records) records.Add("TS|" + data); };
            com.SKCom_OnOpenInterestWithDetails += onFuture;
            com.SKCom_OnOverseaFutureOpenInterestWithDetails += onOversea;
            com.SKCom_OnRealBalanceReport += onStock;
            try
            {
                QueryWithoutPause(c =>
                {
                    c.SendQueryWork(EMarketType.Twf, Id, FutureAccount, m => { lock (results) results.Add(m); });
                    c.SendQueryWork(EMarketType.Frf, Id, OverseaAccount, m => { lock (results) results.Add(m); });
                    c.SendQueryWork(EMarketType.Tws, Id, StockAccount, m => { lock (results) results.Add(m); });
                }, () => { lock (records) return records.FindAll(r => r.EndsWith("|##")).Count == 3; });
            }
            finally
            {
                com.SKCom_OnOpenInterestWithDetails -= onFuture;
                com.SKCom_OnOverseaFutureOpenInterestWithDetails -= onOversea;
                com.SKCom_OnRealBalanceReport -= onStock;
            }

            Assert.Equal(new[] {
                "QueryInventory($" + FutureAccount + "): Future OK",
                "QueryInventory($" + OverseaAccount + "): OverSeaFuture OK",
                "QueryInventory($" + StockAccount + "): Stock OK" }, results);
            Assert.Contains(records, r => r.StartsWith("TF|TF," + FutureAccount + ",TX12,") && r.Split(',').Length == 12);
            Assert.Contains(records, r => r.StartsWith("OF|CME,," + OverseaAccount + ",ES     202412,") && r.Split(',').Length == 13);
            Assert.Contains(records, r => r.StartsWith("TS|TS," + StockAccount + ",2330,"));
        }

        [Fact]
        public void RefusedPositionQueryReportsTheCodeAndItsText()
        {
            Login();
            List<string> results = new List<string>();
            // B223456789 的帳號，以 A123456789 查詢。
            QueryWithoutPause(c => c.SendQueryWork(EMarketType.Twf, Id, "F0200002345678", m => { lock (results) results.Add(m); }),
                () => { lock (results) return results.Count == 1; });

            Match fail = Regex.Match(results[0], @"^QueryInventory\(\$F0200002345678\): Future Fail, \[\$(\d+)\] \$(.+)$");
            Assert.True(fail.Success, results[0]);
            Assert.NotEqual("0", fail.Groups[1].Value);
            Assert.Equal(SKCom.GetInstance().GetCodeMessage(int.Parse(fail.Groups[1].Value)), fail.Groups[2].Value);
        }
    }
}
