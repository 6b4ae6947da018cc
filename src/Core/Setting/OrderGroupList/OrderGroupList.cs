/*
 * Holds named order groups and per-symbol order settings, and converts both to settings text.
 * OrderGroupList writes each OrderGroup as name[...]. OrderSetting decides the wash and allowance
 * flags for each price type, shifts prices by AllowancePoint, and round-trips as comma-separated
 * Name=Value pairs. SymbolMod splits a symbol template marked with '%', '#' or '$' into a base
 * SymbolID and mode names, and later rewrites Symbol from a switch-month group or a strike-price
 * mode.
 */
using System;
using Core.BaseBroker;
using Core.Setting.Future.StrikePrice;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Core.Setting.OrderGroupList
{
    public class OrderGroupList : Dictionary<string, global::OrderGroup>, IMode, ISettingItemSerializable
    {
        public OrderGroupList()
        {
        }
        public OrderGroupList(string txt)
        {
            FromString(txt);
        }
        /// <summary>
        /// Clears first, then reads each "name[body" piece produced by splitting on ']'. The
        /// bracket prefix becomes both the dictionary key and GroupName, and a repeated name makes
        /// Add throw.
        /// </summary>
        public void FromString(string txt)
        {
            Clear();
            var entries = txt.Split(']');
            foreach (var entry in entries)
            {
                var parts = entry.Split('[');
                if (parts.Length == 2)
                {
                    var group = new global::OrderGroup(parts[1]);
                    group.GroupName = parts[0];
                    Add(parts[0], group);
                }
            }
        }
        public string ToSerialize()
        {
            var txt = "";
            foreach (var group in this)
                txt += $"{group.Key}[{group.Value.ToString()}]";

            return txt;
        }
        /// <summary>
        /// Unlike the two-argument Add, this ignores an existing name, and it sets GroupName so it
        /// matches the key.
        /// </summary>
        public void Add(string modeName)
        {
            if (!ContainsKey(modeName)) Add(modeName, new global::OrderGroup { GroupName = modeName });
        }

        public void Delete(string modeName) { Remove(modeName); }

        public override string ToString()
        {
            return ToSerialize();
        }
    }


    public class OrderSetting : ISettingItemSerializable
    {
        public string MasterSymbol { get; set; }
        public SymbolMod SymbolMod { get; set; }
        public MarketType Market { get; set; }

        public MarketOrderType MarketOrder { get; set; }
        public LimitOrderType LimitOrder { get; set; }
        /// <summary>
        /// These defaults are also what FromString falls back to when the stored number is not a
        /// defined enum value.
        /// </summary>
        public StopOrderType StopOrder { get; set; } = StopOrderType.WashMarket;
        public StopLimitOrderType StopLimitOrder { get; set; } = StopLimitOrderType.WashAllowance;

        public int WashStartTime { get; set; }
        public int WashEndTime { get; set; }
        public int AllowancePoint { get; set; }
        public bool PreDeal { get; set; }
        public int AutoSpliteOrder { get; set; }
        public double MultiplePrice { get; set; } = 1;
        public bool DayTrade { get; set; }
        public StockInOutMode StockMode { get; set; }

        public OrderSetting() { }

        /// <summary>
        /// Copies every option from baseSetting except SymbolMod and Market, which come from the
        /// parameters; the SymbolMod object is shared, not copied.
        /// </summary>
        public OrderSetting(OrderSetting baseSetting, SymbolMod symbol, MarketType market)
        {
            MasterSymbol = baseSetting.MasterSymbol;
            SymbolMod = symbol;
            Market = market;
            MarketOrder = baseSetting.MarketOrder;
            LimitOrder = baseSetting.LimitOrder;
            StopOrder = baseSetting.StopOrder;
            StopLimitOrder = baseSetting.StopLimitOrder;
            AllowancePoint = baseSetting.AllowancePoint;
            PreDeal = baseSetting.PreDeal;
            AutoSpliteOrder = baseSetting.AutoSpliteOrder;
            DayTrade = baseSetting.DayTrade;
            WashStartTime = baseSetting.WashStartTime;
            WashEndTime = baseSetting.WashEndTime;
            MultiplePrice = baseSetting.MultiplePrice;
            StockMode = baseSetting.StockMode;
        }

        public OrderSetting(string txt)
        {
            FromString(txt);
        }

        /// <summary>
        /// Market gives allowance only under OrderAllowance and never gives wash. Stop and Limit
        /// give wash plus allowance under WashAllowance and wash alone under WashMarket. StopLimit
        /// gives both only under WashAllowance. Any other combination, or any other price type,
        /// leaves both false. For example, Stop with WashMarket gives wash=true and
        /// allowance=false.
        /// </summary>
        public void GetOrderType(OrderPType ptype, out bool wash, out bool allowance)
        {
            wash = false;
            allowance = false;
            switch (ptype)
            {
                case OrderPType.Market:
                    if (MarketOrder == MarketOrderType.OrderAllowance)
                    {
                        wash = false;
                        allowance = true;
                    }

                    break;
                case OrderPType.Stop:
                    switch (StopOrder)
                    {
                        case StopOrderType.WashAllowance: wash = true; allowance = true; break;
                        case StopOrderType.WashMarket: wash = true; allowance = false; break;
                    }

                    break;
                case OrderPType.Limit:
                    switch (LimitOrder)
                    {
                        case LimitOrderType.WashAllowance: wash = true; allowance = true; break;
                        case LimitOrderType.WashMarket: wash = true; allowance = false; break;
                    }

                    break;
                case OrderPType.StopLimit:
                    if (StopLimitOrder == StopLimitOrderType.WashAllowance)
                    {
                        wash = true;
                        allowance = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves the price against the trader by AllowancePoint price units: with 100.5 and 2
        /// points a buy gives 102.5 and a sell gives 98.5. A negative AllowancePoint moves it the
        /// other way, and MultiplePrice is not applied here.
        /// </summary>
        public double GetAllowancePrice(double price, bool isBuy)
        {
            if (AllowancePoint == 0)
                return price;

            var pr = price;

            if (isBuy)
                pr += AllowancePoint;
            else
                pr -= AllowancePoint;

            return pr;
        }
        public override string ToString()
        {
            return ToSerialize();
        }
        /// <summary>
        /// Fields not named in the text keep their current values, and unknown names are ignored. A
        /// value containing ',' or '=' is split apart, so it cannot round-trip. An empty SymbolMod
        /// value, as ToSerialize writes for a null SymbolMod, is read back as a SymbolMod with
        /// empty strings, not as null.
        /// </summary>
        public void FromString(string txt)
        {
            var prms = txt.Split(',');
            foreach (var prm in prms)
            {
                var vals = prm.Split('=');
                if (vals.Length == 2)
                {
                    int val;
                    switch (vals[0])
                    {
                        case "MasterSymbol": MasterSymbol = vals[1]; break;
                        case "OrderCode":
                        // "OrderCode" is read exactly like "SymbolMod".
                        case "SymbolMod": SymbolMod = new SymbolMod(vals[1]); break;
                        case "Market":
                            if (int.TryParse(vals[1], out val))
                                Market = (MarketType)val;
                            break;
                        case "MarketOrder":
                            if (int.TryParse(vals[1], out val))
                                MarketOrder = (MarketOrderType)val;
                            break;
                        case "LimitOrder":
                            if (int.TryParse(vals[1], out val))
                                LimitOrder = (LimitOrderType)val;
                            break;
                        case "StopOrder":
                            if (int.TryParse(vals[1], out val))
                            {
                                // Only StopOrder and StopLimitOrder are checked with
                                // Enum.IsDefined. Market, MarketOrder, LimitOrder and StockMode
                                // accept any int.
                                var stopOrder = (StopOrderType)val;
                                if (Enum.IsDefined(typeof(StopOrderType), stopOrder))
                                    StopOrder = stopOrder;
                                else
                                    StopOrder = StopOrderType.WashMarket;
                            }

                            break;
                        case "StopLimitOrder":
                            if (int.TryParse(vals[1], out val))
                            {
                                var stopLimit = (StopLimitOrderType)val;
                                if (Enum.IsDefined(typeof(StopLimitOrderType), stopLimit))
                                    StopLimitOrder = stopLimit;
                                else
                                    StopLimitOrder = StopLimitOrderType.WashAllowance;
                            }

                            break;
                        case "AllowancePoint":
                            if (int.TryParse(vals[1], out val))
                                AllowancePoint = val;
                            break;
                        case "PreDeal":
                            bool bval;
                            // bool.TryParse accepts "True" and "False" in any case, which covers
                            // the bool text that ToSerialize writes.
                            if (bool.TryParse(vals[1], out bval))
                                PreDeal = bval;
                            break;
                        case "AutoSpliteOrder":
                            if (int.TryParse(vals[1], out val))
                                AutoSpliteOrder = val;
                            break;
                        case "DayTrade":
                            if (bool.TryParse(vals[1], out bval))
                                DayTrade = bval;
                            break;
                        case "WashStartTime":
                            if (int.TryParse(vals[1], out val))
                                WashStartTime = val;
                            break;
                        case "WashEndTime":
                            if (int.TryParse(vals[1], out val))
                                WashEndTime = val;
                            break;
                        case "MultiplePrice":
                            double dbVal;
                            // Invariant culture matches the '.' separator that ToSerialize uses.
                            if (double.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dbVal))
                                MultiplePrice = dbVal;
                            break;
                        case "StockMode":
                            if (int.TryParse(vals[1], out val))
                                StockMode = (StockInOutMode)val;
                            break;
                    }
                }
            }
        }
        public string ToSerialize()
        {
            // This must stay in step with FromString. SymbolMod is written as its Original text;
            // a setting without one writes an empty SymbolMod.
            return
                $"MasterSymbol={MasterSymbol},SymbolMod={SymbolMod?.Original},Market={(int)Market},MarketOrder={(int)MarketOrder},LimitOrder={(int)LimitOrder},StopOrder={(int)StopOrder},StopLimitOrder={(int)StopLimitOrder},AllowancePoint={AllowancePoint},PreDeal={PreDeal},AutoSpliteOrder={AutoSpliteOrder},DayTrade={DayTrade},WashStartTime={WashStartTime},WashEndTime={WashEndTime},MultiplePrice={MultiplePrice.ToString(CultureInfo.InvariantCulture)},StockMode={(int)StockMode}";
        }
    }

    /// <summary>
    /// Parses a symbol template whose markers enclose mode names, such as "ABC.$M+2$C", and holds
    /// the concrete Symbol that the TryUpdateSymbolName overloads produce from those modes.
    /// </summary>
    public class SymbolMod
    {
        public string SymbolID { get; private set; }

        public string Original { get; private set; }

        /// <summary>
        /// When the text has a marker, the constructor leaves this null until a TryUpdateSymbolName
        /// call succeeds or the caller sets it, so ToString can return null.
        /// </summary>
        public string Symbol { get; set; }

        /// <summary>
        /// Holds at most one mode name for each marker type, taken from between the first two
        /// occurrences of that marker.
        /// </summary>
        public Dictionary<SymbolSettingType, string> Modes { get; private set; } = new Dictionary<SymbolSettingType, string>();

        public static readonly char CHARACTER_SWITCH_MONTH = '%';
        public static readonly char CHARACTER_GROUP_SYMBOL = '#';
        public static readonly char CHARACTER_STRIKE_PRICE = '$';

        /// <summary>
        /// isDefault takes the text as a plain symbol and skips all marker parsing.
        /// </summary>
        public SymbolMod(string symbol, bool isDefault = false)
        {
            if (isDefault)
            {
                Original = symbol;
                SymbolID = symbol;
                Symbol = symbol;
                return;
            }

            // SymbolID is the text before the first marker, with dots and spaces trimmed. For
            // example, "ABC.$M+2$C" gives "ABC". With no marker the text is a plain symbol, as
            // with isDefault.
            var firstSign = symbol.IndexOfAny(new[]
                {CHARACTER_SWITCH_MONTH, CHARACTER_GROUP_SYMBOL, CHARACTER_STRIKE_PRICE});

            if (firstSign >= 0)
                SymbolID = symbol.Substring(0, firstSign).Trim('.', ' ');
            else
                SymbolID = Symbol = symbol;

            Original = symbol;

            // When '#' is present, only the group-symbol mode is recorded and any '%' or '$' modes
            // are ignored. Otherwise both a switch-month mode and a strike-price mode can be
            // recorded.
            if (symbol.Contains(CHARACTER_GROUP_SYMBOL))
            {
                ParseMode(SymbolSettingType.GroupSymbol, Original, CHARACTER_GROUP_SYMBOL);
                return;
            }

            if (symbol.Contains(CHARACTER_SWITCH_MONTH))
                ParseMode(SymbolSettingType.SwitchMonth, Original, CHARACTER_SWITCH_MONTH);

            if (symbol.Contains(CHARACTER_STRIKE_PRICE))
                ParseMode(SymbolSettingType.StrikePrice, Original, CHARACTER_STRIKE_PRICE);
        }

        /// <summary>
        /// 依交易月份模組取得目前的下單月份：SymbolID.YYMM，例如 "TXF.%TX%" 在 TX 模組目前為 2031/02 時為 "TXF.3102"
        /// </summary>
        /// <param name="switchGroup">交易月份模組</param>
        public bool TryUpdateSymbolName(Future.SwitchMonth.SwitchMonthGroupList switchGroup)
        {
            string modeName;
            if (Modes.TryGetValue(SymbolSettingType.SwitchMonth, out modeName))
            {
                var now = switchGroup.FindNowSwitchMonth(modeName);
                if (now != null)
                {
                    // 與 SwitchMonthGroupList.SwitchSymbol 相同的 商品.YYMM 格式
                    string ym = now.NewMonth.Replace("/", "");
                    // After '/' is removed, only a six-character value is accepted, and
                    // Substring(2) keeps its last four. Any other length leaves Symbol as it was
                    // and returns false.
                    if (ym.Length == 6)
                    {
                        Symbol = SymbolID + "." + ym.Substring(2);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 根據價格計算該修改的股票或選擇權名稱, 並準備計算與下單
        /// </summary>
        /// <param name="strikeGroup">選擇權轉帳設定</param>
        /// <param name="price">目前價格</param>
        public bool TryUpdateSymbolName(StrikePriceModeGroup strikeGroup, double price)
        {
            string modeName;
            if (Modes.TryGetValue(SymbolSettingType.StrikePrice, out modeName))
            {
                var rollPoint = 0;
                char[] splitSigns = { '+', '-' };

                // A mode name can carry one roll offset: "M+2" gives mode "M" with roll 2, and
                // "M-3" gives roll -3. A non-numeric offset leaves the roll at 0. A name with two
                // or more signs splits into more than two parts and is looked up unchanged.
                var splitVals = modeName.Split(splitSigns);
                // 有指定轉換號碼移位
                if (splitVals.Count() == 2)
                {
                    int.TryParse(splitVals[1], out rollPoint);
                    if (modeName.Contains("-"))
                        rollPoint = -rollPoint;

                    modeName = splitVals[0];
                }

                StrikePriceMode mode;
                if (strikeGroup.TryGetValue(modeName, out mode))
                {
                    // price is passed by ref, and the value Find leaves in it is what ToTwNormal
                    // formats into the symbol. A failed Find, or an unknown mode, returns false
                    // with Symbol unchanged.
                    if (mode.Find(ref price, rollPoint))
                    {
                        // For "ABC.$M+2$C" the pieces are "ABC.", "M+2" and "C", giving "ABC." +
                        // price + "C". With four or more pieces only the prefix and the price are
                        // used.
                        var vals = Original.Split(new[] { CHARACTER_STRIKE_PRICE });
                        if (vals.Length == 3)
                            Symbol = vals[0] + mode.ToTwNormal(price) + vals[2];
                        else
                            Symbol = vals[0] + mode.ToTwNormal(price);
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Needs at least two markers: "ABC.%TX%" records "TX", while "ABC.%TX" gives only two
        /// pieces and records nothing. A type already present is kept.
        /// </summary>
        protected void ParseMode(SymbolSettingType type, string original, char key)
        {
            if (Modes.ContainsKey(type))
                return;

            var vals = original.Split(new[] { key });
            if (vals.Count() > 2)
                Modes.Add(type, vals[1]);
        }

        public override string ToString()
        {
            return Symbol;
        }
    }
}
