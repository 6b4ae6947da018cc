using MileRen;
using Core.BaseBroker;
using Core.BaseImplMCTP.Tools;
using Core.GlobalData;

namespace CapitalBroker
{
    class CapitalOrder : Order
    {
        public CapitalSymbolConverter SymbolConverter { get; set; }

        /// <summary>
        /// Full account is branch number followed by account number, concatenated with no
        /// separator.
        /// </summary>
        public string Order_bstrFullAccount { get { return AccRec.BranchNo + AccRec.AccNo; } }
        /// <summary>
        /// 商品代碼
        /// </summary>
        public string Order_bstrStockNo
        {
            get
            {
                string ret = Symbol.O_SymbolCode;

                // Futures with a contract month (e.g. "TXF.202412") use the plug-in's symbol table
                // (TX12, or MTX12/01 for a spread); exchange codes with no month (e.g. "TXFL4") use
                // the SKFutureSymbolConverter code when one exists, an empty or null result keeping
                // the original symbol code.
                if (Symbol.Market == MarketType.Future && Symbol.YYYYMM > 0 && SymbolConverter != null)
                {
                    ret = SymbolConverter.GetSymbolString_FenviviaToCapital(Symbol.SymbolID, Symbol.YYYYMM.ToString(), Symbol.YYYYMM2 > 0 ? Symbol.YYYYMM2.ToString() : "");
                }
                else if (Symbol.Market == MarketType.Future)
                {
                    string capitalcode = SKFutureSymbolConverter.Instance.GetCapitalCode(ret);
                    if (!string.IsNullOrEmpty(capitalcode))
                    {
                        ret = capitalcode;
                    }
                }
                else if (Symbol.Market == MarketType.StockOption)
                {
                    // A non-positive YYYYMM means no contract month, so the raw symbol code is
                    // sent unchanged.
                    if (Symbol.YYYYMM > 0)
                    {
                        bool isSP = Symbol.YYYYMM2 > 0;
                        // Keeps the last four digits of the month, e.g. 202409 becomes "2409",
                        // giving SymbolID + "2409". Throws if YYYYMM has fewer than four digits.
                        ret = Symbol.SymbolID + Symbol.YYYYMM.ToString().Substring(Symbol.YYYYMM.ToString().Length - 4, 4);
                        // A positive second month marks a spread, which is sent as "first/second",
                        // e.g. "2409/2410".
                        if (isSP)
                        {
                            ret += "/" + Symbol.YYYYMM2.ToString().Substring(Symbol.YYYYMM2.ToString().Length - 4, 4); //月差後面一隻腳
                        }

                    }
                    else
                    {
                        return ret;
                    }
                }


                return ret;
            }
        }
        /// <summary>
        /// "R":委託類型 0:ROD 1:IOC 2:FOK
        /// </summary>
        public short Order_sTradeType
        {
            get
            {
                // Stock option market orders are always sent as ROD (0), whatever the
                // time-in-force.
                if (Symbol.Market == MarketType.StockOption && O_PType == OrderPType.Market)
                {
                    return 0;
                }

                if (Symbol.Market == MarketType.Future)
                {
                    // Future stop and stop-limit orders (CapitalBroker calls them Trigger and
                    // TriggerMarket) use a separate code set: IOC is 3 and FOK is 4 rather than 1
                    // and 2.
                    if (O_PType == OrderPType.Stop || O_PType == OrderPType.StopLimit ||
                        O_PType == OrderPType.Trigger || O_PType == OrderPType.TriggerMarket)
                    {
                        switch (O_TIF)
                        {
                            case TimeInForce.ROD:
                                return 0;
                            case TimeInForce.IOC:
                                return 3;
                            case TimeInForce.FOK:
                                return 4;
                            default:
                                return -1;
                        }
                    }
                }

                if (Symbol.Market == MarketType.StockOption)
                {
                    // For stock options the IOC and FOK codes are swapped compared with the
                    // default mapping: IOC is 2 and FOK is 1.
                    switch (O_TIF)
                    {
                        case TimeInForce.ROD:
                            return 0;
                        case TimeInForce.IOC:
                            return 2;
                        case TimeInForce.FOK:
                            return 1;
                        default:
                            return -1;
                    }
                }

                switch (O_TIF)
                {
                    case TimeInForce.ROD:
                        return 0;
                    case TimeInForce.IOC:
                        return 1;
                    case TimeInForce.FOK:
                        return 2;
                    // Any unmapped time-in-force yields -1.
                    default:
                        return -1;
                }
            }
        }
        /// <summary>
        /// "B"或"S"，0：BUY, 1:Sell
        /// </summary>
        public short Order_sBuySell
        {
            get
            {
                // Any side other than Buy is sent as Sell.
                return O_Side == OrderSide.Buy ? (short)0 : (short)1;
            }
        }

