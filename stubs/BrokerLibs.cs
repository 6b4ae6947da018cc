// 券商 COM API（命名空間 CydaTo）的替代品：SKCenterLib、SKOrderLib、SKReplyLib 與 TeldeZoClass，
// 只有專案呼叫到的成員。共用的資料與狀態在 BrokerApi.cs；事件在呼叫傳回後由 BrokerApi 的執行緒送出。
using System;
using System.Collections.Generic;
using System.Linq;

namespace CydaTo
{
    /// <summary>
    /// A plain interface in this stub, whereas an imported COM interface of this kind carries a
    /// coclass attribute that lets code write new on the interface itself; here callers must
    /// construct SKCenterLibClass instead.
    /// </summary>
    public interface SKCenterLib
    {
        int SKCenterLib_Login(string bstrUserID, string bstrPassword);
        int SKCenterLib_SetAuthority(int nAuthorityFlag);
        int SKCenterLib_SetLogPath(string bstrPath);
        string SKCenterLib_GetReturnCodeMessage(int nCode);
    }

    /// <summary>
    /// A plain interface that declares no events in this stub, whereas an imported COM coclass
    /// interface of this kind also inherits its event interface and allows new on the interface;
    /// here the events exist only on SKOrderLibClass.
    /// </summary>
    public interface SKOrderLib
    {
        int SKOrderLib_Initialize();
        int SKOrderLib_GetLoginType(string bstrLogInID);
        int ReadCertByID(string bstrLogInID);
        int GetUserAccount();
        int SKOrderLib_LoadOSCommodity();
        int GetOverseaFutures();
        int GetOverseaOptions();
        int GetOpenInterestGW(string bstrLogInID, string bstrAccount, int nFormat);
        int GetOFOpenInterestWithDetails(string bstrLogInID, string bstrAccount);
        int GetRealBalanceReport(string bstrLogInID, string bstrAccount);
        int SendStockOrder(string bstrLogInID, bool bAsyncOrder, ref STOCKORDER pOrder, out string bstrMessage);
        int SendFutureOrder(string bstrLogInID, bool bAsyncOrder, ref FUTUREORDER pOrder, out string bstrMessage);
        int SendFutureSTPOrderV1(string bstrLogInID, bool bAsyncOrder, ref FUTUREORDER pOrder, out string bstrMessage);
        int SendOptionOrder(string bstrLogInID, bool bAsyncOrder, ref FUTUREORDER pOrder, out string bstrMessage);
        int SendOptionStopLossOrder(string bstrLogInID, bool bAsyncOrder, ref FUTUREORDER pOrder, out string bstrMessage);
        int SendOverseaFutureOrder(string bstrLogInID, bool bAsyncOrder, ref OVERSEAFUTUREORDER pOrder, out string bstrMessage);
        int CancelOrderBySeqNo(string bstrLogInID, bool bAsyncOrder, string bstrAccount, string bstrSeqNo, out string bstrMessage);
        int OverSeaCancelOrderBySeqNo(string bstrLogInID, bool bAsyncOrder, string bstrAccount, string bstrSeqNo, out string bstrMessage);
        int CancelOrderByStockNo(string bstrLogInID, bool bAsyncOrder, string bstrAccount, string bstrStockNo, out string bstrMessage);
        int CancelTFStrategyOrderV1(ref CANCELSTRATEGYORDER pCancelOrder, bool bAsyncOrder, out string bstrMessage);
    }

    /// <summary>
    /// A plain interface in this stub, so new on it does not compile, unlike an imported COM
    /// coclass interface; callers must create SKReplyLibClass.
    /// </summary>
    public interface SKReplyLib
    {
        int SKReplyLib_ConnectByID(string bstrUserID);
        int SKReplyLib_SolaceCloseByID(string bstrUserID);
    }

