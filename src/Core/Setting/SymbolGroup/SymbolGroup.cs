/*
 * Reads and writes symbol-group settings as nested text. The list writes each mode as
 * "name[group]". A group writes its buy and sell-short settings as
 * "Buy:setting|SellShort:setting|". A setting writes comma-separated key=value pairs. Parsing
 * hands each level's inner text to the level below, and writing walks the same levels back up.
 * Nothing is escaped, so names must not contain brackets and setting values must not contain '|',
 * ',' or '='.
 */
using System.Collections.Generic;
using Core.BaseBroker;
using Core.Setting.OrderGroupList;
using System.Globalization;

namespace Core.Setting.SymbolGroup
{
    /// <summary>
    /// 商品模組清單，文字形式 "名稱[模組]名稱[模組]…"。
    /// </summary>
    public class SymbolGroupList : Dictionary<string, SymbolGroup>, IMode, ISettingItemSerializable
    {
        /// <summary>
        /// Clearing first makes a reload replace every group. For example, "A[Buy:x|]B[]" splits on
        /// ']' into "A[Buy:x|", "B[" and a trailing "". The last one has no '[' and is skipped,
        /// which leaves group A and an empty group B. A repeated name throws ArgumentException from
        /// Dictionary.Add.
        /// </summary>
        public void FromString(string txt)
        {
            Clear();
            foreach (string entry in txt.Split(']'))
            {
                string[] parts = entry.Split('[');
                if (parts.Length == 2)
                    Add(parts[0], new SymbolGroup(parts[1]));
            }
        }

        public string ToSerialize()
        {
            string txt = "";
            foreach (KeyValuePair<string, SymbolGroup> group in this)
                txt += $"{group.Key}[{group.Value}]";
            return txt;
        }

        /// <summary>
        /// An existing name is left alone here, where the two-argument Add would throw.
        /// </summary>
        public void Add(string modeName)
        {
            if (!ContainsKey(modeName)) Add(modeName, new SymbolGroup());
        }

        public void Delete(string modeName) { Remove(modeName); }

        public override string ToString()
        {
            return ToSerialize();
        }
    }

    /// <summary>
    /// 一個商品模組：買進時與放空時下單的商品，文字形式 "Buy:商品|SellShort:商品|…"。
    /// </summary>
    public class SymbolGroup
    {
        public List<SymbolSetting> BuySymbolGroup { get; } = new List<SymbolSetting>();
        public List<SymbolSetting> SellShortSymbolGroup { get; } = new List<SymbolSetting>();

        public SymbolGroup() { }

        /// <summary>
        /// Pieces with no colon or with an unknown kind are skipped, including the empty piece
        /// after the trailing '|'. Only the first colon splits a piece.
        /// </summary>
        public SymbolGroup(string txt)
        {
            foreach (string piece in txt.Split('|'))
            {
                int colon = piece.IndexOf(':');
                string kind = colon < 0 ? "" : piece.Substring(0, colon);
                if (kind == "Buy")
                    BuySymbolGroup.Add(new SymbolSetting(piece.Substring(colon + 1)));
                else if (kind == "SellShort")
                    SellShortSymbolGroup.Add(new SymbolSetting(piece.Substring(colon + 1)));
            }
        }

        /// <summary>
        /// Buy entries always come before sell-short entries, and each one ends in '|'.
        /// </summary>
        public override string ToString()
        {
            string txt = "";
            foreach (SymbolSetting setting in BuySymbolGroup)
                txt += "Buy:" + setting.ToSerialize() + "|";
            foreach (SymbolSetting setting in SellShortSymbolGroup)
                txt += "SellShort:" + setting.ToSerialize() + "|";
            return txt;
        }
    }

    /// <summary>
    /// 模組中的一個商品："Symbol=商品,Market=n,MultiplePrice=d,OrderQuantity=n"。
    /// </summary>
    public class SymbolSetting : ISettingItemSerializable
    {
        public SymbolMod SymbolMod { get; set; }
        public MarketType Market { get; set; } = MarketType.Future;
        public double MultiplePrice { get; set; } = 1;
        public int OrderQuantity { get; set; }

        public SymbolSetting() { }

        public SymbolSetting(string txt)
        {
            FromString(txt);
        }

        /// <summary>
        /// Only the keys present change anything; the others keep their current values (by default
        /// Future, 1 and 0). Pairs without exactly one '=' are skipped, as are numbers that do not
        /// parse. Market accepts any integer as a cast.
        /// </summary>
        public void FromString(string txt)
        {
            foreach (string prm in txt.Split(','))
            {
                string[] vals = prm.Split('=');
                if (vals.Length != 2)
                    continue;

                int val;
                double dbVal;
                switch (vals[0])
                {
                    case "Symbol": SymbolMod = new SymbolMod(vals[1]); break;
                    case "Market":
                        if (int.TryParse(vals[1], out val)) Market = (MarketType)val;
                        break;
                    case "MultiplePrice":
                        if (double.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dbVal)) MultiplePrice = dbVal;
                        break;
                    case "OrderQuantity":
                        if (int.TryParse(vals[1], out val)) OrderQuantity = val;
                        break;
                }
            }
        }

        public string ToSerialize()
        {
            // A null SymbolMod is written as an empty Symbol value.
            return $"Symbol={SymbolMod?.Original},Market={(int)Market},MultiplePrice={MultiplePrice.ToString(CultureInfo.InvariantCulture)},OrderQuantity={OrderQuantity}";
        }
    }
}
