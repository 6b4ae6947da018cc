/*
 * Contract for setting items that convert to and from a string form.
 */
namespace Core.Setting
{
    public interface ISettingItemSerializable
    {
        void FromString(string str);
        string ToSerialize();
    }
}
