/*
 * Wraps one set of CydaTo library objects per instance and fans library callbacks out to every
 * SKCom in _COM_POOL. Each private static On... handler takes _COM_LOCK and raises the matching
 * instance event on every pooled instance, so subscribers on any instance see every callback.
 * Inventory queries are queued: SendQueryWork enqueues a work item, and a background thread
 * started by the constructor dequeues items one at a time. For each item it calls the
 * order-library query for that market and reports the return code through the item's callback.
 * GetInstance lazily builds one shared instance, which Dispose clears.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using CydaTo;

namespace MileRen
{
    public partial class SKCom : IDisposable
    {
        #region ==========static==========
        /// <summary>
        /// Shared instance built by GetInstance and cleared when that instance is disposed;
        /// instances made with new are independent of it.
        /// </summary>
        static private SKCom _MASTER_SKCOM = null;
        /// <summary>
        /// Instances the static handlers iterate; it is read under _COM_LOCK.
        /// </summary>
        private static HashSet<SKCom> _COM_POOL = new HashSet<SKCom>();
        private static object _COM_INSTANCE_LOCK = new object();
        private static object _COM_LOCK = new object();
        /// <summary>
        /// Static, so one lock is shared by every instance's query thread and SendQueryWork. One
        /// thread's post-query Monitor.Wait gives the lock up to the others.
        /// </summary>
        private static object _QUERY_LOCK = new object();

        public delegate void SKComOnAccount(string bstrLogInID, string bstrAccountData);
        public delegate void SKComOnAsyncOrder(int nThreaID, int nCode, string bstrMessage);
        public delegate void SKComOnRealBalanceReport(string bstrData);
        public delegate void SKComOnOpenInterestWithDetails(string bstrData);
        public delegate void SKComOnOverseaFutureOpenInterest(string bstrData);
        public delegate void SKComOnStopLossReport(string bstrData);
        public delegate void SKComOnOverseaFuture(string bstrData);
        public delegate void SKComOnOverseaOption(string bstrData);
        public delegate void SKComOnComplete(string bstrUserID);
        public delegate void SKComOnReplyMessage(string bstrUserID, string bstrMessage);
        public delegate void SKComOnReplyClear(string bstrMarket);
        public delegate void SKComOnNewData(string bstrUserID, string bstrData);
        public delegate void SKComOnSolaceReplyConnection(string bstrUserID, int nErrorCode);
        public delegate void SKComOnSolaceReplyDisconnect(string bstrUserID, int nErrorCode);
        public delegate void SKComOnReplyClearMessage(string bstrUserID);

        public event SKComOnAccount SKCom_OnAccount;
        public event SKComOnAsyncOrder SKCom_OnAsyncOrder;
        public event SKComOnRealBalanceReport SKCom_OnRealBalanceReport;
        public event SKComOnOpenInterestWithDetails SKCom_OnOpenInterestWithDetails;
        public event SKComOnOverseaFutureOpenInterest SKCom_OnOverseaFutureOpenInterestWithDetails;
        public event SKComOnStopLossReport SKCom_OnStopLossReport;
        public event SKComOnOverseaFuture SKCom_OnOverseaFuture;
        public event SKComOnOverseaOption SKCom_OnOverseaOption;
        public event SKComOnComplete SKCom_OnComplete;
        public event SKComOnReplyMessage SKCom_OnReplyMessage;
        public event SKComOnReplyClear SKCom_OnReplyClear;
        public event SKComOnNewData SKCom_OnNewData;
        public event SKComOnSolaceReplyConnection SKCom_OnSolaceReplyConnection;
        public event SKComOnSolaceReplyDisconnect SKCom_OnSolaceReplyDisconnect;
        public event SKComOnReplyClearMessage SKCom_OnReplyClearMessage;

        /// <summary>
        /// Same pattern in every handler below. Subscribers run on the calling thread while
        /// _COM_LOCK is held, so a slow subscriber delays later instances and other callbacks. An
        /// exception from a subscriber leaves the method and skips the remaining instances.
        /// Instances with no subscriber are skipped by the null-conditional call.
        /// </summary>
        private static void OnAccount(string bstrLogInID, string bstrAccountData)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnAccount?.Invoke(bstrLogInID, bstrAccountData);
            }
        }

        private static void OnAsyncOrder(int nThreaID, int nCode, string bstrMessage)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnAsyncOrder?.Invoke(nThreaID, nCode, bstrMessage);
            }
        }

        private static void OnRealBalanceReport(string bstrData)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnRealBalanceReport?.Invoke(bstrData);
            }
        }

        private static void OnOpenInterestWithDetails(string bstrData)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnOpenInterestWithDetails?.Invoke(bstrData);
            }
        }

        private static void OnOverseaFutureOpenInterestWithDetails(string bstrData)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnOverseaFutureOpenInterestWithDetails?.Invoke(bstrData);
            }
        }

        private static void OnStopLossReport(string bstrData)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnStopLossReport?.Invoke(bstrData);
            }
        }

        private static void OnOverseaFuture(string bstrData)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnOverseaFuture?.Invoke(bstrData);
            }
        }

        private static void OnOverseaOption(string bstrData)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnOverseaOption?.Invoke(bstrData);
            }
        }

        private static void OnComplete(string bstrUserID)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnComplete?.Invoke(bstrUserID);
            }
        }

        /// <summary>
        /// sConfirmCode is set to -1 after all subscribers have run. The SKComOnReplyMessage
        /// delegate has no way to return a value, so subscribers cannot change it.
        /// </summary>
        private static void OnReplyMessage(string bstrUserID, string bstrMessage, out short sConfirmCode)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnReplyMessage?.Invoke(bstrUserID, bstrMessage);

                sConfirmCode = -1;
            }
        }

        private static void OnReplyClear(string bstrMarket)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnReplyClear?.Invoke(bstrMarket);
            }
        }

        private static void OnNewData(string bstrUserID, string bstrData)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnNewData?.Invoke(bstrUserID, bstrData);
            }
        }

        private static void OnSolaceReplyConnection(string bstrUserID, int nErrorCode)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnSolaceReplyConnection?.Invoke(bstrUserID, nErrorCode);
            }
        }

        private static void OnSolaceReplyDisconnect(string bstrUserID, int nErrorCode)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnSolaceReplyDisconnect?.Invoke(bstrUserID, nErrorCode);
            }
        }

        private static void OnReplyClearMessage(string bstrUserID)
        {
            lock (_COM_LOCK)
            {
                foreach (SKCom com in _COM_POOL)
                    com.SKCom_OnReplyClearMessage?.Invoke(bstrUserID);
            }
        }
        #endregion ==========static==========

        #region 內部參數
        /// <summary>
        /// Each instance constructs its own four library objects. The properties below expose the
        /// first three through their interface types and QuoteLib as the class itself.
        /// </summary>
        CydaTo.SKCenterLibClass _centerLib = new CydaTo.SKCenterLibClass();
        CydaTo.SKOrderLibClass _orderLib = new CydaTo.SKOrderLibClass();
        CydaTo.SKReplyLibClass _replyLib = new CydaTo.SKReplyLibClass();
        CydaTo.TeldeZoClass _quoteLib = new CydaTo.TeldeZoClass();
        Queue<QueryInventoryWork> _queryInventoryWorks = new Queue<QueryInventoryWork>();
        /// <summary>
        /// Upper bound for the query thread's pause after each dispatched item: 10 × 1000 = 10000
        /// ms.
        /// </summary>
        int _queryFunctionWaitSeconds {get; set;} = 10;
        Thread _queryThread;
        public CydaTo.SKCenterLib CenterLib { get { return _centerLib; } }
        public CydaTo.SKOrderLib OrderLib { get { return _orderLib; } }
        public CydaTo.SKReplyLib ReplyLib { get { return _replyLib; } }
        public CydaTo.TeldeZoClass QuoteLib { get { return _quoteLib; } }
        #endregion

        #region 內部-結構
        /// <summary>
        /// Value type, so each queued item is a copy of what SendQueryWork built.
        /// </summary>
        public struct QueryInventoryWork
        {
            public QueryResultCallBack CallBackFunction { get; set; }
            public string ConnectID { get; set; }
            public string TargetAccount { get; set; }
            public EMarketType MarketType { get; set; }
        }
        public delegate void QueryResultCallBack(string msg);
        #endregion 內部-結構

        #region ==========instance==========

        /// <summary>
        /// Passes null, so no log directory is created or set.
        /// </summary>
        public SKCom() : this(null) { }

        public SKCom(string logPath)
        {
            // SignIn(this) runs before the log path is applied and before the query thread starts.
            SignIn(this);

            if (logPath != null)
            {
                // The directory is created first so SKCenterLib_SetLogPath receives a path that
                // exists.
                if (!System.IO.Directory.Exists(logPath))
                    System.IO.Directory.CreateDirectory(logPath);

                _centerLib.SKCenterLib_SetLogPath(logPath);
            }
            // Every constructed instance gets its own query thread, including the one GetInstance
            // builds.
            OpenQueryThread();
        }

        /// <summary>
        /// The outer null check skips the lock once the instance exists. The inner check stops two
        /// threads that both saw null from each building an instance.
        /// </summary>
        public static SKCom GetInstance()
        {
            if (_MASTER_SKCOM == null)
            {
                lock (_COM_INSTANCE_LOCK)
                {
                    if (_MASTER_SKCOM == null)
                        _MASTER_SKCOM = new SKCom();
                }
            }
            return _MASTER_SKCOM;
        }

        /// <summary>
        /// 取得錯誤訊息
        /// 回應碼對應的訊息
        /// </summary>
        /// <returns></returns>
        public string GetCodeMessage(int code)
        {
            return _centerLib.SKCenterLib_GetReturnCodeMessage(code);
        }

        /// <summary>
        /// 國外期貨電文下載
        /// 交易建議於API啟動時請先下載國外期貨及國外選擇權清單
        /// </summary>
        /// <returns></returns>
        public int GetOverseaFutures()
        {
            int intResult = _orderLib.GetOverseaFutures();
            if (intResult == 0)
                intResult = _orderLib.GetOverseaOptions();
            return intResult;
        }

        public void OpenQueryThread()
        {
            lock (_QUERY_LOCK)
            {
                // Calling this again aborts the running thread first, so the query thread is
                // replaced rather than duplicated. Items already in _queryInventoryWorks stay
                // queued for the new thread.
                if (_queryThread != null && _queryThread.IsAlive)
                {
                    _queryThread.Abort();
                }

                // Polls every 10 ms. The pause after a dispatched query waits on the lock, which
                // releases it, so SendQueryWork callers can queue work during that time.
                _queryThread = new Thread(() =>
                {
                    while (true)
                    {
                        lock (_QUERY_LOCK)
                        {
                            if (_queryInventoryWorks.Count > 0)
                            {
                                var work = _queryInventoryWorks.Dequeue();
                                switch (work.MarketType)
                                {
                                    case EMarketType.Twf:
                                        QueryTwfInventory(work);
                                        break;
                                    case EMarketType.Frf:
                                        QueryFrfInventory(work);
                                        break;
                                    case EMarketType.Tws:
                                        QueryTwsInventory(work);
                                        break;
                                    default:
                                        // An unknown market type drops the item without a
                                        // callback. The continue also skips the pause and the 10
                                        // ms sleep, so the next item is tried at once.
                                        continue;
                                }
                                // Unless another thread pulses _QUERY_LOCK, this limits each
                                // thread to one dispatched query per 10 seconds.
                                Monitor.Wait(_QUERY_LOCK, _queryFunctionWaitSeconds * 1000);
                            }
                        }
                        Thread.Sleep(10);
                    }
                });
                // A background thread does not keep the process alive on exit.
                _queryThread.IsBackground = true;
                _queryThread.Start();
            }
        }

        /// <summary>
        /// Items run in FIFO order. The callback runs later on the query thread, not on the
        /// caller's thread.
        /// </summary>
        public void SendQueryWork(EMarketType type, string connectID, string targetAccount, QueryResultCallBack callBack)
        {
            lock (_QUERY_LOCK)
            {
                _queryInventoryWorks.Enqueue(new QueryInventoryWork()
                {
                    MarketType = type,
                    TargetAccount = targetAccount,
                    ConnectID = connectID,
                    CallBackFunction = callBack,
                });
            }
        }

        /// <summary>
        /// Always asks for type 1. The result code decides which message the callback receives.
        /// </summary>
        private void QueryTwfInventory(QueryInventoryWork work)
        {
            /// 期貨
            /// 1.一般
            /// 2.價差
            /// 3.組合式
            int type = 1;

            int code = _orderLib.GetOpenInterestGW(work.ConnectID, work.TargetAccount, type);
            //回傳結果通常為非負的代碼，0 表示成功，正數代表錯誤。 錯誤代碼參考</br> 對應數值請參考： 【** 回應碼對應訊息查詢 SKCenterLib_GetReturnCodeMessage **】
            try
            {
                // For example, account A1 yields "QueryInventory(A1): Future OK" on 0; otherwise
                // the text carries the code in brackets and its library message. The catch
                // swallows exceptions from the callback or the message lookup, so the query loop
                // keeps running.
                if (code == 0)
                    work.CallBackFunction?.Invoke("QueryInventory(" + work.TargetAccount + "): Future OK");
                else
                    work.CallBackFunction?.Invoke(string.Format("QueryInventory({0}): Future Fail, [{1}] {2}", work.TargetAccount, code, _centerLib.SKCenterLib_GetReturnCodeMessage(code)));

                return;
            }
            catch
            {}
        }

        private void QueryFrfInventory(QueryInventoryWork work)
        {
            // Same reporting as the futures query, using the overseas open-interest call and
            // "OverSeaFuture" in the text.
            int code = _orderLib.GetOFOpenInterestWithDetails(work.ConnectID, work.TargetAccount);
            try
            {
                if (code == 0)
                    work.CallBackFunction?.Invoke("QueryInventory(" + work.TargetAccount + "): OverSeaFuture OK");
                else
                    work.CallBackFunction?.Invoke(string.Format("QueryInventory({0}): OverSeaFuture Fail, [{1}] {2}", work.TargetAccount, code, _centerLib.SKCenterLib_GetReturnCodeMessage(code)));

                return;
            }
            catch
            { }
        }

        private void QueryTwsInventory(QueryInventoryWork work)
        {
            //20220325 若Inventory只有9070還無法刷新，需使用 GetRealBalanceReport
            //取得批次帳務資訊
            //取得報表初始化成功後，將會觸發 OnRealBalanceReport 事件，在該事件中得到批次帳務資訊。

            int code = _orderLib.GetRealBalanceReport(work.ConnectID, work.TargetAccount);
            // Per the notes above, a 0 here only means the report was started. The data itself
            // arrives through OnRealBalanceReport, so the callback's "Stock OK" reports the call's
            // code, not the data.
            try
            {
                if (code == 0)
                    work.CallBackFunction?.Invoke("QueryInventory(" + work.TargetAccount + "): Stock OK");
                else
                    work.CallBackFunction?.Invoke(string.Format("QueryInventory({0}): Stock Fail, [{1}] {2}", work.TargetAccount, code, _centerLib.SKCenterLib_GetReturnCodeMessage(code)));

                return;
            }
            catch
            { }
        }
        #endregion ==========instance==========

        /// <summary>
        /// Removes this instance from the pool and stops its query thread; GetInstance then builds a
        /// new shared instance if this was it.
        /// </summary>
        public void Dispose()
        {
            // SignOut runs before the thread is aborted. A query already dispatched may still
            // invoke its callback.
            SignOut(this);
            _queryThread.Abort();
            // Taken so Dispose cannot interleave with GetInstance's locked check-and-create.
            lock (_COM_INSTANCE_LOCK)
            {
                if (_MASTER_SKCOM == this)
                    _MASTER_SKCOM = null;
            }
        }

    }
}
