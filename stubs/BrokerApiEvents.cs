// 券商 COM API（命名空間 CydaTo）的替代品：008 的三個事件提供者（COM 連接點的包裝，程式不建立它們）
// 要的宣告──事件介面、接收器（sink helper）與事件處理委派。替代品的物件直接以 C# 事件送出的委派
// 寫出參數；其他委派沒有呼叫端，不帶參數。

namespace CydaTo
{
    /// <summary>
    /// The interface declares no events in this stub, whereas a COM interop event interface of this
    /// kind declares the events of its source interface, so subscribing cannot go through this type
    /// here.
    /// </summary>
    public interface _ISKOrderLibEvents_Event { }

    public sealed class _ISKOrderLibEvents_SinkHelper
    {
        public int m_dwCookie;
        public _ISKOrderLibEvents_OnAccountEventHandler m_OnAccountDelegate;
        public _ISKOrderLibEvents_OnAsyncOrderEventHandler m_OnAsyncOrderDelegate;
        public _ISKOrderLibEvents_OnAsyncOrderGWEventHandler m_OnAsyncOrderGWDelegate;
        public _ISKOrderLibEvents_OnAsyncOrderOLIDEventHandler m_OnAsyncOrderOLIDDelegate;
        public _ISKOrderLibEvents_OnBalanceQueryEventHandler m_OnBalanceQueryDelegate;
        public _ISKOrderLibEvents_OnFutureRightsEventHandler m_OnFutureRightsDelegate;
        public _ISKOrderLibEvents_OnFutureRightsStatusEventHandler m_OnFutureRightsStatusDelegate;
        public _ISKOrderLibEvents_OnMarginPurchaseAmountLimitEventHandler m_OnMarginPurchaseAmountLimitDelegate;
        public _ISKOrderLibEvents_OnOFOpenInterestGWReportEventHandler m_OnOFOpenInterestGWReportDelegate;
        public _ISKOrderLibEvents_OnOFSmartStrategyReportEventHandler m_OnOFSmartStrategyReportDelegate;
        public _ISKOrderLibEvents_OnOpenInterestEventHandler m_OnOpenInterestDelegate;
        public _ISKOrderLibEvents_OnOpenInterestGWStatusEventHandler m_OnOpenInterestGWStatusDelegate;
        public _ISKOrderLibEvents_OnOpenInterestJsonEventHandler m_OnOpenInterestJsonDelegate;
        public _ISKOrderLibEvents_OnOpenInterestWithDetailsEventHandler m_OnOpenInterestWithDetailsDelegate;
        public _ISKOrderLibEvents_OnOrderIPDataEventHandler m_OnOrderIPDataDelegate;
        public _ISKOrderLibEvents_OnOverSeaFutureRightEventHandler m_OnOverSeaFutureRightDelegate;
        public _ISKOrderLibEvents_OnOverseaFutureEventHandler m_OnOverseaFutureDelegate;
        public _ISKOrderLibEvents_OnOverseaFutureOpenInterestEventHandler m_OnOverseaFutureOpenInterestDelegate;
        public _ISKOrderLibEvents_OnOverseaFutureOpenInterestGWStatusEventHandler m_OnOverseaFutureOpenInterestGWStatusDelegate;
        public _ISKOrderLibEvents_OnOverseaFutureOpenInterestWithDetailsEventHandler m_OnOverseaFutureOpenInterestWithDetailsDelegate;
        public _ISKOrderLibEvents_OnOverseaFutureRightsStatusEventHandler m_OnOverseaFutureRightsStatusDelegate;
        public _ISKOrderLibEvents_OnOverseaOptionEventHandler m_OnOverseaOptionDelegate;
        public _ISKOrderLibEvents_OnPasswordUpdateTokenEventHandler m_OnPasswordUpdateTokenDelegate;
        public _ISKOrderLibEvents_OnProfitLossGWReportEventHandler m_OnProfitLossGWReportDelegate;
        public _ISKOrderLibEvents_OnProxyOrderEventHandler m_OnProxyOrderDelegate;
        public _ISKOrderLibEvents_OnProxyStatusEventHandler m_OnProxyStatusDelegate;
        public _ISKOrderLibEvents_OnRealBalanceReportEventHandler m_OnRealBalanceReportDelegate;
        public _ISKOrderLibEvents_OnRequestProfitReportEventHandler m_OnRequestProfitReportDelegate;
        public _ISKOrderLibEvents_OnStopLossReportEventHandler m_OnStopLossReportDelegate;
        public _ISKOrderLibEvents_OnTSSmartStrategyReportEventHandler m_OnTSSmartStrategyReportDelegate;
        public _ISKOrderLibEvents_OnTelnetTestEventHandler m_OnTelnetTestDelegate;
    }

