/*
 * Wash direction values: Up, Down, and a third value, Unknow.
 */
namespace Core.Setting
{
    public enum EWashDirection
    {
        Up,
        Down,
        Unknow
    }
}
