/*
 * Setting category: Stock, Future, or None.
 */
namespace Core.Setting
{
    public enum SettingType
    {
        Stock,
        Future,
        None
    }
}
