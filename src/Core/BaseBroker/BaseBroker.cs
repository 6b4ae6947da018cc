/*
 * Base class for broker plugins. The public methods log the call and pass it to the subclass's do…
 * method. Replies go through BaseOrderPool, which calls DispatchReply on its own thread to route
 * each reply to the Process…Reply override. Results reach the host only through the public
 * delegate fields. GlobalData's log path must be set before construction, and Dispose stops the
 * reply thread.
 */
using System;
using System.IO;
using Logger;

namespace Core.BaseBroker
{
    /// <summary>
    /// 券商插件的基底：連線、送單、刪單、查詢交給子類別的 do… 實作，
    /// 回報經委託池交給 Process…Reply，結果由公開的委派欄位通知主程式。
    /// </summary>
    public abstract class BaseBroker : IDisposable
    {
        public delegate void OrderReplyHandler(OrderReplyFlag flag, Order order, string msg, int qty);
        public delegate void DealReplyHandler(DealReplyFlag flag, Order order, DealReplyData deal, string msg);
        public delegate void QueryInventoryReplyHandler(RpInventory[] invs);
        public delegate void CanTradeAccListHandler(AccRecs accs, string errmsg);
        public delegate void ConnectionStateHandler(StateFlag flag, string message);

        /// <summary>委託回報；qty 為這筆回報影響的數量</summary>
        public OrderReplyHandler OnOrderReply;
        /// <summary>
        /// The delegates are public fields, so the host subscribes with +=, and every invocation
        /// runs on whatever thread raises it.
        /// </summary>
        public DealReplyHandler OnDealReply;
        public QueryInventoryReplyHandler OnQueryInventoryReply;
        /// <summary>登入後每收到一個帳號就送出目前的完整清單</summary>
        public CanTradeAccListHandler OnCanTradeAccList;
        public ConnectionStateHandler OnConnectionState;

        /// <summary>
        /// Created in the constructor with a back reference to this broker; it starts its worker
        /// thread at once.
        /// </summary>
        protected BaseOrderPool _orderPool;
        protected AccRecs _AccRecs = new AccRecs();

        private const int LOG_FILE_SIZE_MB = 500;
        private MCLogger _logger;
        private string _brokerName;
        private IBrokerConnectParam _connectParam;

        protected BaseBroker()
        {
            _orderPool = new BaseOrderPool(this);
            // The log path is read from GlobalData here, so the host must set LogDefaultPath
            // before creating any broker, as the example does first.
            _logger = MCLogger.GetInstance(GetType().Name, Core.GlobalData.GlobalData.GetInstance().LogDefaultPath, LOG_FILE_SIZE_MB);
        }

        #region 子類別實作
        protected virtual bool HasSymbolConverter
        {
            get { return false; }
        }

        /// <summary>連線中（含自己的重連）時為 true</summary>
        public virtual bool HasReconnect
        {
            get { return false; }
        }

        public abstract string BrokerID { get; }
        /// <summary>
        /// Abstract, so each plugin must supply its own value; the base class never reads it.
        /// </summary>
        public abstract string ArkOrdID { get; }

        /// <summary>Init 給的名稱；Init 之前為類別名稱</summary>
        public virtual string BrokerDesc
        {
            get { return _brokerName ?? GetType().Name; }
        }

        protected virtual void InitSymbolConverter()
        {
        }

        /// <summary>連線；回傳 false 表示券商自己處理重連，基底不再做任何事。</summary>
        protected abstract bool doConnect(IBrokerConnectParam p);
        protected abstract void doDisconnect();
        protected abstract bool doSendOrder(Order order);
        protected abstract bool doCancelOrder(Order order);
        protected abstract void doQueryInventory(AccRec acc);
        protected abstract void doQueryOrder(AccRec acc);
        public abstract Order CreateOrder(AccRec acc, Symbol symb, double pri, int qty, OrderPType ptype, OrderEType etype, TimeInForce tif, string log = "");

        protected abstract void ProcessSendReply(ReplyWork reply, Order order);
        protected abstract void ProcessOrderReply(ReplyWork reply, Order order);
        protected abstract void ProcessCancelReply(ReplyWork reply, Order order);
        protected abstract void ProcessDealReply(ReplyWork reply, Order order);
        #endregion