    public delegate void _ISKReplyLibEvents_OnCompleteEventHandler(string bstrUserID);
    public delegate void _ISKReplyLibEvents_OnReplyMessageEventHandler(string bstrUserID, string bstrMessage, out short sConfirmCode);
    public delegate void _ISKReplyLibEvents_OnReplyClearEventHandler(string bstrMarket);
    public delegate void _ISKReplyLibEvents_OnNewDataEventHandler(string bstrUserID, string bstrData);
    public delegate void _ISKReplyLibEvents_OnSolaceReplyConnectionEventHandler(string bstrUserID, int nErrorCode);
    public delegate void _ISKReplyLibEvents_OnSolaceReplyDisconnectEventHandler(string bstrUserID, int nErrorCode);
    public delegate void _ISKReplyLibEvents_OnReplyClearMessageEventHandler(string bstrUserID);

    /// <summary>登入資料檔列出的 ID 與密碼；SetAuthority 與 SetLogPath 不影響替代品。</summary>
    public class SKCenterLibClass : SKCenterLib
    {
        public int SKCenterLib_Login(string bstrUserID, string bstrPassword) { return BrokerApi.Login(bstrUserID, bstrPassword); }
        public int SKCenterLib_SetAuthority(int nAuthorityFlag) { return BrokerApi.Success; }
        public int SKCenterLib_SetLogPath(string bstrPath) { return BrokerApi.Success; }
        public string SKCenterLib_GetReturnCodeMessage(int nCode) { return BrokerApi.Message(nCode); }
    }

    /// <summary>
    /// 送單成功時 bstrMessage 是執行緒編號的十進位文字，OnAsyncOrder 以同一個編號回報，訊息是之後
    /// OnNewData 委託回報的 KeyNo（第 0 欄）；成交回報以 SeqNo（第 47 欄）對應。智慧單（STP、停損）
    /// 的 OnAsyncOrder 訊息帶「：智慧單號 」與「:委託序號 」，掛著等 CancelTFStrategyOrderV1。
    /// </summary>
    public class SKOrderLibClass : SKOrderLib
    {
        public event _ISKOrderLibEvents_OnAccountEventHandler OnAccount;
        public event _ISKOrderLibEvents_OnAsyncOrderEventHandler OnAsyncOrder;
        public event _ISKOrderLibEvents_OnRealBalanceReportEventHandler OnRealBalanceReport;
        public event _ISKOrderLibEvents_OnOpenInterestWithDetailsEventHandler OnOpenInterestWithDetails;
        public event _ISKOrderLibEvents_OnOverseaFutureOpenInterestWithDetailsEventHandler OnOverseaFutureOpenInterestWithDetails;
        public event _ISKOrderLibEvents_OnOverseaFutureEventHandler OnOverseaFuture;
        // SKCom 掛上這兩個事件，但資料檔沒有停損回報與海外選擇權，替代品從不送出。
#pragma warning disable CS0067
        public event _ISKOrderLibEvents_OnStopLossReportEventHandler OnStopLossReport;
        public event _ISKOrderLibEvents_OnOverseaOptionEventHandler OnOverseaOption;
#pragma warning restore CS0067

        public int SKOrderLib_Initialize() { return BrokerApi.CheckLogin(null); }
        public int SKOrderLib_GetLoginType(string bstrLogInID) { return BrokerApi.CheckLogin(bstrLogInID); }
        public int ReadCertByID(string bstrLogInID) { return BrokerApi.CheckLogin(bstrLogInID); }
        public int SKOrderLib_LoadOSCommodity() { return BrokerApi.CheckLogin(null); }
        /// <summary>資料檔沒有海外選擇權，所以沒有 OnOverseaOption。</summary>
        public int GetOverseaOptions() { return BrokerApi.CheckLogin(null); }

        /// <summary>最後登入的 ID 的每個帳號一個 OnAccount，然後 SKReplyLib 的 OnComplete。</summary>
        public int GetUserAccount()
        {
            lock (BrokerApi.Sync)
            {
                string id = BrokerApi.LastLogin;
                if (id == null) return BrokerApi.NotLoggedIn;
                foreach (string record in BrokerApi.AccountRecords(id))
                    BrokerApi.Raise(() => OnAccount?.Invoke(id, record));
                SKReplyLibClass.Complete(id);
                return BrokerApi.Success;
            }
        }

        public int GetOverseaFutures()
        {
            lock (BrokerApi.Sync)
            {
                int code = BrokerApi.CheckLogin(null);
                if (code == BrokerApi.Success)
                    foreach (BrokerApi.Product product in BrokerApi.Products("OF"))
                        BrokerApi.Raise(() => OnOverseaFuture?.Invoke(product.Line));
                return code;
            }
        }

