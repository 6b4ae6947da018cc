/*
 * Stop order handling: place a stop order, or wash either with a price concession or at market.
 */
using System.ComponentModel;

namespace Core.Setting.OrderGroupList
{
    public enum StopOrderType
    {
        [Description("委託-停止")]
        OrderStop,
        [Description("洗價-讓價")]
        WashAllowance,
        [Description("洗價-市價")]
        WashMarket
    }
}
