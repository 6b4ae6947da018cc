/*
 * Inventory-switch status codes, each labelled by a Description: idle, zero quantity, module not
 * found, old-contract switch date not found, unsupported, normal day, switch day, past switch day,
 * or new contract start.
 */
using System.ComponentModel;

namespace Core.Setting.Inventory
{
    public enum EInventoryStatus
    {
        [Description("")]
        Idle,
        [Description("數量0,不用轉倉")]
        Qty0,
        [Description("找不到模組")]
        NoModule,
        [Description("找不到舊約轉倉日")]
        NoDeliveryMonth,
        [Description("不支援轉倉")]
        NotSupport,
        [Description("一般交易日")]
        Normal,
        [Description("今日為轉倉日")]
        SwitchDay,
        [Description("已超過轉倉日")]
        OverSwitchDay,
        [Description("今日為新約開始日")]
        NewStart
    }
}