        public int GetOpenInterestGW(string bstrLogInID, string bstrAccount, int nFormat)
        {
            return Positions(bstrLogInID, bstrAccount, "TF", record => OnOpenInterestWithDetails?.Invoke(record));
        }

        public int GetOFOpenInterestWithDetails(string bstrLogInID, string bstrAccount)
        {
            return Positions(bstrLogInID, bstrAccount, "OF", record => OnOverseaFutureOpenInterestWithDetails?.Invoke(record));
        }

        public int GetRealBalanceReport(string bstrLogInID, string bstrAccount)
        {
            return Positions(bstrLogInID, bstrAccount, "TS", record => OnRealBalanceReport?.Invoke(record));
        }

        int Positions(string id, string account, string market, Action<string> raise)
        {
            lock (BrokerApi.Sync)
            {
                List<string> records;
                int code = BrokerApi.Positions(id, account, market, out records);
                if (code == BrokerApi.Success)
                    foreach (string record in records)
                        BrokerApi.Raise(() => raise(record));
                return code;
            }
        }

        public int SendStockOrder(string bstrLogInID, bool bAsyncOrder, ref STOCKORDER pOrder, out string bstrMessage)
        {
            string code = pOrder.bstrStockNo;
            return Send(bstrLogInID, "TS", pOrder.bstrFullAccount, p => p.Code == code, pOrder.sBuySell, pOrder.bstrPrice, null, pOrder.nQty, false, out bstrMessage);
        }

        public int SendFutureOrder(string bstrLogInID, bool bAsyncOrder, ref FUTUREORDER pOrder, out string bstrMessage)
        {
            return Send(bstrLogInID, "TF", pOrder, false, out bstrMessage);
        }

        public int SendFutureSTPOrderV1(string bstrLogInID, bool bAsyncOrder, ref FUTUREORDER pOrder, out string bstrMessage)
        {
            return Send(bstrLogInID, "TF", pOrder, true, out bstrMessage);
        }

        public int SendOptionOrder(string bstrLogInID, bool bAsyncOrder, ref FUTUREORDER pOrder, out string bstrMessage)
        {
            return Send(bstrLogInID, "TO", pOrder, false, out bstrMessage);
        }

        public int SendOptionStopLossOrder(string bstrLogInID, bool bAsyncOrder, ref FUTUREORDER pOrder, out string bstrMessage)
        {
            return Send(bstrLogInID, "TO", pOrder, true, out bstrMessage);
        }

        /// <summary>sSpecialTradeType 1 是市價單；價格是 bstrOrder 加上分子除以商品的分母。</summary>
        public int SendOverseaFutureOrder(string bstrLogInID, bool bAsyncOrder, ref OVERSEAFUTUREORDER pOrder, out string bstrMessage)
        {
            OVERSEAFUTUREORDER o = pOrder;
            return Send(bstrLogInID, "OF", o.bstrFullAccount, p => p.Exchange == o.bstrExchangeNo && p.Code == o.bstrStockNo && p.YearMonth == o.bstrYearMonth,
                o.sBuySell, o.sSpecialTradeType == 1 ? "M" : o.bstrOrder, o.bstrOrderNumerator, o.nQty, false, out bstrMessage);
        }

        int Send(string id, string kind, FUTUREORDER order, bool strategy, out string message)
        {
            return Send(id, kind, order.bstrFullAccount, p => p.Code == order.bstrStockNo, order.sBuySell, order.bstrPrice, null, order.nQty, strategy, out message);
        }

