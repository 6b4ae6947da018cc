/*
 * Reads a private instance field by name through reflection so tests can check a form's controls
 * or view model.
 */
using System.Reflection;

namespace Core.Tests.Support
{
    /// <summary>讀取視窗的私有欄位（控制項、View Model），如同使用者看到的畫面。</summary>
    public static class Private
    {
        public static T Field<T>(object o, string name)
        {
            // Only fields visible on the runtime type are found; for an unknown name GetField
            // returns null and GetValue then throws.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }
    }
}
