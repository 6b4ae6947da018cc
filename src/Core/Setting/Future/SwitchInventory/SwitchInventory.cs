/*
 * Describes one inventory switch: an account, symbol, month mode, switch mode, market and switch
 * time. It reads and writes these as comma-separated key=value pairs, with the enum fields stored
 * as their integer values. FromString only overwrites fields whose keys appear, so missing keys
 * keep their earlier values.
 */
using System;

namespace Core.Setting.Future.SwitchInventory
{
    public class SwitchInventory : ISettingItemSerializable
    {
        public SiSwitchMode SwitchMode;

        public SiMarket Market;
        public string Account = "";
        public string Symbol = "";
        public string MonthMode = "";

        public string SwitchTime = "";

        public SwitchInventory()
        { }

        public SwitchInventory(string txt)
        {
            FromString(txt);
        }

        public override string ToString()
        {
            return ToSerialize();
        }

        public void FromString(string txt)
        {
            string[] pieces = txt.Split(',');
            foreach (string each in pieces)
            {
                string[] value = each.Split('=');
                // Pieces without exactly one '=' are skipped, so a value holding ',' or '=' cannot
                // survive the round trip.
                if (value.Length != 2)
                    continue;

                switch (value[0])
                {
                    case "Account": Account = value[1]; break;
                    case "Symbol": Symbol = value[1]; break;
                    case "MonthMode": MonthMode = value[1]; break;
                    case "SwitchMode":
                        int mode;
                        // Any integer is cast to the enum with no range check; a non-numeric value
                        // leaves the current setting unchanged.
                        if (int.TryParse(value[1], out mode))
                            SwitchMode = (SiSwitchMode)mode;
                        break;
                    case "Market":
                        int market;
                        if (int.TryParse(value[1], out market))
                            Market = (SiMarket)market;
                        break;
                    case "SwitchTime": SwitchTime = value[1]; break;
                }
            }
        }

        public string ToSerialize()
        {
            return
                "Account=" + Account + "," +
                "Symbol=" + Symbol + "," +
                "MonthMode=" + MonthMode+ "," +
                "SwitchMode=" + ((int)SwitchMode) + "," +
                "Market=" + ((int)Market) + "," +
                "SwitchTime=" + SwitchTime;
        }
    }
}
