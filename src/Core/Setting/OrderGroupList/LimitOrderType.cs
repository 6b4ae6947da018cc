/*
 * Limit order handling: place a limit order, or wash either with a price concession or at market.
 */
using System.ComponentModel;

namespace Core.Setting.OrderGroupList
{
    public enum LimitOrderType
    {
        [Description("委託-限價")]
        OrderLimit,
        [Description("洗價-讓價")]
        WashAllowance,
        [Description("洗價-市價")]
        WashMarket
    }
}
