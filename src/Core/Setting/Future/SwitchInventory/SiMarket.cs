/*
 * Switch-inventory market choice, labelled by Description: Taiwan futures or foreign futures.
 */
using System.ComponentModel;

namespace Core.Setting.Future.SwitchInventory
{
    public enum SiMarket
    {
        [Description("台灣期貨")]
        TwFut,
        [Description("國外期貨")]
        FrFut
    }
}
