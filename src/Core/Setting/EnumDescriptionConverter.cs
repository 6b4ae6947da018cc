/*
 * Converts enum members to their description text and back, for the display and commit path of a
 * bound grid cell.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Core.Setting
{
    /// <summary>
    /// 列舉與其 [Description] 文字互轉。Mono 的 DataGridViewComboBoxCell 不依 DisplayMember/ValueMember 轉換，
    /// 顯示與提交都用繫結屬性的 TypeConverter：標在 View Model 的列舉屬性上
    /// （[TypeConverter(typeof(EnumDescriptionConverter))]），下拉欄就顯示說明文字，選取的項目也存得回去。
    /// </summary>
    public class EnumDescriptionConverter : EnumConverter
    {
        public EnumDescriptionConverter(Type type) : base(type) { }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Other destination types and values that are not enums keep the base behaviour.
            if (destinationType == typeof(string) && value is Enum)
                return ExtLib.Enum.EnumExtension.GetEnumDescription((Enum)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Compares each member's description with the incoming value using Equals, so only an
            // exact match returns that member. Anything else goes to EnumConverter, which parses
            // member names.
            foreach (Enum e in Enum.GetValues(EnumType))
            {
                if (ExtLib.Enum.EnumExtension.GetEnumDescription(e).Equals(value))
                    return e;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
