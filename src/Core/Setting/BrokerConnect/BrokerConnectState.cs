/*
 * Tracks the latest reported state of one connection and notifies subscribers. Update stores the
 * flag, derives the display text and then raises the event on the calling thread, so handlers
 * already see the new values.
 */
using System;
using Core.BaseBroker;

namespace Core.Setting.BrokerConnect
{
    /// <summary>
    /// 一個連線目前的狀態，依券商回報的 OnConnectionState 更新。事件可能在任何執行緒引發。
    /// </summary>
    public class BrokerConnectState
    {
        public string BrokerKey { get; }
        public string BrokerName { get; }
        public string ConnectID { get; }
        /// <summary>顯示的狀態文字：券商的訊息，沒有訊息時為旗標名稱。</summary>
        public string State { get; private set; } = "";
        public StateFlag ConnectStateFlag { get; private set; } = StateFlag.CS_DISCONNECTED;

        public event Action<BrokerConnectState, StateFlag> OnBrokerConnectStateChanged;

        public BrokerConnectState(BrokerConnectInformation info)
        {
            BrokerKey = info.BrokerKey;
            BrokerName = info.BrokerName;
            ConnectID = info.ID;
        }

        /// <summary>
        /// 已連上或已登入（狀態視窗可切斷連線的狀態）。
        /// </summary>
        public bool IsLive
        {
            get { return IsLiveFlag(ConnectStateFlag); }
        }

        public static bool IsLiveFlag(StateFlag flag)
        {
            // CS_LOGOFF also counts as live here.
            return flag == StateFlag.CS_CONNECTED || flag == StateFlag.CS_LOGON || flag == StateFlag.CS_LOGOFF;
        }

        public void Update(StateFlag flag, string message)
        {
            ConnectStateFlag = flag;
            // A null or empty message falls back to the enum name. For example, CS_CONNECTED with
            // "" shows "CS_CONNECTED".
            State = string.IsNullOrEmpty(message) ? flag.ToString() : message;
            OnBrokerConnectStateChanged?.Invoke(this, flag);
        }
    }
}
