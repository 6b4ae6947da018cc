/*
 * Points GlobalData at a registry key and log folder unique to the test process, then clears the
 * registry values earlier tests left behind.
 */
using System.IO;
using System.Reflection;
using MileRen;
using Microsoft.Win32;

namespace Core.Tests.Support
{
    /// <summary>
    /// 讓測試在自己的登錄機碼與 Log 資料夾下執行，如同程式啟動時設定 GlobalData。
    /// 路徑帶行程編號：同一台機器上同時跑的測試不會清掉彼此的設定。
    /// </summary>
    public static class TestEnvironment
    {
        /// <summary>
        /// The process id keeps test runs on the same machine in separate keys.
        /// </summary>
        public static readonly string RegPath = @"Software\Core.Tests\" + System.Diagnostics.Process.GetCurrentProcess().Id;

        public static string LogPath { get; } = Path.Combine(Path.GetTempPath(), "Core.Tests.Log", System.Diagnostics.Process.GetCurrentProcess().Id.ToString());

        /// <summary>設定 GlobalData 的路徑並清掉先前測試存下的登錄值。</summary>
        public static void Reset()
        {
            Core.GlobalData.GlobalData data = Core.GlobalData.GlobalData.GetInstance();
            data.ApplicationRegPath = RegPath;
            data.LogDefaultPath = LogPath;
            Directory.CreateDirectory(LogPath);
            // SKCom 每查一筆庫存後停 10 秒（券商 API 的查詢間隔），替代品不需要：
            // 設定登入後查詢的庫存不會排到後面的測試。
            typeof(SKCom).GetProperty("_queryFunctionWaitSeconds", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SKCom.GetInstance(), 0);
            // Mono 稍後才把沒關閉的機碼（如 CapitalBroker 建構時開的）寫回檔案，刪到一半可能又多出子機碼：再試。
            for (int i = 0; ; i++)
            {
                // Passing false means a missing key is not an error. The filter retries up to 20
                // times with 100 ms pauses and lets the 21st failure propagate.
                try { Registry.CurrentUser.DeleteSubKeyTree(RegPath, false); return; }
                catch (System.InvalidOperationException) when (i < 20) { System.Threading.Thread.Sleep(100); }
            }
        }
    }
}
