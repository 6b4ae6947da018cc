/*
 * Connects the platform's broker base class to the shared SKCom component. doConnect starts a
 * login thread that walks the steps in ECapitalConnectStep, plus a watcher thread that restarts
 * the login whenever it has not reached Connected within the connect timeout. Orders and cancels
 * go out synchronously under one static lock. The key each send returns waits in a pending list
 * that an ack watchdog thread times. SKCom callbacks, filtered by login id, become ReplyWork items
 * for the order pool, and the Process*Reply overrides turn those into order state and reply
 * events. Position callbacks become RpInventory rows.
 */
using Core.BaseBroker;
using Core.BaseBroker.Attributes;
using ExtLib.Enum;
using PopupNotification;
using CydaTo;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MileRen;
using Core;
using FenviviaExceptionLib;
using Logger;
using Microsoft.Win32;

namespace CapitalBroker
{
    /// <summary>
    /// 群益期貨接口
    /// </summary>
    [CapitalLogUpload]
    [Description("群益期貨")]
    [ReWriteParamEdit(true)]
    [DefaultBrokerConnectFile("群益期貨")]
    public partial class CapitalBroker : BaseBroker
    {
        /// <summary>
        /// Returning true lets InitSymbolConverter go on and load the CapitalSymbolConverter that
        /// CreateOrder later casts SymbolConverter to.
        /// </summary>
        protected override bool HasSymbolConverter
        {
            get { return true; }
        }

        /// <summary>
        /// Login state shared by the connect thread, the watcher thread, doDisconnect and the SKCom
        /// callbacks. Connecting and Failed keep the watcher loop in doConnect alive, while
        /// Connected and Disconnect end it. It is written from several threads and no single lock
        /// covers it.
        /// </summary>
        internal enum ECapitalLoginState
        {
            [Description("連線失敗")]
            Failed = -1,
            [Description("離線")]
            Disconnect = 0,
            [Description("連線中")]
            Connecting = 1,
            [Description("連線完成")]
            Connected = 2
        }

        public override bool HasReconnect
        {
            get 
            {
                // Reconnect counts as in progress only while Connecting. A Failed attempt waiting
                // for the watcher's next retry does not count.
                return this._loginState == ECapitalLoginState.Connecting;
            }
        }

        /// <summary>
        /// Table held by the overseas symbol converter, keyed by the broker's overseas stock
        /// number. SendOverseaOrder parses each value into a SOfComProduct to get the denominator,
        /// minimum jump, product number and year-month. It rejects an order whose number has no
        /// entry, for example while the converter has not loaded its table yet.
        /// </summary>
        private static Dictionary<String, String> _OVERSEA_PRODUCTS
        {
            get
            { return MileRen.SKOverseaFutureSymbolConverter._OVERSEA_PRODUCTS; }            
        }

        #region SKCom 相關屬性與函式

        /// <summary>
        /// The three SKCom libraries are copied from the shared instance by BindSKCom and set to
        /// null by UnbindSKCom. doDisconnect takes a null _replyLib to mean the reply component is
        /// gone. The connect thread calls all three without null checks, so BindSKCom has to run
        /// before them.
        /// </summary>
        private SKCenterLib _centerLib;
        private SKOrderLib _orderLib;
        private SKReplyLib _replyLib;

        /// <summary>
        /// Every access returns the process-wide singleton, so all broker instances share one set
        /// of SKCom events and libraries. That is why each callback below compares its user id with
        /// _capitalConnectID before acting.
        /// </summary>
        private SKCom _com { get { return SKCom.GetInstance(); } }
        
        /// <summary>
        /// Set by doConnect and read by the connect thread at the start of every attempt, including
        /// retries started by the watcher.
        /// </summary>
        private IBrokerConnectParam _connectParam;
        /// <summary>
        /// Started by a completed login when _ackTimeOut is positive, and aborted by
        /// TryKillAckCheckThread at the start of every disconnect.
        /// </summary>
        private Thread _ackTimeoutThread;
        /// <summary>
        /// Set to 0 or 1 from the SKOrderLib_GetLoginType result, and only when the login id is
        /// classed as Normal.
        /// </summary>
        private int isVIP;

        /// <summary>
        /// Empty until doConnect stores the parameters, so callbacks that arrive before then match
        /// only an empty user id. The same id is passed as the login id on every send and cancel
        /// call.
        /// </summary>
        private string _capitalConnectID
        {
            get
            {
                return this._connectParam != null ? this._connectParam.ConnectID : string.Empty;
            }
        }

        /// <summary>
        /// A SUB account filters position records by sub-id and looks up accounts by trade plus sub
        /// key.
        /// </summary>
        bool _isSUBAccount { get { return _capitalConnectID.StartsWith("SUB"); } }

        /// <summary>
        /// Process-wide settings object. It supplies the registry path for both timeouts and the
        /// log folder for the commodity loggers.
        /// </summary>
        private Core.GlobalData.GlobalData _globalData
        {
            get { return Core.GlobalData.GlobalData.GetInstance(); }
        }

        /// <summary>
        /// Ack timeout in seconds, read from the registry in the constructor and converted to
        /// milliseconds by AckTimeoutCheck.
        /// </summary>
        private double _ackTimeOut = 0;

        /// <summary>
        /// Created empty in the constructor and replaced with a fresh timer for each 3021 or 3022
        /// disconnect event. A forced disconnect disposes it and sets it to null.
        /// </summary>
        private System.Windows.Forms.Timer _disconnecter;
        #endregion
        
        #region 廣播委託相關函式
        /// <summary>
        /// Carries a completion flag and a result between threads. IsDone starts false and Result
        /// holds the type's default value until a worker assigns it.
        /// </summary>
        internal class ThreadResult<TResult>
        {
            public bool IsDone = false;
            public TResult Result;
        }

        /// <summary>
        /// Adds a read-only input parameter, fixed at construction, to the flag and result of the
        /// base holder.
        /// </summary>
        internal class ThreadResult<TParam, TResult> : ThreadResult<TResult>
        {
            public ThreadResult(TParam param)
            {
                this._param = param;
            }
            private TParam _param;
            public TParam Param
            {
                get { return this._param; }
            }
        }
        #endregion
        /// <summary>
        /// Reset at the start of each login attempt and set by SKCom_OnComplete for this login id.
        /// The connect thread polls it after GetUserAccount, and SKCom_OnSolaceReplyDisconnect
        /// checks it before unbinding handlers.
        /// </summary>
        private bool _onCompleteReceived = false;

        /// <summary>
        /// Cleared by doConnect and by the watcher just before each connect thread starts, and set
        /// again by BindSKCom once all handlers are attached.
        /// </summary>
        private bool _connectBound;
        /// <summary>
        /// Raised only while the watcher tears down a timed-out attempt, between its non-forced
        /// doDisconnect and the start of the next connect thread.
        /// </summary>
        private bool isReconnectKilling;
        /// <summary>
        /// Warning shown when commodity loading times out, or when both symbol converters finish
        /// after such a timeout. The next connect attempt closes it and clears the field.
        /// </summary>
        private NotificationForm CommodityFailedNotification;
        /// <summary>
        /// Restart warning shown when a domestic position record lacks its exchange code. While it
        /// is set, later records do not raise another one, and the next connect attempt clears it.
        /// </summary>
        private NotificationForm CommodityInvFailedNotification;

        /// <summary>
        /// Progress marker of the login, logged to show where a failure happened.
        /// ReplyLibConnectByID_Send also works as a handshake: the connect thread waits while the
        /// step holds that value, and SKCom_OnSolaceReplyConnection moves it to
        /// ReplyLibConnectByID_Success or Failed.
        /// </summary>
        internal enum ECapitalConnectStep
        {
            Failed = -1,
            None = 0,
            ResetServer = 1,
            CenterLibLogin = 2,
            OrderLibInitialize = 3,
            GetLoginType = 4,
            ReplyLibConnectByID_Send = 5,
            ReplyLibConnectByID_Success = 6,
            GetCommodity = 7,
            LoadCert = 8,
            GetUserAccount = 9,
            Done = 10,
        }

        /// <summary>
        /// Static loggers created once by InitSKSymbolConverter. The flow logger takes messages
        /// from both converters, and the other two take commodity records for their own market.
        /// </summary>
        private static MCLogger _commodityLogger;
        private static MCLogger _commodityLogger_Future;
        private static MCLogger _commodityLogger_OverseaFuture;
        /// <summary>
        /// Set by the first call of InitSKSymbolConverter. After that, the method returns at once
        /// for every broker instance in the process.
        /// </summary>
        private static bool _commodityLoggerInited = false;

        /// <summary>
        /// Classification of a login id by GetAccountModeByID. It decides whether the login type is
        /// queried during connect and whether LoadCertById reads a certificate.
        /// </summary>
        internal enum ECapitalLoginAccountMode
        {
            [Description("一般會員")]
            Normal = 0,
            [Description("SELF")]
            SELF = 1,
            [Description("SUB")]
            SUB = 2
        }

        /// <summary>
        /// Both are set together when an attempt starts, fails or is torn down. The watcher mostly
        /// reads the state, and writes it only when it restarts a login.
        /// </summary>
        private ECapitalConnectStep _loginStep;
        private ECapitalLoginState _loginState;

        /// <summary>
        /// Thread running CapitalConnectProcess for the current attempt. The watcher replaces it on
        /// each retry, and TryKillConnectThread aborts it.
        /// </summary>
        private Thread _connectThread;
        /// <summary>
        /// Watcher thread started by doConnect. TryKillReconnectThread aborts it on a forced
        /// disconnect.
        /// </summary>
        private Thread _waitThread;
    }

    /// <summary>
    /// 建構子，初始化與跨執行緒相關屬性
    /// </summary>
    public partial class CapitalBroker : BaseBroker
    {
        /// <summary>
        /// Same text as the Description and DefaultBrokerConnectFile attributes on the class.
        /// </summary>
        public const string BROKER_NAME = "群益期貨";

        /// <summary>
        /// The serial number is taken before the registry reads. If LoadAckTimeOut or
        /// LoadConnectTimeOut throws, no broker is created. Each load also writes the parsed value,
        /// or its default, back to the registry.
        /// </summary>
        public CapitalBroker()
        {
            this._brokerSerialNumber = GenerateBrokerSerialNumber();
            this.LoadAckTimeOut();
            this.LoadConnectTimeOut();
            this._disconnecter = new System.Windows.Forms.Timer();
        }

        public override string BrokerID { get; } = "CF";

        public override string ArkOrdID { get; } = "ORDER_CF";

        public const string ACK_TIME_OUT_KEY = "AckTimeOut";
        public const string CON_TIME_OUT_KEY = "ConnectTimeOut";
        /// <summary>
        /// Keys of orders sent successfully that still wait for their asynchronous send reply. Send
        /// methods add the key returned by the send call, ProcessSendReply removes reply.SearchKeys
        /// on its exits, and AckTimeoutCheck clears the whole list when its timer runs out. Writers
        /// hold _SENDINGKEY_LOCK.
        /// </summary>
        private List<string> _unMappedSendingKey = new List<string>();
        /// <summary>
        /// Key of the last stock account queried by doQueryInventory, built as branch number plus
        /// account number.
        /// </summary>
        private string _stkAccount = "";
        /// <summary>
        /// Seconds between retries in the doConnect watcher. The constructor replaces it with the
        /// registry value.
        /// </summary>
        private double _connectTimeOut = 30;//連線逾時時間
        private static object _SENDREQUEST_LOCK = new object();
        private static object _SENDINGKEY_LOCK = new object();
        /// <summary>
        /// Guards BindSKCom and UnbindSKCom, so two brokers do not change the handler lists of the
        /// shared SKCom at the same time.
        /// </summary>
        private static object _BIND_LOCK = new object();
        /// <summary>
        /// Held by CapitalConnectProcess for the whole login. Logins of different broker instances
        /// on the shared SKCom therefore run one after another.
        /// </summary>
        private static object _CONNECT_LOCK = new object();
        /// <summary>
        /// Serialises doDisconnect across all instances, including the forced disconnects started
        /// by the ack watchdog on its own thread.
        /// </summary>
        private static object _DISCONNECT_LOCK = new object();
        private static object _REGISTER_LOCK = new object();
        /// <summary>
        /// The counter is shared by all instances and is incremented under _REGISTER_LOCK, so each
        /// broker gets a distinct serial for BrokerDesc, such as "-001".
        /// </summary>
        private static int _REGISTERED_NUMBER = 0;
        /// <summary>
        /// Serial taken from GenerateBrokerSerialNumber in the constructor and shown as a
        /// three-digit suffix by BrokerDesc.
        /// </summary>
        private int _brokerSerialNumber = -1;
        private List<string> _wisdomOrderThreadIDs = new List<string>();
        private object _notifications_Lock = new object();
        /// <summary>
        /// Pop-ups opened for this broker, such as server announcements and commodity warnings.
        /// CapitalConnectProcess closes every one and empties the list at the start of each
        /// attempt.
        /// </summary>
        private List<NotificationForm> _notifications = new List<NotificationForm>();
    }

    /// <summary>
    /// 保留函式
    /// </summary>
    public partial class CapitalBroker : BaseBroker
    {
        /// <summary>
        /// 載入Ack timeout
        /// </summary>
        private void LoadAckTimeOut()
        {
            // The values live in the current user's hive, below the application's registry path.
            // CreateSubKey opens the key for writing and creates it first when it is absent.
            string path = _globalData.ApplicationRegPath + "\\Broker\\CapitalBroker";

            RegistryKey brokerKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path);
            if (brokerKey == null)
            {
                throw new Exception("Reg設定檔註冊失敗");
            }
            else
            {
                // The registry value is parsed and written back, so a missing or unparsable value
                // is stored as the default of 10 s.
                bool isconv = double.TryParse(brokerKey.GetValue(ACK_TIME_OUT_KEY, 10).ToString(), out _ackTimeOut);
                brokerKey.SetValue(ACK_TIME_OUT_KEY, isconv ? _ackTimeOut : 10);
                brokerKey.Close();
                this.InfoLog("讀取 LoadAckTimeOut = " + this._ackTimeOut);
            }
        }
        
