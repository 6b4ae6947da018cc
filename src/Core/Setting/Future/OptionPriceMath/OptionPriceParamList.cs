/*
 * Maps names to OptionPriceParam entries and stores them as one string of name[params] blocks laid
 * end to end, the params text being OptionPriceParam's own comma format.
 */
using System;
using System.Collections.Generic;

namespace Core.Setting.Future.OptionPriceMath
{
    public class OptionPriceParamList : Dictionary<string, OptionPriceParam>
    {
        public OptionPriceParamList()
        { }

        public OptionPriceParamList(string txt)
        {
            FromString(txt);
        }

        public override string ToString()
        {
            string ret = "";
            foreach (KeyValuePair<string, OptionPriceParam> each in this)
            {
                ret += each.Key + "[" + each.Value.ToString() + "]";
            }

            return ret;
        }

        public void FromString(string txt)
        {
            Clear();
            // Splitting "A[x]B[y]" on ']' gives "A[x", "B[y" and a trailing empty piece; the empty
            // piece has no '[' and is skipped below.
            string[] pieces = txt.Split(']');
            foreach (string each in pieces)
            {
                string[] value = each.Split('[');
                if (value.Length == 2)
                {
                    // Add throws on a repeated name, so text with a duplicate name fails partway,
                    // with the earlier entries already added.
                    Add(value[0], new OptionPriceParam(value[1]));
                }
            }
        }
    }
}