        /// <summary>
        /// [OPTIONAL] 當沖註記
        /// </summary>
        public short Order_sDayTrade
        {
            get
            {
                return O_EType == OrderEType.DayTrade ?
                     (short)1 :
                     (short)0;
            }
        }
        /// <summary>
        /// "NC" 0:New 1:Close 2:None
        /// </summary>
        public short Order_NewClose
        {
            get
            {
                switch (O_EType)
                {
                    case OrderEType.New:
                        return 0;
                    case OrderEType.Cover:
                        return 1;
                    default:
                        // Every entry type other than New and Cover maps to 2 (None), including
                        // DayTrade and Margin.
                        return 2;
                }
            }
        }
        /// <summary>
        /// "PRICE"
        /// </summary>
        public string Order_bstrPrice
        {
            get
            {
                // Market orders send the literal "M" in place of a price.
                if (O_PType == OrderPType.Market)
                    return "M";
                else
                    return O_Price.ToString();
            }
        }
        /// <summary>
        /// 委託數量
        /// </summary>
        public int Order_nQty
        {
            get
            {
                return O_Quantity;
            }
        }
        /// <summary>
        /// "TRIGGER" 觸發價
        /// </summary>
        public string Order_bstrTrigger
        {
            get
            {
                // The trigger price is sent only for stop and stop-limit orders (Trigger and
                // TriggerMarket in CapitalBroker); otherwise it is an empty string.
                if ((O_PType == OrderPType.Stop) || (O_PType == OrderPType.StopLimit) ||
                    (O_PType == OrderPType.Trigger) || (O_PType == OrderPType.TriggerMarket))
                    return O_TriggerPrice.ToString();
                return "";

            }
        }
        public short Order_usSpecialTradeType
        {
            get
            {
                return Ptype;
            }
        }
        /// <summary>
        /// "FLAG":賣技flag,預設為0
        /// </summary>
        public short Order_StkTradeFlag
        {
            get
            {
                // Sell flag: Margin is 1, FullCover is 2, AutoCover is 3, and every other entry
                // type is 0.
                switch (O_EType)
                {
                    case OrderEType.Margin:
                        return 1;
                    case OrderEType.FullCover:
                        return 2;
                    case OrderEType.AutoCover:
                        return 3;
                    default:
                        return 0;
                }
            }
        }

        public short Ptype
        {
            get
            {
                // Limit is 0, StopLimit is 2, Stop is 3 and Market is 1. CapitalBroker's Trigger
                // (sent with a trigger price only) is a stop and its TriggerMarket (sent with both
                // prices) a stop-limit. Any unlisted price type falls back to 0, the Limit code.
                switch (O_PType)
                {
                    case OrderPType.Market:
                        return 1;
                    case OrderPType.Stop:
                    case OrderPType.Trigger:
                        return 3;
                    case OrderPType.Limit:
                        return 0;
                    case OrderPType.StopLimit:
                    case OrderPType.TriggerMarket:
                        return 2;
                    default:
                        return 0;
                }
            }
        }

        public bool STP_PreOrdering { get; set; }
        public string STP_PreKey { get; set; } = string.Empty;
        public CapitalOrder()
            : base()
        {

        }

        public CapitalOrder(AccRec acc, Symbol symb, double pri, int qty, OrderPType ptype, OrderEType etype, TimeInForce tif, string logtxt,CapitalSymbolConverter converter) : base(acc, symb, pri, qty, ptype, etype, tif, logtxt)
        {
            SymbolConverter = converter;
        }
    }

}
