using System;
using System.Runtime.InteropServices;

namespace ATPluginInterface
{
    public enum MTPA_OrdrType { eMTPA_OT_Entry = 1, eMTPA_OT_Exit = 2 };
    public enum MTPA_OrdrActn
    {
        /// <summary>
        /// Buy and Sell are single bits. IgnoreEmulator (4) can be OR'ed onto either one, and Mask
        /// strips it: Sell|IgnoreEmulator is 6, and 6 &amp; Mask is 2.
        /// </summary>
        eMTPA_OA_Buy = 1,               // bit representaion 01b
        eMTPA_OA_Sell = 2,              // bit representaion 10b
        eMTPA_OA_Mask = eMTPA_OA_Buy | eMTPA_OA_Sell,  // bit representaion 11b
        eMTPA_OA_IgnoreEmulator = 4
    };
    public enum MTPA_OrdrCtgry {
        /// <summary>
        /// Categories run 1 to 5 in this order, matching the 1/2/3/4/5 noted on the order structs.
        /// 0 marks an unsupported kind.
        /// </summary>
        eMTPA_OC_Unsupported = 0,
        eMTPA_OC_Market = 1,                    // 市價單
        eMTPA_OC_Stop = eMTPA_OC_Market + 1,    // 停損單
        eMTPA_OC_Limit = eMTPA_OC_Stop + 1,     // 限價單
        eMTPA_OC_StopLimit = eMTPA_OC_Limit + 1,// 停損限價單
        eMTPA_OC_MarketRange = eMTPA_OC_StopLimit + 1// 範圍市價單
    };

    /// <summary>
    /// Values are implicit from 0 in declaration order, from PreSubmitted 0 to Ignored 9. Inserting
    /// or reordering members renumbers every later state.
    /// </summary>
    public enum MTPA_OrdrsStatus
    {
        eMTPA_OS_PreSubmitted,
        eMTPA_OS_Submitted,
        eMTPA_OS_Cancelled,
        eMTPA_OS_Filled,
        eMTPA_OS_Rejected,
        eMTPA_OS_Sent,
        eMTPA_OS_PreCancelled,
        eMTPA_OS_PartiallyFilled,
        eMTPA_OS_PreModified,
        eMTPA_OS_Ignored
    };
    public enum MTPA_OrdrsProcessingBasis { eMTPA_OPB_PerPositionBasis, eMTPA_OPB_PerTradeBasis };
    public enum MTPA_TraderProperties { eMTPA_TP_Account };
    /// <summary>
    /// Bit flags that can be OR'ed together. ALL is -1, so every bit is set.
    /// </summary>
    public enum MTPA_SymbolFields
    {
        eMTPA_SF_ALL = -1,
        eMTPA_SF_Root = 1,
        eMTPA_SF_Exchange = 4,
        eMTPA_SF_Description = 8,
        eMTPA_SF_Category = 16,
        eMTPA_SF_Expiry = 32,
        eMTPA_SF_PutOrCall = 64,
        eMTPA_SF_StrikePrice = 128,
        eMTPA_SF_Multiplier = 256,
        eMTPA_SF_Currency = 512
    };
    public enum MTPA_PositionAttribites
    {
        eMTPA_PA_MarketPositionValue = 1,
        eMTPA_PA_AvgEntryPrice = 2,
        eMTPA_PA_OpenPL = 3,
        eMTPA_PA_RealizedPL = 4
    };
    public enum MTPA_UpdatableItems
    {
        eMTPA_UI_Positions = 1,
        eMTPA_UI_Accounts = 2,
        eMTPA_UI_Orders = 4
    };
    public enum MTPA_RTPriceType { eMTPA_RTPT_Ask, eMTPA_RTPT_Bid, eMTPA_RTPT_Trade };

    public enum MTPA_ModifiableOrderFields {
        /// <summary>
        /// Bit flags: Price|Quantity is 3, and all four together make 15.
        /// </summary>
        eMTPA_MOF_Price = 0x0001,
        eMTPA_MOF_Quantity = 0x0002,
        eMTPA_MOF_Category = 0x0004,
        eMTPA_MOF_TimeInForce = 0x0008
    };
    public enum MTPA_OrdrTimeInForce {
        eMTPA_TIF_Unsupported = -1,
        /// <summary>
        /// Per the trailing codes, UNSPECIFIED and DAY map to the same value in both code sets.
        /// </summary>
        eMTPA_TIF_UNSPECIFIED = 0,      // ASE:'0', OES:'U'
        eMTPA_TIF_DAY = 1,              // ASE:'0', OES:'U'
        eMTPA_TIF_GTC = 2,              // ASE:'1', OES:'G'
        eMTPA_TIF_GTD = 3,              // ASE:'2', OES:'1'
        eMTPA_TIF_IOC = 4,              // ASE:'3', OES:'3'
        eMTPA_TIF_FOK = 5,              // ASE:'4', OES:'4'
        eMTPA_TIF_AON = 6
    };

    /// <summary>
    /// Sequential layout with Pack 8 fixes the memory image passed across interop. Field order,
    /// types and the Guid must stay as they are.
    /// </summary>
    [Guid("730B9A0C-5BB9-483E-B838-5BD82541D76D")]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MTPA_SOrder
    {
        public MTPA_OrdrActn Action;       // 買/賣(1/2)
        public MTPA_OrdrType Type;           // 進場/出場(1/2)
        public MTPA_OrdrCtgry Category;     // 市價單/停損/限價/StopLimit/MarketRange(1/2/3/4/5)
        public Int32 Quantity;
        public Double Price;
        public Int32 FromEntryID;           // 若為出場單必填
        public Int64 tag;
    };

    /// <summary>
    /// Separate stop and limit prices replace the single Price of MTPA_SOrder. ReplacedOrderID and
    /// the time-in-force fields make it a different layout, not an extension.
    /// </summary>
    [Guid("7FDCB22F-BE1C-4218-A1C5-934E02B7CE3B")]
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct MTPA_SOrder3
    {
        public MTPA_OrdrActn Action;       // 買/賣(1/2)
        public MTPA_OrdrType Type;           // 進場/出場(1/2)
        public MTPA_OrdrCtgry Category;     // 市價單/停損/限價/StopLimit/MarketRange(1/2/3/4/5)
        public Int32 Quantity;
        public Double StopPrice;            // for Adding Stop-limit function
        public Double LimitPrice;           // for Adding Stop-limit function
        public Int32 FromEntryID;           // 若為出場單必填
        public Int32 ReplacedOrderID;       // 修改委託單時，設為該筆單的ID
        public Int64 tag;
        public MTPA_OrdrTimeInForce TIFType;// for Adding Time-in-Force
        public DateTime TIFGTDDate;         // for Adding Time-in-Force
    };
}
