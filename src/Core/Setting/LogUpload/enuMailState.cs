/*
 * Mail sending states with explicit values starting at 1, so 0 matches no member.
 */
namespace Core.Setting.LogUpload
{
    public enum enuMailState
    {
        None = 1,
        Sending = 2,
        Success = 3,
        Cancel = 4,
        Error = 5
    }
}
