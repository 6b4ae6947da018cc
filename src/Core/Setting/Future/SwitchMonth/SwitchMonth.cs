/*
 * Holds one contract roll entry, made up of a new start date, a rollover date and a new month. It
 * reads and writes these as comma-separated key=value pairs, and missing keys leave their fields
 * unchanged.
 */
using System;

namespace Core.Setting.Future.SwitchMonth
{
    public class SwitchMonth
    {
        public static readonly string NULLVIEW = "舊約強迫轉倉後";
        public string NewStartDate = null;
        /// <summary>
        /// Shows an empty NewStartDate as the NULLVIEW text and turns that text back into an empty
        /// string when set; a null NewStartDate is returned as null.
        /// </summary>
        public string NewStartDate_View
        {
            get { return NewStartDate == "" ? NULLVIEW : NewStartDate; }
            set { NewStartDate = value == NULLVIEW ? "" : value; }
        }
        public string RollOverDate = null;
        public string NewMonth = null;

        public SwitchMonth()
        { }

        public SwitchMonth(string txt)
        {
            FromString(txt);
        }

        public override string ToString()
        {
            // A null field is written as an empty value, which splits into two parts and reads
            // back as an empty string.
            return
                "NewStartDate=" + NewStartDate + "," +
                "RollOverDate=" + RollOverDate + "," +
                "NewMonth=" + NewMonth;
        }

        public void FromString(string txt)
        {
            string[] pieces = txt.Split(',');
            foreach (string each in pieces)
            {
                string[] value = each.Split('=');
                if (value.Length != 2)
                    continue;

                switch (value[0])
                {
                    case "NewStartDate": NewStartDate = value[1]; break;
                    case "RollOverDate": RollOverDate = value[1]; break;
                    case "NewMonth": NewMonth = value[1]; break;
                }
            }
        }
    }
}
