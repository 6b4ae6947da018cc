/*
 * Declares managed copies of COM structs and event-callback delegates, so .NET code can pass
 * order, strategy-order and profit/loss query records into an unmanaged COM library and receive
 * its quote and status events. Each struct is laid out sequentially with 4-byte packing and
 * marshals its strings as BSTRs, so field order and field types must match the native definition
 * exactly. Every type carries a TypeIdentifier that pairs one shared library GUID with a scoped
 * name. This lets the runtime treat it as the same type as an identically identified type embedded
 * in another assembly. The delegates fix the event signatures, whose arguments the native side
 * supplies by position.
 */
namespace CydaTo
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Six BSTR pointers come first, then five ints, then more fields. In a 32-bit process the
    /// pointers take 24 bytes and the ints start at 24. In a 64-bit process the pointers take 48
    /// bytes, so the ints run from 48 to 68.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.STOCKPROXYORDER")]
    public struct STOCKPROXYORDER
    {
        /// <summary>
        /// Marshalled as a BSTR pointer. The field therefore takes pointer size inside the struct
        /// (4 bytes in a 32-bit process, 8 in a 64-bit one) and never holds the characters inline.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStockNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrFullAccount;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSeqNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBookNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderType;
        public int nSpecialTradeType;
        public int nTradeType;
        public int nPeriod;
        public int nQty;
        public int nPriceMark;
        /// <summary>
        /// This pointer sits at 24 + 5×4 = 44 in a 32-bit process and at 48 + 20 = 68 in a 64-bit
        /// one. Pack=4 caps alignment at 4 bytes, so it stays at 68 rather than being padded to 72.
        /// Native code must be built with the same packing.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrPrice_forD;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBuySell_forD;
        public int nPrime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderType2;
    }

    /// <summary>
    /// This is the largest record, and it interleaves BSTR price fields with int flags. Conditional
    /// parts appear as groups, such as take-profit (nTakeProfitFlag, bstrTPTrigger,
    /// bstrTPOrderPrice) and the matching stop-loss group. Every field keeps its slot whether or
    /// not a given order uses it, because the layout is positional.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.STOCKSTRATEGYORDER")]
    public struct STOCKSTRATEGYORDER
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrFullAccount;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStockNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrClearCancelTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrClearAllOrderPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderPrice;
        /// <summary>
        /// After five BSTRs this int lands at 20 in a 32-bit process and at 40 in a 64-bit one.
        /// bstrMITTriggerPrice, two ints later, then sits at 28 or 48, both already 4-aligned.
        /// </summary>
        public int nInnerOrderIsMIT;
        public int nMITDir;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrMITTriggerPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrMITDealPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTPPercent;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTPTrigger;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTPOrderPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSLPercent;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSLTrigger;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSLOrderPrice;
        public int nOrderType;
        public int nBuySell;
        public int nQty;
        public int nClearAllFlag;
        public int nClearAllPriceType;
        public int nFinalClearFlag;
        public int nTakeProfitFlag;
        public int nRDOTPPercent;
        public int nRDTPMarketPriceType;
        public int nStopLossFlag;
        public int nRDOSLPercent;
        public int nRDSLMarketPriceType;
        public int nOrderPriceCond;
        public int nOrderPriceType;
        public int nTakeProfitOrderCond;
        public int nStopLossOrderCond;
        public int nClearOrderCond;
        public int nOrderPriceCond2;
        public int nOrderPriceCond3;
        public int nOrderPriceType2;
        public int nOrderPriceType3;
        /// <summary>
        /// These are numbered 2 and 3 like the nOrderPriceCond2/3 and nOrderPriceType2/3 ints
        /// above, but they are declared after them. Each is a separate field rather than an array,
        /// so it is read at its own fixed offset.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderPrice2;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderPrice3;
        public int nBuyType;
        public int nSellType;
        public int nTPDir;
        public int nSLDir;
        /// <summary>
        /// Flag, direction and value come as adjacent triples here (SumQty, then PreQty). The flag
        /// and direction are ints, while the value is a BSTR string.
        /// </summary>
        public int nSumQtyFlag;
        public int nSumQtyDir;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSumQty;
        public int nPreQtyFlag;
        public int nPreQtyDir;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrPreQty;
        public int nTickFlag;
        public int nUpDownFlag;
        public int nUpDownDir;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTick;
        public int nTickDir;
        public int nBuySell2;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrUserDef;
        public int nOrderType2;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBest5BP;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBest5SP;
        public int nTradeThru;
        public int nPreRiskFlag;
        public int nIsABOrder;
        public int nMarketType_B;
        /// <summary>
        /// nMarketType_B and the final nMarketType are distinct slots at different offsets. Setting
        /// one leaves the other at its default of zero.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchangeID_B;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrCID;
        public int nIsBidQty;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBidQty;
        public int nBidQtyDirection;
        public int nIsAskQty;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAskQty;
        public int nAskQtyDirection;
        public int nMarketType;
    }

    /// <summary>
    /// Four BSTRs are followed by six ints. That gives 16 + 24 = 40 bytes in a 32-bit process and
    /// 32 + 24 = 56 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.STOCKSTRATEGYORDERMIOC")]
    public struct STOCKSTRATEGYORDERMIOC
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrFullAccount;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStockNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderPriceUp;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderPriceDown;
        public int nPrime;
        public int nBuySell;
        public int nOrderType;
        public int nOrderPriceType;
        public int nOneceQtyLimit;
        public int nTotalQty;
    }

    /// <summary>
    /// Ten BSTR pointers precede eighteen ints. That gives 40 + 72 = 112 bytes in a 32-bit process
    /// and 80 + 72 = 152 in a 64-bit one. Because every field is a pointer or an int, no padding is
    /// inserted at either width.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.STOCKSTRATEGYORDERMIT")]
    public struct STOCKSTRATEGYORDERMIT
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrFullAccount;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStockNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTriggerPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrDealPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrMovePoint;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStartPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrLongEndDate;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStockNo2;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrExchangeNo;
        public int nOrderType;
        public int nBuySell;
        public int nQty;
        public int nOrderPriceType;
        public int nOrderCond;
        public int nPrime;
        public int nTriggerDir;
        public int nTriggerMethod;
        public int nPreRiskFlag;
        public int nMarketType;
        public int nTick;
        public int nLongActionFlag;
        public int nLAType;
        public int nBestQtyFlag;
        public int nBestQty;
        public int nBestQtyDir;
        public int nMarketNo;
        public int nReserved;
    }

    /// <summary>
    /// The record holds Up and Down variants of buy/sell, order condition, order type and order
    /// price type, each as its own int. There is a single nQty shared by both sides and no per-side
    /// quantity.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.STOCKSTRATEGYORDEROCO")]
    public struct STOCKSTRATEGYORDEROCO
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrFullAccount;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStockNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTriggerUp;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrOrderPrice2;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTriggerDown;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrDealPrice;
        public int nBuySellUp;
        public int nBuySellDown;
        public int nOrderCondUp;
        public int nOrderCondDown;
        public int nOrderTypeUp;
        public int nOrderTypeDown;
        public int nOrderPriceTypeUp;
        public int nOrderPriceTypeDown;
        public int nQty;
    }

    /// <summary>
    /// It shares the clear-related fields of STOCKSTRATEGYORDER (bstrClearCancelTime,
    /// bstrClearAllOrderPrice, nClearAllFlag, nClearAllPriceType, nFinalClearFlag,
    /// nClearOrderCond). In place of the take-profit and stop-loss groups it carries LTE and GTE
    /// trigger/order price pairs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.STOCKSTRATEGYORDEROUT")]
    public struct STOCKSTRATEGYORDEROUT
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrFullAccount;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStockNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrClearCancelTime;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrClearAllOrderPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrLTETriggerPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrLTEOrderPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrGTETriggerPrice;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrGTEOrderPrice;
        public int nOrderType;
        public int nBuySell;
        public int nQty;
        public int nClearAllFlag;
        public int nClearAllPriceType;
        public int nFinalClearFlag;
        public int nLTEFlag;
        public int nLTEMarketPrice;
        public int nGTEFlag;
        public int nGTEMarketPrice;
        public int nGTEOrderCond;
        public int nLTEOrderCond;
        public int nClearOrderCond;
    }

    /// <summary>
    /// Unlike the order structs, its two ints sit between BSTRs. In a 64-bit process they land at 8
    /// and 12 and bstrStockNo at 16; in a 32-bit process they land at 4 and 8 and bstrStockNo at
    /// 12. Dates and trade type are passed as BSTR strings, not numbers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4), TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.TSPROFITLOSSGWQUERY")]
    public struct TSPROFITLOSSGWQUERY
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrFullAccount;
        public int nTPQueryType;
        public int nFunc;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStockNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrTradeType;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrStartDate;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrEndDate;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrBookNo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrSeqNo;
    }

    /// <summary>
    /// Each event delegate must match its COM source-interface method parameter for parameter,
    /// because the event sink passes arguments by position. [In] marks every argument as
    /// input-only, so changes a handler makes to a parameter are not sent back.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKCenterLibEvents_OnNotifySGXAPIOrderStatusEventHandler")]
    public delegate void _ISKCenterLibEvents_OnNotifySGXAPIOrderStatusEventHandler([In] int nStatus, [In, MarshalAs(UnmanagedType.BStr)] string bstrOFAccount);

    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKCenterLibEvents_OnShowAgreementEventHandler")]
    public delegate void _ISKCenterLibEvents_OnShowAgreementEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrData);

    /// <summary>
    /// This has the same (int, int) signature as the OnConnect delegate further down, but the two
    /// are distinct delegate types. One handler method can be bound to both, yet an instance of one
    /// cannot be assigned to the other.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOOQuoteLibEvents_OnConnectEventHandler")]
    public delegate void _ISKOOQuoteLibEvents_OnConnectEventHandler([In] int nCode, [In] int nSocketCode);

    /// <summary>
    /// It takes forty-one ints: nStockIdx, then ten bid price/quantity pairs from level 1 to 10,
    /// then ten ask pairs in the same order. Each price is immediately followed by its own
    /// quantity.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOOQuoteLibEvents_OnNotifyBest10LONGEventHandler")]
    public delegate void _ISKOOQuoteLibEvents_OnNotifyBest10LONGEventHandler([In] int nStockIdx, [In] int nBestBid1, [In] int nBestBidQty1, [In] int nBestBid2, [In] int nBestBidQty2, [In] int nBestBid3, [In] int nBestBidQty3, [In] int nBestBid4, [In] int nBestBidQty4, [In] int nBestBid5, [In] int nBestBidQty5, [In] int nBestBid6, [In] int nBestBidQty6, [In] int nBestBid7, [In] int nBestBidQty7, [In] int nBestBid8, [In] int nBestBidQty8, [In] int nBestBid9, [In] int nBestBidQty9, [In] int nBestBid10, [In] int nBestBidQty10, [In] int nBestAsk1, [In] int nBestAskQty1, [In] int nBestAsk2, [In] int nBestAskQty2, [In] int nBestAsk3, [In] int nBestAskQty3, [In] int nBestAsk4, [In] int nBestAskQty4, [In] int nBestAsk5, [In] int nBestAskQty5, [In] int nBestAsk6, [In] int nBestAskQty6, [In] int nBestAsk7, [In] int nBestAskQty7, [In] int nBestAsk8, [In] int nBestAskQty8, [In] int nBestAsk9, [In] int nBestAskQty9, [In] int nBestAsk10, [In] int nBestAskQty10);

    /// <summary>
    /// It takes twenty-one ints in the same pattern as the ten-level delegate, but with five bid
    /// pairs and then five ask pairs.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOOQuoteLibEvents_OnNotifyBest5LONGEventHandler")]
    public delegate void _ISKOOQuoteLibEvents_OnNotifyBest5LONGEventHandler([In] int nStockIdx, [In] int nBestBid1, [In] int nBestBidQty1, [In] int nBestBid2, [In] int nBestBidQty2, [In] int nBestBid3, [In] int nBestBidQty3, [In] int nBestBid4, [In] int nBestBidQty4, [In] int nBestBid5, [In] int nBestBidQty5, [In] int nBestAsk1, [In] int nBestAskQty1, [In] int nBestAsk2, [In] int nBestAskQty2, [In] int nBestAsk3, [In] int nBestAskQty3, [In] int nBestAsk4, [In] int nBestAskQty4, [In] int nBestAsk5, [In] int nBestAskQty5);

    /// <summary>
    /// Its six-int signature is identical to the live-tick delegate below. A single handler method
    /// can therefore be bound to both event types.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOOQuoteLibEvents_OnNotifyHistoryTicksLONGEventHandler")]
    public delegate void _ISKOOQuoteLibEvents_OnNotifyHistoryTicksLONGEventHandler([In] int nStockIdx, [In] int nPtr, [In] int nDate, [In] int nTime, [In] int nClose, [In] int nQty);

    /// <summary>
    /// Only the stock index arrives with this event, with no price or volume parameters.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOOQuoteLibEvents_OnNotifyQuoteLONGEventHandler")]
    public delegate void _ISKOOQuoteLibEvents_OnNotifyQuoteLONGEventHandler([In] int nStockIdx);

    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOOQuoteLibEvents_OnNotifyTicksLONGEventHandler")]
    public delegate void _ISKOOQuoteLibEvents_OnNotifyTicksLONGEventHandler([In] int nStockIdx, [In] int nPtr, [In] int nDate, [In] int nTime, [In] int nClose, [In] int nQty);

    /// <summary>
    /// The whole payload comes as one BSTR, so any structure inside it has to be parsed by the
    /// handler.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOOQuoteLibEvents_OnProductsEventHandler")]
    public delegate void _ISKOOQuoteLibEvents_OnProductsEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrValue);

    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOSQuoteLibEvents_OnConnectEventHandler")]
    public delegate void _ISKOSQuoteLibEvents_OnConnectEventHandler([In] int nCode, [In] int nSocketCode);

    /// <summary>
    /// It carries two BSTRs, the stock number and a data string, in that order.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOSQuoteLibEvents_OnKLineDataEventHandler")]
    public delegate void _ISKOSQuoteLibEvents_OnKLineDataEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrStockNo, [In, MarshalAs(UnmanagedType.BStr)] string bstrData);

    /// <summary>
    /// The NineDigit variants widen every price to a 64-bit long while quantities stay int. A price
    /// above int.MaxValue (2,147,483,647) can therefore be delivered. A handler written for the
    /// all-int LONG signature cannot bind here.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOSQuoteLibEvents_OnNotifyBest10NineDigitLONGEventHandler")]
    public delegate void _ISKOSQuoteLibEvents_OnNotifyBest10NineDigitLONGEventHandler([In] int nStockIdx, [In] long nBestBid1, [In] int nBestBidQty1, [In] long nBestBid2, [In] int nBestBidQty2, [In] long nBestBid3, [In] int nBestBidQty3, [In] long nBestBid4, [In] int nBestBidQty4, [In] long nBestBid5, [In] int nBestBidQty5, [In] long nBestBid6, [In] int nBestBidQty6, [In] long nBestBid7, [In] int nBestBidQty7, [In] long nBestBid8, [In] int nBestBidQty8, [In] long nBestBid9, [In] int nBestBidQty9, [In] long nBestBid10, [In] int nBestBidQty10, [In] long nBestAsk1, [In] int nBestAskQty1, [In] long nBestAsk2, [In] int nBestAskQty2, [In] long nBestAsk3, [In] int nBestAskQty3, [In] long nBestAsk4, [In] int nBestAskQty4, [In] long nBestAsk5, [In] int nBestAskQty5, [In] long nBestAsk6, [In] int nBestAskQty6, [In] long nBestAsk7, [In] int nBestAskQty7, [In] long nBestAsk8, [In] int nBestAskQty8, [In] long nBestAsk9, [In] int nBestAskQty9, [In] long nBestAsk10, [In] int nBestAskQty10);

    /// <summary>
    /// There are twenty-one parameters: nStockIdx, five bid pairs and five ask pairs. In each pair
    /// the price is a long and the quantity an int.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOSQuoteLibEvents_OnNotifyBest5NineDigitLONGEventHandler")]
    public delegate void _ISKOSQuoteLibEvents_OnNotifyBest5NineDigitLONGEventHandler([In] int nStockIdx, [In] long nBestBid1, [In] int nBestBidQty1, [In] long nBestBid2, [In] int nBestBidQty2, [In] long nBestBid3, [In] int nBestBidQty3, [In] long nBestBid4, [In] int nBestBidQty4, [In] long nBestBid5, [In] int nBestBidQty5, [In] long nBestAsk1, [In] int nBestAskQty1, [In] long nBestAsk2, [In] int nBestAskQty2, [In] long nBestAsk3, [In] int nBestAskQty3, [In] long nBestAsk4, [In] int nBestAskQty4, [In] long nBestAsk5, [In] int nBestAskQty5);

    /// <summary>
    /// Only nClose is a long here. The other five parameters stay int, so the signature differs
    /// from the int tick delegates in that single position.
    /// </summary>
    [TypeIdentifier("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo._ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitLONGEventHandler")]
    public delegate void _ISKOSQuoteLibEvents_OnNotifyHistoryTicksNineDigitLONGEventHandler([In] int nStockIdx, [In] int nPtr, [In] int nDate, [In] int nTime, [In] long nClose, [In] int nQty);
}