    public delegate void _ISKOrderLibEvents_OnAccountEventHandler(string bstrLogInID, string bstrAccountData);
    public delegate void _ISKOrderLibEvents_OnAsyncOrderEventHandler(int nThreaID, int nCode, string bstrMessage);
    public delegate void _ISKOrderLibEvents_OnAsyncOrderGWEventHandler();
    public delegate void _ISKOrderLibEvents_OnAsyncOrderOLIDEventHandler();
    public delegate void _ISKOrderLibEvents_OnBalanceQueryEventHandler();
    public delegate void _ISKOrderLibEvents_OnFutureRightsEventHandler();
    public delegate void _ISKOrderLibEvents_OnFutureRightsStatusEventHandler();
    public delegate void _ISKOrderLibEvents_OnMarginPurchaseAmountLimitEventHandler();
    public delegate void _ISKOrderLibEvents_OnOFOpenInterestGWReportEventHandler();
    public delegate void _ISKOrderLibEvents_OnOFSmartStrategyReportEventHandler();
    public delegate void _ISKOrderLibEvents_OnOpenInterestEventHandler();
    public delegate void _ISKOrderLibEvents_OnOpenInterestGWStatusEventHandler();
    public delegate void _ISKOrderLibEvents_OnOpenInterestJsonEventHandler();
    public delegate void _ISKOrderLibEvents_OnOpenInterestWithDetailsEventHandler(string bstrData);
    public delegate void _ISKOrderLibEvents_OnOrderIPDataEventHandler();
    public delegate void _ISKOrderLibEvents_OnOverSeaFutureRightEventHandler();
    public delegate void _ISKOrderLibEvents_OnOverseaFutureEventHandler(string bstrData);
    public delegate void _ISKOrderLibEvents_OnOverseaFutureOpenInterestEventHandler();
    public delegate void _ISKOrderLibEvents_OnOverseaFutureOpenInterestGWStatusEventHandler();
    public delegate void _ISKOrderLibEvents_OnOverseaFutureOpenInterestWithDetailsEventHandler(string bstrData);
    public delegate void _ISKOrderLibEvents_OnOverseaFutureRightsStatusEventHandler();
    public delegate void _ISKOrderLibEvents_OnOverseaOptionEventHandler(string bstrData);
    public delegate void _ISKOrderLibEvents_OnPasswordUpdateTokenEventHandler();
    public delegate void _ISKOrderLibEvents_OnProfitLossGWReportEventHandler();
    public delegate void _ISKOrderLibEvents_OnProxyOrderEventHandler();
    public delegate void _ISKOrderLibEvents_OnProxyStatusEventHandler();
    public delegate void _ISKOrderLibEvents_OnRealBalanceReportEventHandler(string bstrData);
    public delegate void _ISKOrderLibEvents_OnRequestProfitReportEventHandler();
    public delegate void _ISKOrderLibEvents_OnStopLossReportEventHandler(string bstrData);
    public delegate void _ISKOrderLibEvents_OnTSSmartStrategyReportEventHandler();
    public delegate void _ISKOrderLibEvents_OnTelnetTestEventHandler();