        int Send(string id, string kind, string account, Func<BrokerApi.Product, bool> isProduct, short buySell, string price, string numerator,
            int qty, bool strategy, out string message)
        {
            lock (BrokerApi.Sync)
            {
                BrokerApi.Order o;
                int code = BrokerApi.Place(id, kind, account, isProduct, buySell, price, numerator, qty, strategy, out o);
                if (code != BrokerApi.Success)
                {
                    message = BrokerApi.Message(code);
                    return code;
                }
                message = o.Thread.ToString();
                if (strategy)
                {
                    string ack = "智慧單委託成功 智慧單號：" + o.SmartKey + " 委託序號:" + o.KeyNo + " ";
                    BrokerApi.Raise(() => OnAsyncOrder?.Invoke(o.Thread, 0, ack));
                    return code;
                }
                BrokerApi.Raise(() => OnAsyncOrder?.Invoke(o.Thread, 0, o.KeyNo));
                SKReplyLibClass.NewData(id, BrokerApi.Record(o, "N", qty, 0, qty, o.PriceText));
                if (o.Marketable)
                    SKReplyLibClass.NewData(id, BrokerApi.Record(o, "D", qty, qty, 0, BrokerApi.Text(o.Product.Price)));
                return code;
            }
        }

        public int CancelOrderBySeqNo(string bstrLogInID, bool bAsyncOrder, string bstrAccount, string bstrSeqNo, out string bstrMessage)
        {
            return Cancel(bstrLogInID, bstrAccount, o => o.SmartKey == null && o.KeyNo == bstrSeqNo, out bstrMessage);
        }

        public int OverSeaCancelOrderBySeqNo(string bstrLogInID, bool bAsyncOrder, string bstrAccount, string bstrSeqNo, out string bstrMessage)
        {
            return Cancel(bstrLogInID, bstrAccount, o => o.SmartKey == null && o.KeyNo == bstrSeqNo, out bstrMessage);
        }

        /// <summary>呼叫端傳入的是委託的 KeyNo，和另兩種刪單一樣以它找委託。</summary>
        public int CancelOrderByStockNo(string bstrLogInID, bool bAsyncOrder, string bstrAccount, string bstrStockNo, out string bstrMessage)
        {
            return Cancel(bstrLogInID, bstrAccount, o => o.SmartKey == null && o.KeyNo == bstrStockNo, out bstrMessage);
        }

        /// <summary>刪掉智慧單，沒有回報。</summary>
        public int CancelTFStrategyOrderV1(ref CANCELSTRATEGYORDER pCancelOrder, bool bAsyncOrder, out string bstrMessage)
        {
            string smartKey = pCancelOrder.bstrSmartKey;
            BrokerApi.Order order;
            int code = BrokerApi.Cancel(pCancelOrder.bstrLogInID, pCancelOrder.bstrFullAccount, o => o.SmartKey != null && o.SmartKey == smartKey, out order);
            bstrMessage = BrokerApi.Message(code);
            return code;
        }

        /// <summary>刪掉掛著的委託，回報 C：口數、刪前口數、刪後口數 0。</summary>
        int Cancel(string id, string account, Func<BrokerApi.Order, bool> isOrder, out string message)
        {
            lock (BrokerApi.Sync)
            {
                BrokerApi.Order o;
                int code = BrokerApi.Cancel(id, account, isOrder, out o);
                message = BrokerApi.Message(code);
                if (code == BrokerApi.Success)
                    SKReplyLibClass.NewData(id, BrokerApi.Record(o, "C", o.Qty, o.Qty, 0, o.PriceText));
                return code;
            }
        }
    }

    /// <summary>
    /// 委託回報、OnComplete 與主機端的斷線（Drop）送給程序裡每一個 SKReplyLibClass；連線與關閉只送給呼叫的那一個。
    /// </summary>
    public class SKReplyLibClass : SKReplyLib
    {
        static readonly List<SKReplyLibClass> _all = new List<SKReplyLibClass>();

        public event _ISKReplyLibEvents_OnCompleteEventHandler OnComplete;
        public event _ISKReplyLibEvents_OnNewDataEventHandler OnNewData;
        public event _ISKReplyLibEvents_OnSolaceReplyConnectionEventHandler OnSolaceReplyConnection;
        public event _ISKReplyLibEvents_OnSolaceReplyDisconnectEventHandler OnSolaceReplyDisconnect;
        // SKCom 掛上這三個事件，但替代品沒有公告與清除回報，從不送出。
#pragma warning disable CS0067
        public event _ISKReplyLibEvents_OnReplyMessageEventHandler OnReplyMessage;
        public event _ISKReplyLibEvents_OnReplyClearEventHandler OnReplyClear;
        public event _ISKReplyLibEvents_OnReplyClearMessageEventHandler OnReplyClearMessage;
#pragma warning restore CS0067

