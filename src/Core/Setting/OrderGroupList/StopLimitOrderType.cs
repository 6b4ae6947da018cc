/*
 * Stop-limit order handling: place a stop-limit order or wash with a price concession.
 */
using System.ComponentModel;

namespace Core.Setting.OrderGroupList
{
    public enum StopLimitOrderType
    {
        [Description("委託-停限")]
        OrderStopLimit,
        [Description("洗價-讓價")]
        WashAllowance
    }
}
