/*
 * Provides two enum helpers: a flag test on values widened to 64-bit integers, and a Description
 * lookup that falls back to the member name.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace ExtLib.Enum
{
    public static class EnumExtension
    {
        /// <summary>
        /// 旗標列舉是否含有 flag 的每一個位元。
        /// </summary>
        public static bool IsContain<T>(this T value, T flag) where T : struct, IConvertible
        {
            // A zero flag always gives true.
            long v = Convert.ToInt64(value), f = Convert.ToInt64(flag);
            return (v & f) == f;
        }

        /// <summary>
        /// 取得列舉值的 [Description] 文字；沒有標示時回傳列舉名稱。
        /// </summary>
        public static string GetEnumDescription(System.Enum value)
        {
            // A value that names no single member, such as a combination of flags, finds no field
            // and returns ToString.
            FieldInfo field = value.GetType().GetField(value.ToString());
            DescriptionAttribute attr = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
            return attr == null ? value.ToString() : attr.Description;
        }
    }
}
