/*
 * Market order handling: place a market order or a price-concession order.
 */
using System.ComponentModel;

namespace Core.Setting.OrderGroupList
{
    public enum MarketOrderType
    {
        [Description("委託-市價")]
        OrderMarket,
        [Description("委託-讓價")]
        OrderAllowance
    }
}
