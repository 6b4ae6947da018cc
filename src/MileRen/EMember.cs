/*
 * Membership level; Unknow is the default, zero-valued member.
 */
namespace MileRen
{
    public enum EMember
    {
        Unknow,
        General,
        VIP
    }
}
