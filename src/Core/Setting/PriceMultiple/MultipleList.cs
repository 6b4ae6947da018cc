/*
 * Stores price multiples per symbol in three levels, each with its own text form. A PriceMultiple
 * is written as "Symbol=..,Multiple=..", a PriceMultipleGroup as "key:entry|" pairs, and a
 * PriceMultipleGroupList as name[...] per group. Keys and symbols must avoid ',', '=', ':', '|',
 * '[' and ']', or the splits on those characters will not read them back.
 */
using System.Collections.Generic;
using Core.BaseBroker;
using System.Globalization;

namespace Core.Setting.PriceMultiple
{
    // 每一個商品個主的設定
    public class PriceMultiple : ISettingItemSerializable
    {
        public string Symbol;
        public double Multiple = 1;
        public PriceMultiple() { }
        public PriceMultiple(string txt)
        {
            FromString(txt);
        }
        public override string ToString()
        {
            return ToSerialize();
        }

        /// <summary>
        /// Fields not named in the text keep their current values, and unknown names and pieces
        /// without exactly one '=' are ignored.
        /// </summary>
        public void FromString(string txt)
        {
            string[] prms = txt.Split(',');
            foreach (string prm in prms)
            {
                string[] vals = prm.Split('=');
                if (vals.Length == 2)
                {
                    switch (vals[0])
                    {
                        case "Symbol": Symbol = vals[1]; break;
                        case "Multiple":
                            // A failed parse keeps the default of 1.
                            double multiple;
                            if (double.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out multiple))
                                Multiple = multiple;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Invariant culture writes '.' as the decimal separator, which FromString expects.
        /// </summary>
        public string ToSerialize()
        {
            return $"Symbol={Symbol},Multiple={Multiple.ToString(CultureInfo.InvariantCulture)}";
        }
    }

    // 一個主檔代號所有商品設定群
    public class PriceMultipleGroup : Dictionary<string, PriceMultiple>, ISettingItemSerializable
    {
        public PriceMultipleGroup(string txt)
        {
            FromString(txt);
        }
        public PriceMultipleGroup() { }
        /// <summary>
        /// Looks up by the group key, which nothing here ties to the entry's own Symbol field;
        /// returns null when the key is absent.
        /// </summary>
        public PriceMultiple GetPriceMultiple(string symbol)
        {
            if (ContainsKey(symbol))
                return this[symbol];
            else
                return null;
        }

        public override string ToString()
        {
            return ToSerialize();
        }

        /// <summary>
        /// Clears, then splits on '|' and reads each "key:Symbol=..,Multiple=.." piece; the
        /// trailing empty piece is skipped. A repeated key makes Add throw.
        /// </summary>
        public void FromString(string txt)
        {
            Clear();
            string[] entries = txt.Split('|');
            foreach (string entry in entries)
            {
                string[] parts = entry.Split(':');
                if (parts.Length == 2)
                {
                    Add(parts[0], new PriceMultiple(parts[1]));
                }
            }
        }

        /// <summary>
        /// Every entry ends with '|', including the last, matching what FromString skips.
        /// </summary>
        public string ToSerialize()
        {
            string txt = "";
            foreach (KeyValuePair<string, PriceMultiple> kv in this)
                txt += kv.Key + ":" + kv.Value.ToString() + "|";

            return txt;
        }
    }

    // 一個商品大類,分國內國外的所有設定群
    public class PriceMultipleGroupList : Dictionary<string, PriceMultipleGroup>, IMode, ISettingItemSerializable
    {
        public PriceMultipleGroupList() { }

        /// <summary>
        /// Pieces without exactly one '[' are skipped, including the empty piece after the final
        /// ']'.
        /// </summary>
        public void FromString(string txt)
        {
            Clear();

            string[] entries = txt.Split(']');
            foreach (string entry in entries)
            {
                string[] parts = entry.Split('[');
                if (parts.Length == 2)
                {
                    Add(parts[0], new PriceMultipleGroup(parts[1]));
                }
            }
        }
        public string ToSerialize()
        {
            string txt = "";
            foreach (KeyValuePair<string, PriceMultipleGroup> pair in this)
                txt += $"{pair.Key}[{pair.Value.ToString()}]";

            return txt;
        }
        /// <summary>
        /// Unlike OrderAccountGroupList.Add, this calls Dictionary.Add directly, so an existing
        /// name throws ArgumentException. Delete ignores a name that is not present.
        /// </summary>
        public void Add(string modeName) { Add(modeName, new PriceMultipleGroup()); }
        public void Delete(string modeName) { Remove(modeName); }

        public override string ToString()
        {
            return ToSerialize();
        }
    }


}