    /// <summary>
    /// Empty in this stub, whereas a COM interop event interface declares the events of its source
    /// interface, so no event of it can be reached through this type.
    /// </summary>
    public interface _ISKOSQuoteLibEvents_Event { }

    public sealed class _ISKOSQuoteLibEvents_SinkHelper
    {
        public int m_dwCookie;
        public _ISKOSQuoteLibEvents_OnConnectEventHandler m_OnConnectDelegate;
        public _ISKOSQuoteLibEvents_OnKLineDataEventHandler m_OnKLineDataDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyBest10EventHandler m_OnNotifyBest10Delegate;
        public _ISKOSQuoteLibEvents_OnNotifyBest10NineDigitEventHandler m_OnNotifyBest10NineDigitDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyBest10NineDigitLONGEventHandler m_OnNotifyBest10NineDigitLONGDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyBest5EventHandler m_OnNotifyBest5Delegate;
        public _ISKOSQuoteLibEvents_OnNotifyBest5NineDigitEventHandler m_OnNotifyBest5NineDigitDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyBest5NineDigitLONGEventHandler m_OnNotifyBest5NineDigitLONGDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyHistoryTicksEventHandler m_OnNotifyHistoryTicksDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitEventHandler m_OnNotifyHistoryTicksNineDigitDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitLONGEventHandler m_OnNotifyHistoryTicksNineDigitLONGDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyQuoteEventHandler m_OnNotifyQuoteDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyQuoteLONGEventHandler m_OnNotifyQuoteLONGDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyServerTimeEventHandler m_OnNotifyServerTimeDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyTicksEventHandler m_OnNotifyTicksDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyTicksNineDigitEventHandler m_OnNotifyTicksNineDigitDelegate;
        public _ISKOSQuoteLibEvents_OnNotifyTicksNineDigitLONGEventHandler m_OnNotifyTicksNineDigitLONGDelegate;
        public _ISKOSQuoteLibEvents_OnOverseaProductsEventHandler m_OnOverseaProductsDelegate;
        public _ISKOSQuoteLibEvents_OnOverseaProductsDetailEventHandler m_OnOverseaProductsDetailDelegate;
    }

    public delegate void _ISKOSQuoteLibEvents_OnNotifyBest10EventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyBest10NineDigitEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyBest5EventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyBest5NineDigitEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyHistoryTicksEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyQuoteEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyQuoteLONGEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyServerTimeEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyTicksEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyTicksNineDigitEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnNotifyTicksNineDigitLONGEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnOverseaProductsEventHandler();
    public delegate void _ISKOSQuoteLibEvents_OnOverseaProductsDetailEventHandler();

    /// <summary>
    /// Declares nothing in this stub, whereas a COM interop event interface lists the events of its
    /// source interface, so none can be subscribed through it here.
    /// </summary>
    public interface _ITeldeZoEvents_Event { }

