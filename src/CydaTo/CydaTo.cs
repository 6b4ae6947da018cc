/*
 * Declares value types with no behavior that carry groups of account, symbol, price and quantity
 * fields across a COM boundary. Each struct lays its fields out sequentially in declaration order
 * and packs them to 4 or 8 bytes. Every string field is marshaled as a BSTR pointer, so field
 * order, field widths and packing together form the binary contract with the native side. Every
 * struct carries the same type-library GUID in its TypeIdentifier attribute, so the runtime can
 * match it with the same-named type from that library. The missing-XML-comment warning is turned
 * off for these public declarations and restored at the end.
 */
#pragma warning disable CS1591

namespace CydaTo
{
    /// <summary>
    /// The runtime matches equivalent types by this GUID and name pair. Equivalent structs may hold
    /// only public instance fields, so adding a method or a non-public field to any struct here
    /// would break that match. The first thirteen fields agree in order and type with FOREIGNORDER,
    /// so the two unmanaged layouts coincide up to nTradeType.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.OSSTOCKPROXYORDER")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct OSSTOCKPROXYORDER
    {
        
        /// <summary>
        /// The unmanaged field holds a pointer to a length-prefixed UTF-16 buffer rather than
        /// inline characters. It therefore takes 4 bytes in a 32-bit process and 8 in a 64-bit one,
        /// and a null string travels as a null pointer.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrPrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCurrency1;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCurrency2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCurrency3;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSeqNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrBookNo;

        /// <summary>
        /// The four ints follow nine pointer-sized fields, so they start at offset 36 in a 32-bit
        /// process and 72 in a 64-bit one. No padding falls between them.
        /// </summary>
        public int nAccountType;

        public int nQty;

        public int nOrderType;

        public int nTradeType;

        /// <summary>
        /// Appended after the ints, so under Pack=4 it begins right after nTradeType. Moving it
        /// forward would shift all four int offsets, and the native side would read the wrong
        /// values.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrProxyQty;
    }

    /// <summary>
    /// Fourteen BSTRs come first, then six shorts totalling 12 bytes, so nQty lands on a 4-byte
    /// boundary without padding. Pack=4 keeps every field at most 4-aligned, even pointers in a
    /// 64-bit process.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.OVERSEAFUTUREORDER")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct OVERSEAFUTUREORDER
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrYearMonth;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrYearMonth2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrder;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderNumerator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTrigger;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTriggerNumerator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStrikePrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderDenominator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrBookNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSeqNo;

        /// <summary>
        /// These six are 16-bit while the flags from nQty on are 32-bit, and each width must match
        /// the native field. Widening any one short to int moves nQty and everything after it four
        /// bytes later, for example from 12 to 16 bytes past sBuySell.
        /// </summary>
        public short sBuySell;

        public short sNewClose;

        public short sDayTrade;

        public short sTradeType;

        public short sSpecialTradeType;

        public short sCallPut;

        public int nQty;

        public int nBuySell2;

        public int nSpreadFlag;

        public int nAlterType;

        /// <summary>
        /// In a 64-bit process this pointer sits at offset 140: fourteen 8-byte pointers, 12 bytes
        /// of shorts and 16 bytes of ints. Pack=4 accepts that offset, where Pack=8 would round it
        /// up to 144.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrLongEndDate;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrder2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderNumerator2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTriggerNumerator2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTriggerDenominator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderDenominator2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTriggerDenominator2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTrigger2;

        public int nLongActionFlag;

        public int nLAType;

        public int nReserved;

        public int nTimeFlag;

        public int nOrderPriceType;

        public int nMarketNo;

        public int nTriggerDirection;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeNo2;

