/*
 * Defines the delegate signatures PELRATOR uses for its callbacks and keeps recent log and
 * strategy entries in bounded queues. It also holds static order-id state and a static loader for
 * `*_SYMBS.txt` files. The loader picks a ProgramData folder from the broker kind and builds a
 * key-to-price map from qualifying lines. It swaps the map in under a lock and re-arms a one-shot
 * timer so the files are read again at each next 06:00. `GetValue` reads that map only when the
 * global `MCHasContinueApply` flag is set, and all problems are reported through `OnError` rather
 * than thrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Core.BaseBroker;
using Core.GlobalData;
using Core.Setting;
using Logger;

namespace Core.PELRATOR
{
    //----------------------------------------------------------------------------------------------
    // PELRATOR
    public partial class PELRATOR : IDisposable
    {
        public delegate void DealReply(MasterOrder masterOrder, string orderNo, Core.BaseBroker.DealReplyData deal, string message);
        public delegate void OrderReply(MasterOrderState state, int orderId, string orderNo, double orderPrice, double triggerPrice, string message);
        public delegate void QueryOrderReply(Core.BaseBroker.Order[] orders, BrokerWrapper broker);
        public delegate void QueryInventoryReply(Core.BaseBroker.RpInventory[] deals, BrokerWrapper broker);

        public delegate string RequestMCTPVersionString();

        public delegate void PELRATORNormalLogEventHandler(string log);

        public delegate void AccountList(string broker, string[] accounts, string msg);

        public delegate void BrokerState(StateFlag flag, string message);

        public delegate void WashSubscribeQuotation(string exch, string symbol);

        public delegate void OnExternalModifyOKEvent(int orderID, double newPrice, double newTriggerPrice,
                                                     int newQuantity);

        /// <summary>
        /// The failure callback carries the values its parameters label as original, while the
        /// success callback above carries the new ones, so a handler gets both sets of price,
        /// trigger price and quantity.
        /// </summary>
        public delegate void OnModifyOrderFailedEvent(int orderID, double oriPrice, double oriTriggerPrice,
                                                      int oriQuantity);

        public delegate void OnNeedMCTPCloseConnectionEvent();

        /// <summary>
        /// Each log entry goes into two queues, and each is capped at LOGINFOS_APP_MAX by this
        /// method. When a queue is full, its oldest entry is dropped before the new one is added.
        /// For example, with a cap of 3 and 3 entries, one is dequeued and the count returns to 3.
        /// </summary>
        private void Logger_OnWritten_ForAPPRecord(MCLogger.LogInfo log)
        {
            // The lock makes the Count check, dequeue and enqueue one step. A concurrent queue
            // alone would let two callers both see room and push past the cap.
            lock (_logInfosForAPPLocker)
            {
                // A null _logInfos returns before either queue is touched, so _logInfosForAPP is
                // also left unchanged.
                if (_logInfos == null)
                    return;

                if (_logInfos.Count >= LOGINFOS_APP_MAX)
                {
                    Logger.MCLogger.LogInfo oLog = null;
                    _logInfos.TryDequeue(out oLog);
                }
                _logInfos.Enqueue(log);

                if (_logInfosForAPP.Count >= LOGINFOS_APP_MAX)
                {
                    Logger.MCLogger.LogInfo oLog = null;
                    _logInfosForAPP.TryDequeue(out oLog);
                }
                _logInfosForAPP.Enqueue(log);
            }
        }

        /// <summary>
        /// Uses the same two-queue trim-then-enqueue pattern as the log handler, for strategy
        /// entries. It has its own lock, so log writes and strategy writes do not block each other.
        /// </summary>
        private void StrategyStateChangedForAPPRecord(Core.FenviviaPlusWeb.APPJson.StrategyLog_ForAPP slog)
        {
            lock (_strategyLogInfosForAPPLocker)
            {
                if (_strategyLogs == null)
                    return;

                if (_strategyLogs.Count >= LOGINFOS_APP_MAX)
                {
                    Core.FenviviaPlusWeb.APPJson.StrategyLog_ForAPP oLog = null;
                    _strategyLogs.TryDequeue(out oLog);
                }
                _strategyLogs.Enqueue(slog);

                if (_strategyLogsForAPP.Count >= LOGINFOS_APP_MAX)
                {
                    Core.FenviviaPlusWeb.APPJson.StrategyLog_ForAPP oLog = null;
                    _strategyLogsForAPP.TryDequeue(out oLog);
                }
                _strategyLogsForAPP.Enqueue(slog);
            }
        }

        /// <summary>
        /// 點選重新取得盤前幫助者請求時
        /// </summary>
        private void OnReloadSymbClick()
        {
            // The reload runs synchronously on the caller's thread, file reading included.
            DatafeedSYMBSLoader.Reload();
        }

        #region [--其他--]
        /// <summary>
        /// MC ORDER ID 鬥爭的鎖
        /// </summary>
        static object _MC_ORDER_ID_LOCK = new object();
        /// <summary>
        /// Static fields, so the order-id counter and its date are shared by every PELRATOR
        /// instance in the process.
        /// </summary>
        static DateTime _LAST_ORDERID_DATE = DateTime.Now.Date;
        static int _MC_ORDER_ID = 0;
        #endregion
    }

    public static class DatafeedSYMBSLoader
    {
        public static event Action<string> OnError;
        public static event Action<string> OnInfo;

        // 記憶體快取 (餵給你的 GetValue 用)
        private static readonly object _lockObj = new object();
        /// <summary>
        /// The map is never edited after it is published. ReloadData builds a fresh dictionary and
        /// replaces this reference, so a reader sees the whole old set or the whole new one.
        /// </summary>
        private static Dictionary<string, string> _cachedData = new Dictionary<string, string>();

        // 系統定時器
        private static System.Timers.Timer _reloadTimer;
        /// <summary>
        /// If Reload runs before Init, for example from OnReloadSymbClick, the path is chosen from
        /// this enum's default value.
        /// </summary>
        private static MCKind _currentBroker;

        // [初始化] 請在程式啟動時呼叫
        public static void Init(MCKind kind)
        {
            // The broker kind must be stored before Reload, because GetAppDataPath reads it.
            // Calling Init again reuses the existing timer rather than adding a second one.
            _currentBroker = kind;
            Reload();
            SetupTimerNextTrigger();
        }

        public static void Reload() => ReloadData();

        // [特異例規則] 獲取資料 (核心邏輯)
        public static string GetValue(string key)
        {
            //非盤前幫助者功能中，直接回NULL
            if (!GlobalData.GlobalData.GetInstance().MCHasContinueApply)
                return null;

            // Pairs with the reference swap in ReloadData, so a lookup never sees a half-replaced
            // map.
            lock (_lockObj)
            {
                if (_cachedData.TryGetValue(key, out string val))
                {
                    return val;
                }
                // A null result means either the flag is off or the key is absent, and callers
                // cannot tell these apart.
                return null;
            }
        }

        // --- 以下為自動更新邏輯 ---

        // 計算並設定下一個 06:00 的觸發時間
        private static void SetupTimerNextTrigger()
        {
            // The timer is aimed at the next 06:00. At 05:30 the wait is 30 minutes, or 1,800,000
            // ms. At 07:00 the target moves to tomorrow, 23 hours away. At exactly 06:00:00 the
            // target is now, so the wait is 0 and falls back to 1000 ms.
            try
            {
                double msToWait = 0;
                DateTime now = DateTime.Now;
                DateTime target = now.Date.AddHours(6); // 今天 06:00

                if (now > target)
                {
                    target = target.AddDays(1); // 如果超過今天 06:00，則設為明天
                }

                msToWait = (target - now).TotalMilliseconds;

                // 防呆：如果有任何負數或異常，預設 1 秒後執行
                if (msToWait <= 0) msToWait = 1000;

                // 重設定時器
                if (_reloadTimer == null)
                {
                    _reloadTimer = new System.Timers.Timer();
                    _reloadTimer.Elapsed += OnTimerElapsed;
                    // Because the timer fires only once, OnTimerElapsed must re-arm it, or no
                    // further reloads happen.
                    _reloadTimer.AutoReset = false; // 每次只觸發一次，因為要動態調整下次時間
                }

                _reloadTimer.Interval = msToWait;
                _reloadTimer.Start();
            }
            catch (Exception ex)
            {
                TriggerError("設定定時器失敗", 0, ex.Message);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so OnInfo and OnError handlers may be raised off the
        /// thread that called Init.
        /// </summary>
        private static void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // 1. 執行重讀
            Reload();

            // 2. 重新設定 "明天" 的時間
            SetupTimerNextTrigger();
        }

        /// <summary>
        /// When the folder is missing or reading throws, the method returns without replacing the
        /// cache, so the previous data stays in use.
        /// </summary>
        private static void ReloadData()
        {
            OnInfo?.Invoke("開始讀取 SYMBS 檔案...");
            Dictionary<string, string> newData = new Dictionary<string, string>();

            // --- 自動判斷 AppData 路徑 ---
            string appDataPath = GetAppDataPath(_currentBroker);

            if (!Directory.Exists(appDataPath))
            {
                TriggerError("找不到資料夾路徑", 0, appDataPath);
                return;
            }

            try
            {
                // 掃描所有 *_SYMBS.txt
                string[] files = Directory.GetFiles(appDataPath, "*_SYMBS.txt", SearchOption.TopDirectoryOnly);

                foreach (var file in files)
                {
                    var dataList = ProcessFile(file);
                    foreach (var item in dataList)
                    {
                        // Across files the first value for a key wins. The order
                        // Directory.GetFiles returns files in is not guaranteed, so which file
                        // wins a duplicate can vary.
                        if (!newData.ContainsKey(item.Key))
                            newData.Add(item.Key, item.Value);
                    }
                }

                lock (_lockObj)
                {
                    _cachedData = newData;
                }
            }
            catch (Exception ex)
            {
                TriggerError("重讀資料過程發生例外", 0, ex.Message);
            }
        }

        /// <summary>
        /// Builds one file's map. A bad line is reported with its line number and skipped. If the
        /// file itself fails, the pairs collected so far are still returned. FileShare.ReadWrite
        /// lets the read proceed while another process has the file open for writing.
        /// </summary>
        private static Dictionary<string, string> ProcessFile(string filePath)
        {
            Dictionary<string, string> prices = new Dictionary<string, string>();
            int lineNum = 0;
            string line = null;

            try
            {
                if (!File.Exists(filePath))
                    return prices;

                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                {
                    while ((line = sr.ReadLine()) != null)
                    {
                        lineNum++;
                        if (string.IsNullOrWhiteSpace(line)) continue;

                        try
                        {
                            string[] parts = line.Split(',');
                            // At least 10 comma-separated fields are needed, because index 9 is
                            // read.
                            if (parts.Length <= 9) continue;

                            // 半盤或盤後，且不是價差商品時執行
                            if (string.Equals(parts[9], "2", StringComparison.Ordinal) && parts[1].IndexOf('_') == -1)
                            {
                                // A line is kept only if field 9 is exactly "2" and field 1 has no
                                // underscore and ends in 1 or 2. For example,
                                // "a,XY1,b,123.5,c,d,e,f,g,2" stores XY1 → "123.5", and XY3 or
                                // XY_1 would be skipped. The value stays a string and is not
                                // parsed.
                                if (parts[1].EndsWith("1", StringComparison.Ordinal) || parts[1].EndsWith("2", StringComparison.Ordinal))
                                {
                                    string orgID = parts[1];

                                    string eqPrice = parts[3];

                                    // 確認字典中是否有此商品，如果沒有則新增
                                    if (!prices.ContainsKey(orgID))
                                    {
                                        // 新增到字典中
                                        prices.Add(orgID, eqPrice);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            TriggerError(ex.Message, lineNum, line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TriggerError("檔案讀取失敗: " + ex.Message, 0, filePath);
            }
            return prices;
        }

        // 自動判斷路徑的輔助方法
        private static string GetAppDataPath(MCKind kind)
        {
            // 基礎路徑: %PROGRAMDATA%
            string basePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            // 判斷 OS 位元
            bool isX64 = IsWin64();

            // 依據定義的 Enum 決定後續路徑
            string specificPath = "";

            switch (kind)
            {
                case MCKind.FenviviaBrok:
                    specificPath = isX64 ? "\\TS Support\\MultiCharts64\\" : "\\TS Support\\MultiCharts\\";
                    break;
                case MCKind.CONCORD:
                    specificPath = isX64 ? "\\TS Support\\Concord MultiCharts64\\" : "\\TS Support\\Concord MultiCharts\\";
                    break;
                case MCKind.YUANTA:
                    specificPath = isX64 ? "\\TS Support\\Yuanta MultiCharts64\\" : "\\TS Support\\Yuanta MultiCharts\\";
                    break;
                case MCKind.HUANAN:
                    specificPath = isX64 ? "\\TS Support\\HuaNan MultiCharts64\\" : "\\TS Support\\HuaNan MultiCharts\\";
                    break;
                case MCKind.PRESIDENT:
                    specificPath = isX64 ? "\\TS Support\\President MultiCharts64\\" : "\\TS Support\\President MultiCharts\\";
                    break;
                case MCKind.CAPITAL:
                    specificPath = isX64 ? "\\TS Support\\Capital MultiCharts64\\" : "\\TS Support\\Capital MultiCharts\\";
                    break;
                case MCKind.KGI:
                    specificPath = isX64 ? "\\TS Support\\KGI MultiCharts64\\" : "\\TS Support\\KGI MultiCharts\\";
                    break;
                case MCKind.MASTERLINK:
                    specificPath = isX64 ? "\\TS Support\\MasterLink MultiCharts64\\" : "\\TS Support\\MasterLink MultiCharts\\";
                    break;
                default:
                    specificPath = "\\TS Support\\MultiCharts\\";
                    break;
            }

            return basePath + specificPath;
        }

        private static void TriggerError(string reason, int lineNum, string content)
        {
            OnError?.Invoke($"錯誤 (行: {lineNum}): {reason} | 內容: {content}");
        }

        private static bool IsWin64() => IntPtr.Size == 8;
    }
}
