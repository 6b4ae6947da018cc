/*
 * Member names appear in the keys built by InventoryState.MakeInventoryKey, so renaming a member
 * changes those keys.
 */
using System.ComponentModel;

namespace Core.Setting.Inventory
{
    /// <summary>
    /// 庫存種類，部位的鍵之一；描述是庫存視窗「種類」下拉選單與「庫存種類」欄的文字。
    /// 券商回報的庫存與成交都記在「一般」，「當沖」由人工維護。
    /// </summary>
    public enum InventoryKind
    {
        [Description("一般")]
        Normal,
        [Description("當沖")]
        DayTrade
    }
}