        /// <summary>
        /// 載入連線timeout
        /// </summary>
        private void LoadConnectTimeOut()
        {
            // Same key as LoadAckTimeOut. Only the value name and the default differ.
            string path = _globalData.ApplicationRegPath + "\\Broker\\CapitalBroker";

            RegistryKey brokerKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path);
            if (brokerKey == null)
            {
                throw new Exception("Reg設定檔註冊失敗");
            }
            else
            {
                // The registry value is parsed and written back, so a missing or unparsable value
                // is stored as the default of 30 s.
                bool isconv = double.TryParse(brokerKey.GetValue(CON_TIME_OUT_KEY, 30).ToString(), out _connectTimeOut);
                brokerKey.SetValue(CON_TIME_OUT_KEY, isconv ? this._connectTimeOut : 30);
                brokerKey.Close();
                this.InfoLog("讀取 ConnectionTimeOut = " + this._connectTimeOut);
            }
        }
        /// <summary>
        /// Serialises the two converter completion callbacks, so they cannot both replace
        /// CommodityFailedNotification at once.
        /// </summary>
        private object _onSymbolConverterCompleteLocker = new object();
        private object _commodityLoggerLocker = new object();
        /// <summary>
        /// Taken only by doConnect, and only around its check of the login state.
        /// </summary>
        private object _loginLocker = new object();
        private object _reconnectingLocker = new object();

        /// <summary>
        /// Called from the OnCompleteOnce handlers that InitSKSymbolConverter attaches, one per
        /// converter, on whatever thread raises that event.
        /// </summary>
        private void OnSymbolConverterComplete()
        {
            lock (_onSymbolConverterCompleteLocker)
            {
                // The reconnect advice is shown only after both converters finish and only if the
                // timeout warning was shown earlier. It replaces that warning.
                if (SKFutureSymbolConverter.Instance.Completed && SKOverseaFutureSymbolConverter.Instance.Completed && this.CommodityFailedNotification != null)
                {
                    if (this.CommodityFailedNotification != null)
                    {
                        NotificationManager.CloseNotification(this.CommodityFailedNotification);
                    }
                    this.CommodityFailedNotification = NotificationManager.Warning("商品轉換表現已載入完成，建議重新連線確保庫存資訊正確", -1);
                    lock (_notifications_Lock)
                    {
                        // Added to the list so the next connect attempt closes it along with the
                        // other pop-ups.
                        this._notifications.Add(this.CommodityFailedNotification);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the connect thread after the state has become Connected. Handlers are attached
        /// before Start is called, so messages raised while starting reach them.
        /// </summary>
        private void InitSKSymbolConverter()
        {
            lock(_commodityLoggerLocker)
            {
                // The converters are shared singletons, so their handlers are attached and started
                // once per process, even though the handlers capture the first broker instance.
                if (_commodityLoggerInited) return;
                _commodityLoggerInited = true;

                _commodityLogger = MCLogger.GetInstance("MileRenmodity[Flow]_x86", Core.GlobalData.GlobalData.GetInstance().LogDefaultPath, 500);
                _commodityLogger_Future = MCLogger.GetInstance("MileRenmodity[Future]_x86", Core.GlobalData.GlobalData.GetInstance().LogDefaultPath, 500);
                _commodityLogger_OverseaFuture = MCLogger.GetInstance("MileRenmodity[Oversea]_x86", Core.GlobalData.GlobalData.GetInstance().LogDefaultPath, 500);
                // Progress messages from either converter go to the shared flow logger and to this
                // broker's log.
                SKFutureSymbolConverter.Instance.OnMsg += logMsg =>
                {
                    _commodityLogger.Info(logMsg);
                    InfoLog(logMsg);
                };
                SKOverseaFutureSymbolConverter.Instance.OnMsg += logMsg =>
                {
                    _commodityLogger.Info(logMsg);
                    InfoLog(logMsg);
                };
                // Converter warnings are logged as warnings in both places and also shown as
                // pop-ups through NotificationManager.Warning.
                SKFutureSymbolConverter.Instance.OnPopupNotify += logMsg =>
                {
                    _commodityLogger.Warn(logMsg);
                    this.WarnLog(logMsg);
                    PopupNotification.NotificationManager.Warning(logMsg, 10000);
                };
                SKOverseaFutureSymbolConverter.Instance.OnPopupNotify += logMsg =>
                {
                    _commodityLogger.Warn(logMsg);
                    this.WarnLog(logMsg);
                    PopupNotification.NotificationManager.Warning(logMsg, 10000);
                };

                // Per-commodity records are split by market between the domestic and overseas
                // loggers.
                SKFutureSymbolConverter.Instance.OnCommodityInfo += logMsg =>
                {
                    _commodityLogger_Future.Info(logMsg);
                };
                SKOverseaFutureSymbolConverter.Instance.OnCommodityInfo += logMsg =>
                {
                    _commodityLogger_OverseaFuture.Info(logMsg);
                };
                // Completion of either converter calls OnSymbolConverterComplete, which acts only
                // once both report Completed.
                SKFutureSymbolConverter.Instance.OnCompleteOnce += () =>
                {
                    OnSymbolConverterComplete();
                };
                SKOverseaFutureSymbolConverter.Instance.OnCompleteOnce += () =>
                {
                    OnSymbolConverterComplete();
                };

                // Start is called once per process here, while every login still calls
                // RequestCommodity on both converters afterwards.
                SKFutureSymbolConverter.Instance.Start();
                SKOverseaFutureSymbolConverter.Instance.Start();
            }
        }

        /// <summary>
        /// A table that fails to load leaves SymbolConverter null instead of failing the broker.
        /// CreateOrder then passes null on to CapitalOrder.
        /// </summary>
        protected override void InitSymbolConverter()
        {
            if (!HasSymbolConverter)
                return;
            try
            {
                this.SymbolConverter = new CapitalSymbolConverter(this.SymbolConverterXMLPath);
                this.InfoLog("嘗試載入商品轉換表-成功");
            }
            catch (Exception ex)
            {
                this.InfoLog("嘗試載入商品轉換表-失敗:" + ex.Message);
                this.SymbolConverter = null;
            }
        }

        /// <summary>
        /// 若錯誤便清空元件並復原不再接收事件
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Handlers are removed before the base class disposes, so the shared SKCom stops
            // calling into this instance. An exception from either step is logged and not
            // rethrown.
            try
            {
                UnbindSKCom();
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                WarnLog(ex.Message ?? "");
            }
        }

        /// <summary>
        /// Appends the serial padded to three digits. Serial 12 gives "-012", and serials above 999
        /// print in full.
        /// </summary>
        public override string BrokerDesc
        {
            get
            {
                return base.BrokerDesc + "-" + this._brokerSerialNumber.ToString("000");
            }
        }

        /// <summary>
        /// Serials start at 1 for the first broker created in the process and only increase, so two
        /// instances never share one.
        /// </summary>
        private static int GenerateBrokerSerialNumber()
        {
            lock (CapitalBroker._REGISTER_LOCK)
            {
                _REGISTERED_NUMBER++;
                return _REGISTERED_NUMBER;
            }
        }
        
        /// <summary>
        /// 實作連線方法，與群益主機連線，若本身有Reconnect機制，回傳False即可。
        /// </summary>
        /// <param name="cParam">連線參數設定</param>
        protected override bool doConnect(IBrokerConnectParam cParam)
        {
            // Starts one login attempt and its watcher thread, then returns without waiting. The
            // result reaches the base class through doConnectionState from the connect thread. The
            // parameters are stored before the state check, so a request dropped below still
            // replaces what the running watcher's next retry reads.
            this._connectParam = cParam;

            this.InfoLog("連線參數:ConnectHost=" + cParam.ConnectHost + ",Param_1=" + cParam.ConnectParam_1 + ",Param_2=" + cParam.ConnectParam_2);

            lock (_loginLocker)
            {
                // Only one reconnect watcher may run. A second connect request while Connecting, or
                // Failed and awaiting the retry, is dropped, and the existing watcher keeps retrying.
                if (this._loginState == ECapitalLoginState.Connecting ||
                    this._loginState == ECapitalLoginState.Failed)
                {
                    this.InfoLog(string.Format("已經有逾時重連機制在執行中(重連週期:{0}秒)", this._connectTimeOut));
                    return false;
                }
            }

            //根據連線屬性進行
            this._loginState = ECapitalLoginState.Connecting;
            this._loginStep = ECapitalConnectStep.None;
            // The state was set to Connecting just above, before either thread starts, so the
            // watcher created below enters its loop instead of exiting at once. _connectBound is
            // cleared before Start so the new thread's BindSKCom is what sets it again.
            this._connectThread = new Thread(this.CapitalConnectProcess);
            this._connectThread.IsBackground = true;
            
            this._connectBound = false;
            this._connectThread.Start();
            // The watcher polls every 100 ms and adds the real elapsed time. With the default 30 s
            // timeout, a retry starts once about 30000 ms have passed without Connected, counted
            // from the start of the attempt or from the last retry.
            this._waitThread = new Thread(() =>
            {
                this.InfoLog("開啟逾時重連機制");
                DateTime now = DateTime.Now;
                DateTime lastCheck = DateTime.Now;
                double counter = 0;
                // The loop keeps running through Failed as well as Connecting, so a failed login
                // is retried after the timeout. It ends only on Connected or Disconnect.
                while (this._loginState == ECapitalLoginState.Connecting ||
                     this._loginState == ECapitalLoginState.Failed)
                {
                    now = DateTime.Now;
                    counter += (now - lastCheck).TotalMilliseconds;
                    lastCheck = now;

                    //檢查是否連線逾時、若沒有連線則進行斷線重連
                    if (counter >= this._connectTimeOut * 1000)
                    {
                        // The counter is reset before reconnecting so the next attempt gets a full
                        // timeout window.
                        counter = 0;//若執行到這裡便重置，避免重連還沒成功又再度重連
                        this.InfoLog(string.Format("[逾時重連] - 連線程序經過{0}秒尚未連線，嘗試執行逾時重連機制", this._connectTimeOut));
                        this.InfoLog("[逾時重連] - 等待上一個連線行程到達中斷點");
                        // The state may change to Connected or Disconnect while this loop is
                        // sleeping, so it is checked again before forcing a reconnect.
                        if (this._loginState == ECapitalLoginState.Connected)//這種情況排除，因為可能會有位在等待迴圈的期間剛好有收到連線訊號
                        {
                            this.InfoLog("[逾時重連] - 完成連線-關閉逾時重連機制");
                            return;
                        }
                        else if (this._loginState == ECapitalLoginState.Disconnect)
                        {
                            this.InfoLog("[逾時重連] - 連現已關閉-關閉逾時重連機制");
                            return;
                        }

                        this.InfoLog("[逾時重連] - 執行斷線");
                        // This flag is set while the connect is torn down without force, which
                        // aborts only the connect thread and keeps this watcher alive.
                        this.isReconnectKilling = true;
                        this.doDisconnect(false);

                        this.InfoLog("[逾時重連] - SKCOM重新連線中");
                        // Connecting is set again here because the aborted connect thread sets
                        // Failed when it catches the abort. A fresh thread then replaces it with a
                        // new step sequence.
                        this._loginState = ECapitalLoginState.Connecting;
                        this._loginStep = ECapitalConnectStep.None;
                        this._connectThread = new Thread(this.CapitalConnectProcess);
                        this._connectThread.IsBackground = true;

                        this._connectBound = false;
                        this.isReconnectKilling = false;
                        this._connectThread.Start();
                    }
                    // The 100 ms sleep decides how fast the loop notices Connected or Disconnect,
                    // and how far past the timeout a retry can start.
                    Thread.Sleep(100);
                }

                // Reached when the state leaves Connecting and Failed between timeouts. The two
                // exits differ only in their log line.
                if (this._loginState == ECapitalLoginState.Disconnect)
                {
                    this.InfoLog("[逾時重連] - 連現已關閉-關閉逾時重連機制");
                    return;
                }
                else
                {
                    this.InfoLog("[逾時重連] - 完成連線-關閉逾時重連機制");
                    return;
                }
            });
            this._waitThread.IsBackground = true;
            this._waitThread.Start();
            // The method always returns false, because the base class is told that this broker
            // runs its own reconnect loop.
            return false;
        }

        /// <summary>
        /// 實作斷線方法，與群益主機斷線
        /// </summary>
        protected override void doDisconnect()
        {
            // Disconnects requested by the base class always pass force. They stop every helper
            // thread and end a login in progress.
            this.doDisconnect(true);
        }

        /// <summary>
        /// 實際讓自訂類別去執行對邼商Disconnect的方法
        /// </summary>
        public void doDisconnect(bool force)
        {
            // Called with force by doDisconnect() and by the ack watchdog, and without force by
            // the watcher and the 3021/3022 timer. Exceptions are logged and not rethrown. Because
            // of the static lock, one instance's disconnect waits for another's.
            this.InfoLog($"doDisconnect,param=({force})");

            lock (CapitalBroker._DISCONNECT_LOCK)
            {
                try
                {
                    //先強制關閉所有送單回報行,防止呼叫OnDisconnect時送出中斷事件導致狀態損壞
                    this.TryKillAckCheckThread();

                    // Aborting the watcher too means that watcher starts no further automatic
                    // retry after a forced disconnect.
                    if (force)
                    {
                        this.TryKillConnectThread();
                        this.TryKillReconnectThread();
                        this.TryKillAckCheckThread();
                        this.TryDisableDisconnector();
                    }

                    // A null reply library means BindSKCom has not run yet, or UnbindSKCom has run
                    // since. The broker is reported kicked out and reset to Disconnect.
                    if (this._replyLib == null)
                    {
                        this.WarnLog("執行斷線異常: Msg=群益回報元件不存在或遺失");
                        this.doConnectionState(StateFlag.ApiKickout, "群益回報元件不存在或遺失");
                        this._loginState = ECapitalLoginState.Disconnect;
                        this._loginStep = ECapitalConnectStep.None;
                    }
                    else if (this._loginState == ECapitalLoginState.Disconnect)
                    {
                        this.InfoLog("群益API已經視為斷線");
                        this.doConnectionState(StateFlag.ApiKickout, "群益API已經視為斷線");
                        this._loginState = ECapitalLoginState.Disconnect;
                        this._loginStep = ECapitalConnectStep.None;
                    }
                    else if (this._loginState == ECapitalLoginState.Connecting ||
                        this._loginState == ECapitalLoginState.Failed)
                    {
                        // A forced disconnect during login marks the broker Disconnect, which ends
                        // the watcher loop. A non-forced one only aborts the connect thread, and
                        // the watcher then starts a fresh attempt.
                        if (force)
                        {
                            this.InfoLog("連線途中執行強制斷線");
                            this.doConnectionState(StateFlag.ApiKickout, "連線途中執行強制斷線");
                            this._loginState = ECapitalLoginState.Disconnect;
                            this._loginStep = ECapitalConnectStep.None;
                        }
                        else
                        {
                            this.InfoLog("連線途中重置連線狀態");
                            this.TryKillConnectThread();
                        }
                    }
                    else
                    {
                        this.InfoLog("執行常規斷線");
                        // Only a fully connected session closes the reply channel. The close
                        // result is logged and does not affect the state.
                        int closeResult = this._replyLib.SKReplyLib_SolaceCloseByID(this._capitalConnectID);
                        this.InfoLog($"執行斷線={closeResult}");

                    }
                }
                catch (Exception ex)
                {
                    this.WarnLog("執行斷線失敗: Msg=" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 嘗試強制止住連線Thread
        /// </summary>
        private void TryKillConnectThread()
        {
            // Thread.Abort raises ThreadAbortException inside CapitalConnectProcess, whose catch
            // block sets Failed. If Abort itself throws, the exception is logged and the field
            // keeps the old thread.
            this.InfoLog("嘗試強制切斷連線Thread");
            if (this._connectThread != null)
            {
                try
                {
                    this._connectThread.Abort();
                    this._connectThread = null;
                }
                catch (Exception ex)
                {
                    this.WarnLog("嘗試強制切斷連線Thread:Msg=" + ex.Message);
                }
            }
            this.InfoLog("嘗試強制切斷連線Thread-Done");
        }

        /// <summary>
        /// 嘗試強制止住重連Thread
        /// </summary>
        private void TryKillReconnectThread()
        {
            // The watcher lambda has no catch, so the abort simply ends it. After this, no thread
            // retries the login until doConnect starts a new watcher.
            this.InfoLog("嘗試強制切斷重連Thread");
            if (this._waitThread != null)
            {
                try
                {
                    this._waitThread.Abort();
                    this._waitThread = null;
                }
                catch (Exception ex)
                {
                    this.WarnLog("嘗試強制切斷重連Thread:Msg=" + ex.Message);
                }
            }
            this.InfoLog("嘗試強制切斷重連Thread-Done");
        }

        /// <summary>
        /// Stops, disposes and drops the timer, so a pending 3-second disconnect from
        /// SKCom_OnSolaceReplyDisconnect does not run after a forced disconnect.
        /// </summary>
        private void TryDisableDisconnector()
        {
            if (this._disconnecter != null)
            {
                this._disconnecter.Stop();
                this._disconnecter.Enabled = false;
                this._disconnecter.Dispose();
                this._disconnecter = null;
            }
        }
        /// <summary>
        /// 嘗試強制終止AckTimeoutCheckThread
        /// </summary>
        private void TryKillAckCheckThread()
        {
            // Called at the start of every disconnect, forced or not, so the ack watchdog runs
            // only between a completed login and the next disconnect.
            this.InfoLog("嘗試強制切斷Ack檢測Thread");
            if (this._ackTimeoutThread != null)
            {
                try
                {
                    this._ackTimeoutThread.Abort();
                    this._ackTimeoutThread = null;
                }
                catch (Exception ex)
                {
                    this.WarnLog("嘗試強制切斷Ack檢測Thread:Msg=" + ex.Message);
                }
            }
            this.InfoLog("嘗試強制切斷Ack檢測Thread-Done");
        }

        /// <summary>
        /// For example, "SELF1234" is SELF and "SUB12345678" (11 characters) is SUB, while
        /// "SELF12345" and "SUB123" are both Normal. A null id throws.
        /// </summary>
        internal ECapitalLoginAccountMode GetAccountModeByID(string id)
        {
            // SELF ids are exactly 8 characters starting with "SELF". SUB ids are longer than 10
            // characters starting with "SUB". Every other id is Normal.
            if (id.Length == 8 &&
                id.Substring(0, 4) == "SELF")
            { return ECapitalLoginAccountMode.SELF; }
            else if (id.Length > 10 &&
                id.Substring(0, 3) == "SUB")
            { return ECapitalLoginAccountMode.SUB; }
            else
            { return ECapitalLoginAccountMode.Normal; }
        }

        /// <summary>
        /// 執行登入
        /// </summary>
        private void CapitalConnectProcess()
        {
            // Runs one login attempt on its own thread. Each step's result code decides whether to
            // go on. A failure reports a connection state and sets Failed, which leaves the retry
            // to the watcher, except the undeclared-statement rejection, which sets Disconnect.
            // The thread ends after reporting Connect, or earlier on an abort from the watcher or
            // from a disconnect.
            try
            {
                this._onCompleteReceived = false;
                this._loginStep = ECapitalConnectStep.None;
                this._loginState = ECapitalLoginState.Connecting;
                lock (CapitalBroker._CONNECT_LOCK)
                {
                    //清除公告
                    lock (this._notifications_Lock)
                    {
                        // Each pop-up is closed inside its own try block, so a failure closing one
                        // does not stop the rest, and the list is emptied afterwards.
                        for (var i = 0; i < this._notifications.Count; i++)
                        {
                            try
                            {
                                PopupNotification.NotificationManager.CloseNotification(this._notifications[i]);
                            }
                            catch
                            {
                                this.InfoLog("發現殘留公告無法刪除");
                            }
                        }
                        if (this.CommodityFailedNotification != null)
                        {
                            NotificationManager.CloseNotification(this.CommodityFailedNotification);
                            this.CommodityFailedNotification = null;
                        }
                        if (this.CommodityInvFailedNotification != null)
                        {
                            NotificationManager.CloseNotification(this.CommodityInvFailedNotification);
                            this.CommodityInvFailedNotification = null;
                        }
                        this._notifications.Clear();
                    }

                    int loginResult;
                    string sReturnMsg = string.Empty;
                    // BindSKCom unbinds first, so repeated connect attempts never add the same
                    // handlers twice.
                    this.BindSKCom();
                    string host = this._connectParam.ConnectHost;
                    string id = this._connectParam.ConnectID;
                    string pwd = this._connectParam.ConnectPwd;
                    // ConnectParam_1 equal to "TEST" selects the test environment. Any other value
                    // keeps the default authority.
                    bool isLoginInTest = this._connectParam.ConnectParam_1 == "TEST";
                    string err = "";
                    ECapitalLoginAccountMode mode = GetAccountModeByID(id);
                    if (isLoginInTest)
                    {
                        this.InfoLog(@"設定為測試環境(注意，所有的群益接口都將改為測試環境)");
                        // The authority setting applies to the shared SKCom instance, so test mode
                        // affects every broker in the process.
                        this._centerLib.SKCenterLib_SetAuthority(2);
                    }

                    this.InfoLog("SKCenterLib_Login...");
                    this._loginStep = ECapitalConnectStep.CenterLibLogin;
                    // Login is the first call on the shared libraries. Codes 0 and 2003 enter the
                    // main branch, and every other code ends in the default case as LoginFailed.
                    loginResult = this._centerLib.SKCenterLib_Login(id, pwd);

                    switch (loginResult)
                    {
                        case 0:
                        // 2003 is accepted alongside 0 here and for initialisation, and
                        // initialisation also accepts 2004, so a repeated login or initialisation
                        // does not stop the connect.
                        case 2003:
                            {
                                this.InfoLog("SKCenterLib_Login...OK");
                                this.InfoLog("SKOrderLib_Initialize...");
                                this._loginStep = ECapitalConnectStep.OrderLibInitialize;
                                loginResult = this._orderLib.SKOrderLib_Initialize();
                                switch (loginResult)
                                {
                                    case 0:
                                    case 2003: break;
                                    default:
                                        if (loginResult == 2004) break;
                                        sReturnMsg = string.Format("委託函式庫初始化失敗: 主機位置={0}, 錯誤代碼={1}, Msg={2}",
                                            host,
                                            loginResult,
                                            this._centerLib.SKCenterLib_GetReturnCodeMessage(loginResult));
                                        this.WarnLog(sReturnMsg);
                                        this.doConnectionState(StateFlag.FrontLibError, sReturnMsg);
                                        this._loginState = ECapitalLoginState.Failed;
                                        return;
                                }
                                this.InfoLog("SKOrderLib_Initialize...OK");

                                // Only Normal ids query the login type. SELF and SUB ids skip it
                                // and keep isVIP at its previous value.
                                if (mode == ECapitalLoginAccountMode.Normal)
                                {
                                    this.InfoLog("SKOrderLib_GetLoginType...");
                                    this._loginStep = ECapitalConnectStep.GetLoginType;
                                    // Codes 0 and 2003 give isVIP 0, and codes 1 and 2004 give
                                    // isVIP 1. Codes 2018 and 2019 stop the login, and any other
                                    // code is rejected with the retry left to the watcher.
                                    loginResult = this._orderLib.SKOrderLib_GetLoginType(id);

                                    if (loginResult == 0 || loginResult == 2003)
                                    {
                                        this.isVIP = 0;
                                    }
                                    else if (loginResult == 1 || loginResult == 2004)
                                    {
                                        this.isVIP = 1;

                                    }
                                    else if (loginResult == 2018 || loginResult == 2019) //2018 表示尚未簽署證券港幣和人民幣商品下單聲明書，請先完成聲明之後在使用。
                                    //2019 表示目前無法取得商品開放狀態，因而會無法取得商品的報價或下單
                                    {
                                        err = @"驗證會員資格失敗: 未簽署(證or期)API下單聲明書或無法取得聲明書狀態-(確認Internet設定是否支援 TLS1.2)";
                                        this.WarnLog(err);
                                        // This rejection sets Disconnect rather than Failed, so
                                        // the watcher stops and no automatic retry follows.
                                        this._loginState = ECapitalLoginState.Disconnect;
                                        this.doConnectionState(StateFlag.ConnectReject, err);
                                        return;
                                    }
                                    else
                                    {
                                        err = string.Format("驗證會員資格失敗: ID={0}, 錯誤代碼={1}, Msg={2}",
                                            id,
                                            loginResult,
                                            this._centerLib.SKCenterLib_GetReturnCodeMessage(loginResult));
                                        this.WarnLog(err);
                                        this._loginState = ECapitalLoginState.Failed;
                                        this.doConnectionState(StateFlag.ConnectReject, err);
                                        return;
                                    }
                                    this.InfoLog("SKOrderLib_GetLoginType...OK");
                                    this.InfoLog(string.Format("取得會員資格 {0}: {1}", id, this.isVIP));
                                }


                                this.InfoLog("連線前先關閉ReplyLib");
                                // The reply channel is closed before ConnectByID, so a session
                                // left over from an earlier attempt does not block the new one.
                                this._replyLib.SKReplyLib_SolaceCloseByID(id);

                                this.InfoLog("SKReplyLib_ConnectByID...");
                                this._loginStep = ECapitalConnectStep.ReplyLibConnectByID_Send;
                                // Any non-zero code from ConnectByID fails the attempt at once.
                                // The channel is closed again before returning, so the retry
                                // starts from a closed channel.
                                loginResult = this._replyLib.SKReplyLib_ConnectByID(id);
                                if (loginResult != 0)
                                {
                                    sReturnMsg = string.Format("回報函式庫連線失敗: 錯誤代碼={0}, Msg={1}",
                                        loginResult,
                                        this._centerLib.SKCenterLib_GetReturnCodeMessage(loginResult));
                                    this.doConnectionState(StateFlag.ConnectReject, sReturnMsg);
                                    this._loginState = ECapitalLoginState.Failed;
                                    this._replyLib.SKReplyLib_SolaceCloseByID(id);
                                    this.ErrorLog(sReturnMsg);
                                    return;
                                }
                                this.InfoLog("SKReplyLib_ConnectByID...OK");
                                // This waits for SKCom_OnSolaceReplyConnection to move the step to
                                // Success or Failed. If that event never comes, the watcher's
                                // timeout aborts this thread.
                                while (this._loginStep == ECapitalConnectStep.ReplyLibConnectByID_Send)
                                {
                                    Thread.Sleep(100);
                                }
                                // The step is Failed here when SKCom_OnSolaceReplyConnection
                                // reported a non-zero code for this login id.
                                if (this._loginStep != ECapitalConnectStep.ReplyLibConnectByID_Success)
                                {
                                    this.ErrorLog("SKReplyLib_ConnectByID...Exit");
                                    this._replyLib.SKReplyLib_SolaceCloseByID(id);
                                    // sReturnMsg is still empty on this path, so the state change
                                    // carries no message.
                                    this.doConnectionState(StateFlag.FrontLibError, sReturnMsg);
                                    this._loginState = ECapitalLoginState.Failed;
                                    return;
                                }

                                //到這裡回報主機連線成功,只能當成API與回報主機可以連線,還不知道API可不可以下單
                                sReturnMsg = "";
                                this._loginStep = ECapitalConnectStep.LoadCert;

                                // A certificate failure reports ConnectReject and leaves the retry
                                // to the watcher. The reported text names the id, while the
                                // message from LoadCertById goes only to the log.
                                if (!LoadCertById(id, out sReturnMsg))
                                {
                                    this.WarnLog("載入憑證失敗: ID=" + id + ", Msg=" + sReturnMsg);
                                    this.doConnectionState(StateFlag.ConnectReject, "[Connect] " + id + "憑證讀取失敗:" + id);
                                    this._loginState = ECapitalLoginState.Failed;
                                    return;
                                }
                                this.InfoLog("已載入憑證: ID=" + id + ", Msg=" + sReturnMsg);
                                

                                this.InfoLog("GetUserAccount...");
                                this._loginStep = ECapitalConnectStep.GetUserAccount;
                                // A zero code here only means the request was accepted. The wait
                                // below ends when SKCom_OnComplete reports this login id.
                                loginResult = this._orderLib.GetUserAccount();
                                if (loginResult != 0)
                                {
                                    this.WarnLog("取得帳號失敗: msg= " + this._centerLib.SKCenterLib_GetReturnCodeMessage(loginResult));
                                    this.doConnectionState(StateFlag.LoginFailed, "取得帳號失敗: msg= " + this._centerLib.SKCenterLib_GetReturnCodeMessage(loginResult));
                                    this._loginState = ECapitalLoginState.Failed;
                                    return;
                                }
                                this.InfoLog("GetUserAccount[" + id + "]...OK");

                                // This waits for the OnComplete event after the account list.
                                // There is no timeout other than the watcher aborting the thread.
                                while (!this._onCompleteReceived)
                                {
                                    Thread.Sleep(100);
                                }
                                // Done and Connected are set together, before the commodity wait,
                                // so HasReconnect turns false from this point.
                                this._loginStep = ECapitalConnectStep.Done;
                                // The state becomes Connected before the symbol tables load, which
                                // ends the watcher, so a commodity timeout below does not cause a
                                // reconnect.
                                this._loginState = ECapitalLoginState.Connected;
                                this.InfoLog("載入內外期商品轉換表...");
                                // Both converters are asked for their tables on every login, while
                                // InitSKSymbolConverter attaches handlers and starts them only the
                                // first time.
                                InitSKSymbolConverter();
                                SKOverseaFutureSymbolConverter.Instance.RequestCommodity();
                                SKFutureSymbolConverter.Instance.RequestCommodity();
                                // The loop checks every 500 ms, so the 20 s limit is noticed
                                // within about half a second of passing.
                                DateTime startTime = DateTime.Now;
                                while (
                                    !SKOverseaFutureSymbolConverter.Instance.Completed || 
                                    !SKFutureSymbolConverter.Instance.Completed
                                )
                                {
                                    // The commodity tables get 20 s. After that the connect still
                                    // finishes, with a persistent warning shown to the user.
                                    if ((DateTime.Now - startTime).TotalSeconds > 20)
                                    {
                                        this.WarnLog("商品查詢逾時，可能導致無法下單或庫存名稱異常，若遇到無法下單的狀況建議重新連線");
                                        if (CommodityFailedNotification != null)
                                        {
                                            NotificationManager.CloseNotification(CommodityFailedNotification);
                                        }
                                        CommodityFailedNotification = NotificationManager.Warning(
                                            "商品查詢逾時，可能導致無法下單或庫存名稱異常，若遇到無法下單的狀況建議重新連線", -1);
                                        lock (_notifications_Lock)
                                        {
                                            this._notifications.Add(CommodityFailedNotification);
                                        }
                                        break;
                                    }
                                    Thread.Sleep(500);
                                }
                                // This line is logged whether the tables loaded or the 20 s limit
                                // ran out.
                                this.InfoLog("載入內外期商品轉換表...OK");

                                //開啟Ack檢查機制
                                this.InfoLog("開啟Ack檢查機制");
                                // A timeout of 0 or less in the registry turns the ack watchdog
                                // off.
                                if (this._ackTimeOut > 0)
                                {
                                    // Each completed login starts a new watchdog thread. The one
                                    // from an earlier session was aborted by the disconnect that
                                    // preceded this attempt.
                                    this._ackTimeoutThread = new Thread(AckTimeoutCheck);
                                    this._ackTimeoutThread.IsBackground = true;
                                    this._ackTimeoutThread.Start();
                                }
                                // Connect is reported with the text LoadCertById left in
                                // sReturnMsg.
                                this.doConnectionState(StateFlag.Connect, sReturnMsg);
                                this.InfoLog("連線完成");

                                break;
                            }
                        // Any login code other than 0 or 2003 ends the attempt as LoginFailed with
                        // state Failed, so the watcher retries after its timeout.
                        default:
                            sReturnMsg = string.Format("登入失敗: 主機位置={0}, ID={1}, 錯誤代碼={2}, Msg={3}", host
                                , id
                                , loginResult
                                , this._centerLib.SKCenterLib_GetReturnCodeMessage(loginResult));
                            this.WarnLog(sReturnMsg);
                            this.doConnectionState(StateFlag.LoginFailed, sReturnMsg);
                            this._loginState = ECapitalLoginState.Failed;
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                // An abort from the watcher is expected. The state becomes Failed without
                // reporting an error, so the watcher's retry continues.
                if (ex is ThreadAbortException)
                {
                    InfoLog("逾時重連機制斷線，等待線路重建");
                    this._loginStep = ECapitalConnectStep.Failed;
                    this._loginState = ECapitalLoginState.Failed;
                    return;
                }
                // Any other exception reports FrontLibError, sets Failed and leaves the retry to
                // the watcher.
                this.ErrorLog("連線過程發生錯誤:" + ex.Message);
                this.doConnectionState(StateFlag.FrontLibError, "連線過程發生錯誤:" + ex.Message);
                this._loginStep = ECapitalConnectStep.Failed;
                this._loginState = ECapitalLoginState.Failed;
            }
        }

        #region 下單流程
        
        /// <summary>
        /// 專屬於群益的處理回報方法。
        /// </summary>
        protected override void ProcessSendReply(ReplyWork reply, Order order)
        {
            // Handles the send result queued by SKCom_OnAsyncOrder. A successful domestic trigger
            // order is split into a send-OK carrying the parsed order key and an immediate
            // order-OK, and other successes become send-OK. Failures become send-failed, except
            // code 5 stop-order messages, which turn into a queued send-OK or a cancel.
            CapitalOrder corder = order as CapitalOrder;
            if (corder == null)
            {
                this.ErrorLog("錯誤的Order");
                return;
            }
            // OriginalData is the three-element array {thread id, code, message} built in
            // SKCom_OnAsyncOrder. Any other shape throws an InvalidCastException.
            int nThreadID = (int)((object[])reply.OriginalData)[0];
            int nCode = (int)((object[])reply.OriginalData)[1];
            string bstrMessage = (string)((object[])reply.OriginalData)[2];
            string logmsg = string.Empty;

            if (reply.RequestSuccess)
            {
                // Only domestic FUTURE trigger orders take the split path. Every other success
                // goes on to the ordinary path below.
                if (order.Symbol.Market == MarketType.FUTURE)
                {
                    if (order.O_PType == OrderPType.Trigger || order.O_PType == OrderPType.TriggerMarket)
                    {
                        // Only the first success reply of a trigger order is handled here, because
                        // STP_PreKey is empty until this branch sets it. Later success replies for
                        // the same order fall through to the return and are ignored.
                        if (corder.STP_PreKey == string.Empty)
                        {
                            // The trigger-order success message carries two keys. The smart key
                            // follows the full-width colon, and the order key follows the ASCII
                            // colon with dashes removed. Each key ends at the next space, so a
                            // message missing either colon or space makes IndexOf/Substring throw.
                            var afterColon = bstrMessage.Substring(bstrMessage.IndexOf('：') + 1);
                            var smartKey = afterColon.Substring(0, afterColon.IndexOf(' '));
                            afterColon = bstrMessage.Substring(bstrMessage.IndexOf(':') + 1).Replace("-", "");
                            var orderKey = afterColon.Substring(0, afterColon.IndexOf(' '));

                            // For a message "K：S01 x:A-12 y", the smart key is "S01" and the order
                            // key is "A12", because the dash is removed before cutting at the
                            // space.
                            var newReply = ReplyWork.BuildSendOKReply(reply.SearchKeys, orderKey, bstrMessage, reply.OriginalData);
                            // AmendOrderKey holds the smart key for now. ProcessOrderReply
                            // overwrites it with KeyNo when the real order reply arrives.
                            order.AmendOrderKey = smartKey;
                            corder.STP_PreKey = smartKey;
                            // The rebuilt reply carrying the parsed order key is both applied to
                            // the pool and queued as new work.
                            this._orderPool.OnSendOk(newReply, order);
                            this._orderPool.SendWork(newReply);
                            logmsg = string.Format("智慧單送單成功: nThreaID={0}, nCode={1}, bstrMessage={2}", nThreadID, nCode, bstrMessage);
                            this.InfoLog(logmsg);
                            if (this.OnOrderReply != null)
                                this.OnOrderReply(OrderReplyFlag.SendOK, order, logmsg, 0);

                            // Removing the keys stops the ack watchdog from counting this order as
                            // unanswered. Every exit path of a send reply has to do the same.
                            lock (CapitalBroker._SENDINGKEY_LOCK)
                            {
                                foreach (var key in newReply.SearchKeys)
                                    this._unMappedSendingKey.Remove(key);
                            }
                            // From here until the real order reply arrives (ProcessOrderReply
                            // clears this flag), a cancel has to go through
                            // CancelTFStrategyOrderV1 with the smart key.
                            corder.STP_PreOrdering = true;
                            // The first stage is reported as order-accepted straight away, using
                            // the original key as both sequence and order number, because no
                            // separate order reply exists yet.
                            var orderOkReply = ReplyWork.BuildOrderOKReply(reply.SearchKeys, orderKey, orderKey, "", reply.OriginalData);
                            this._orderPool.OnOrderOk(orderOkReply, order);
                            if (this.OnOrderReply != null)
                                this.OnOrderReply(OrderReplyFlag.OrderOK, order, "智慧單第一階段委託成功", 0);
                        }
                        return;
                    }
                }
                // The ordinary success path raises OnOrderReply before the pool records the send,
                // whereas the trigger path above updates the pool first.
                logmsg = string.Format("送單成功: nThreaID={0}, nCode={1}, bstrMessage={2}", nThreadID, nCode, bstrMessage);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.SendOK, order, logmsg, 0);
                this._orderPool.OnSendOk(reply, order);
                lock (CapitalBroker._SENDINGKEY_LOCK)
                {
                    foreach (var key in reply.SearchKeys)
                        this._unMappedSendingKey.Remove(key);
                }
                this.InfoLog(logmsg);
                return;
            }
            else
            {
                // Code 5 with '#' is how a trigger-order reply that is not a failure arrives, so
                // it must be parsed before the generic failure path. Any case not matched here
                // falls through and is reported as a send failure.
                if (nCode == 5 && bstrMessage.Contains("#"))
                {
                    //避免停損單送單後沒刪單
                    if (order.O_PType == OrderPType.Trigger || order.O_PType == OrderPType.TriggerMarket)
                    {
                        try
                        {
                            // For example, "ORDER OK#x:123" splits into "ORDER OK" and "x:123",
                            // giving order key "123". Any other first field falls through to the
                            // failure path.
                            string[] aryOrder = bstrMessage.Split('#');
                            switch (aryOrder[0])
                            {
                                // The order key follows the first colon of the second '#' field.
                                // The order is re-queued as a send success instead of a failure.
                                case "ORDER OK"://為了避免下單就收到 tag = 5 的回文，下單要相當的慢
                                    string orderKey = aryOrder[1].Substring(aryOrder[1].IndexOf(':') + 1);
                                    var newReply = ReplyWork.BuildSendOKReply(reply.SearchKeys, orderKey, reply.Message, reply.OriginalData);
                                    // The rebuilt reply is only queued. It is not applied to the
                                    // pool here, and its keys are not removed from the pending
                                    // list on this path.
                                    this._orderPool.SendWork(newReply);
                                    return;
                                case "PRE ORDER OK":
                                    // The pre-order key is the third part after splitting on the
                                    // full-width colon. Fewer parts throw into the catch below,
                                    // and the reply is then reported as a send failure.
                                    var aryPreOrder = aryOrder[1].Split('：');
                                    //先收到preorder-OK在來刪除
                                    lock (CapitalBroker._SENDINGKEY_LOCK)
                                    {

                                        foreach (var key in reply.SearchKeys)
                                            this._unMappedSendingKey.Remove(key);
                                    }
                                    // The pre-order key replaces AmendOrderKey, which the cancel
                                    // methods in this class send as their cancel key.
                                    order.AmendOrderKey = aryPreOrder[2];
                                    // The stop order was accepted as a pre-order even though the
                                    // send path reported failure, so it is cancelled to avoid
                                    // leaving a live stop order behind.
                                    this.CancelOrder(order);
                                    return;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A parse error is logged, and the reply then takes the generic
                            // failure path below.
                            this.WarnLog(string.Format("停止單處理失敗: nThreadID={0}, nCode={1}, bstrMessage={2}, Exception={3}\n{4}",
                            nThreadID, nCode, bstrMessage, ex.Message, ex.GetSimplifiedStackTrace()));
                        }
                    }
                }

                // The text for the code comes from SKCenterLib_GetReturnCodeMessage, and the whole
                // order quantity is reported as failed.
                logmsg = string.Format("送單失敗: nThreaID={0}, nCode={1}, Msg={2}, bstrMessage={3}", nThreadID, nCode, this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode), bstrMessage);
                this._orderPool.OnSendFailed(reply, order);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.SendFailed, order, logmsg, order.O_Quantity);
                lock (CapitalBroker._SENDINGKEY_LOCK)
                {
                    foreach (var key in reply.SearchKeys)
                        this._unMappedSendingKey.Remove(key);
                }
                this.WarnLog(logmsg);
            }
        }

        /// <summary>
        /// 專屬於群益的處理委託回報方法。
        /// 由於對群益的委託回報是獨步的,所以直接交由BaseOrderPool去決定後續的查詢動作。
        /// </summary>
        protected override void ProcessOrderReply(ReplyWork reply, Order order)
        {
            // Applies an order reply built by OnOrderReplyImpl, whose OriginalData is the parsed
            // NewData record.
            CapitalOrder corder = order as CapitalOrder;
            if (corder == null)
            {
                this.ErrorLog("錯誤的委託單!");
                return;
            }
            NewData orderResult = (NewData)reply.OriginalData;
            this.InfoLog("處理委託回報: " + orderResult.OriginData);
            if (reply.RequestSuccess)
            {
                corder.STP_PreOrdering = false;
                order.OrderNo = orderResult.OrderNo;
                // KeyNo becomes the cancel key read by doFutureCancelOrder, doFrFutureCancelOrder
                // and doStockCancelOrder.
                order.AmendOrderKey = orderResult.KeyNo;
                int lastTime = 0;
                // "HH:mm:ss" becomes an integer such as 93015.
                int.TryParse(orderResult.Time.Replace(":", ""), out lastTime);
                // A time that does not parse leaves lastTime at 0, so TTime becomes "0".
                order.TTime = lastTime.ToString();
                this._orderPool.OnOrderOk(reply, order);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.OrderOK, order, "委託成功", 0);
            }
            else
            {
                // The whole order quantity is reported as failed, with the record's message from
                // field 44.
                this._orderPool.OnOrderFailed(reply, order);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.OrderFailed, order, orderResult.OrderError, order.O_Quantity);
            }
        }

        /// <summary>
        /// OriginalData is the NewData record built by OnOrderCancelImpl.
        /// </summary>
        protected override void ProcessCancelReply(ReplyWork reply, Order order)
        {
            NewData cancelResult = (NewData)reply.OriginalData;
            this.InfoLog("處理刪單回報: " + cancelResult.OriginData);
            if (reply.RequestSuccess)
            {
                // The cancelled quantity is taken before OnCancelOk updates it, so the difference
                // reported is just the quantity this reply cancelled.
                int oldCancelQty = order.CanceledQuantity;
                this._orderPool.OnCancelOk(reply, order);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.CancelOK, order, "刪單成功", order.CanceledQuantity - oldCancelQty);
            }
            else
            {
                // A failed cancel reports zero cancelled quantity and the record's message from
                // field 44.
                this._orderPool.OnCancelFailed(reply, order);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.CancelFailed, order, "刪單失敗: " + cancelResult.OrderError, 0);
            }
        }

        /// <summary>
        /// The deal data takes its price and quantity from the reply itself. Its time comes from
        /// field 24, turned into an integer the same way as in ProcessOrderReply.
        /// </summary>
        protected override void ProcessDealReply(ReplyWork reply, Order order)
        {
            NewData dealResult = (NewData)reply.OriginalData;
            this.InfoLog("處理成交回報: " + dealResult.OriginData);

            CapitalOrder capitalOrder = order as CapitalOrder;
            int date;
            int.TryParse(dealResult.TradeDate, out date);
            decimal dealPrice;
            decimal.TryParse(dealResult.Price, out dealPrice);
            // capitalOrder is not checked for null, so a non-Capital order throws here.
            capitalOrder.OrderNo = dealResult.OrderNo;
            // LastTime is set to the local receive time, not to the fill time carried in the
            // record.
            capitalOrder.LastTime = DateTime.Now;

            int lastTime = 0;
            int.TryParse(dealResult.Time.Replace(":", ""), out lastTime);
            
            var dealData = DealReplyData.BuildDealbySingle(lastTime.ToString(), reply.DealPrice, reply.DealQty);

            this._orderPool.OnDeal(dealData, reply, order);
            // The fill state is read after OnDeal has applied this fill, so the flag reflects the
            // quantity including it.
            DealReplyFlag flag = order.State == OrderState.AllFilled ? DealReplyFlag.AllFilled : DealReplyFlag.ParFilled;
            if (this.OnDealReply != null)
                this.OnDealReply(flag, capitalOrder, dealData, "");
        }
        #endregion

        #region 送單專用
        /// <summary>
        /// The reply is keyed by the thread id as text. ProcessSendReply later removes that key
        /// from _unMappedSendingKey, so a send's pending entry is cleared only if the key it
        /// registered equals this text. Code 0 is a success, and any other code is a failure.
        /// </summary>
        private void SKCom_OnAsyncOrder(int nThreaID, int nCode, string bstrMessage)
        {
            InfoLog(String.Format("下單回報: nThreaID={0}, nCode={1}, bstrMessage={2}", nThreaID, nCode, bstrMessage));
            object[] req = { nThreaID, nCode, bstrMessage };
            if (nCode == 0)
            {
                this._orderPool.SendWork(ReplyWork.BuildSendOKReply(nThreaID.ToString(), bstrMessage, bstrMessage, req));
            }
            else
            {
                this._orderPool.SendWork(ReplyWork.BuildSendFailedReply(nThreaID.ToString(), bstrMessage, bstrMessage, req));
            }
        }

        private void OnOrderReplyImpl(NewData data)
        {
            InfoLog("接收委託回報: " + data.OriginData);
            ReplyWork reply = null;
            switch (data.OrderErr)
            {
                case @"N":// "N 委託單成功回報"
                    // The keys are KeyNo and OrderNo so the pool can match the reply either by the
                    // send key or by the order number.
                    reply = ReplyWork.BuildOrderOKReply(new string[] { data.KeyNo, data.OrderNo }, data.SeqNo, data.OrderNo, "委託成功", data);
                    this._orderPool.SendWork(reply);
                    break;
                // Y and T are informational acknowledgements. They produce no work item, so the
                // order state waits for the N record.
                case @"Y":// "Y 收到盤中委託單成功回報"
                case @"T"://T 行情推播成功
                    break;
                default:
                    // Any OrderErr other than N, Y or T is treated as a rejection, carrying the
                    // message in field 44.
                    reply = ReplyWork.BuildOrderFailedReply(new string[] { data.KeyNo, data.OrderNo }, "", "", data.OrderError, data);
                    this._orderPool.SendWork(reply);
                    break;
            }
        }

        /// <summary>
        /// A success is keyed by KeyNo and SeqNo, a failure by KeyNo and OrderNo. The price is
        /// parsed as a double and stays 0 when field 11 is not numeric.
        /// </summary>
        private void OnOrderCancelImpl(NewData data)
        {
            InfoLog("接收刪單回報: " + data.OriginData);

            string searchKey = data.KeyNo;
            string orderNo = data.OrderNo;
            string seqNo = data.SeqNo;
            decimal afterQty;
            decimal.TryParse(data.AfterQty, out afterQty);
            double cancelPrice = 0;
            double.TryParse(data.Price, out cancelPrice);
            ReplyWork cancelReply = null;

            switch (data.OrderErr)
            {
                case @"N":// "N 委託單刪除成功回報。"
                    // AfterQty is the remaining quantity after the cancel. A non-numeric value
                    // leaves it at 0.
                    cancelReply = ReplyWork.BuildCancelOKReply(new string[] { searchKey, seqNo }, (int)afterQty, cancelPrice, "刪單成功", data);
                    this._orderPool.SendWork(cancelReply);
                    break;
                case @"Y":// "Y 收到盤中委託單刪單成功回報。"
                case @"T":// "委託&成交&失敗　回補行情推播成功！！"
                    break;
                default:// "委託&成交&失敗　回補行情推播失敗！！"
                    cancelReply = ReplyWork.BuildCancelFailedReply(new string[] { searchKey, orderNo }, data.OrderError, data);
                    this._orderPool.SendWork(cancelReply);
                    break;
            }
        }

        /// <summary>
        /// Turns one fill record into a deal work item for the order pool.
        /// </summary>
        private void OnOrderMatchImpl(NewData data)
        {
            this.InfoLog("解析成交回報:searchKey = " + data.SeqNo + " deal_price = " + data.Price + " match_qty = " + data.Qty);

            // Fills are matched by SeqNo, the platform key at index 47, rather than by KeyNo as
            // orders and cancels are.
            string searchKey = data.SeqNo;// "交易平台代碼
            string tradeDate = data.TradeDate;// "成交日"

            decimal price;
            int qty;
            // Fills with unparsable price or quantity are dropped with a warning and never reach
            // the order pool.
            if (!decimal.TryParse(data.Price, out price) ||
                !int.TryParse(data.Qty, out qty))
            {
                WarnLog("有問題的成交回報");
                return;
            }
            // The price was parsed as a decimal to validate it and is narrowed to double for the
            // reply.
            ReplyWork dealReply = ReplyWork.BuildDealReply(searchKey, qty, (double)price, tradeDate, "", data);
            this._orderPool.SendWork(dealReply);
        }
        #endregion
        #region 建單
        /// <summary>
        /// 建立委託單
        /// </summary>
        public override Order CreateOrder(AccRec acc, Symbol symb, double pri, int qty, OrderPType ptype, OrderEType etype, TimeInForce tif, string log = "")
        {
            // The converter is cast to CapitalSymbolConverter. A null converter left by a failed
            // load is passed through as null.
            return new CapitalOrder(acc, symb, pri, qty, ptype, etype, tif, log,(CapitalSymbolConverter)this.SymbolConverter);
        }

        /// <summary>
        /// Sends one query per market flag on the account, all keyed by branch plus account. That
        /// is the same key GetAccRec(string) matches in the position callbacks.
        /// </summary>
        protected override void doQueryInventory(AccRec acc)
        {
            var key = acc.BranchNo + acc.AccNo;
            if (acc.AccMarket.IsContain(AccMarket.TW_FUTURE_Account))
            {
                this._com.SendQueryWork(EMarketType.Twf, this.ConnectID, key, m => { this.InfoLog(m); });
            }
            if (acc.AccMarket.IsContain(AccMarket.TO_FUTURE_Account))
            {
                this._com.SendQueryWork(EMarketType.Frf, this.ConnectID, key, m => { this.InfoLog(m); });
            }
            if (acc.AccMarket.IsContain(AccMarket.TW_STOCK_Account))
            {
                this._stkAccount = key;
                this._com.SendQueryWork(EMarketType.Tws, this.ConnectID, key, m => { this.InfoLog(m); });
            }
        }

        /// <summary>
        /// No order query is sent; the call only logs an error.
        /// </summary>
        protected override void doQueryOrder(AccRec acc)
        {
            ErrorLog("群益下單無查詢委託單功能");
        }

        /// <summary>
        /// 實作送出下單委託
        /// </summary>
        /// <param name="order">欲送單的Order物件</param>
        protected override bool doSendOrder(Order order)
        {
            // _SENDREQUEST_LOCK is held across the whole synchronous send, including logging and
            // registering the pending key.
            CapitalOrder corder = order as CapitalOrder;

            // One static lock serialises sends and cancels across all broker instances, because
            // they share the single SKCom instance.
            lock (CapitalBroker._SENDREQUEST_LOCK)
            {
                // Any market other than FUTURE or STOCK is sent as an overseas futures order.
                switch (corder.Symbol.Market)
                {
                    case MarketType.FUTURE:
                        { return this.SendTwFutureOrder(corder); }
                    case MarketType.STOCK:
                        { return this.SendTwStockOrder(corder); }
                    default:
                        { return this.SendOverseaOrder(corder); }
                }
            }
        }

        /// <summary>
        /// 實作送出刪單委託
        /// </summary>
        protected override bool doCancelOrder(Order origin)
        {
            // A non-Capital order gets a CancelFailed reply and false. The market switch runs
            // under the same lock as sending.
            lock (CapitalBroker._SENDREQUEST_LOCK)
            {
                CapitalOrder corder = origin as CapitalOrder;
                if (corder == null)
                {
                    if (this.OnOrderReply != null)
                        this.OnOrderReply(OrderReplyFlag.CancelFailed, origin, "CapitalOrder Not Support: [" + origin?.GetType().Name + "]", 0);
                    return false;
                }

                // Markets other than these three return false with no reply event.
                switch (corder.Symbol.Market)
                {
                    case MarketType.FUTURE:
                        {
                            return this.doFutureCancelOrder(corder);
                        }
                    case MarketType.FR_FUTURE:
                        {
                            return this.doFrFutureCancelOrder(corder);
                        }
                    case MarketType.STOCK:
                        {
                            return this.doStockCancelOrder(corder);
                        }
                }
                return false;
            }
        }

        /// <summary>
        /// The strategy cancel structure is built on every call but used only for a first-stage
        /// trigger order. Otherwise the order is cancelled by sequence number, using AmendOrderKey.
        /// </summary>
        private bool doFutureCancelOrder(CapitalOrder order)
        {
            int nCode;
            string bstrMessage;
            var cancelKey = order.AmendOrderKey;
            CANCELSTRATEGYORDER cnclOrder = new CANCELSTRATEGYORDER()
            {
                bstrLogInID = this._capitalConnectID,
                bstrFullAccount = order.Order_bstrFullAccount,
                nMarket = 2,
                bstrSmartKey = order.STP_PreKey,
                bstrOrderNo = order.OrderNo,
                bstrLongActionKey = "0",
                nTradeKind = 5
            };
            // A trigger order still in its first stage has no exchange sequence number yet, so it
            // must be cancelled as a strategy order by its smart key.
            if (order.STP_PreOrdering)
            {
                // The smart key stored from the send reply identifies the strategy order, and
                // OrderNo is whatever number is known so far.
                nCode = this._orderLib.CancelTFStrategyOrderV1(ref cnclOrder, false, out bstrMessage);
            }
            else
            {
                nCode = this._orderLib.CancelOrderBySeqNo(_capitalConnectID, false, order.Order_bstrFullAccount, cancelKey, out bstrMessage);
            }
            InfoLog(String.Format("刪單 Result: OrderID={0}, CancelKey={1}, ResultCode={2}, ResultMsg={3}",
                order.OrderID, cancelKey, nCode, bstrMessage));
            if (nCode == 0)
            {
                // oriKey equals cancelKey, since both read AmendOrderKey before OnOrderCancel
                // runs.
                var oriKey = order.AmendOrderKey;
                this._orderPool.OnOrderCancel(cancelKey, order);
                this.InfoLog(string.Format("刪單委託送出完成: OrderID={0}, CancelKey={1}, AckKey={2}", order.OrderID, cancelKey, oriKey));
                // A first-stage smart order gets no cancel reply from the reply feed, so cancel
                // success is reported locally with a zero cancelled quantity and the order price.
                if (order.STP_PreOrdering)
                {
                    var cancelReply = ReplyWork.BuildCancelOKReply(new string[] { oriKey, cancelKey }, 0, order.O_Price, bstrMessage, bstrMessage);
                    var oldCancelQty = order.CanceledQuantity;
                    this._orderPool.OnCancelOk(cancelReply, order);
                    if (this.OnOrderReply != null)
                        this.OnOrderReply(OrderReplyFlag.CancelOK, order, "智慧單刪單成功", order.CanceledQuantity - oldCancelQty);
                }
                return true;
            }
            else
            {
                var logMsg = String.Format("刪單委託送出失敗: Code={0}, Msg={1}", nCode,
                    this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode));
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.CancelFailed, order, logMsg, 0);
                return false;
            }
        }

        /// <summary>
        /// Overseas cancels pass AmendOrderKey as the sequence number. A success only records the
        /// cancel with the pool, and no reply is built here.
        /// </summary>
        private bool doFrFutureCancelOrder(CapitalOrder order)
        {
            int nCode;
            string bstrMessage;
            var cancelKey = order.AmendOrderKey;
            nCode = this._orderLib.OverSeaCancelOrderBySeqNo(_capitalConnectID, false, order.Order_bstrFullAccount, cancelKey, out bstrMessage);
            InfoLog(String.Format("刪單 Result: OrderID={0}, CancelKey={1}, ResultCode={2}, ResultMsg={3}",
                order.OrderID, cancelKey, nCode, bstrMessage));
            if (nCode == 0)
            {
                var oriKey = order.AmendOrderKey;
                this._orderPool.OnOrderCancel(cancelKey, order);
                this.InfoLog(string.Format("刪單委託送出完成: OrderID={0}, CancelKey={1}, AckKey={2}", order.OrderID, cancelKey, oriKey));
                return true;
            }
            else
            {
                var logMsg = String.Format("刪單委託送出失敗: Code={0}, Msg={1}", nCode,
                    this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode));
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.CancelFailed, order, logMsg, 0);
                return false;
            }
        }

        /// <summary>
        /// Stock cancels pass AmendOrderKey to CancelOrderByStockNo. A failure raises CancelFailed
        /// with zero quantity.
        /// </summary>
        private bool doStockCancelOrder(CapitalOrder order)
        {
            int nCode;
            string bstrMessage;
            var cancelKey = order.AmendOrderKey;
            nCode = this._orderLib.CancelOrderByStockNo(_capitalConnectID, false, order.Order_bstrFullAccount, order.AmendOrderKey, out bstrMessage);
            InfoLog(String.Format("刪單 Result: OrderID={0}, CancelKey={1}, ResultCode={2}, ResultMsg={3}",
                order.OrderID, cancelKey, nCode, bstrMessage));
            if (nCode == 0)
            {
                var oriKey = order.AmendOrderKey;
                this._orderPool.OnOrderCancel(cancelKey, order);
                this.InfoLog(string.Format("刪單委託送出完成: OrderID={0}, CancelKey={1}, AckKey={2}", order.OrderID, cancelKey, oriKey));
                return true;
            }
            else
            {
                var logMsg = String.Format("刪單委託送出失敗: Code={0}, Msg={1}", nCode,
                    this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode));
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.CancelFailed, order, logMsg, 0);
                return false;
            }
        }

        /// <summary>
        /// 金錢單位轉換 
        /// \param[in] oriPrice 原始要下單或報價的價格
        /// \param[in] den      【商品資訊】倍數 -> 分子要除以 den=1(無需轉換)
        /// \param[in] jump     【商品資訊】分子必須是 1、20、25 或是 50 的整數倍數 -> 下單分子要除以 jump(無需轉換)
        /// \param[out] outPrice 要改變格式後的整數要下單價
        /// \param[out] outMol   要改變格式後的整數要下單分子
        /// \param[out] outDen   要改變格式後的整數要下單分母
        /// \return bool 需要進行下單轉換會 true ；不用轉換繼續走原先邏輯會回 false
        /// </summary>
        private bool ToOverseaFutPriceFormat(double oriPrice,
            int den,
            double jump,
            out string outPrice,
            out string outMol,
            out string outDen)
        {
            // 進來負責下單必須轉換才執行
            if (den > 1 || jump != 1)
            {
                // Only the integer part goes into outPrice, and the cast truncates toward zero.
                outPrice = ((int)oriPrice).ToString();
                // The fraction of the price is scaled by the denominator, so 101.25 with den 32
                // gives a price part of 101 and a numerator of 8.
                double mol = (oriPrice - Math.Truncate(oriPrice)) * den;
                // 能直接整除
                if ((mol % jump) == 0)
                {
                    // Floating-point error can leave mol slightly off, such as 7.9999999 instead
                    // of 8. That value is not a multiple of jump 1, so it takes the rounding
                    // branch, which returns 8.
                    outMol = mol.ToString();
                }
                else
                {
                    // A numerator that is not a multiple of jump is rounded to the nearest
                    // multiple, so 8.4 with jump 2 becomes 4×2 = 8. Math.Round uses banker's
                    // rounding, so a 0.5 step goes to the even multiple.
                    outMol = (Math.Round((mol / jump), 0) * jump).ToString();
                }
                outDen = den.ToString();
                return true;
            }

            // No conversion is needed: the price is sent in its default string form with an empty
            // numerator and denominator "1". SendOverseaOrder ignores the returned flag and checks
            // the product denominator itself.
            outPrice = oriPrice.ToString();
            outMol = "";
            outDen = "1";
            return false;
        }

        /// <summary>
        /// 傳送台股委託
        /// </summary>
        private bool SendTwStockOrder(CapitalOrder corder)
        {
            // Builds a STOCKORDER from the order's prepared fields and sends it synchronously. On
            // code 0 the returned message becomes the pending key. Otherwise SendFailed is raised
            // for the whole quantity and nothing is registered.
            string loginID = this._capitalConnectID;
            STOCKORDER stkord = new STOCKORDER()
                            {
                                bstrFullAccount = corder.Order_bstrFullAccount,
                                bstrStockNo = corder.Order_bstrStockNo,
                                sPeriod = 0,
                                sFlag = corder.Order_StkTradeFlag,
                                sBuySell = corder.Order_sBuySell,
                                bstrPrice = corder.Order_bstrPrice,
                                nQty = corder.Order_nQty
                            };

            this.InfoLog(string.Format("送單: {0}-({1}={2}, {3}={4}, {5}={6}, {7}={8}, {9}={10}, {11}={12}, {13}={14})", "STOCKORDER",
            "bstrFullAccount", stkord.bstrFullAccount, "bstrFullAccount", stkord.bstrFullAccount,
            "sPeriod", stkord.sPeriod, "sFlag", stkord.sFlag, "sBuySell", stkord.sBuySell,
            "bstrPrice", stkord.bstrPrice, "nQty", stkord.nQty));

            int nCode = this._orderLib.SendStockOrder(loginID, true, ref stkord, out string bstrMessage);
            string resultMsg = this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode);
            this.InfoLog(string.Format("送單 Result: {0}, ResultCode={1}, Msg={2}, ResultMsg={3}", "STOCKORDER", nCode, resultMsg, bstrMessage));
            if (nCode == 0)
            {
                // The message returned by a synchronous send is used as the pending key. It is
                // added to the unmapped list that the ack watchdog times before it is registered
                // with the pool, which may hand on an ack that is already waiting at once.
                lock (CapitalBroker._SENDINGKEY_LOCK)
                {
                    this._unMappedSendingKey.Add(bstrMessage);
                }
                this._orderPool.OnOrderSend(bstrMessage, corder);
                return true;
            }
            else
            {
                var logMsg = string.Format("送單失敗: ResultCode={0}, Msg={1}, ResultMsg={2}",
                    nCode, resultMsg, bstrMessage);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.SendFailed, corder, logMsg, corder.O_Quantity);
                return false;
            }
        }

        /// <summary>
        /// 傳送台期委託
        /// </summary>
        private bool SendTwFutureOrder(CapitalOrder corder)
        {
            // Sends domestic futures and options. For Trigger orders the price field takes the
            // trigger price, while TriggerMarket orders keep Order_bstrPrice. The settlement month
            // comes from the symbol's YYYYMM.
            string loginID = this._capitalConnectID;
            FUTUREORDER order = new FUTUREORDER()
                            {
                                bstrFullAccount = corder.Order_bstrFullAccount,
                                bstrMovingPoint = "",
                                bstrPrice = corder.O_PType == OrderPType.Trigger ? corder.Order_bstrTrigger : corder.Order_bstrPrice,
                                bstrStockNo = corder.Order_bstrStockNo,
                                bstrTrigger = corder.Order_bstrTrigger,
                                nQty = corder.Order_nQty,
                                sBuySell = corder.Order_sBuySell,
                                sDayTrade = corder.Order_sDayTrade,
                                sNewClose = corder.Order_NewClose,
                                sTradeType = corder.Order_sTradeType,
                                bstrSettlementMonth = corder.Symbol.YYYYMM.ToString(),
                                nOrderPriceType = 2
                            };
            this.InfoLog(string.Format("送單: {0}-({1}={2}, {3}={4}, {5}={6}, {7}={8}, {9}={10}, {11}={12}, {13}={14}, {15}={16})",
            "FUTUREORDER"
            , "bstrFullAccount", order.bstrFullAccount, "bstrStockNo", order.bstrStockNo
            , "sTradeType", order.sTradeType, "sDayTrade", order.sDayTrade
            , "sNewClose", order.sNewClose, "sBuySell", order.sBuySell
            , "bstrPrice", order.bstrPrice, "nQty", order.nQty));

            int nCode;
            string bstrMessage;
            // The send API is chosen by category and by trigger type. Categories other than future
            // and option are rejected before anything is sent.
            switch (corder.Symbol.Cate)
            {
                case CommodityCategory.FUTURE:
                    if (corder.O_PType == OrderPType.Trigger ||
                        corder.O_PType == OrderPType.TriggerMarket)
                    {
                        nCode = this._orderLib.SendFutureSTPOrderV1(loginID, true, ref order, out bstrMessage);
                    }
                    else
                    {
                        nCode = this._orderLib.SendFutureOrder(loginID, true, ref order, out bstrMessage);
                    }
                    break;
                case CommodityCategory.OPTION:
                    if (corder.O_PType == OrderPType.Trigger ||
                        corder.O_PType == OrderPType.TriggerMarket)
                    {
                        nCode = this._orderLib.SendOptionStopLossOrder(loginID, true, ref order, out bstrMessage);
                    }
                    else
                    {
                        nCode = this._orderLib.SendOptionOrder(loginID, true, ref order, out bstrMessage);
                    }
                    break;
                default:
                        if (this.OnOrderReply != null)
                            this.OnOrderReply(OrderReplyFlag.SendFailed, corder, string.Format("送單失敗: 商品類別={0}", corder.Symbol.Cate), corder.O_Quantity);
                        this.WarnLog(string.Format("送單失敗: 商品類別={0}", corder.Symbol.Cate));
                   return false;
            }

            string resultMsg = this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode);
            this.InfoLog(string.Format("送單 Result: {0}, ResultCode={1}, Msg={2}, ResultMsg={3}", "FUTUREORDER", nCode, resultMsg, bstrMessage));
            if (nCode == 0)
            {
                lock (CapitalBroker._SENDINGKEY_LOCK)
                {
                    this._unMappedSendingKey.Add(bstrMessage);
                }
                this._orderPool.OnOrderSend(bstrMessage, corder);
                return true;
            }
            else
            {
                 var logMsg = string.Format("送單失敗: ResultCode={0}, Msg={1}, ResultMsg={2}",
                    nCode, resultMsg, bstrMessage);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.SendFailed, corder, logMsg, corder.O_Quantity);
                return false;
            }
        }

        /// <summary>
        /// 雙母旗艦版傳送外期委託
        /// </summary>
        private bool SendOverseaOrder(CapitalOrder corder)
        {
            // Prices are split into a whole part plus a numerator over the product denominator.
            // For example, a limit order at 101.25 on a product with denominator 32 and jump 1 is
            // sent as 101 and 8.
            string loginID = this._capitalConnectID;
            string strPrice; 
            string strPriceN;
            string strDenominator;


            string contractStr;
            // An overseas product with no entry in the converter table cannot be priced or coded,
            // so it is rejected before sending.
            if (!_OVERSEA_PRODUCTS.TryGetValue(corder.Order_bstrStockNo, out contractStr))
            {
                var logMsg = String.Format("找不到指定外期商品{0}", corder.Order_bstrStockNo);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.SendFailed, corder, logMsg, corder.O_Quantity);
                return false;
            }
            InfoLog("外期商品資訊[" + corder.Symbol.O_Code + "]: " + contractStr);
            // SOfComProduct parses the table entry. Its Denominator and MinJump drive
            // ToOverseaFutPriceFormat below.
            SOfComProduct sofProd = new SOfComProduct(contractStr);

            string bstrPriceTrigger;
            string bstrPriceTriggerNumerator;
            switch (corder.O_PType)
            {
                case OrderPType.Limit:
                case OrderPType.Market:
                    bstrPriceTrigger = "0";
                    bstrPriceTriggerNumerator = "0";
                    // Limit and Market orders send the converted limit price and a zero trigger.
                    ToOverseaFutPriceFormat(corder.O_Price, sofProd.Denominator, sofProd.MinJump, out strPrice, out strPriceN, out strDenominator);
                    break;
                case OrderPType.Trigger:
                    // Trigger orders send a zero limit price and convert only the trigger price.
                    strPrice = "0";
                    strPriceN = "0";
                    ToOverseaFutPriceFormat(corder.O_TriggerPrice, sofProd.Denominator, sofProd.MinJump, out bstrPriceTrigger, out bstrPriceTriggerNumerator, out strDenominator);
                    break;
                default:
                    // Other price types send both a limit and a trigger price. The second call
                    // overwrites strDenominator, which is fine because both calls use the same
                    // product denominator.
                    ToOverseaFutPriceFormat(corder.O_Price, sofProd.Denominator, sofProd.MinJump, out strPrice, out strPriceN, out strDenominator);
                    ToOverseaFutPriceFormat(corder.O_TriggerPrice, sofProd.Denominator, sofProd.MinJump, out bstrPriceTrigger, out bstrPriceTriggerNumerator, out strDenominator);
                    break;
            }
            // For denominator 1 the formatted strings are discarded and the raw prices are sent
            // with an empty numerator, even when jump differs from 1.
            if (sofProd.Denominator == 1)
            {
                strPrice = corder.O_Price.ToString();
                strPriceN = string.Empty;
                bstrPriceTrigger = corder.O_TriggerPrice.ToString();
                bstrPriceTriggerNumerator = string.Empty;
            }

            // The exchange comes from the symbol, while the product number and year-month come
            // from the table entry rather than from the order's own code.
            CydaTo.OVERSEAFUTUREORDER order = new CydaTo.OVERSEAFUTUREORDER()
            {
                bstrFullAccount = corder.Order_bstrFullAccount,
                bstrExchangeNo = corder.Symbol.M_Exchange,
                bstrOrder = strPrice,
                bstrOrderNumerator = strPriceN,
                bstrStockNo = sofProd.ProductNo,
                bstrTrigger = bstrPriceTrigger,
                bstrTriggerNumerator = bstrPriceTriggerNumerator,
                bstrYearMonth = sofProd.YearMonth,
                nQty = corder.Order_nQty,
                sBuySell = corder.Order_sBuySell,
                sDayTrade = corder.Order_sDayTrade,
                sNewClose = 0,
                sSpecialTradeType = corder.Order_usSpecialTradeType,
                sTradeType = corder.Order_sTradeType
            };

            int nCode = this._orderLib.SendOverseaFutureOrder(loginID, true, ref order, out string bstrMessage);
            string resultMsg = this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode);
            this.InfoLog("送單 Result: OVERSEAFUTUREORDER,"
                            + string.Format(" ResultCode={0},", nCode)
                            + " Msg=" + resultMsg
                            + ", ResultMsg=" + bstrMessage
                            + ", bstrFullAccount=" + order.bstrFullAccount
                            + ", bstrExchangeNo=" + order.bstrExchangeNo
                            + ", bstrOrder=" + order.bstrOrder
                            + ", bstrOrderNumerator=" + order.bstrOrderNumerator
                            + ", bstrStockNo=" + order.bstrStockNo
                            + ", bstrTrigger=" + order.bstrTrigger
                            + ", bstrTriggerNumerator=" + order.bstrTriggerNumerator
                            + ", bstrYearMonth=" + order.bstrYearMonth
                            + "," + string.Format(" nQty={0},", order.nQty)
                            + string.Format(" sBuySell={0},", order.sBuySell)
                            + string.Format(" sDayTrade={0},", order.sDayTrade)
                            + string.Format(" sSpecialTradeType={0},", order.sSpecialTradeType)
                            + string.Format(" sTradeType={0},", order.sTradeType));
            if (nCode == 0)
            {
                lock (CapitalBroker._SENDINGKEY_LOCK)
                {
                    this._unMappedSendingKey.Add(bstrMessage);
                }
                this._orderPool.OnOrderSend(bstrMessage, corder);
                return true;
            }
            else
            {
                var logMsg = string.Format("送單失敗: ResultCode={0}, Msg={1}, ResultMsg={2}",
                    nCode, resultMsg, bstrMessage);
                if (this.OnOrderReply != null)
                    this.OnOrderReply(OrderReplyFlag.SendFailed, corder, logMsg, corder.O_Quantity);
                return false;
            }
        }
        #endregion

        #region 回報
        /// <summary>
        /// 群益的Connection回報，可以得知API到回報的元件(ex:SKReplyLib)可不可以溝通，但不表示可以不可以下單
        /// </summary>
        private void SKCom_OnSolaceReplyConnection(string bstrUserID, int nErrorCode)
        {
            // Moves _loginStep out of ReplyLibConnectByID_Send, which releases the wait loop in
            // CapitalConnectProcess. A success code selects Success, and any other code selects
            // Failed.
            if (bstrUserID != this._capitalConnectID)
            { return; }//只處理自己的連線訊息

            if (nErrorCode == 0)
            {
                this.InfoLog("連線完成: " + bstrUserID + ", " + this._centerLib.SKCenterLib_GetReturnCodeMessage(nErrorCode));

                this._loginStep = ECapitalConnectStep.ReplyLibConnectByID_Success;
                
            }
            else
            {
                this.WarnLog("連線失敗: " + bstrUserID + ", " + this._centerLib.SKCenterLib_GetReturnCodeMessage(nErrorCode));

                this._loginStep = ECapitalConnectStep.Failed;
            }
        }

        /// <summary>
        /// 回報元件突然斷線，實際上就是被Kick和一般斷線
        /// 這裡直接丟出對應券商的斷線事件
        /// </summary>
        /// <param name="bstrUserID"></param>
        /// <param name="nErrorCode"></param>
        private void SKCom_OnSolaceReplyDisconnect(string bstrUserID, int nErrorCode)
        {
            // Events for other login ids are dropped. While connected, 3021 and 3022 lead to a
            // delayed disconnect, and any other code marks the session Disconnect and reports
            // ApiKickout at once.
            if (bstrUserID != this._capitalConnectID)
            {
                return;//只處理自己的連線訊息
            }
            this.InfoLog($"SKCom_OnSolaceReplyDisconnect:bstrUserID={bstrUserID},nErrorCode={nErrorCode}");
            // Disconnects that arrive during login or reconnect are ignored, because the watcher
            // handles those.
            if (this._loginState != ECapitalLoginState.Connected)
            {
                this.InfoLog("逾時重連階段不需要回報");
                return;
            }

            // Codes 3021 and 3022 disconnect after a 3 s WinForms timer. The timer ticks only if
            // it was created on a thread with a message loop.
            if (nErrorCode == 3021 ||
                nErrorCode == 3022)
            {
                this.InfoLog($"收到SKCom_OnSolaceReplyDisconnect Code = {nErrorCode}，等待三秒後執行斷線");
                if (this._disconnecter != null)
                {
                    this._disconnecter.Stop();
                    this._disconnecter.Enabled = false;
                    this._disconnecter = null;
                }
                // Replacing the timer drops any earlier pending tick, so back-to-back 3021 or 3022
                // events lead to a single disconnect three seconds after the last one.
                this._disconnecter = new System.Windows.Forms.Timer();
                this._disconnecter.Stop();
                this._disconnecter.Enabled = false;
                this._disconnecter.Interval = 3000;
                // The tick clears market flags on every account, ignoring errors, then disconnects
                // without force. If the state is still Connected, doDisconnect closes the reply
                // channel.
                this._disconnecter.Tick += (o, e) =>
                {
                    this.InfoLog("SKCom_OnSolaceReplyDisconnect 三秒等待完成，執行斷線");
                    try
                    {
                        foreach (AccRec acc in this.AccRecs)
                        {
                            acc.CleanAccMarket();
                        }
                    }
                    catch { }
                    this.doDisconnect(false);
                    this._disconnecter.Stop();
                };
                this._disconnecter.Enabled = true;
                this._disconnecter.Start();
                return;
            }




            // The state becomes Disconnect before the message is built, so a later doDisconnect
            // takes its already-disconnected branch.
            this._loginState = ECapitalLoginState.Disconnect;

            string msg = "";
            if (this._centerLib != null)
            {
                msg = "中斷連線: " + bstrUserID + ", " + this._centerLib.SKCenterLib_GetReturnCodeMessage(nErrorCode);
                // Handlers are unbound only when the completion event has been seen and
                // _connectBound is false.
                if (!this._connectBound && this._onCompleteReceived)
                {
                    this.UnbindSKCom();
                }
            }
            else
            {
               msg = "中斷連線: 群益元件已經被釋放";
            }

            this.InfoLog(msg);

            this.doConnectionState(StateFlag.ApiKickout, msg);
        }

        /// <summary>
        /// Each record fetches one account, merges in its market flag, adds it to _AccRecs and
        /// publishes the whole list. A certificate is then read for the record's login id.
        /// </summary>
        private void SKCom_OnAccount(string bstrLogInID, string bstrAccountData)
        {
            if (bstrLogInID != this._capitalConnectID)
            { return; }//只處理自己的連線訊息

            this.InfoLog("帳號回傳: " + bstrAccountData);
            var fields = bstrAccountData.Split(',');
            // Account records need at least six fields: market, branch, ?, account, login id and
            // name.
            if(fields.Length < 6) { return; }
            // A branch field containing "TF" has it replaced by "F", so "TF123" becomes "F123"
            // before the account lookup.
            if (fields[1].Contains("TF"))
            {
                fields[1] = fields[1].Replace("TF", "F");
            }
            AccMarket mkt = AccMarket.NONE;
            // An unknown market code leaves mkt as NONE, which adds no flag when ORed into the
            // account below.
            switch (fields[0])
            {
                case "TS":
                    mkt = AccMarket.TW_STOCK_Account;
                    break;
                case "OS":
                    mkt = AccMarket.US_STOCK_Account;
                    break;
                case "TF":
                    mkt = AccMarket.TW_FUTURE_Account;
                    break;
                case "OF":
                    mkt = AccMarket.TO_FUTURE_Account;
                    break;
            }


            AccRec acc;

            // For SUB logins the login id at index 4 goes into the slot that otherwise takes index
            // 2.
            if (fields[4].StartsWith("SUB"))
            {
                acc = AccRec.FetchAccRec(mkt, fields[1], fields[3], fields[4], fields[5]);
            }
            else
            {
                acc = AccRec.FetchAccRec(mkt, fields[1], fields[3], fields[2], fields[5]);
            }
            if (acc != null)
            {
                acc.AccMarket |= mkt;
                acc.ID = this.ConnectID;
                this._AccRecs.Add(acc);
            }

            if (this.OnCanTradeAccList != null)
                this.OnCanTradeAccList(this._AccRecs, "");

            string msg = "";
            // A certificate is requested for the login id of every account record, so an id with
            // several accounts is asked for several times. A failure reports ConnectReject, but
            // the account stays in the list.
            if (this.LoadCertById(fields[4], out msg))
            {
                // acc is null when FetchAccRec found nothing; the line then names the login id alone.
                this.InfoLog(acc?.AccKey + "-" + fields[4] + " 憑證讀取完成");
            }
            else
            {
                this.doConnectionState(StateFlag.ConnectReject, fields[4] + " 憑證讀取失敗: " + msg);
            }
        }

        /// <summary>
        /// Sets the flag that ends the wait after GetUserAccount in CapitalConnectProcess. Other
        /// login ids are ignored.
        /// </summary>
        private void SKCom_OnComplete(string bstrUserID)
        {
            if (bstrUserID == this._capitalConnectID)
            {
                this._onCompleteReceived = true;
            }
        }

        /// <summary>
        /// Announcements for this login id are shown as information pop-ups and kept in
        /// _notifications, so the next connect attempt closes them. The fixed callback text and
        /// empty messages are ignored.
        /// </summary>
        private void SKCom_OnReplyMessage(string bstrUserID, string bstrMessage)
        {
            if (bstrUserID == this._capitalConnectID)
            {
                if (bstrMessage == "SKReplyLib_OnReplyMessage:Announcement callback.") return;
                if (string.IsNullOrEmpty(bstrMessage)) return;
                InfoLog("群益接口公告:" + bstrMessage);
                PopupNotification.NotificationForm notification = PopupNotification.NotificationManager.Information(bstrMessage, @"群益接口公告", -1);
                lock (this._notifications_Lock)
                {
                    this._notifications.Add(notification);
                }
            }
        }

        /// <summary>
        /// 群益特有的回報事件，委託刪單成回
        /// </summary>
        /// <param name="bstrUserID"></param>
        /// <param name="bstrData"></param>
        private void SKCom_OnNewData(string bstrUserID, string bstrData)
        {
            // Parses the record once and dispatches on Type, which is field 2: N goes to order
            // replies, C to cancels and D to fills. S is only logged, and B, P and U are ignored.
            if (bstrUserID != this._capitalConnectID)//只處理自己的資料
            { return; }

            this.InfoLog("收到券商回報: bstrUserID=" + bstrUserID + ", bstrData=" + bstrData);

            NewData data = new NewData(bstrData);

            switch (data.Type)
            {
                case @"N":// N:新單
                    this.OnOrderReplyImpl(data);
                    break;
                case @"C":// C:刪除
                    this.OnOrderCancelImpl(data);
                    break;
                case @"D":// D:成交
                    this.OnOrderMatchImpl(data);
                    break;
                case @"S":// S:動態退單
                    this.InfoLog("動態退單回報: bstrUserID=" + bstrUserID + ", bstrData=" + bstrData);
                    break;
                case @"B":// B:異動
                case @"P":// P:批次報價
                case @"U":// U:報價更新回報
                    break;
                default:
                    this.InfoLog("無法解析的回報: bstrUserID=" + bstrUserID + ", bstrData=" + bstrData);
                    break;
            }

        }

        /// <summary>
        /// Domestic positions arrive one record at a time, and each is published as a single-row
        /// array.
        /// </summary>
        private void SKCom_OnOpenInterestWithDetails(string bstrData)
        {
            string[] inventory = bstrData.Split(',');

            // Only 12-field domestic position records are handled. Other shapes, such as
            // end-of-data markers, are only logged.
            if (inventory.Length != 12)
            {
                this.InfoLog("[內期庫存回報] bstrData=" + bstrData);
                return;
            }

            // A SUB login receives positions for its parent account as well, so records whose
            // sub-id differs from the login id are skipped.
            if (this._isSUBAccount && inventory[10] != this._capitalConnectID)
            {
                this.InfoLog("[內期庫存回報] 非此子帳資料-忽略");
                return;
            }
            this.InfoLog("[內期庫存回報] bstrData=" + bstrData);


            // A SUB login looks up the account by trade account (field 9) and sub-id (field 10).
            // Otherwise field 1 is matched against branch plus account.
            AccRec acc = this._isSUBAccount ? this.GetAccRec(inventory[9], inventory[10]) : this.GetAccRec(inventory[1]);

            // Records for unknown accounts, or with "##" as the first field, end here without a
            // row.
            if (acc == null || inventory[0] == "##") { return; }

            this.InfoLog("[內期庫存回報] 建立庫存");

            var inv = new RpInventory();
            inv.Account = acc;
            inv.Market = MarketType.FUTURE;
            string prodKey;
            // An empty exchange code at index 11 falls back to the broker product code at index 2,
            // and a restart warning is raised once, until the next connect closes it.
            if (string.IsNullOrEmpty(inventory[11]))
            {
                if (this.CommodityInvFailedNotification == null)
                {
                    this.CommodityInvFailedNotification = NotificationManager.Warning("庫存查詢代碼失敗，請重新啟動下單機，避免轉倉失敗", null, 5000);
                    lock (_notifications_Lock)
                    {
                        this._notifications.Add(this.CommodityInvFailedNotification);
                    }
                }
                prodKey = inventory[2];
            }
            else
            {
                prodKey = inventory[11];
            }
            
            // Field 0 is "TF" for futures and "TO" for options. Any other value leaves Cate at its
            // default.
            if (inventory[0] == "TF")
            {
                inv.Cate = CommodityCategory.FUTURE;
            }
            else if (inventory[0] == "TO")
            {
                inv.Cate = CommodityCategory.OPTION;
            }
            // The product key is translated by the domestic converter into the exchange code used
            // for the symbol.
            inv.Symbol = new Symbol(SKFutureSymbolConverter.Instance.GetExchangeCode(prodKey),
                                            "TAIFEX", MarketType.FUTURE, inv.Cate);
            inv.Exchange = "TAIFEX";
            // Field 3 gives the side. A value other than B or S leaves BuySell at its default.
            if (inventory[3] == "B")
            {
                inv.BuySell = BuySell.Buy;
            }
            else if (inventory[3] == "S")
            {
                inv.BuySell = BuySell.Sell;
            }
            // Domestic futures average price arrives as a digit string with three implied
            // decimals; inserting a point three places from the right turns "12345" into "12.345".
            // A value shorter than three characters makes Insert throw.
            double.TryParse(inventory[6].Insert((inventory[6].Length - 3), "."), out inv.Price);
            int longQty;
            int shortQty;
            int.TryParse(inventory[4], out longQty);
            int.TryParse(inventory[5], out shortQty);
            // The long and short quantities are added and made absolute, which assumes only one
            // side is non-zero per record.
            inv.Quantity = Math.Abs(shortQty + longQty);

            if (this.OnQueryInventoryReply != null)
                this.OnQueryInventoryReply(new RpInventory[] { inv });
        }

        /// <summary>
        /// Overseas positions are published as single-row arrays, with the exchange taken from
        /// field 0.
        /// </summary>
        private void SKCom_OnOverseaFutureOpenInterestWithDetails(string bstrData)
        {
            //交易所,策略/成交日,帳號,商品代碼,商品年月,買賣別,庫存, 均價小數點前位 數 + 小數點後固定 5 位,平倉結果小數點前位數 + 小數點後固定 5 位,子帳號
            string[] inventory = bstrData.Split(',');
            // Only 13-field overseas position records are handled.
            if (inventory.Length != 13)
            {
                this.InfoLog("[外期庫存回報] bstrData=" + bstrData);
                return;
            }
            // The sub-id check uses index 11, but the account lookup below passes index 11 as the
            // sub-account and index 12 as the trade account.
            if(this._isSUBAccount && inventory[11] != this._capitalConnectID)
            {
                this.InfoLog("[外期庫存回報] 非此子帳資料-忽略");
                return;
            }
            this.InfoLog("[外期庫存回報] bstrData=" + bstrData);

            AccRec acc = this._isSUBAccount ? this.GetAccRec(inventory[12], inventory[11]) : this.GetAccRec(inventory[2]);


            if (acc == null || inventory[0] =="##") { return; }

            this.InfoLog("[外期庫存回報] 建立庫存");
            // The row is filled in place inside a one-element array that is then published as it
            // is.
            RpInventory[] query = new RpInventory[] { new RpInventory() };
            query[0].Account = acc;
            query[0].Market = MarketType.FR_FUTURE;
            query[0].Exchange = inventory[0];
            query[0].Cate = CommodityCategory.FUTURE;
            string bstrStockNo;
            string bstrYearMonth;
            // The product field holds a seven-character code followed by the year-month, so "CL
            // 202409" splits into "CL" and "202409". A field shorter than seven characters makes
            // Substring throw.
            bstrStockNo = inventory[3].Substring(0, 7).Trim();
            bstrYearMonth = inventory[3].Substring(7).Trim();
            // The symbol joins code, year-month and exchange with dots, so the earlier example on
            // an exchange "X" gives "CL.202409.X".
            query[0].Symbol = new Symbol(bstrStockNo + "." + bstrYearMonth + "." + inventory[0]);
            // Field 5 gives the side. A value other than B or S leaves BuySell at its default.
            if (inventory[5] == "B")
            {
                query[0].BuySell = BuySell.Buy;
            }
            else if (inventory[5] == "S")
            {
                query[0].BuySell = BuySell.Sell;
            }

            // Overseas average price carries five implied decimals, so "1234500000" becomes
            // "12345.00000". A value shorter than five characters makes Insert throw.
            double.TryParse(inventory[8].Insert((inventory[8].Length - 5), "."), out query[0].Price);
            // Quantity comes from field 6 and is made absolute, so a negative value counts as the
            // same size.
            int.TryParse(inventory[6], out query[0].Quantity);
            query[0].Quantity = Math.Abs(query[0].Quantity);

            if (this.OnQueryInventoryReply != null)
                this.OnQueryInventoryReply(query);
        }

        /// <summary>
        /// Stock positions. Anything other than "S" in field 3 counts as Buy, and the average price
        /// in field 5 is parsed as written, with no implied decimals.
        /// </summary>
        private void SKCom_OnRealBalanceReport(string bstrData)
        {
            //市場,帳號,股票代號,買賣別,庫存股數,均價
            string[] inventory = bstrData.Split(',');
            this.InfoLog("[證券庫存回報] bstrData=" + bstrData);
            // Only 6-field position records are handled; the end-of-data marker "##" is only logged.
            if (inventory.Length != 6)
                return;

            // Stock positions are matched by branch plus account only, with no sub-id filter even
            // for SUB logins.
            AccRec acc = this.GetAccRec(inventory[1]);
            if (acc == null) { return; }

            var inv = new RpInventory();
            inv.Account = acc;
            inv.Market = MarketType.STOCK;
            inv.Cate = CommodityCategory._null;
            inv.Exchange = "TWSE";
            inv.Symbol = new Symbol(inventory[2], inv.Exchange, MarketType.STOCK, CommodityCategory._null);
            inv.BuySell = inventory[3] == "S" ? BuySell.Sell : BuySell.Buy;
            double.TryParse(inventory[5], out inv.Price);
            int.TryParse(inventory[4], out inv.Quantity);

            if (this.OnQueryInventoryReply != null)
                this.OnQueryInventoryReply(new RpInventory[] { inv });
        }

        #endregion

        #region 公用
        /// <summary>
        /// Accepts only eight-digit year-month-day text. Anything else, including a value with
        /// separators, returns null.
        /// </summary>
        private DateTime? GetNullableDateTime(string time)
        {
            DateTime result;
            return DateTime.TryParseExact(time, @"yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out result) ? result : (DateTime?)null;
        }


        /// <summary>
        /// Returns the text inside the first brackets, so "x [abc] y" gives "abc". A null or empty
        /// message, or one containing the fixed text checked below, gives an empty string.
        /// </summary>
        private string ParseCancelRemsg(string msg)
        {
            var subMsg = "";
            if (!string.IsNullOrEmpty(msg))
            {
                try
                {
                    if (msg.Contains("取消送出"))
                    {
                        subMsg = "";
                    }
                    else
                    {
                        // The text between the first '[' and the first ']' is extracted. A missing
                        // bracket throws, and the exception message is returned instead.
                        subMsg = msg.Substring(msg.IndexOf('[') + 1, msg.IndexOf(']') - msg.IndexOf('[') - 1)
                                .Trim();
                    }
                }
                catch (Exception ex)
                {
                    subMsg += ex.Message;
                }

            }
            return subMsg;
        }

        /// <summary>
        /// One comma-separated reply record, split by position into trimmed strings. No numeric
        /// parsing happens here, so callers parse Price, Qty and the rest themselves. A field that
        /// itself contained a comma would shift every later index.
        /// </summary>
        internal class NewData
        {
            public String OriginData { get; private set; }
            public String KeyNo { get; private set; }
            public String MarketType { get; private set; }
            public String Type { get; private set; }
            public String OrderErr { get; private set; }
            public String Broker { get; private set; }
            public String CustNo { get; private set; }
            public String BuySell { get; private set; }
            public String ExchangeID { get; private set; }
            public String ComID { get; private set; }
            public String StrikePrice { get; private set; }
            public String OrderNo { get; private set; }
            public String Price { get; private set; }
            public String Numerator { get; private set; }
            public String Denominator { get; private set; }
            public String Price1 { get; private set; }
            public String Numerator1 { get; private set; }
            public String Denominator1 { get; private set; }
            public String Price2 { get; private set; }
            public String Numerator2 { get; private set; }
            public String Denominator2 { get; private set; }
            public String Qty { get; private set; }
            public String BeforeQty { get; private set; }
            public String AfterQty { get; private set; }
            public String Date { get; private set; }
            public String Time { get; private set; }
            public String OkSeq { get; private set; }
            public String SubID { get; private set; }
            public String SaleNo { get; private set; }
            public String Agent { get; private set; }
            public String TradeDate { get; private set; }
            public String MsgNo { get; private set; }
            public String PreOrder { get; private set; }
            public String ComId1 { get; private set; }
            public String YearMonth1 { get; private set; }
            public String StrikePrice1 { get; private set; }
            public String ComId2 { get; private set; }
            public String YearMonth2 { get; private set; }
            public String StrikePrice2 { get; private set; }
            public String ExecutionNo { get; private set; }
            public String PriceSymbol { get; private set; }
            public String Reserved { get; private set; }
            public String OrderEffective { get; private set; }
            public String CallPut { get; private set; }
            public String OrderExchangeSeq { get; private set; }
            public String OrderError { get; private set; }
            public String CancelOrderMarkByExchange { get; private set; }
            public String ExchangeTandemMsg { get; private set; }
            public String SeqNo { get; private set; }
            public String OFSTPFlag { get; private set; }

            public NewData(string origin)
            {
                OriginData = origin;
                // Null or empty input leaves every property except OriginData null.
                if (string.IsNullOrEmpty(origin)) return;
                string[] dataArray = origin.Split(',');
                // Records with fewer than 48 fields leave every parsed property null, and dispatch
                // on Type then goes to the unparsable branch.
                if (dataArray.Length < 48) return;
                //跟平台索引對應
                this.KeyNo = dataArray[0].Trim();                       //0     交易平台代碼
                this.MarketType = dataArray[1].Trim();                  //1     市場別(目前只有期貨)
                this.Type = dataArray[2].Trim();                        //2     種類別
                this.OrderErr = dataArray[3].Trim();                    //3     下單錯誤碼
                this.Broker = dataArray[4].Trim();                      //4     券商代號
                this.CustNo = dataArray[5].Trim();                      //5     帳號
                this.BuySell = dataArray[6].Trim();                     //6     買賣別：(BNS:現股買進/BFT：期貨買進/BFO選擇權買進/SNS：現股賣出/SFT:期貨賣出/SFO：選擇權賣出)
                this.ExchangeID = dataArray[7].Trim();                  //7     交易所
                this.ComID = dataArray[8].Trim();                       //8     商品代碼
                this.StrikePrice = dataArray[9].Trim();                 //9    履約價格
                this.OrderNo = dataArray[10].Trim();                    //10   委託書號
                this.Price = dataArray[11].Trim();                      //11    委託價格
                this.Numerator = dataArray[12].Trim();                  //12    分子    price*分母=分子
                this.Denominator = dataArray[13].Trim();                //13    分母    price*分母=分子
                this.Price1 = dataArray[14].Trim();                     //14    觸發價格
                this.Numerator1 = dataArray[15].Trim();                 //15    分子    price*分母=分子
                this.Denominator1 = dataArray[16].Trim();               //16    分母    price*分母=分子
                this.Price2 = dataArray[17].Trim();                     //17    選擇權詢價價格(點選「詢價」按鈕時才需沒填入資訊
                this.Numerator2 = dataArray[18].Trim();                 //18    分子    price*分母=分子
                this.Denominator2 = dataArray[19].Trim();               //19    分母    price*分母=分子
                this.Qty = dataArray[20].Trim();                        //20    委託單倍數
                this.BeforeQty = dataArray[21].Trim();                  //21    委託前口數
                this.AfterQty = dataArray[22].Trim();                   //22    委託後口數
                this.Date = dataArray[23].Trim();                       //23    委託日期
                this.Time = dataArray[24].Trim();                       //24    委託時間 HH:mm:ss
                this.OkSeq = dataArray[25].Trim();                      //25    委託單 OK 時間 HH:mm:ss
                this.SubID = dataArray[26].Trim();                      //26    委託子帳號
                this.SaleNo = dataArray[27].Trim();                     //27    營業員代碼
                this.Agent = dataArray[28].Trim();                      //28    經紀人帳號
                this.TradeDate = dataArray[29].Trim();                  //29    成交/委託日期
                this.MsgNo = dataArray[30].Trim();                      //30    訊息代碼(TSE現 貨2起新增)
                this.PreOrder = dataArray[31].Trim();                   //31    是否為盤中單(主要是供UTP使用)  0：否   1：是
                this.ComId1 = dataArray[32].Trim();                     //32 group1Id   價差交易之交易標的代碼
                this.YearMonth1 = dataArray[33].Trim();                 //33 group1YearMonth 價差交易之交易標的年月
                this.StrikePrice1 = dataArray[34].Trim();               //34 group1StrikePrice 價差交易之交易標的履約價
                this.ComId2 = dataArray[35].Trim();                     //35 group2Id   價差交易之交易標的代碼
                this.YearMonth2 = dataArray[36].Trim();                 //36 group2YearMonth 價差交易之交易標的年月
                this.StrikePrice2 = dataArray[37].Trim();               //37 group2StrikePrice 價差交易之交易標的履約價
                this.ExecutionNo = dataArray[38].Trim();                //38    交易所訊息回傳平台端之追蹤碼
                this.PriceSymbol = dataArray[39].Trim();                //39    幣別   除外掛交易所為 UTP、US-OPT 是會回報用戶端幣別訊息外，其餘商品為空的   
                this.Reserved = dataArray[40].Trim();                   //40    保留欄位
                this.OrderEffective = dataArray[41].Trim();             //41    委託動作有效日與有效時間
                this.CallPut = dataArray[42].Trim();                    //42    「C」為買權、「P」為賣權、空白則是無此項交易
                this.OrderExchangeSeq = dataArray[43].Trim();           //43    單號   
                this.OrderError = dataArray[44].Trim();                 //44    訊息內容
                this.CancelOrderMarkByExchange = dataArray[45].Trim();  //45    交易所刪單註記 (1:交易所刪單)
                this.ExchangeTandemMsg = dataArray[46].Trim();          //46    交易所串接祥細回覆內容
                this.SeqNo = dataArray[47].Trim();                      //47    交易平台代碼

                // The overseas stop-order flag is present only in 49-field records. Otherwise it
                // stays null.
                if(dataArray.Length >= 49)
                {
                    this.OFSTPFlag = dataArray[48].Trim();              //48   海期停損委託單設定 OK 註記( O：表示 OK )
                }
            }
        }

        /// <summary>
        /// 檢查帳號賦予的AccMarket無誤並建立完整AccRec後確保註冊至BaseBroker的List內。
        /// </summary>
        private AccRec GetAccRec(string key)
        {
            // Returns the first account whose branch plus account number equals the key, or null.
            // For example, branch "9999" and account "1234567" match "99991234567".
            foreach (AccRec acc in this._AccRecs)
            {
                if ((acc.BranchNo + acc.AccNo) == key)
                    return acc;
            }
            return null;
        }

        /// <summary>
        /// Used only for SUB logins. The first match in _AccRecs wins, and null means no account
        /// carries that trade and sub pair.
        /// </summary>
        private AccRec GetAccRec(string tradeAccount, string subAccount)
        {
            foreach (AccRec acc in this._AccRecs)
            {
                // The key is branch + account + "-" + sub, so "9999" + "1234567" with sub "SUB01"
                // matches "99991234567-SUB01".
                if ((acc.BranchNo + acc.AccNo + "-" + acc.SubNo) == tradeAccount+"-"+subAccount)
                    return acc;
            }
            return null;
        }
        /// <summary>
        /// Unbinds first. Then, under _BIND_LOCK, it takes the three libraries from the shared
        /// SKCom, sets their log folder to CapitalLog under the application's startup path,
        /// attaches all ten handlers and sets _connectBound.
        /// </summary>
        private void BindSKCom()
        {
            this.UnbindSKCom();

            lock (CapitalBroker._BIND_LOCK)
            {
                this._centerLib = this._com.CenterLib;
                this._orderLib = this._com.OrderLib;
                this._replyLib = this._com.ReplyLib;

                this._centerLib.SKCenterLib_SetLogPath(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "CapitalLog"));

                this._com.SKCom_OnAccount += new SKCom.SKComOnAccount(this.SKCom_OnAccount);
                this._com.SKCom_OnAsyncOrder += new SKCom.SKComOnAsyncOrder(this.SKCom_OnAsyncOrder);
                this._com.SKCom_OnOpenInterestWithDetails += new SKCom.SKComOnOpenInterestWithDetails(this.SKCom_OnOpenInterestWithDetails);
                this._com.SKCom_OnOverseaFutureOpenInterestWithDetails += new SKCom.SKComOnOverseaFutureOpenInterest(this.SKCom_OnOverseaFutureOpenInterestWithDetails);
                this._com.SKCom_OnRealBalanceReport += new SKCom.SKComOnRealBalanceReport(this.SKCom_OnRealBalanceReport);
                this._com.SKCom_OnNewData += new SKCom.SKComOnNewData(this.SKCom_OnNewData);
                this._com.SKCom_OnComplete += new SKCom.SKComOnComplete(this.SKCom_OnComplete);
                this._com.SKCom_OnReplyMessage += new SKCom.SKComOnReplyMessage(this.SKCom_OnReplyMessage);
                this._com.SKCom_OnSolaceReplyConnection += new SKCom.SKComOnSolaceReplyConnection(this.SKCom_OnSolaceReplyConnection);
                this._com.SKCom_OnSolaceReplyDisconnect += new SKCom.SKComOnSolaceReplyDisconnect(this.SKCom_OnSolaceReplyDisconnect);
                this._connectBound = true;
            }
        }

        /// <summary>
        /// Detaches the same ten handlers and clears the three library fields, after which
        /// doDisconnect treats the reply component as missing. If an exception occurs partway, it
        /// is logged, and the handlers and fields after that point stay as they were.
        /// </summary>
        private void UnbindSKCom()
        {
            lock (CapitalBroker._BIND_LOCK)
            {
                // _com always returns the singleton, so the handlers are removed whenever it
                // exists. Removal uses new delegates that are equal to the bound ones.
                if (this._com != null)
                {
                    try
                    {
                        this._com.SKCom_OnAccount -= new SKCom.SKComOnAccount(this.SKCom_OnAccount);
                        this._com.SKCom_OnAsyncOrder -= new SKCom.SKComOnAsyncOrder(this.SKCom_OnAsyncOrder);
                        this._com.SKCom_OnOpenInterestWithDetails -= new SKCom.SKComOnOpenInterestWithDetails(this.SKCom_OnOpenInterestWithDetails);
                        this._com.SKCom_OnOverseaFutureOpenInterestWithDetails -= new SKCom.SKComOnOverseaFutureOpenInterest(this.SKCom_OnOverseaFutureOpenInterestWithDetails);
                        this._com.SKCom_OnRealBalanceReport -= new SKCom.SKComOnRealBalanceReport(this.SKCom_OnRealBalanceReport);
                        this._com.SKCom_OnReplyMessage -= new SKCom.SKComOnReplyMessage(this.SKCom_OnReplyMessage);
                        this._com.SKCom_OnNewData -= new SKCom.SKComOnNewData(this.SKCom_OnNewData);
                        this._com.SKCom_OnComplete -= new SKCom.SKComOnComplete(this.SKCom_OnComplete);
                        this._com.SKCom_OnSolaceReplyConnection -= new SKCom.SKComOnSolaceReplyConnection(this.SKCom_OnSolaceReplyConnection);
                        this._com.SKCom_OnSolaceReplyDisconnect -= new SKCom.SKComOnSolaceReplyDisconnect(this.SKCom_OnSolaceReplyDisconnect);

                        this._centerLib = null;
                        this._orderLib = null;
                        this._replyLib = null;
                    }
                    catch (Exception ex)
                    {
                        WarnLog("SKCom Dispose Exception: " + ex.Message);
                    }
                }
            }
        }
        #region ACK Check
        /// <summary>
        /// The counter grows only while the pending list is non-empty and drops to 0 whenever the
        /// list empties. It therefore measures how long the list has stayed non-empty, not the age
        /// of one order. With a 10 s timeout, orders sent every second and each answered within two
        /// seconds still trigger a disconnect once the list has not emptied for 10 s.
        /// </summary>
        private void AckTimeoutCheck()
        {
            // The timeout is in milliseconds, so the default 10 s becomes 10000.
            var timeout = this._ackTimeOut * 1000;
            double counter = 0;
            DateTime now = DateTime.Now;
            DateTime lastCheck = DateTime.Now;
            bool isKillingAPI = false;
            for (; ; )//不停監看
            {
                now = DateTime.Now;
                //檢查送單等待回報的KEY清單是否有委託單逾時未回報，若有執行提示並清空
                if (this._unMappedSendingKey.Count > 0 && !isKillingAPI)
                {
                    counter += (now - lastCheck).TotalMilliseconds;

                    // Any order left unanswered past the timeout, 10 s by default, clears all
                    // pending keys and forces a disconnect. The disconnect runs on a new thread
                    // because doDisconnect aborts this thread.
                    if (counter > timeout)
                    {
                        this.InfoLog($"有委託單超過\"{this._ackTimeOut}\"秒沒有收到下單回報(Ack)，執行斷線!!");
                        lock (CapitalBroker._SENDINGKEY_LOCK)
                        {
                            this._unMappedSendingKey.Clear();
                        }
                        // Once triggered, the flag stops further checks. The loop itself has no
                        // exit and ends when the forced disconnect aborts this thread.
                        isKillingAPI = true;
                        new Thread(() =>
                        {
                            //若其中一個連線成功執行斷線，讓所有連線都能切
                            this.doDisconnect(true);
                        })
                        { IsBackground = true }.Start();
                    }
                }
                else
                {
                    counter = 0;
                }
                // lastCheck advances on every pass, so time spent with an empty list is never
                // added later.
                lastCheck = now;

                // The 10 ms sleep bounds how far past the timeout the disconnect can start.
                Thread.Sleep(10);
            }
        }
        #endregion
        private bool IsRegValueExist(string parentPath, string name)
        {
            // Opens the key for writing and scans its value names. OpenSubKey returns null for a
            // missing key, and GetValueNames on that null then throws.
            var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(parentPath, true);
            var valueNames = key.GetValueNames();
            foreach (var valueName in valueNames)
            {
                if (valueName == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called for the login id during CapitalConnectProcess, and again for each account
        /// record's login id in SKCom_OnAccount. SELF ids return a fixed message. The other paths
        /// return the text for the result code followed by a hint.
        /// </summary>
        private bool LoadCertById(string lpszUserID, out string message)
        {
            var mode = GetAccountModeByID(lpszUserID);
            if (mode == ECapitalLoginAccountMode.SELF)
            {
                message = "SELF子帳無須進行憑證驗證";
                return true;
            }

            // Codes 0 and 2005 both count as a loaded certificate. 1035 has its own reinstall
            // hint.
            int nCode = this._orderLib.ReadCertByID(lpszUserID);
            if (nCode == 0 || nCode == 2005)
            {
                message = this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode) + ": 憑證驗證驗證成功";
                return true;
            }
            else if (nCode == 1035)
            {
                message = this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode) + ": 無法讀取憑證內容，請移除憑證後重新安裝";
                return false;
            }
            else
            {
                message = this._centerLib.SKCenterLib_GetReturnCodeMessage(nCode) + ": ";
                return false;
            }
        }
        #endregion
    }

}
