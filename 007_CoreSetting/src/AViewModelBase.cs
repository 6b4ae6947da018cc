using ExtLib.PropertyChanged;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Core.Setting
{
    /// <summary>
    /// 設定視窗的 View Model 基底：屬性變更時通知繫結。
    /// </summary>
    public abstract class AViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// 通知 name 變更，並通知所有標示 [ChangeDependOn(name)] 的屬性一併變更。
        /// </summary>
        protected void OnPropertyChangedExt(string name)
        {
            OnPropertyChanged(name);

            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (property.GetCustomAttributes<ChangeDependOnAttribute>().Any(a => a.PropertyName == name))
                    OnPropertyChanged(property.Name);
            }
        }
    }
}