    public sealed class _ITeldeZoEvents_SinkHelper
    {
        public int m_dwCookie;
        public _ITeldeZoEvents_OnConnectionEventHandler m_OnConnectionDelegate;
        public _ITeldeZoEvents_OnKLineCompleteEventHandler m_OnKLineCompleteDelegate;
        public _ITeldeZoEvents_OnMarketClearEventHandler m_OnMarketClearDelegate;
        public _ITeldeZoEvents_OnNotifyBest5EventHandler m_OnNotifyBest5Delegate;
        public _ITeldeZoEvents_OnNotifyBest5EmergingEventHandler m_OnNotifyBest5EmergingDelegate;
        public _ITeldeZoEvents_OnNotifyBest5LONGEventHandler m_OnNotifyBest5LONGDelegate;
        public _ITeldeZoEvents_OnNotifyBoolTunelEventHandler m_OnNotifyBoolTunelDelegate;
        public _ITeldeZoEvents_OnNotifyBoolTunelLONGEventHandler m_OnNotifyBoolTunelLONGDelegate;
        public _ITeldeZoEvents_OnNotifyCommodityListWithTypeNoEventHandler m_OnNotifyCommodityListWithTypeNoDelegate;
        public _ITeldeZoEvents_OnNotifyFutureTradeInfoEventHandler m_OnNotifyFutureTradeInfoDelegate;
        public _ITeldeZoEvents_OnNotifyFutureTradeInfoLONGEventHandler m_OnNotifyFutureTradeInfoLONGDelegate;
        public _ITeldeZoEvents_OnNotifyHistoryTicksEventHandler m_OnNotifyHistoryTicksDelegate;
        public _ITeldeZoEvents_OnNotifyHistoryTicksLONGEventHandler m_OnNotifyHistoryTicksLONGDelegate;
        public _ITeldeZoEvents_OnNotifyKLineDataEventHandler m_OnNotifyKLineDataDelegate;
        public _ITeldeZoEvents_OnNotifyMACDEventHandler m_OnNotifyMACDDelegate;
        public _ITeldeZoEvents_OnNotifyMACDLONGEventHandler m_OnNotifyMACDLONGDelegate;
        public _ITeldeZoEvents_OnNotifyMarketBuySellEventHandler m_OnNotifyMarketBuySellDelegate;
        public _ITeldeZoEvents_OnNotifyMarketHighLowEventHandler m_OnNotifyMarketHighLowDelegate;
        public _ITeldeZoEvents_OnNotifyMarketHighLowNoWarrantEventHandler m_OnNotifyMarketHighLowNoWarrantDelegate;
        public _ITeldeZoEvents_OnNotifyMarketTotEventHandler m_OnNotifyMarketTotDelegate;
        public _ITeldeZoEvents_OnNotifyOddLotSpreadDealEventHandler m_OnNotifyOddLotSpreadDealDelegate;
        public _ITeldeZoEvents_OnNotifyQuoteEventHandler m_OnNotifyQuoteDelegate;
        public _ITeldeZoEvents_OnNotifyQuoteLONGEventHandler m_OnNotifyQuoteLONGDelegate;
        public _ITeldeZoEvents_OnNotifyServerTimeEventHandler m_OnNotifyServerTimeDelegate;
        public _ITeldeZoEvents_OnNotifyStockListEventHandler m_OnNotifyStockListDelegate;
        public _ITeldeZoEvents_OnNotifyStrikePricesEventHandler m_OnNotifyStrikePricesDelegate;
        public _ITeldeZoEvents_OnNotifyTicksEventHandler m_OnNotifyTicksDelegate;
        public _ITeldeZoEvents_OnNotifyTicksLONGEventHandler m_OnNotifyTicksLONGDelegate;
    }

    public delegate void _ITeldeZoEvents_OnConnectionEventHandler(int nKind, int nCode);
    public delegate void _ITeldeZoEvents_OnKLineCompleteEventHandler();
    public delegate void _ITeldeZoEvents_OnMarketClearEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyBest5EventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyBest5EmergingEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyBest5LONGEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyBoolTunelEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyBoolTunelLONGEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyCommodityListWithTypeNoEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyFutureTradeInfoEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyFutureTradeInfoLONGEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyHistoryTicksEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyHistoryTicksLONGEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyKLineDataEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyMACDEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyMACDLONGEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyMarketBuySellEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyMarketHighLowEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyMarketHighLowNoWarrantEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyMarketTotEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyOddLotSpreadDealEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyQuoteEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyQuoteLONGEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyServerTimeEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyStockListEventHandler(short sMarketNo, string bstrStockData);
    public delegate void _ITeldeZoEvents_OnNotifyStrikePricesEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyTicksEventHandler();
    public delegate void _ITeldeZoEvents_OnNotifyTicksLONGEventHandler();
}