        /// <summary>
        /// Last field. Under Pack=4 the struct size only needs to be a multiple of 4, giving 244
        /// bytes in a 64-bit process and 152 in a 32-bit one.
        /// </summary>
        public int nKind;
    }

    /// <summary>
    /// Holds six BSTRs, four shorts, two ints and two trailing shorts. The trailing pair fills one
    /// 4-byte slot, so there is no tail padding: 24 + 8 + 8 + 4 = 44 bytes in a 32-bit process and
    /// 68 in a 64-bit one.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.FUTUREOCOORDER")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct FUTUREOCOORDER
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrPrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTrigger;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrPrice2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTrigger2;

        public short sTradeType;

        public short sBuySell;

        public short sDayTrade;

        public short sNewClose;

        public int nQty;

        public int nOrderPriceType1;

        /// <summary>
        /// Its offset is fixed by its place after the ints, not by its kinship with sBuySell.
        /// Regrouping it with the other shorts would move nQty and nOrderPriceType1.
        /// </summary>
        public short sBuySell2;

        /// <summary>
        /// Fills the two bytes after sBuySell2. Without it the 32-bit size would still round to 44,
        /// but a default-constructed struct sends zero in this slot unless it is set.
        /// </summary>
        public short sReserved;
    }

    /// <summary>
    /// BSTRs and ints alternate, and Pack=4 lets a pointer follow a lone int with no padding. In a
    /// 64-bit process bstrParentSmartKey starts at 20 (two pointers plus nMarket), where Pack=8
    /// would push it to 24 and shift every later field.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.CANCELSTRATEGYORDER")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct CANCELSTRATEGYORDER
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrLogInID;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        public int nMarket;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrParentSmartKey;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSmartKey;

        public int nTradeKind;

        public int nDeleteType;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSeqNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSmartKeyOut;

        /// <summary>
        /// Ends the struct at 76 bytes in a 64-bit process and 40 in a 32-bit one.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrLongActionKey;
    }

    /// <summary>
    /// The two shorts after the leading int fill one 4-byte slot, so the first BSTR starts at
    /// offset 8 with no padding. The remaining 26 fields are all 32-bit ints, for a total of 128
    /// bytes in a 32-bit process and 144 in a 64-bit one.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKSTOCKLONG")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct SKSTOCKLONG
    {
        
        public int nStockIdx;

        public short sDecimal;

        public short sTypeNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrMarketNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockName;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNoSpread;

        public int nOpen;

        public int nHigh;

        public int nLow;

        public int nClose;

        public int nTickQty;

        public int nRef;

        public int nBid;

        public int nBc;

        public int nAsk;

        public int nAc;

        public int nTBc;

        public int nTAc;

        public int nFutureOI;

        public int nTQty;

        public int nYQty;

        public int nUp;

        public int nDown;

        public int nSimulate;

        public int nDayTrade;

        public int nTradingDay;

        public int nTradingLotFlag;

        public int nDealTime;

        public int nOddLotBid;

        public int nOddLotAsk;

        public int nOddLotClose;

        public int nOddLotQty;
    }

    /// <summary>
    /// sDecimal is followed by an int, so two padding bytes sit between them and nDenominator
    /// starts at offset 8. The first BSTR then follows at 12 in both 32- and 64-bit processes,
    /// because Pack=4 caps pointer alignment at 4.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKFOREIGNLONG")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct SKFOREIGNLONG
    {
        
        public int nStockIdx;

        public short sDecimal;

        public int nDenominator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrMarketNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeName;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockName;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCallPut;

        public int nOpen;

        public int nHigh;

        public int nLow;

        public int nClose;

        public int nSettlePrice;

        public int nTickQty;

        public int nRef;

        public int nBid;

        public int nBc;

        public int nAsk;

        public int nAc;

        public int nTQty;

        public int nStrikePrice;

        public int nTradingDay;
    }

    /// <summary>
    /// Has the same field names in the same order as SKFOREIGNLONG, but it is not
    /// layout-compatible. nOpen, nHigh, nLow, nClose, nSettlePrice, nRef, nBid, nAsk and nTQty are
    /// 64-bit, and packing is 8. In a 64-bit process the first BSTR moves from offset 12 to 16.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKFOREIGN_9LONG")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=8)]
    public struct SKFOREIGN_9LONG
    {
        
        public int nStockIdx;

        public short sDecimal;

        public int nDenominator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrMarketNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeName;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockName;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCallPut;

        /// <summary>
        /// In a 32-bit process the six BSTRs end at offset 36, so four padding bytes precede nOpen
        /// at 40. In a 64-bit process it starts at 64 with none, and the five longs then follow one
        /// another without gaps.
        /// </summary>
        public long nOpen;

        public long nHigh;

        public long nLow;

        public long nClose;

        public long nSettlePrice;

        /// <summary>
        /// An int between two longs. nRef must start on an 8-byte boundary, so four padding bytes
        /// follow nTickQty, for example 104 to 112 in a 64-bit process. The same happens after nBc
        /// and after nAc.
        /// </summary>
        public int nTickQty;

        public long nRef;

        public long nBid;

        public int nBc;

        public long nAsk;

        public int nAc;

        public long nTQty;

        public int nStrikePrice;

        /// <summary>
        /// The two trailing ints fill the last 8-byte slot, so no tail padding is added. The struct
        /// ends at 168 bytes in a 64-bit process and 144 in a 32-bit one.
        /// </summary>
        public int nTradingDay;
    }

    /// <summary>
    /// Nine 32-bit ints and no pointers, so the struct is 36 bytes with no padding in both 32- and
    /// 64-bit processes.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKTICK")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct SKTICK
    {
        
        /// <summary>
        /// Despite its name this field is a 32-bit int, not pointer-sized, so its width does not
        /// change between 32- and 64-bit processes.
        /// </summary>
        public int nPtr;

        public int nTimehms;

        public int nTimemillismicros;

        public int nBid;

        public int nAsk;

        public int nClose;

        public int nQty;

        public int nSimulate;

        public int nDate;
    }

    /// <summary>
    /// Five ints with no padding, 20 bytes in either process width.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKFOREIGNTICK")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct SKFOREIGNTICK
    {
        
        public int nPtr;

        public int nTime;

        public int nClose;

        public int nQty;

        public int nDate;
    }

    /// <summary>
    /// Same fields as SKFOREIGNTICK, but nClose is 64-bit under Pack=8. The two ints before it fill
    /// exactly 8 bytes, so nClose sits at 8 with no padding, nQty at 16 and nDate at 20, for 24
    /// bytes instead of 20.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKFOREIGNTICK_9")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=8)]
    public struct SKFOREIGNTICK_9
    {
        
        public int nPtr;

        public int nTime;

        public long nClose;

        public int nQty;

        public int nDate;
    }

    /// <summary>
    /// Twelve value/quantity pairs in order, bid pairs then ask pairs each ending with an extended
    /// pair, followed by nSimulate. All 25 are ints, giving 100 bytes with no padding.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKBEST5")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct SKBEST5
    {
        
        public int nBid1;

        public int nBidQty1;

        public int nBid2;

        public int nBidQty2;

        public int nBid3;

        public int nBidQty3;

        public int nBid4;

        public int nBidQty4;

        public int nBid5;

        public int nBidQty5;

        public int nExtendBid;

        public int nExtendBidQty;

        public int nAsk1;

        public int nAskQty1;

        public int nAsk2;

        public int nAskQty2;

        public int nAsk3;

        public int nAskQty3;

        public int nAsk4;

        public int nAskQty4;

        public int nAsk5;

        public int nAskQty5;

        public int nExtendAsk;

        public int nExtendAskQty;

        public int nSimulate;
    }

    /// <summary>
    /// Each 64-bit value is followed by a 32-bit quantity, and the next long must be 8-aligned, so
    /// four padding bytes follow every quantity except the last. Each pair therefore spans 16
    /// bytes: nExtendAsk sits at 176, nExtendAskQty at 184 and nSimulate fills the final slot at
    /// 188, for 192 bytes.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKBEST5_9")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=8)]
    public struct SKBEST5_9
    {
        
        public long nBid1;

        public int nBidQty1;

        public long nBid2;

        public int nBidQty2;

        public long nBid3;

        public int nBidQty3;

        public long nBid4;

        public int nBidQty4;

        public long nBid5;

        public int nBidQty5;

        public long nExtendBid;

        public int nExtendBidQty;

        public long nAsk1;

        public int nAskQty1;

        public long nAsk2;

        public int nAskQty2;

        public long nAsk3;

        public int nAskQty3;

        public long nAsk4;

        public int nAskQty4;

        public long nAsk5;

        public int nAskQty5;

        public long nExtendAsk;

        public int nExtendAskQty;

        public int nSimulate;
    }

    /// <summary>
    /// Holds two BSTRs, four shorts, four BSTRs and four ints. Its size is 48 bytes in a 32-bit
    /// process and 72 in a 64-bit one.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.STOCKORDER")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct STOCKORDER
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        /// <summary>
        /// The four shorts fill exactly 8 bytes, so bstrPrice follows them without padding.
        /// Replacing any of them with an int would move bstrPrice and every later field.
        /// </summary>
        public short sPrime;

        public short sPeriod;

        public short sFlag;

        public short sBuySell;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrPrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderType;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSeqNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrBookNo;

        public int nQty;

        public int nTradeType;

        public int nSpecialTradeType;

        public int nUnitQty;
    }
    
    /// <summary>
    /// Nine BSTRs are followed by five shorts, an int, a short and more ints, so padding appears
    /// twice. In a 32-bit process the shorts occupy 36 to 46, nQty starts at 48, sReserved at 52
    /// and nTimeFlag at 56.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.FUTUREORDER")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct FUTUREORDER
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrPrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrPrice2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTrigger;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTrigger2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrMovingPoint;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrDealPrice;

        public short sTradeType;

        public short sBuySell;

        public short sBuySell2;

        public short sDayTrade;

        public short sNewClose;

        /// <summary>
        /// Two padding bytes precede this field because the five shorts end on a 2-byte boundary.
        /// </summary>
        public int nQty;

        /// <summary>
        /// Two padding bytes follow it before nTimeFlag, so this short effectively occupies a
        /// 4-byte slot.
        /// </summary>
        public short sReserved;

        public int nTimeFlag;

        public int nOrderPriceType;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCIDTandem;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderSign;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSettlementMonth;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStrikePrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderType;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSeqNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrBookNo;

        public int nCallPut;

        public int nCurrency;

        public int nTriggerDirection;

        public int nResultFormat;

        public int nFlag;

        public int nFunType;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrLongEndDate;

        public int nLongActionFlag;

        public int nLAType;

        public int nMarketNo;

        /// <summary>
        /// Appended after nMarketNo. The struct totals 136 bytes in a 32-bit process and 208 in a
        /// 64-bit one, so any field added must go after this one to keep the earlier offsets
        /// intact.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSettlementMonth2;
    }

    /// <summary>
    /// Sixteen BSTRs followed by twelve ints, with no shorts, so no padding appears anywhere. The
    /// size is 112 bytes in a 32-bit process and 176 in a 64-bit one.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.OVERSEAFUTUREORDERFORGW")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct OVERSEAFUTUREORDERFORGW
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrYearMonth;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrYearMonth2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderPrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderNumerator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderDenominator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTriggerPrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTriggerNumerator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrTriggerDenominator;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStrikePrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStrikePrice2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrBookNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSeqNo;

        /// <summary>
        /// These flags are 32-bit here while the similarly named ones in OVERSEAFUTUREORDER are
        /// 16-bit. Values can be copied between the two structs field by field, but never as raw
        /// bytes.
        /// </summary>
        public int nBuySell;

        public int nBuySell2;

        public int nNewClose;

        public int nDayTrade;

        public int nTradeType;

        public int nSpecialTradeType;

        public int nCallPut;

        public int nCallPut2;

        public int nQty;

        public int nQty2;

        public int nSpread;

        public int nFunCode;
    }

    /// <summary>
    /// Nine BSTRs then four ints, the same leading fields as OSSTOCKPROXYORDER without the trailing
    /// bstrProxyQty. That gives 52 bytes in a 32-bit process and 88 in a 64-bit one.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.FOREIGNORDER")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct FOREIGNORDER
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrExchangeNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrPrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCurrency1;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCurrency2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrCurrency3;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSeqNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrBookNo;

        public int nAccountType;

        public int nQty;

        public int nOrderType;

        public int nTradeType;
    }
    
    /// <summary>
    /// Unlike the other order structs, this one starts with bstrStockNo rather than
    /// bstrFullAccount. Each struct's own field order, not the names, fixes where the native side
    /// reads each value.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.FUTUREPROXYORDER")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct FUTUREPROXYORDER
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFullAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSeqNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrBookNo;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrPrice;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSettleYM;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStrike;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrSettleYM2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStrike2;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrOrderType;

        public int nReserved;

        public int nQty;

        public int nCP;

        public int nBuySell;

        /// <summary>
        /// Sits between two int groups. In a 64-bit process it starts at 96 (ten pointers plus four
        /// ints), which is already 8-aligned. The struct then ends at 124 bytes, or 80 in a 32-bit
        /// process.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo2;

        public int nCP2;

        public int nBuySell2;

        public int nPriceFlag;

        public int nTradeType;

        public int nDayTrade;
    }
    
    /// <summary>
    /// Three BSTRs only, 12 or 24 bytes. When the struct is copied into unmanaged memory with
    /// Marshal.StructureToPtr, each string becomes a separately allocated BSTR that
    /// Marshal.DestroyStructure releases.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifierAttribute("75aad71c-8f4f-4f1f-9aee-3d41a8c9ba5e", "CydaTo.SKAVGCOST")]
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct SKAVGCOST
    {
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrAccount;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrFunc;

        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bstrStockNo;
    }
}
#pragma warning restore CS1591
