/*
 * Wraps one value as a combo box item whose text comes from Display.
 */
using System;

namespace Core.Setting
{
    /// <summary>
    /// 下拉選單的一個項目（DisplayMember "Display"、ValueMember "Value"）：列舉顯示其 [Description]，其他型別顯示 ToString()。
    /// </summary>
    public class ComboBoxModelExt<T>
    {
        public T Value { get; }

        public string Display
        {
            get
            {
                // The type test works on the boxed generic value, so any enum type shows its
                // description. A null value that is not an enum shows an empty string.
                if (Value is Enum)
                    return ExtLib.Enum.EnumExtension.GetEnumDescription(Value as Enum);
                return Value == null ? "" : Value.ToString();
            }
        }

        public ComboBoxModelExt(T value)
        {
            Value = value;
        }

        public override string ToString()
        {
            return Display;
        }
    }
}
