/*
 * Checks that starting the program loads reference prices from the *_SYMBS.txt files in the data
 * folder picked by the future settings. It also checks that a missing folder is reported through
 * the loader's static OnError event. Each test resets the registry and GlobalData paths in its
 * constructor and runs Program.Start once, disposing it at once. It then queries
 * DatafeedSYMBSLoader.GetValue or inspects the errors it collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.PELRATOR;
using Core.Setting;
using Core.Tests.Support;
using Microsoft.Win32;
using Xunit;

namespace Core.Tests.Start
{
    /// <summary>
    /// 程式啟動時以期貨設定的 MultiCharts 版本（登錄的 MultiChartsKind，沒有時 SIM）載入盤前參考價。
    /// </summary>
    public class DatafeedSYMBSLoaderTests
    {
        public DatafeedSYMBSLoaderTests()
        {
            // xUnit builds a new instance for each test, so every test starts without the registry
            // values an earlier test saved.
            TestEnvironment.Reset();
        }

        // 載入器的規則：共用應用程式資料夾 + 各版本固定的子資料夾（SIM 不分位元）。
        // Mono 的共用應用程式資料夾固定是 /usr/share，測試需能寫入 /usr（CI 以 root 執行）。
        static readonly string SimFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\TS Support\\MultiCharts\\";

        [Fact]
        public void LoadsTheReferencePricesOfItsKindsFolder()
        {
            Directory.CreateDirectory(SimFolder);
            try
            {
                // The rows cover cases the loader is expected to drop. A second TXFF1 row must not
                // replace the first value, 21500. A row with too few fields and several other
                // symbols must also be missing afterwards.
                File.WriteAllLines(Path.Combine(SimFolder, "TAIFEX_SYMBS.txt"), new[]
                {
                    "0,TXFF1,台指近,21500,,,,,,2",
                    "0,TXFF2,台指次,21550,,,,,,2",
                    "0,MXFF1,小台一般,21490,,,,,,1",
                    "0,TXFF1_TXFG1,價差,50,,,,,,2",
                    "0,TXFF3,台指三,21600,,,,,,2",
                    "0,TXFF1,重複,99999,,,,,,2",
                    "0,SHORT1,短,1",
                });
                // A second file with the _SYMBS.txt suffix is read too, so MXFF2 is expected.
                // notes.txt holds a well-formed row under a different name, so ZZZZ1 must stay
                // absent.
                File.WriteAllText(Path.Combine(SimFolder, "OTHER_SYMBS.txt"), "0,MXFF2,小台次,21400,,,,,,2\n");
                File.WriteAllText(Path.Combine(SimFolder, "notes.txt"), "0,ZZZZ1,略過,1,,,,,,2\n");

                using (Program.Start())
                { }

                Core.GlobalData.GlobalData data = Core.GlobalData.GlobalData.GetInstance();
                // Until MCHasContinueApply is set, GetValue is expected to answer null even for a
                // symbol that was loaded.
                Assert.Null(DatafeedSYMBSLoader.GetValue("TXFF1"));
                data.MCHasContinueApply = true;
                try
                {
                    Assert.Equal("21500", DatafeedSYMBSLoader.GetValue("TXFF1"));
                    Assert.Equal("21550", DatafeedSYMBSLoader.GetValue("TXFF2"));
                    Assert.Equal("21400", DatafeedSYMBSLoader.GetValue("MXFF2"));
                    foreach (string dropped in new[] { "MXFF1", "TXFF1_TXFG1", "TXFF3", "SHORT1", "ZZZZ1" })
                        Assert.Null(DatafeedSYMBSLoader.GetValue(dropped));
                }
                finally
                {
                    // GlobalData is one shared instance, so the flag is cleared in finally to keep
                    // it from leaking into later tests.
                    data.MCHasContinueApply = false;
                }
            }
            finally
            {
                // Deletes the whole folder tree so the next run of this test does not find the old
                // files.
                Directory.Delete(SimFolder, true);
            }
        }

        [Fact]
        public void MissingFolderIsReportedThroughOnError()
        {
            // No folder is created here; the registry kind points the loader at a folder that does
            // not exist.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TestEnvironment.RegPath + "\\Future"))
                key.SetValue("MultiChartsKind", "KGI");
            List<string> errors = new List<string>();
            Action<string> onError = errors.Add;
            DatafeedSYMBSLoader.OnError += onError;
            try
            {
                using (Program.Start())
                { }
            }
            finally
            {
                // OnError is static, so the handler is removed even if Start throws, keeping later
                // tests from adding to this list.
                DatafeedSYMBSLoader.OnError -= onError;
            }
            // The expected folder depends on whether the process is 64-bit (IntPtr.Size 8),
            // matching the path the loader is expected to report.
            string folder = IntPtr.Size == 8 ? "\\TS Support\\KGI MultiCharts64\\" : "\\TS Support\\KGI MultiCharts\\";
            Assert.Equal(new[] { "錯誤 (行: 0): 找不到資料夾路徑 | 內容: " + Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + folder }, errors);
        }
    }
}
