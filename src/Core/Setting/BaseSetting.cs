/*
 * Owns one trading module's registry-backed settings and its set of broker connections. The
 * constructor reads every value from HKCU\<ApplicationRegPath>\<module> and then the account list.
 * SaveRegistry, SaveAccList and SaveInventoryState each write their own part back. ConnectBrokers
 * reconciles _connections with the enabled entries: Connect creates a broker, wires its callbacks
 * and starts connecting, while DisconnectBroker flags a Connection stopped and tears it down. Each
 * Connection has a one-shot timer for its next scheduled reconnect, and a separate one-shot timer
 * cancels working orders at TimeToClearOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.BaseBroker;
using Core.Setting.BrokerConnect;
using Microsoft.Win32;

namespace Core.Setting
{
    /// <summary>
    /// 一個交易模組（期貨、證券）的設定與券商連線。設定存在登錄檔
    /// HKCU\&lt;GlobalData.ApplicationRegPath&gt;\&lt;模組&gt; 之下，每個項目一個值（其文字形式），建立時讀回。
    /// </summary>
    public abstract partial class BaseSetting
    {
        /// <summary>保護庫存等集合。</summary>
        public object _lock = new object();

        /// <summary>視窗標題【】中的文字。</summary>
        public string TitleFlag { get; }
        /// <summary>登錄檔中存的 MultiCharts 版本；沒有存時為 SIM。</summary>
        public MCKind MultiChartsKind { get; } = MCKind.SIM;

        public BrokerConnectInformationList BrokerConnectInformations { get; } = new BrokerConnectInformationList();
        public BrokerConnectStateList BrokerConnectStateList { get; } = new BrokerConnectStateList();

        public bool ReconnectEnable { get; set; }
        public int ReconnectWaitSeconds { get; set; } = 10;
        public bool EnableClearOrder { get; set; }
        public string TimeToClearOrder { get; set; } = "23:00:00";

        /// <summary>可下單的帳號；券商回報的帳號會加入並立即存檔。</summary>
        public List<AccRec> AccList { get; } = new List<AccRec>();

        private readonly string _module;
        /// <summary>執行中的連線，以 BrokerKey 為鍵。</summary>
        private readonly Dictionary<string, Connection> _connections = new Dictionary<string, Connection>();

        /// <summary>
        /// A Connection is dropped from _connections once Stopped. A scheduled job reconnects by
        /// building a fresh Connection, while OnConnectionState reconnects the same broker.
        /// </summary>
        private class Connection
        {
            public BrokerConnectInformation Info;
            public BaseBroker.BaseBroker Broker;
            public BrokerConnectState State;
            /// <summary>
            /// Fires once for the next scheduled job; ArmTimeJob replaces it each time.
            /// </summary>
            public Timer TimeJob;
            /// <summary>上一次執行的定時作業時間。</summary>
            public DateTime TimeJobAt;
            /// <summary>已切斷或已由新的連線取代：之後的回報不再處理。</summary>
            public volatile bool Stopped;
            /// <summary>券商回報過的委託單，清除未成交委託時由此找出還在委託中的。</summary>
            public readonly HashSet<Order> Orders = new HashSet<Order>();
        }

        /// <summary>清除未成交委託的計時器；沒有勾選時為 null。</summary>
        private Timer _clearOrderJob;

        /// <summary>
        /// 衍生類別的欄位初始值在此建構子之前就已設定，所以 LoadModules 可以直接讀入模組。
        /// </summary>
        protected BaseSetting(string module, string titleFlag)
        {
            _module = module;
            TitleFlag = titleFlag;

            // Values are read in this order: module sub-settings through LoadModules, then the
            // inventory settings and saved positions. The account list is reloaded last from its
            // own value.
            using (RegistryKey key = OpenKey())
            {
                MCKind kind;
                // A missing or unrecognised value leaves MultiChartsKind at SIM.
                if (Enum.TryParse(GetValue(key, "MultiChartsKind", ""), out kind))
                    MultiChartsKind = kind;
                BrokerConnectInformations.FromString(GetValue(key, "BrokerConnectInformations", ""));
                // Booleans are stored with bool.ToString(), so only the exact text "True" turns
                // them on.
                ReconnectEnable = GetValue(key, "ReconnectEnable", "False") == "True";
                int wait;
                if (int.TryParse(GetValue(key, "ReconnectWaitSeconds", ""), out wait))
                    ReconnectWaitSeconds = wait;
                EnableClearOrder = GetValue(key, "EnableClearOrder", "False") == "True";
                // Passing the current value as the default keeps 23:00:00 when nothing is stored.
                TimeToClearOrder = GetValue(key, "TimeToClearOrder", TimeToClearOrder);
                LoadModules(key);
                InventoryCommonSetting.FromString(GetValue(key, "InventoryCommonSetting", ""));
                LoadInventoryState(GetValue(key, "InventoryState", ""));
            }
            LoadAccList();
        }

        private RegistryKey OpenKey()
        {
            // CreateSubKey opens the key and creates it when absent, so a fresh install reads back
            // every default.
            return Registry.CurrentUser.CreateSubKey(GlobalData.GlobalData.GetInstance().ApplicationRegPath + "\\" + _module);
        }

        protected static string GetValue(RegistryKey key, string name, string defaultValue)
        {
            // Convert.ToString turns the default, or a value stored with a non-string type, into
            // text.
            return Convert.ToString(key.GetValue(name, defaultValue));
        }

        /// <summary>
        /// 讀入模組的設定：每個模組一行，例如 X.FromString(GetValue(key, "X", ""));
        /// </summary>
        protected virtual void LoadModules(RegistryKey key)
        { }

        /// <summary>
        /// 寫入模組的設定：每個模組一行，例如 key.SetValue("X", X.ToSerialize());
        /// </summary>
        protected virtual void SaveModules(RegistryKey key)
        { }

        public void SaveRegistry()
        {
            using (RegistryKey key = OpenKey())
            {
                key.SetValue("BrokerConnectInformations", BrokerConnectInformations.ToSerialize());
                key.SetValue("ReconnectEnable", ReconnectEnable.ToString());
                key.SetValue("ReconnectWaitSeconds", ReconnectWaitSeconds.ToString());
                key.SetValue("EnableClearOrder", EnableClearOrder.ToString());
                // A null TimeToClearOrder is written as an empty string.
                key.SetValue("TimeToClearOrder", TimeToClearOrder ?? "");
                SaveModules(key);
                key.SetValue("InventoryCommonSetting", InventoryCommonSetting.ToString());
            }
        }

        /// <summary>
        /// 由登錄檔重新讀入帳號清單（存的是以 ',' 分隔的 AccKey：分公司-帳號-子帳號）。
        /// </summary>
        public void LoadAccList()
        {
            lock (_lock)
            {
                string accKeys;
                using (RegistryKey key = OpenKey())
                    accKeys = GetValue(key, "AccList", "");
                // The list is rebuilt from the registry, so accounts added since the last
                // SaveAccList are discarded.
                AccList.Clear();
                foreach (string accKey in accKeys.Split(','))
                {
                    AccRec acc = FetchAccRec(accKey);
                    // Malformed keys are skipped, and an account listed twice is kept only once.
                    if (acc != null && !AccList.Contains(acc))
                        AccList.Add(acc);
                }
            }
        }

        /// <summary>
        /// 程式啟動時券商還沒回報帳號，所以由 AccKey 的三段建立（或取得已有的）帳號；格式不對時為 null。
        /// </summary>
        private static AccRec FetchAccRec(string accKey)
        {
            string[] parts = accKey.Split('-');
            // Accounts created here have AccMarket.NONE, which IsOwnAccount accepts in every
            // module.
            return parts.Length == 3 ? AccRec.FetchAccRec(AccMarket.NONE, parts[0], parts[1], parts[2], null) : null;
        }

        public void SaveAccList()
        {
            lock (_lock)
            {
                using (RegistryKey key = OpenKey())
                    key.SetValue("AccList", string.Join(",", AccList.Select(acc => acc.AccKey)));
            }
        }

        #region 連線

        /// <summary>
        /// 連線每個啟用而尚未連線的連線，並切斷不再啟用的連線。程式啟動時與連線清單儲存後呼叫。
        /// </summary>
        public void ConnectBrokers()
        {
            // Connections whose entry is disabled or gone are disconnected. Enabled entries that
            // are already in _connections are left alone by Connect.
            List<BrokerConnectInformation> enabled = BrokerConnectInformations.Where(info => info.Enable).ToList();
            string[] keys;
            lock (_connections)
                keys = _connections.Keys.ToArray();
            DisconnectBroker(keys.Except(enabled.Select(info => info.BrokerKey)).ToArray());
            foreach (BrokerConnectInformation info in enabled)
                Connect(info, DateTime.MinValue);
            // DateTime.MinValue makes the next clear time count from now.
            ArmClearOrderJob(DateTime.MinValue);
        }

        /// <summary>
        /// timeJobAt：上一次執行的定時作業時間，下一個作業從它之後算起。
        /// </summary>
        private void Connect(BrokerConnectInformation info, DateTime timeJobAt)
        {
            Connection conn = new Connection { Info = info, TimeJobAt = timeJobAt };
            lock (_connections)
            {
                // Only the first Connect for a BrokerKey wins. A later enabled entry with the same
                // key is skipped, and so is a key that is already connected or failed.
                if (_connections.ContainsKey(info.BrokerKey))
                    return;
                // The entry is added before the broker exists, so a concurrent call sees the key
                // at once.
                _connections.Add(info.BrokerKey, conn);
                conn.State = BrokerConnectStateList.Fetch(info);
            }
            conn.State.Update(StateFlag.CS_CONNECTING, "");
            try
            {
                conn.Broker = BrokerManager.Manager.CreateBrokerInstance(info.Broker);
                if (conn.Broker == null)
                    throw new Exception("找不到下單元件 " + info.Broker);
                // All callbacks are attached before Init and Connect, so no reply from the first
                // session is missed. Each lambda captures this Connection, which lets stale
                // sessions be recognised through conn.Stopped.
                conn.Broker.OnConnectionState += (flag, message) => OnConnectionState(conn, flag, message);
                conn.Broker.OnCanTradeAccList += (accs, errmsg) => JoinAccList(conn, accs);
                // Every order reported on this connection is remembered for ClearOrders.
                conn.Broker.OnOrderReply += (flag, order, msg, qty) => { lock (conn.Orders) conn.Orders.Add(order); };
                HookInventory(conn);
                conn.Broker.Init(info.BrokerName);
                conn.Broker.Connect(info.CloneConnectParam());
            }
            catch (Exception ex)
            {
                // 留在清單中：狀態視窗顯示錯誤，下次儲存或切斷前不再重試。
                conn.State.Update(StateFlag.CS_CONNERROR, ex.Message);
            }
            // Runs even after a failure, so the entry keeps its job schedule.
            ArmTimeJob(conn);
        }

        /// <summary>
        /// 已連線的連線斷了，而券商本身沒有在重連時，等待 ReconnectWaitSeconds 後再連線。
        /// </summary>
        private void OnConnectionState(Connection conn, StateFlag flag, string message)
        {
            if (conn.Stopped)
                return;
            // Captured before Update so the transition can be seen. Reconnect happens only when a
            // live connection drops, not on a failed first connect or while connecting.
            bool wasLive = conn.State.IsLive;
            conn.State.Update(flag, message);
            // Every logon, including one after a reconnect, triggers an inventory query.
            if (flag == StateFlag.CS_LOGON)
                QueryInventory(conn);
            if (wasLive && !conn.State.IsLive && flag != StateFlag.CS_CONNECTING && ReconnectEnable && !conn.Broker.HasReconnect)
            {
                // The delayed task checks again, because the connection may have been stopped or
                // come back live in the meantime.
                Task.Delay(TimeSpan.FromSeconds(ReconnectWaitSeconds)).ContinueWith(t =>
                {
                    if (conn.Stopped || conn.State.IsLive)
                        return;
                    try
                    {
                        conn.Broker.Connect(conn.Info.CloneConnectParam());
                    }
                    catch (Exception ex)
                    {
                        conn.State.Update(StateFlag.CS_CONNERROR, ex.Message);
                    }
                });
            }
        }

        private void JoinAccList(Connection conn, AccRecs accs)
        {
            if (conn.Stopped || accs == null)
                return;
            lock (_lock)
            {
                // Only accounts not yet listed are appended, and the registry is written only when
                // something was added.
                AccRec[] added = accs.ToArray().Where(acc => !AccList.Contains(acc)).ToArray();
                AccList.AddRange(added);
                if (added.Length > 0)
                    SaveAccList();
            }
        }

        /// <summary>
        /// 切斷這些連線。狀態留在 BrokerConnectStateList 中，顯示為已切斷。
        /// </summary>
        public void DisconnectBroker(string[] brokerKeys)
        {
            List<Connection> stopped = new List<Connection>();
            lock (_connections)
            {
                // Connections are removed and flagged under the lock, so callbacks and timers see
                // Stopped at once. Unknown keys are ignored.
                foreach (string key in brokerKeys)
                {
                    Connection conn;
                    if (_connections.TryGetValue(key, out conn))
                    {
                        _connections.Remove(key);
                        conn.Stopped = true;
                        conn.TimeJob?.Dispose();
                        stopped.Add(conn);
                    }
                }
            }
            // Disconnect and Dispose run after the lock is released. An exception puts its message
            // on the state instead of the usual text.
            foreach (Connection conn in stopped)
            {
                try
                {
                    conn.Broker?.Disconnect();
                    conn.Broker?.Dispose();
                }
                catch (Exception ex)
                {
                    conn.State.Update(StateFlag.CS_DISCONNECTED, ex.Message);
                    continue;
                }
                conn.State.Update(StateFlag.CS_DISCONNECTED, "已切斷連線");
            }
        }

        /// <summary>
        /// 把儲存的定時作業套用到執行中的連線；同一個 ID 有多列時，如同 ConnectBrokers，連線取第一個啟用的列。
        /// </summary>
        public static void SyncConnectInformationTimeJobs(BaseSetting setting)
        {
            lock (setting._connections)
            {
                // Mirrors Connect's rule that the first enabled entry for a key wins, so the timer
                // follows the same entry that connected.
                foreach (BrokerConnectInformation info in setting.BrokerConnectInformations.Where(line => line.Enable).GroupBy(line => line.BrokerKey).Select(lines => lines.First()))
                {
                    Connection conn;
                    if (setting._connections.TryGetValue(info.BrokerKey, out conn))
                    {
                        // Replacing Info also changes the connect parameters used by later
                        // reconnects.
                        conn.Info = info;
                        setting.ArmTimeJob(conn);
                    }
                }
            }
        }

        /// <summary>
        /// 設定下一個定時作業的計時器；沒有作業時不設定。
        /// </summary>
        private void ArmTimeJob(Connection conn)
        {
            lock (_connections)
            {
                // The previous timer is always disposed first, so a Connection has at most one job
                // timer.
                conn.TimeJob?.Dispose();
                conn.TimeJob = null;
                DateTime now = DateTime.Now;
                // 從上一次作業之後算起：計時器稍早觸發時，同一個時間不會再做一次。
                DateTime? next = conn.Info.TimeJobs.NextTime(conn.TimeJobAt > now ? conn.TimeJobAt : now);
                // A stopped connection, or an entry with no scheduled job, ends up with no timer.
                if (conn.Stopped || next == null)
                    return;
                DateTime at = next.Value;
                // The due time is at - now and the period is infinite, so the timer fires once and
                // RunTimeJob re-arms it.
                conn.TimeJob = new Timer(state => RunTimeJob(conn, at), null, at - now, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>
        /// 定時作業：連線中的連線斷線後以新的下單元件實體重新連線；未連線時只等下一次。
        /// </summary>
        private void RunTimeJob(Connection conn, DateTime at)
        {
            if (conn.Stopped)
                return;
            // Stored before either branch, so both the re-arm and the new Connection count from
            // this job.
            conn.TimeJobAt = at;
            if (!conn.State.IsLive)
            {
                ArmTimeJob(conn);
                return;
            }
            // Disconnecting removes the key, which lets Connect add a new Connection for it.
            // TimeJobAt carries over, so the new timer starts after this job.
            DisconnectBroker(new string[] { conn.Info.BrokerKey });
            Connect(conn.Info, conn.TimeJobAt);
        }

        /// <summary>
        /// 勾選「在 [時間] 清除未成交委託」時，設定 after 之後下一個 TimeToClearOrder 的計時器。
        /// </summary>
        private void ArmClearOrderJob(DateTime after)
        {
            lock (_connections)
            {
                _clearOrderJob?.Dispose();
                _clearOrderJob = null;
                DateTime now = DateTime.Now;
                // TimeToClearOrder is parsed as a job schedule. For "23:00:00" checked at 22:00,
                // the next time is 23:00 the same day; counting from a run at 23:00 gives 23:00
                // the next day.
                DateTime? next = new BrokerConnectTimeJobs(TimeToClearOrder).NextTime(after > now ? after : now);
                // When the option is off no timer is created, and any earlier timer has already
                // been disposed above.
                if (EnableClearOrder && next != null)
                    _clearOrderJob = new Timer(state => ClearOrders(next.Value), null, next.Value - now, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>
        /// 經由各自的下單元件刪除連線中的連線還在委託中（已送出或已委託、還沒全部成交）的委託單，再等明天的同一時間。
        /// </summary>
        private void ClearOrders(DateTime at)
        {
            Connection[] live;
            lock (_connections)
                live = _connections.Values.Where(c => !c.Stopped && c.State.IsLive).ToArray();
            foreach (Connection conn in live)
            {
                Order[] working;
                lock (conn.Orders)
                    working = conn.Orders.Where(o => o.State == OrderState.Sending || o.State == OrderState.SendOK || o.State == OrderState.OrderOK || o.State == OrderState.ParFilled).ToArray();
                foreach (Order order in working)
                    conn.Broker.CancelOrder(order);
            }
            // Re-arms from this run's time rather than from now.
            ArmClearOrderJob(at);
        }

        #endregion
    }
}
