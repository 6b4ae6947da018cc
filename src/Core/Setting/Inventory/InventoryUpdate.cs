/*
 * Inventory update mode, automatic or semi-automatic, with Description labels.
 */
using System.ComponentModel;

namespace Core.Setting.Inventory
{
    public enum InventoryUpdate
    {
        [Description("自動")]
        Auto,
        [Description("半自動")]
        HalfAuto
    }
}