        public SKReplyLibClass()
        {
            lock (_all) { _all.Add(this); }
        }

        static SKReplyLibClass[] All()
        {
            lock (_all) { return _all.ToArray(); }
        }

        internal static void NewData(string id, string data)
        {
            BrokerApi.Raise(() => { foreach (SKReplyLibClass reply in All()) reply.OnNewData?.Invoke(id, data); });
        }

        internal static void Complete(string id)
        {
            BrokerApi.Raise(() => { foreach (SKReplyLibClass reply in All()) reply.OnComplete?.Invoke(id); });
        }

        public int SKReplyLib_ConnectByID(string bstrUserID)
        {
            lock (BrokerApi.Sync)
            {
                int code = BrokerApi.CheckLogin(bstrUserID);
                if (code != BrokerApi.Success) return code;
                BrokerApi.ReplyConnection(bstrUserID, true);
                BrokerApi.Raise(() => OnSolaceReplyConnection?.Invoke(bstrUserID, 0));
                return code;
            }
        }

        /// <summary>
        /// 主機那一端切斷 id 的回報連線（如網路中斷）：開著時每一個 SKReplyLibClass 都收到
        /// OnSolaceReplyDisconnect（代碼 0）。
        /// </summary>
        public static void Drop(string bstrUserID)
        {
            if (BrokerApi.ReplyConnection(bstrUserID, false))
                BrokerApi.Raise(() => { foreach (SKReplyLibClass reply in All()) reply.OnSolaceReplyDisconnect?.Invoke(bstrUserID, 0); });
        }

        /// <summary>
        /// 只有開著的回報連線關掉時才有 OnSolaceReplyDisconnect（代碼 0），並登出這個 ID，如同主機：
        /// 程式關掉連線後，它的委託以 NotLoggedIn 拒絕，直到再登入。
        /// </summary>
        public int SKReplyLib_SolaceCloseByID(string bstrUserID)
        {
            lock (BrokerApi.Sync)
            {
                if (BrokerApi.ReplyConnection(bstrUserID, false))
                {
                    BrokerApi.SignOut(bstrUserID);
                    BrokerApi.Raise(() => OnSolaceReplyDisconnect?.Invoke(bstrUserID, 0));
                }
                return BrokerApi.Success;
            }
        }
    }

    /// <summary>報價連線：登入後 EnterMonitorLONG 連上（OnConnection 3003, 0），之後才能查商品清單。</summary>
    public class TeldeZoClass
    {
        public event _ITeldeZoEvents_OnConnectionEventHandler OnConnection;
        public event _ITeldeZoEvents_OnNotifyStockListEventHandler OnNotifyStockList;

        public int TeldeZo_IsConnected() { return BrokerApi.QuoteConnected ? 1 : 0; }

        public int TeldeZo_EnterMonitorLONG()
        {
            lock (BrokerApi.Sync)
            {
                int code = BrokerApi.CheckLogin(null);
                if (code != BrokerApi.Success) return code;
                BrokerApi.QuoteConnected = true;
                BrokerApi.Raise(() => OnConnection?.Invoke(3003, 0));
                return code;
            }
        }

        /// <summary>
        /// 市場 2 期貨、3 選擇權：一筆 OnNotifyStockList 送出整個清單（每項「券商代碼,名稱,市場,交易所代碼」，
        /// 以 ; 分隔），再一筆 "##" 結束標記。
        /// </summary>
        public int TeldeZo_RequestStockList(short sMarketNo)
        {
            lock (BrokerApi.Sync)
            {
                if (!BrokerApi.QuoteConnected) return BrokerApi.QuoteNotConnected;
                string kind = sMarketNo == 2 ? "TF" : sMarketNo == 3 ? "TO" : null;
                string list = string.Join(";", BrokerApi.Products(kind).Select(p => string.Join(",", p.Code, p.Name, sMarketNo, p.ExchangeCode)));
                BrokerApi.Raise(() => OnNotifyStockList?.Invoke(sMarketNo, list));
                BrokerApi.Raise(() => OnNotifyStockList?.Invoke(sMarketNo, "##"));
                return BrokerApi.Success;
            }
        }
    }
}
