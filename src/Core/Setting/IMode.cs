/*
 * A serializable setting item that can also add and delete modes by name.
 */
namespace Core.Setting
{
    public interface IMode : ISettingItemSerializable
    {
        void Add(string modeName);
        void Delete(string modeName);
    }
}
