/*
 * Which price is returned: the actual price or the order price.
 */
using System.ComponentModel;

namespace Core.Setting.OrderGroupList
{
    public enum ReturnPriceType
    {
        [Description("實際價格")]
        TruePrice,
        [Description("委託價格")]
        OrderPrice
    }
}
