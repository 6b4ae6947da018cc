using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace ATPluginInterface
{
    /// <summary>
    /// Sequential layout with Pack = 8 makes field order and types the memory layout shared across
    /// interop, so reordering or inserting fields shifts every later offset.
    /// </summary>
    [Guid("5AB43C32-1642-4E17-AD6B-E38E547C80BF")]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MTPA_SOrder
    {
        public MTPA_OrdrActn Action;
        public MTPA_OrdrType Type;
        public MTPA_OrdrCtgry Category;
        public int Quantity;
        // 0 if category == MarketOrder
        public double Price;
        // --- 0 if no From (new entry) or if Type is not Exit ---
        // Sequential order id that says for exit order from which entry to exit
        public int FromEntryID;
        public long tag;
    }

    /// <summary>
    /// Same layout rule as MTPA_SOrder: this struct's field order is its binary contract.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Guid("E02AD0D3-1DA1-41A5-93C4-48F80E289D66")]
    public struct MTPA_SOrder3
    {
        public MTPA_OrdrActn Action;
        public MTPA_OrdrType Type;
        public MTPA_OrdrCtgry Category;
        public int Quantity;
        // 0 if category == MarketOrder
        public double StopPrice;
        public double LimitPrice;
        // --- 0 if no From (new entry) or if Type is not Exit ---
        // Sequential order id that says for exit order from which entry to exit
        public int FromEntryID;
        public int ReplacedOrderID;   // StatusInfo.ID
        public long tag;
        public MTPA_OrdrTimeInForce TIFType;
        public DateTime TIFGTDDate;
    }

    public enum MTPA_OrdrActn
    {
        eMTPA_OA_Buy = 0x00000001,
        eMTPA_OA_Sell = 0x00000002,
        /// <summary>
        /// Mask is 3 (Buy | Sell), so Action &amp; Mask isolates the side from flags: Sell |
        /// IgnoreEmulator = 6, and 6 &amp; 3 = 2.
        /// </summary>
        eMTPA_OA_Mask = eMTPA_OA_Buy + eMTPA_OA_Sell,

        /// <summary>
        /// This bit sits outside the side mask, so it can be OR'd with Buy or Sell.
        /// </summary>
        eMTPA_OA_IgnoreEmulator = 0x00000004
    }

    public enum MTPA_OrdrType
    {
        eMTPA_OT_Entry = 1,
        eMTPA_OT_Exit = 2
    }

    public enum MTPA_OrdrCtgry
    {
        /// <summary>
        /// Unsupported is 0, so a zero-initialised order reads as Unsupported rather than Market.
        /// </summary>
        eMTPA_OC_Unsupported = 0,
        eMTPA_OC_Market = 1,
        eMTPA_OC_Stop = 2,
        eMTPA_OC_Limit = 3,
        eMTPA_OC_StopLimit = 4
        ,
        eMTPA_OC_MarketRange = 5
    }

    public enum MTPA_OrdrTimeInForce
    {
        // NOTE: value == -1 signs NOT available due to current order category
        eMTPA_TIF_Unsupported = -1,

        // NOTE: value == 0 signs to use default TIF value
        eMTPA_TIF_UNSPECIFIED = 0,

        eMTPA_TIF_DAY = 1,
        eMTPA_TIF_GTC = 2,
        eMTPA_TIF_GTD = 3,
        eMTPA_TIF_IOC = 4,
        eMTPA_TIF_FOK = 5,
        eMTPA_TIF_AON = 6
    }

    /// <summary>
    /// Sent (5) and PreCancelled (6) come after the final states, so numeric order does not follow
    /// the order lifecycle and must not be range-compared.
    /// </summary>
    public enum MTPA_OrdrsStatus
    {
        eMTPA_OS_PreSubmitted = 0,
        eMTPA_OS_Submitted = 1,    // really sent off to the broker
        eMTPA_OS_Cancelled = 2,    // cancelled by user
        eMTPA_OS_Filled = 3,   // fully executed
        eMTPA_OS_Rejected = 4, // rejected by broker
        eMTPA_OS_Sent = 5, // submitted to LP but not received ack from LP

        eMTPA_OS_PreCancelled = 6, // submit cancel to LP but not received ack from LP

        eMTPA_OS_PartiallyFilled = 7,
        eMTPA_OS_PreModified = 8,  // modify order is sent to LP
        eMTPA_OS_Ignored = 9   // order was not sent to LP but there was no rej message from LP
    }

    public enum MTPA_OrdrsProcessingBasis
    {
        eMTPA_OPB_PerPositionBasis = 0,
        eMTPA_OPB_PerTradeBasis = 1
    }

    public enum MTPA_TraderProperties
    {
        eMTPA_TP_Account = 0x00000000
    }

    public enum MTPA_PositionAttribites
    {
        /// <summary>
        /// Position attributes are plain sequential values, not bit flags.
        /// </summary>
        eMTPA_PA_MarketPositionValue = 0x00000001,
        eMTPA_PA_AvgEntryPrice = 0x00000002,
        eMTPA_PA_OpenPL = 0x00000003,
        eMTPA_PA_RealizedPL = 0x00000004
    }

    public enum MTPA_UpdatableItems
    {
        /// <summary>
        /// Updatable items are powers of two and can be combined: Positions | Orders = 5.
        /// </summary>
        eMTPA_UI_Positions = 0x00000001,
        eMTPA_UI_Accounts = 0x00000002,
        eMTPA_UI_Orders = 0x00000004
    }

    public enum MTPA_RTPriceType
    {
        eMTPA_RTPT_Ask = 0,
        eMTPA_RTPT_Bid = 1,
        eMTPA_RTPT_Trade = 2
    }

    /// <summary>
    /// Powers of two, so Price | Quantity = 3 names both fields.
    /// </summary>
    public enum MTPA_ModifiableOrderFields
    {
        eMTPA_MOF_Price = 1,
        eMTPA_MOF_Quantity = 2,
        eMTPA_MOF_Category = 4,
        eMTPA_MOF_TimeInForce = 8
    }

    public enum MTPA_SymbolFields
    {
        /// <summary>
        /// -1 has every bit set, so it covers all field flags.
        /// </summary>
        eMTPA_SF_ALL = -1,
        eMTPA_SF_Root = 0x00000001,
        eMTPA_SF_Exchange = 0x00000004,
        eMTPA_SF_Description = 0x00000008,
        eMTPA_SF_Category = 0x00000010,
        eMTPA_SF_Expiry = 0x00000020,
        eMTPA_SF_PutOrCall = 0x00000040,
        eMTPA_SF_StrikePrice = 0x00000080,
        eMTPA_SF_Multiplier = 0x00000100,
        eMTPA_SF_Currency = 0x00000200
    }
}
