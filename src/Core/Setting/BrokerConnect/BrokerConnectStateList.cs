/*
 * Keeps one shared state object per BrokerKey and merges all their changes into a single
 * OnStateChange event.
 */
using System;
using FenviviaCollections;

namespace Core.Setting.BrokerConnect
{
    /// <summary>
    /// 每個連線一個狀態，以 BrokerKey 為鍵。OnStateChange 在加入或狀態改變時引發，可能在任何執行緒。
    /// </summary>
    public class BrokerConnectStateList : ThreadSafeDictionary<string, BrokerConnectState>
    {
        public event Action<BrokerConnectState> OnStateChange;

        /// <summary>
        /// 取得連線的狀態；第一次時建立並加入。同一個連線重新連線時沿用同一個狀態，
        /// 訂閱它的視窗才會繼續更新。
        /// </summary>
        public BrokerConnectState Fetch(BrokerConnectInformation info)
        {
            BrokerConnectState state;
            if (!TryGetValue(info.BrokerKey, out state))
            {
                state = new BrokerConnectState(info);
                this[info.BrokerKey] = state;
                // The forwarding handler is attached only when the state is created, so fetching
                // the same state again never adds a duplicate handler. OnStateChange then fires
                // once for the new entry.
                state.OnBrokerConnectStateChanged += (s, flag) => OnStateChange?.Invoke(s);
                OnStateChange?.Invoke(state);
            }
            return state;
        }
    }
}
