/*
 * Maps mode names to StrikePriceMode lists and stores the whole set as name:mode| entries, each
 * mode text in StrikePriceMode's own format. FromString clears and rebuilds the set, while Add and
 * Delete create an empty mode or remove one by name.
 */
using System;
using System.Collections.Generic;

namespace Core.Setting.Future.StrikePrice
{
    public class StrikePriceModeGroup : Dictionary<string, StrikePriceMode>, IMode, ISettingItemSerializable
    {
        public StrikePriceModeGroup()
        { }

        public StrikePriceModeGroup(string txt)
        {
            FromString(txt);
        }

        public void FromString(string txt)
        {
            Clear();

            string[] pieces = txt.Split('|');

            foreach (string each in pieces)
            {
                // The mode text holds ',' and '=' but no ':', so a well-formed entry splits in
                // two; the trailing empty piece and any name containing ':' are skipped.
                string[] value = each.Split(':');
                if (value.Length == 2)
                {
                    StrikePriceMode mode = new StrikePriceMode(value[1]);
                    // Add throws on a repeated name; Delete below does nothing for an unknown
                    // name, since Remove just returns false.
                    this.Add(value[0], mode);
                }
            }
        }

        public string ToSerialize()
        {
            string ret = "";

            foreach (KeyValuePair<string, StrikePriceMode> each in this)
            {
                ret += each.Key + ":" + each.Value.ToString() + "|";
            }

            return ret;
        }

        public void Add(string modeName)
        {
            this.Add(modeName, new StrikePriceMode());
        }

        public void Delete(string modeName)
        {
            this.Remove(modeName);
        }

        public override string ToString()
        {
            return ToSerialize();
        }
    }
}
