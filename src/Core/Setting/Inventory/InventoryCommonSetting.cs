/*
 * Holds the inventory update mode and the exit order type, stored as text such as
 * "UpdateMode=n,ExitType=n" using the integer values of the enums. FromString applies parsed
 * values over the current ones. Unknown keys, pairs without exactly one '=', and non-integer
 * values are ignored, so those fields keep their previous values.
 */
using Core.BaseBroker;

namespace Core.Setting.Inventory
{
    public class InventoryCommonSetting
    {
        /// <summary>
        /// DayTrade is the default, and it is kept when ExitType is missing or not an integer.
        /// </summary>
        public OrderEType ExitType = OrderEType.DayTrade;  // 回補時 出場ㄉ別
        /// <summary>
        /// Stays at the enum's zero value when the text does not set it.
        /// </summary>
        public InventoryUpdate UpdateMode;
        public override string ToString()
        {
            return $"UpdateMode={(int)UpdateMode},ExitType={(int)ExitType}";
        }
        public InventoryCommonSetting()
        {
        }

        public InventoryCommonSetting(string txt)
        {
            FromString(txt);
        }
        public void FromString(string txt)
        {
            // Example: "UpdateMode=1,Foo,ExitType=x" sets UpdateMode to 1. It skips "Foo" because
            // that part has no '='. It leaves ExitType unchanged because "x" is not an integer.
            string[] prms = txt.Split(',');
            foreach (string prm in prms)
            {
                string[] vals = prm.Split('=');
                if (vals.Length == 2)
                {
                    int val;
                    switch (vals[0])
                    {
                        case "UpdateMode":
                            if (int.TryParse(vals[1], out val))
                                UpdateMode = (InventoryUpdate)val;
                            break;
                        case "ExitType":
                            if (int.TryParse(vals[1], out val))
                                ExitType = (OrderEType)val;
                            break;
                    }
                }
            }
        }
    }
}
