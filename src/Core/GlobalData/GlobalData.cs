/*
 * Holds process-wide settings and lookup tables in one lazily created shared object, reached
 * through GetInstance instead of a constructor. The derived paths are rebuilt on each read, so
 * they follow later changes to the values they use.
 */
using FenviviaCollections;
using System;
using System.IO;

namespace Core.GlobalData
{
    public class GlobalData
    {
        private static GlobalData _instance;
        private static object _globalDataLocker = new object();

        public string ApplicationRegPath { get; set; } = string.Empty;
        public string LogDefaultPath { get; set; } = string.Empty;
        public ThreadSafeDictionary<string, int> StrategySymbolTraderIDs =
            new ThreadSafeDictionary<string, int>();
        public ThreadSafeDictionary<int, string> TraderMCSymbols = new ThreadSafeDictionary<int, string>();

        public string DiscordWebhook { get; set; } = string.Empty;
        public string TelegramAPI { get; set; } = string.Empty;
        public string TelegramChatID { get; set; } = string.Empty;

        private GlobalData()
        {
        }

        public static GlobalData GetInstance()
        {
            // The outer check skips the lock once the instance exists, and the inner check stops
            // two threads that both passed the outer check from each creating one.
            if (_instance == null)
            {
                lock (_globalDataLocker)
                {
                    if (_instance == null)
                    {
                        _instance = new GlobalData();
                    }
                }
            }

            return _instance;
        }

        /// <summary>
        /// The trailing backslash lets callers append a bare file name.
        /// </summary>
        public string RunningDirectoryPath =>
            AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "\\";

        public bool IsWriteWashLog { get; set; }

        public bool StrategyPermissions { get; set; }

        public string LineNotifyToken { get; set; }

        public bool FenviviaPlusPermissions { get; set; }

        /// <summary>
        /// Recomputed on each read from the current LogDefaultPath.
        /// </summary>
        public string ShelvesLogPath => this.LogDefaultPath + "\\ShelvesLog.record";
        public bool VerifyOnStart { get; set; }
        public bool MCKindHasStrategyPermission { get; set; }
        public bool MCKindHasNotify { get; set; }
        public bool MCHasContinueApply { get; set; }

        public bool DoesSystemLockExist()
        {
            // Only the file's presence in the running directory matters here, not its content.
            return File.Exists(Path.Combine(RunningDirectoryPath, "systemLock.qa"));
        }
    }
}
