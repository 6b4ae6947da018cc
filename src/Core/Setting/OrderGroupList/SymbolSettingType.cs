/*
 * Symbol setting kinds: None, SwitchMonth, StrikePrice or GroupSymbol.
 */
namespace Core.Setting.OrderGroupList
{
    public enum SymbolSettingType
    {
        None,
        SwitchMonth,
        StrikePrice,
        GroupSymbol
    }
}
