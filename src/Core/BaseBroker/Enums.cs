/*
 * Defines the enums shared by the broker plugins, the order pool and the host program. Several
 * enums give one value two names (FUTURE/Future, FUTURE/Futures, and the StateFlag pairs), so the
 * two names compare equal. Numeric values that settings store as integers must keep their numbers.
 * AccMarket is a bit set that an account can combine.
 */
using System;
using System.ComponentModel;

namespace Core.BaseBroker
{
    /// <summary>
    /// 委託價格類型。
    /// </summary>
    public enum OrderPType
    {
        /// <summary>
        /// Market orders carry no meaningful price; the example sends price 0 with Market.
        /// </summary>
        Market = 0,
        Limit = 1,
        Stop = 2,
        StopLimit = 3,
        /// <summary>觸價限價（智慧單）</summary>
        Trigger = 4,
        /// <summary>觸價市價（智慧單）</summary>
        TriggerMarket = 5
    }

    /// <summary>
    /// 委託倉別與交易型態；設定檔以整數保存，數值不可變動。
    /// </summary>
    public enum OrderEType
    {
        /// <summary>
        /// The values are stored as integers, so a new member must take the next unused number and
        /// existing numbers must not change.
        /// </summary>
        New = 0,
        Cover = 1,
        DayTrade = 2,
        Margin = 3,
        FullCover = 4,
        AutoCover = 5,
        ROD = 6,
        [Description("收盤前平倉")]
        EndSession = 7,
        Common = 8,
        [Description("換月平倉")]
        MonthSwitch = 9
    }

    public enum TimeInForce
    {
        ROD = 0,
        IOC = 1,
        FOK = 2
    }

    /// <summary>
    /// 市場別；設定檔以整數保存，數值不可變動。Future 與 FUTURE 是同一個市場的兩種寫法。
    /// </summary>
    public enum MarketType
    {
        FUTURE = 0,
        /// <summary>
        /// Future has the same value as FUTURE, so a stored 0 reads back as either name, and
        /// ToString may show either.
        /// </summary>
        Future = FUTURE,
        STOCK = 1,
        FR_FUTURE = 2,
        StockOption = 3,
        TAIFEX = 4,
        bcTAIEX = 5
    }

    /// <summary>
    /// 商品類別；Futures 與 FUTURE 是同一類別的兩種寫法。
    /// </summary>
    public enum CommodityCategory
    {
        _null = 0,
        FUTURE = 1,
        /// <summary>
        /// Futures has the same value as FUTURE (1); _null is 0, so a default CommodityCategory is
        /// _null.
        /// </summary>
        Futures = FUTURE,
        OPTION = 2
    }

    /// <summary>
    /// 帳號可交易的市場，一個帳號可同時屬於多個市場。
    /// </summary>
    [Flags]
    public enum AccMarket
    {
        /// <summary>
        /// Values are separate bits, so they combine: TW_STOCK_Account | TW_FUTURE_Account is 5.
        /// Test them with HasFlag, as the example does when it picks a futures account.
        /// </summary>
        NONE = 0,
        TW_STOCK_Account = 1,
        US_STOCK_Account = 2,
        TW_FUTURE_Account = 4,
        TO_FUTURE_Account = 8
    }

    /// <summary>
    /// 連線狀態。券商插件的用語（Connect、ApiKickout…）與設定視窗的用語（CS_*）是同一組值：
    /// 登入完成 Connect 即 CS_LOGON，被踢或斷線即 CS_DISCONNECTED，各種失敗即 CS_CONNERROR。
    /// </summary>
    public enum StateFlag
    {
        CS_DISCONNECTED = 0,
        CS_CONNECTING = 1,
        CS_CONNECTED = 2,
        CS_LOGON = 3,
        CS_LOGOFF = 4,
        CS_CONNERROR = 5,

        /// <summary>
        /// These aliases share a value with a CS_* member, so a handler checking flag == CS_LOGON
        /// also catches Connect, and a LoginFailed arrives as CS_CONNERROR.
        /// </summary>
        Connect = CS_LOGON,
        ApiKickout = CS_DISCONNECTED,
        FrontLibError = CS_CONNERROR,
        ConnectReject = CS_CONNERROR,
        LoginFailed = CS_CONNERROR
    }

    public enum OrderReplyFlag
    {
        /// <summary>
        /// The example queues ToString() of these names and treats any name ending in "Failed" as
        /// an error, so renaming a member changes what it waits for.
        /// </summary>
        SendOK,
        SendFailed,
        OrderOK,
        OrderFailed,
        CancelOK,
        CancelFailed
    }

    public enum DealReplyFlag
    {
        ParFilled,
        AllFilled
    }

    /// <summary>
    /// 委託單的狀態，由委託池依回報更新。
    /// </summary>
    public enum OrderState
    {
        /// <summary>
        /// Each order starts as New and is moved forward only by BaseOrderPool as replies arrive.
        /// </summary>
        New,
        Sending,
        SendOK,
        SendFailed,
        OrderOK,
        OrderFailed,
        Canceled,
        CancelFailed,
        ParFilled,
        AllFilled
    }

    public enum BuySell
    {
        Buy,
        Sell
    }

    /// <summary>
    /// 下單商品代碼的月份寫法：YYMM 為 "2409"，YM 為完整年月 "202409"。
    /// </summary>
    public enum MonthFormat
    {
        /// <summary>
        /// Only month format values are listed here; the broker-specific month format type is
        /// separate and is not converted automatically.
        /// </summary>
        YYMM,
        YM
    }
}
