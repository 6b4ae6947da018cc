/*
 * Automatic market order handling: turn the order into a market order or into a cancel.
 */
using System.ComponentModel;

namespace Core.Setting.OrderGroupList
{
    public enum EAutoMarketOrderMode
    {
        [Description("轉為市價單")]
        TurnMarket,
        [Description("轉為取消單")]
        TurnCancel
    }
}
