/*
 * Marks a property as derived from the named property. AllowMultiple lets one property list
 * several sources, and the attribute itself only stores the name.
 */
using System;

namespace ExtLib.PropertyChanged
{
    /// <summary>
    /// 標示此屬性的值由另一個屬性推得：OnPropertyChangedExt(propertyName) 會一併通知此屬性變更。
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class ChangeDependOnAttribute : Attribute
    {
        public string PropertyName { get; }

        public ChangeDependOnAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }
    }
}