        #region 主程式呼叫
        public void Init(string brokerName)
        {
            _brokerName = brokerName;
            InfoLog("Init: " + brokerName);
            // The converter is built only when a subclass both overrides HasSymbolConverter to
            // return true and overrides InitSymbolConverter.
            if (HasSymbolConverter)
                InitSymbolConverter();
        }

        public bool Connect(IBrokerConnectParam param)
        {
            // The parameters are stored before doConnect, so ConnectID already returns the new ID
            // while the subclass connects.
            _connectParam = param;
            InfoLog("Connect: ID=" + param.ConnectID);
            return doConnect(param);
        }

        public void Disconnect()
        {
            InfoLog("Disconnect");
            doDisconnect();
        }

        public bool SendOrder(Order order)
        {
            InfoLog("SendOrder: OrderID=" + order.OrderID + ", " + order.LogText);
            return doSendOrder(order);
        }

        public bool CancelOrder(Order order)
        {
            InfoLog("CancelOrder: OrderID=" + order.OrderID);
            return doCancelOrder(order);
        }

        public void QueryInventory(AccRec acc)
        {
            // No log line is written here, unlike the order calls; results come back through
            // OnQueryInventoryReply.
            doQueryInventory(acc);
        }

        public void QueryOrder(AccRec acc)
        {
            doQueryOrder(acc);
        }

        public AccRecs AccRecs
        {
            get { return _AccRecs; }
        }

        /// <summary>目前連線參數的登入 ID，還沒連線時為空字串</summary>
        public string ConnectID
        {
            get { return _connectParam != null ? _connectParam.ConnectID : string.Empty; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposing only stops the reply thread and does not disconnect, so the example calls
            // Disconnect and waits for the disconnected state first.
            _orderPool.Stop();
        }
        #endregion

        protected ASymbolConverter SymbolConverter { get; set; }

        /// <summary>程式資料夾下 SymbolConverter\類別名稱.xml</summary>
        protected string SymbolConverterXMLPath
        {
            // For a class named Foo this is the program folder plus SymbolConverter\Foo.xml,
            // suitable for the ASymbolConverter constructor.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SymbolConverter", GetType().Name + ".xml"); }
        }

        protected void doConnectionState(StateFlag flag, string message)
        {
            InfoLog("連線狀態: " + flag + ", " + message);
            // The null-conditional call lets a plugin report states when the host has not
            // subscribed; subscribers run on the caller's thread.
            OnConnectionState?.Invoke(flag, message);
        }

        protected void InfoLog(string msg)
        {
            // Every line is prefixed with BrokerDesc, so messages logged before Init show the
            // class name instead of the Init name.
            _logger.Info("[" + BrokerDesc + "] " + msg);
        }

        protected void WarnLog(string msg)
        {
            _logger.Warn("[" + BrokerDesc + "] " + msg);
        }

        protected void ErrorLog(string msg)
        {
            _logger.Error("[" + BrokerDesc + "] " + msg);
        }

        /// <summary>委託池找到回報的委託單後，依回報種類交給子類別處理。</summary>
        internal void DispatchReply(ReplyWork reply, Order order)
        {
            // Runs on the pool's worker thread outside its lock, so plugin handlers may call the
            // pool's On… methods while other threads keep queuing replies.
            try
            {
                switch (reply.Kind)
                {
                    case ReplyWork.EKind.Send: ProcessSendReply(reply, order); break;
                    case ReplyWork.EKind.Order: ProcessOrderReply(reply, order); break;
                    case ReplyWork.EKind.Cancel: ProcessCancelReply(reply, order); break;
                    case ReplyWork.EKind.Deal: ProcessDealReply(reply, order); break;
                }
            }
            catch (Exception ex)
            {
                // An exception from a handler is only logged and swallowed, so one bad reply does
                // not stop the worker thread; that order's state stays as the handler left it.
                ErrorLog("處理回報失敗: OrderID=" + order.OrderID + ", " + ex.Message);
            }
        }
    }
}
