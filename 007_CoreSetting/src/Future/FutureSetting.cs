using Microsoft.Win32;

namespace Core.Setting.Future
{
    /// <summary>
    /// 期貨模組的設定，存在登錄檔的 Future 之下。
    /// </summary>
    public partial class FutureSetting : BaseSetting
    {
        public FutureSetting()
            : base("Future", "期")
        { }

        /// <summary>每個模組一行：X.FromString(GetValue(key, "X", ""));</summary>
        protected override void LoadModules(RegistryKey key)
        {
        }

        /// <summary>每個模組一行：key.SetValue("X", X.ToSerialize());</summary>
        protected override void SaveModules(RegistryKey key)
        {
        }
    }
}
