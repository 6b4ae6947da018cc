/*
 * Keeps roll entries in list order together with a switch time, and answers two questions: which
 * entry is in force now, and which entry follows a given contract month. FindNowSwitchMonth walks
 * back from the last entry, and FindSymbolSwitchMonth returns the entry after the matching month,
 * so both treat the list as sorted oldest first. The text form is the switch time, a '-', then the
 * entries, each followed by '|'.
 */
using System;
using System.Collections.Generic;

namespace Core.Setting.Future.SwitchMonth
{
    public class SwitchMonthGroup : LinkedList<SwitchMonth>
    {
        public  string SwitchTime { get; internal set; }

        public SwitchMonthGroup() { }

        public SwitchMonthGroup(String txt) { FromString(txt); }

        /// <summary>
        /// Appends only, so entries must be added in date order for both lookups to work.
        /// </summary>
        public void Add(SwitchMonth value) { this.AddLast(value); }

        /// <summary>
        /// 現在商品的新舊近月
        /// </summary>
        /// <returns></returns>
        public SwitchMonth FindNowSwitchMonth()
        {
            DateTime now = DateTime.Now;
            // Builds yyyyMMdd and HHmm integers so that dates and times compare as plain numbers.
            int date = now.Year * 10000 + now.Month * 100 + now.Day;
            //換倉時間條件式
            int time = now.Hour * 100 + now.Minute;
            
            int switchTime;
            // SwitchTime must be non-null here; "13:26" becomes 1326, and text that does not parse
            // falls back to 1326.
            if (!int.TryParse(this.SwitchTime.Replace(":", ""), out switchTime))
                switchTime = 1326;
            // From the switch time on, a switch day equal to today counts as past. A day pushed
            // past month end, such as 31 becoming 32, still sorts before the next month's first
            // day.
            if (time >= switchTime)
                date++;

            for (LinkedListNode<SwitchMonth> n = this.Last; n != null; n = n.Previous)
            {
                try
                {
                    SwitchMonth each = n.Value;

                    // Uses NewStartDate, or RollOverDate when that is empty, with '/' removed; an
                    // entry whose date is null or not numeric throws and is skipped by the catch.
                    int switchDay = Convert.ToInt32((string.IsNullOrEmpty(each.NewStartDate) ?
                        each.RollOverDate : each.NewStartDate).Replace("/", ""));
                    // The test is strictly earlier, so the newest entry whose switch day has
                    // passed wins, and null is returned if none has.
                    if (switchDay < date)
                        return each;
                }
                catch (Exception)
                { }
            }
            return null;
        }

        /// <summary>
        /// 以指定商品的月份來取得下個近月
        /// </summary>
        /// <param name="yyyyMM"></param>
        /// <returns></returns>
        public SwitchMonth FindSymbolSwitchMonth(Int32 yyyyMM)
        {
            int year = yyyyMM / 100, month = yyyyMM % 100;
            string txt = String.Format("{0:0000}/{1:00}", year, month);


            for (LinkedListNode<SwitchMonth> n = this.First; n != null; n = n.Next)
            {
                if (n.Value.NewMonth == txt)
                {
                    // Only the first entry with that month counts; its successor is returned, or
                    // null when it is the last entry.
                    return n.Next == null ? null : n.Next.Value;
                }
            }
            return null;
        }

        public override string ToString()
        {
            string ret = "";
            ret += SwitchTime;

            ret += "-";
            foreach (SwitchMonth each in this)
                ret += each.ToString() + "|";
            ret.TrimEnd('|');

            return ret;
        }

        public void FromString(string txt)
        {
            // One part means no time was written, so the default 13:26 is used; more than two
            // parts, caused by any '-' in the text, adds nothing. FromString does not clear, so
            // calling it again appends.
            string[] parts = txt.Split('-');
            string list;

            if (parts.Length == 1)
            {
                SwitchTime = "13:26";
                list = parts[0];
            } else if (parts.Length == 2)
            {
                SwitchTime = parts[0];
                list = parts[1];
            }
            else
            {
                return;
            }
            
            string[] pieces = list.Split('|');

            foreach (string each in pieces)
            {
                if (each == "")
                    continue;
                Add(new SwitchMonth(each));
            }
        }
    }
}
