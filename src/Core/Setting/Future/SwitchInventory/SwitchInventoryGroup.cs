/*
 * Holds a list of SwitchInventory records and stores them as one string, each record in its own
 * comma format followed by '|'.
 */
using System;
using System.Collections.Generic;

namespace Core.Setting.Future.SwitchInventory
{
    public class SwitchInventoryGroup : List<SwitchInventory>, ISettingItemSerializable
    {
        public SwitchInventoryGroup()
        { }

        public SwitchInventoryGroup(string txt)
        {
            FromString(txt);
        }

        public override string ToString()
        {
            return ToSerialize();
        }

        public void FromString(string txt)
        {
            Clear();

            string[] pieces = txt.Split('|');

            foreach (string each in pieces)
            {
                // Empty pieces, such as the one after the final '|', are skipped; FromString
                // clears first, so the list matches the text exactly.
                if (each == "")
                    continue;
                Add(new SwitchInventory(each));
            }
        }

        public string ToSerialize()
        {
            string ret = "";
            foreach (SwitchInventory each in this)
                ret += each.ToString() + "|";
            ret.TrimEnd('|');

            return ret;
        }
    }
}
