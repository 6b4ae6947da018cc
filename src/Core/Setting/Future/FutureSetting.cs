/*
 * Keeps the futures-side settings modules and moves each one to and from a registry value with the
 * same name, as serialized text. LoadModules parses every module from its stored string and treats
 * a missing value as an empty string. It then re-resolves the current order symbols, so order
 * settings that name their month through a switch-month module see the data just loaded.
 * SaveModules writes the same six names, so any module added to one method must be added to the
 * other under exactly the same name.
 */
using System.Linq;
using Core.Setting.Future.Forms;
using Core.Setting.Future.StrikePrice;
using Core.Setting.Future.SwitchInventory;
using Core.Setting.Future.SwitchMonth;
using Core.Setting.OrderAccount;
using Core.Setting.OrderGroupList;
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
        /// <summary> 交易月份模組 </summary>
        public SwitchMonthGroupList SwitchMonthGroupList { get; } = new SwitchMonthGroupList();
        /// <summary> 轉倉設定 </summary>
        public SwitchInventoryGroup SwitchInventoryGroup { get; } = new SwitchInventoryGroup();

        /// <summary>
        /// Passes "Future" as the name of the registry subkey that, per the class summary, holds
        /// these values.
        /// </summary>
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
            SwitchMonthGroupList.FromString(GetValue(key, "SwitchMonthGroupList", ""));
            SwitchInventoryGroup.FromString(GetValue(key, "SwitchInventoryGroup", ""));
            // This runs last because it reads both the order settings and SwitchMonthGroupList,
            // and both have just been replaced by the lines above.
            UpdateCurrentOrderSettingSymbol();
        }

        /// <summary>每個模組一行：key.SetValue("X", X.ToSerialize());</summary>
        protected override void SaveModules(RegistryKey key)
        {
            key.SetValue("OrderGroupList", OrderGroupList.ToSerialize());
            key.SetValue("StrikePriceModeGroup", StrikePriceModeGroup.ToSerialize());
            key.SetValue("SymbolGroupList", SymbolGroupList.ToSerialize());
            key.SetValue("OrderAccountGroupList", OrderAccountGroupList.ToSerialize());
            key.SetValue("SwitchMonthGroupList", SwitchMonthGroupList.ToSerialize());
            key.SetValue("SwitchInventoryGroup", SwitchInventoryGroup.ToSerialize());
        }

        /// <summary>
        /// 依交易月份模組重新取得下單模組中以 %模組% 指定月份的商品目前的下單商品。
        /// </summary>
        public void UpdateCurrentOrderSettingSymbol()
        {
            // Walks every order group in the list. Only the symbol modifiers change; the groups
            // and their setting lists are left as they are.
            foreach (global::OrderGroup group in OrderGroupList.Values)
            {
                // Default settings and per-symbol settings are handled alike. A setting whose
                // SymbolMod is null is skipped by the null-conditional call.
                foreach (OrderSetting setting in group.DefaultSetting.Concat(group.Settings))
                    setting.SymbolMod?.TryUpdateSymbolName(SwitchMonthGroupList);
            }
        }

        public void ShowSwitchMonthFormDialog()
        {
            // The form gets this instance so it can edit the modules directly, and it is disposed
            // when the modal dialog closes. Callers that keep state derived from the modules must
            // refresh it afterwards, as MainForm does.
            using (SwitchMonthForm form = new SwitchMonthForm(this))
                form.ShowDialog();
        }
    }
}
