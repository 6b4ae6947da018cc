using Core.Setting.Future.StrikePrice;
using Core.Setting.OrderAccount;
using Core.Setting.SymbolGroup;
using Microsoft.Win32;

namespace Core.Setting.Future
{
    /// <summary>
    /// 期貨模組的設定，存在登錄檔的 Future 之下。
    /// </summary>
    public partial class FutureSetting : BaseSetting
    {
        /// <summary> 下單模組 </summary>
        public OrderGroupList.OrderGroupList OrderGroupList { get; } = new OrderGroupList.OrderGroupList();
        /// <summary> 履約價模組 </summary>
        public StrikePriceModeGroup StrikePriceModeGroup { get; } = new StrikePriceModeGroup();
        /// <summary> 商品模組 </summary>
        public SymbolGroupList SymbolGroupList { get; } = new SymbolGroupList();
        /// <summary> 帳號模組 </summary>
        public OrderAccountGroupList OrderAccountGroupList { get; } = new OrderAccountGroupList();

        public FutureSetting()
            : base("Future", "期")
        { }

        /// <summary>每個模組一行：X.FromString(GetValue(key, "X", ""));</summary>
        protected override void LoadModules(RegistryKey key)
        {
            OrderGroupList.FromString(GetValue(key, "OrderGroupList", ""));
            StrikePriceModeGroup.FromString(GetValue(key, "StrikePriceModeGroup", ""));
            SymbolGroupList.FromString(GetValue(key, "SymbolGroupList", ""));
            OrderAccountGroupList.FromString(GetValue(key, "OrderAccountGroupList", ""));
        }

        /// <summary>每個模組一行：key.SetValue("X", X.ToSerialize());</summary>
        protected override void SaveModules(RegistryKey key)
        {
            key.SetValue("OrderGroupList", OrderGroupList.ToSerialize());
            key.SetValue("StrikePriceModeGroup", StrikePriceModeGroup.ToSerialize());
            key.SetValue("SymbolGroupList", SymbolGroupList.ToSerialize());
            key.SetValue("OrderAccountGroupList", OrderAccountGroupList.ToSerialize());
        }
    }
}
