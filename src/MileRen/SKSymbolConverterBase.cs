/*
 * Runs a background state machine that connects through a subclass's ReqConnect and then fetches
 * commodity data through CommodityRequest, driven by a queue of request tokens. Requests are
 * queued with RequestCommodity after Start. The loop moves Disconnected → Connecting → Connected,
 * and the subclass is expected to switch to CommodityFinding after a successful send. It then
 * reports the outcome through SetCommoditySuccess or SetCommodityFailed. A success schedules a
 * one-shot 12-hour timer that queues another request; three consecutive failures stop the timer
 * and empty the queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MileRen
{
    public abstract class SKSymbolConverterBase
    {
        #region ==========abstract==========
        /// <summary>
        /// 0 means the connect request was sent; any other code returns to Disconnected for a
        /// one-minute wait.
        /// </summary>
        protected abstract int ReqConnect();
        /// <summary>
        /// 0 means sent, 1095 re-queues the request, and any other code counts as a failure.
        /// </summary>
        protected abstract int CommodityRequest();
        /// <summary>
        /// The default never confirms, so without an override only the 20-second timeout moves
        /// Connecting to Connected.
        /// </summary>
        protected virtual bool CheckIsConnected() { return false; }
        #endregion ==========abstract==========

        #region 內部-參數宣告
        public delegate void OnCompleteOnceEvent();
        public delegate void OnMsgEvent(string msg);

        /// <summary>
        /// Public delegate fields, not events, so assigning with = replaces every earlier
        /// subscriber.
        /// </summary>
        public OnMsgEvent OnMsg;
        public OnMsgEvent OnPopupNotify;
        public OnMsgEvent OnCommodityInfo;
        public OnCompleteOnceEvent OnCompleteOnce;

        public enum EState { Disconnected, Connecting, Connected, CommodityFinding }
        private EState _connectStatus;
        /// <summary>
        /// Setting the current value again is a no-op, so OnMsg reports only real transitions.
        /// </summary>
        public EState ConnectStatus { get { return _connectStatus; }
            protected set
            {
                lock (_connectionLock)
                {
                    if (_connectStatus == value)
                        return;
                    _connectStatus = value;
                    OnMsg?.Invoke($"[{_converterName}]連線狀態更新: {_connectStatus}");
                }
            }
        }

        protected object _connectionLock = new object();
        protected object _requestLock = new object();

        protected TimeSpan _autoRequestInterval => TimeSpan.FromSeconds(_autoRequestIntervalSeconds);

        protected Thread _loopThread;

        protected bool _isConnectionCompleted = false;
        protected bool _isConnecting = false;
        protected bool _isRequestCompleted = false;
        protected bool _isRequestInProgress = false;
        /// <summary>
        /// Only the count matters. Each token is one pending request, and extra tokens are
        /// discarded on success or after the third failure.
        /// </summary>
        protected Queue<bool> _requestQueue = new Queue<bool>();
        protected object _queueLock = new object();
        protected DateTime _lastSuccessfulRequestTime = DateTime.MinValue;
        /// <summary>
        /// While _lastSuccessfulRequestTime is MinValue this is always true. After a success it
        /// stays false for 12 hours, so tokens dequeued in that time are dropped with a "still
        /// valid" message.
        /// </summary>
        protected bool NeedUpdate => DateTime.Now - _lastSuccessfulRequestTime >= _autoRequestInterval;
        protected TimeSpan TimeSinceLastSuccess => DateTime.Now - _lastSuccessfulRequestTime;
        /// <summary>
        /// Hours are total hours, so 26 h 5 min since the last success reads "26:05:00".
        /// </summary>
        protected string TimeInfo => _lastSuccessfulRequestTime == DateTime.MinValue ? "從未成功" :
                       $"{(int)TimeSinceLastSuccess.TotalHours:00}:{TimeSinceLastSuccess.Minutes:00}:{TimeSinceLastSuccess.Seconds:00}";
        protected bool HasRequest { get { lock (_queueLock) { return _requestQueue.Count > 0; } } }
        protected System.Threading.Timer _autoUpdateTimer;
        /// <summary>
        /// 43200 s = 12 hours. It is used both for NeedUpdate and for the refresh timer.
        /// </summary>
        private readonly double _autoRequestIntervalSeconds = 43200; // 12小時
        protected readonly int _requestTimeoutSeconds = 20; // 請求超時時間
        protected readonly int _connectionTimeoutSeconds = 20; // 連線超時時間
        protected string _converterName;
        /// <summary>
        /// Reset to 0 on every connection attempt, on success and after the third failure.
        /// </summary>
        protected int _failedCount;
        protected const int MAX_CONSECUTIVE_FAILURES = 3;

        object _completedLock = new object();
        private bool _completed;
        /// <summary>
        /// The setter raises OnCompleteOnce after releasing the lock, and does so on every set to
        /// true, so each successful refresh raises it again.
        /// </summary>
        public bool Completed { 
            get { lock (_completedLock) { return _completed; }} 
            set 
            { 
                lock (_completedLock) { _completed = value; }
                if (_completed) OnCompleteOnce?.Invoke();
            }
        }

        protected SKSymbolConverterBase(string converterName)
        {
            _converterName = converterName;
        }
        #endregion 內部-參數宣告

        /// <summary>
        /// Returns early while the loop thread is alive, so repeated calls start only one thread.
        /// </summary>
        public void Start()
        {
            if (_loopThread != null && _loopThread.IsAlive)
                return;
            _loopThread = new Thread(LoopThread);
            _loopThread.IsBackground = true;
            _loopThread.Start();
            OnMsg?.Invoke($"[{_converterName}]Start");
        }

        /// <summary>
        /// Safe to call from any thread. The loop consumes one token per pass, about once a second.
        /// </summary>
        public void RequestCommodity()
        {
            lock (_queueLock)
            {
                _requestQueue.Enqueue(true);
                OnMsg?.Invoke($"[{_converterName}]RequestCommodity:請求已加入佇列，目前佇列數={_requestQueue.Count}");
            }
        }

        #region ==========Threads==========
        private void LoopThread()
        {
            // Setting false does not raise OnCompleteOnce.
            Completed = false;
            var connectionStart = DateTime.MinValue;
            var requestStart = DateTime.MinValue;
            while (true)
            {
                try
                {
                    switch (ConnectStatus)
                    {
                        // Nothing is sent and the state stays Disconnected while the queue is
                        // empty. A send failure returns to Disconnected and waits a minute.
                        case EState.Disconnected:
                            // 嘗試連線, 如果有請求的話
                            if (!HasRequest)
                            {
                                Thread.Sleep(500);
                                continue;
                            }
                            ConnectStatus = EState.Connecting;
                            _failedCount = 0;
                            connectionStart = DateTime.Now;
                            // The connection timeout is measured from connectionStart, set just
                            // before this call.
                            int code = ReqConnect();
                            if (code != 0)
                            {
                                ConnectStatus = EState.Disconnected;
                                OnMsg?.Invoke($"[{_converterName}]連線請求發送失敗，錯誤碼={code}，1分鐘後重試");
                                Thread.Sleep(60 * 1000);
                            }
                            break;

                        case EState.Connecting:
                            // 檢查是否超時
                            if (CheckIsConnected())
                            {
                                OnMsg?.Invoke($"[{_converterName}]CheckIsConnected:連線成功");
                                ConnectStatus = EState.Connected;
                            }

                            // After the timeout the state moves to Connected even without a
                            // confirmed link; a later request failure is then counted through
                            // SetCommodityFailed.
                            if ((DateTime.Now - connectionStart).TotalSeconds > _connectionTimeoutSeconds)
                            {
                                OnMsg?.Invoke($"[{_converterName}]連線逾時，需後續檢驗");
                                ConnectStatus = EState.Connected;
                            }
                            break;

                        case EState.Connected:
                            // One token is consumed per pass. With several queued, later tokens
                            // are handled on later passes and may hit the NeedUpdate check
                            // instead.
                            if (HasRequest)
                            {
                                lock (_queueLock)
                                {
                                    if(_requestQueue.Count > 0)
                                        _requestQueue.Dequeue();
                                }

                                if (NeedUpdate)
                                {
                                    OnMsg?.Invoke($"[{_converterName}]開始處理請求（距上次成功: {TimeInfo}，連續失敗次數: {_failedCount}）");
                                    requestStart = DateTime.Now;
                                    var result = CommodityRequest();
                                    switch (result)
                                    {
                                        // 1095 is handled below by re-queuing a token, and the
                                        // failure count is left unchanged.
                                        case 1095:
                                            break;
                                        // 0 leaves the state to CommodityRequest's implementation;
                                        // the request timeout is measured from the send.
                                        case 0:
                                            break;
                                        default:
                                            SetCommodityFailed();
                                            break;
                                    }
                                    if (result == 1095) //狀態，請稍後再發送
                                    {
                                        lock(_queueLock)
                                        {
                                            _requestQueue.Enqueue(true);
                                            OnMsg?.Invoke($"[{_converterName}]重新加入請求佇列");
                                        }                                        
                                    }
                                }
                                else
                                {
                                    OnMsg?.Invoke($"[{_converterName}]商品資料仍在有效期內（距上次成功: {TimeInfo}）");
                                }
                            }
                            break;

                        // Reached only when a subclass sets this state. If it does not report
                        // within 20 seconds of requestStart, the request counts as a failure.
                        case EState.CommodityFinding:
                            // 請求逾時檢查
                            if ((DateTime.Now - requestStart).TotalSeconds > _requestTimeoutSeconds)
                            {
                                OnMsg?.Invoke($"[{_converterName}]商品資料請求逾時，視為失敗");
                                SetCommodityFailed();
                            }
                            break;
                    }
                    // Each state is checked about once a second. The Disconnected branch's
                    // continue skips this and uses its own 500 ms sleep.
                    Thread.Sleep(1000);
                }
                catch (ThreadAbortException)
                {
                    OnMsg?.Invoke($"[{_converterName}]執行緒被中止");
                    break;
                }
                catch (Exception ex)
                {
                    // Other exceptions are reported and the loop resumes after 5 seconds in
                    // whatever state it was in.
                    OnPopupNotify?.Invoke($"[{_converterName}]LoopThread錯誤:" + ex.Message);
                    Thread.Sleep(5000);
                }
            }
        }

        /// <summary>
        /// Ignored unless the state is CommodityFinding, so a success reported after a timeout has
        /// already returned the state to Connected is dropped.
        /// </summary>
        protected void SetCommoditySuccess()
        {
            if (ConnectStatus != EState.CommodityFinding)
                return;
            _lastSuccessfulRequestTime = DateTime.Now;
            Completed = true;
            _failedCount = 0;
            OnMsg?.Invoke($"[{_converterName}]商品資料更新成功，下次自動更新時間: {_lastSuccessfulRequestTime.Add(_autoRequestInterval):yyyy/MM/dd HH:mm:ss}");

            // Tokens that piled up during the request are discarded, since the data was just
            // refreshed.
            lock (_queueLock)
            {
                var clearCount = _requestQueue.Count;
                if (clearCount > 0)
                {
                    _requestQueue.Clear();
                    OnMsg?.Invoke($"[{_converterName}]清空佇列中的 {clearCount} 個重複請求");
                }
            }

            // 重置狀態
            ConnectStatus = EState.Connected;

            // 設定自動更新計時器
            StartAutoUpdateTimer();
        }

        /// <summary>
        /// Can be called from the loop thread or from a subclass, and always returns the state to
        /// Connected. For example, on the first and second failures a token is re-queued and the
        /// next pass retries. The third failure raises the popup, stops the timer and empties the
        /// queue.
        /// </summary>
        protected void SetCommodityFailed()
        {
            // 發生異常時重置狀態
            ConnectStatus = EState.Connected;

            // 連續錯誤就會中斷
            _failedCount++;
            if (_failedCount >= MAX_CONSECUTIVE_FAILURES)
            {
                OnPopupNotify?.Invoke($"[{_converterName}]商品資料更新連續失敗 {MAX_CONSECUTIVE_FAILURES} 次，商品對應表可能發生錯誤，請重連群益接口");

                StopAutoUpdateTimer();
                // A manual RequestCommodity then gets three fresh attempts.
                _failedCount = 0;

                lock (_queueLock)
                {
                    var clearCount = _requestQueue.Count;
                    if (clearCount > 0)
                    {
                        _requestQueue.Clear();
                        OnMsg?.Invoke($"[{_converterName}]清空佇列中的 {clearCount} 個請求");
                    }
                }
            }
            else
            {
                OnMsg?.Invoke($"[{_converterName}]商品資料更新失敗（第 {_failedCount}/{MAX_CONSECUTIVE_FAILURES} 次），10秒後重試");
                // Sleeps the calling thread 5 seconds before re-queuing. When the loop thread is
                // the caller, the whole loop pauses for that time.
                Thread.Sleep(5 * 1000);

                lock (_queueLock)
                {
                    _requestQueue.Enqueue(true);
                    OnMsg?.Invoke($"[{_converterName}]重新加入請求佇列");
                }
            }
        }

        #endregion ==========Threads==========

        #region ==========RefreshTimer==========

        /// <summary>
        /// One-shot timer, since the period is Timeout.Infinite: 43200 s = 43,200,000 ms, which
        /// fits in an int. The callback only queues a token. By then NeedUpdate is true, so the
        /// loop thread performs the refresh.
        /// </summary>
        private void StartAutoUpdateTimer()
        {
            // 停止現有計時器
            StopAutoUpdateTimer();

            // 創建新計時器，12小時後觸發
            // 將TimeSpan轉換為毫秒
            int milliseconds = (int)_autoRequestInterval.TotalMilliseconds;
            _autoUpdateTimer = new System.Threading.Timer((state) =>
            {
                OnMsg?.Invoke($"[{_converterName}]發送更新請求");
                RequestCommodity();
            }, null, milliseconds, Timeout.Infinite);

            OnMsg?.Invoke($"[{_converterName}]自動更新計時器已設定，將在{_autoRequestIntervalSeconds}秒後觸發");
        }

        /// <summary>
        /// Safe to call when no timer exists. Disposing the timer before it fires stops the pending
        /// refresh.
        /// </summary>
        private void StopAutoUpdateTimer()
        {
            if (_autoUpdateTimer != null)
            {
                _autoUpdateTimer.Dispose();
                _autoUpdateTimer = null;
                OnMsg?.Invoke($"[{_converterName}]自動更新計時器已停止");
            }
        }
        #endregion ==========RefreshTimer==========
    }
}
