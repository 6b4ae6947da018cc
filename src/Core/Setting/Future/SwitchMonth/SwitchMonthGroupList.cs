/*
 * Maps mode names to SwitchMonthGroup lists and routes each lookup to the group for its mode,
 * returning null or an empty string when the mode is unknown. SwitchSymbol builds the next
 * contract's symbol from the roll entry after a given month. The set is stored as name[group]
 * blocks laid end to end.
 */
using System;
using System.Collections.Generic;

namespace Core.Setting.Future.SwitchMonth
{
    public class SwitchMonthGroupList : Dictionary<string, SwitchMonthGroup>, ISettingItemSerializable
    {  
        public SwitchMonthGroupList() { }
        public SwitchMonthGroupList( string txt) { FromString(txt); }

        public SwitchMonth FindSymbolSwitchMonth(string mode, Int32 yyyyMM)
        {
            SwitchMonthGroup group = null;
            if (TryGetValue(mode, out group))
                return group.FindSymbolSwitchMonth(yyyyMM);
            else
                return null;
        }

        public SwitchMonth FindNowSwitchMonth(string mode)
        {
            SwitchMonthGroup group = null;
            if (TryGetValue(mode, out group))
                return group.FindNowSwitchMonth();
            else
                return null;
        }

        public string SwitchSymbol(string symbol, int oldYm, string mode)
        {
            SwitchMonth next = FindSymbolSwitchMonth(mode, oldYm);
            if (next != null)
            {
                // A NewMonth in yyyy/MM form gives six digits, and Substring(2) drops the first
                // two year digits, so the result is symbol.yyMM. Any other length returns an empty
                // string, and a null NewMonth throws.
                string newYm = next.NewMonth.Replace("/", "");
                if (newYm.Length == 6)
                {
                    return symbol + "." + newYm.Substring(2);
                }
            }
            return "";
        }

        #region ISettingItemSerializable 

        public override string ToString()
        {
            return ToSerialize();
        }

        [Obsolete("SwitchMonthGroup應採用 Setting 中的方法")]
        public void FromString(string txt)
        {
            Clear();

            // Group text contains '|', '-', ',' and '=' but no brackets, so ']' and '[' separate
            // the entries; a repeated name makes Add throw.
            string[] list = txt.Split(']');
            foreach (string each in list)
            {
                string[] value = each.Split('[');
                if (value.Length == 2)
                {
                    Add(value[0], new SwitchMonthGroup(value[1]));
                }
            }
        }

        public string ToSerialize()
        {
            string ret = "";
            
            foreach (KeyValuePair<string, SwitchMonthGroup> each in this)
                    ret += each.Key + "[" + each.Value.ToString() + "]";    
            return ret;
        }

        #endregion
    }
}
