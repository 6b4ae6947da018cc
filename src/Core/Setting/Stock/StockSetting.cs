/*
 * Settings for the stock side, kept under the "Stock" subkey. There are no modules of its own, so
 * loading and saving do nothing here. AccMarkets limits accounts to the Taiwan and US stock flags
 * combined.
 */
using Core.BaseBroker;
using Microsoft.Win32;

namespace Core.Setting.Stock
{
    /// <summary>
    /// 證券模組的設定，存在登錄檔的 Stock 之下。
    /// </summary>
    public class StockSetting : BaseSetting
    {
        public StockSetting()
            : base("Stock", "證")
        { }

        protected override AccMarket AccMarkets
        {
            get { return AccMarket.TW_STOCK_Account | AccMarket.US_STOCK_Account; }
        }

        public void ShowInventoryUpdateFormDialog()
        {
            // Shows the inventory update dialog modally for this stock setting.
            new Forms.InventoryUpdateForm(this).ShowDialog();
        }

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
