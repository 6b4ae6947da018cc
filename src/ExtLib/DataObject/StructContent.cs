/*
 * Wraps a value type so data binding can watch it. Every set of Value raises PropertyChanged for
 * "Value", even when the new value equals the old one.
 */
using System.ComponentModel;

namespace ExtLib.DataObject
{
    /// <summary>
    /// 把一個值型別包成可繫結的物件，讓 DataGridView 的欄位繫結到 Value。
    /// </summary>
    public class StructContent<T> : INotifyPropertyChanged where T : struct
    {
        private T _value;

        public event PropertyChangedEventHandler PropertyChanged;

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value"));
            }
        }
    }
}
