/*
 * Edits a single stock setting, the inventory update mode, through two radio buttons bound to one
 * small view model. Loading copies the mode from the shared common setting into the model and
 * clears the dirty flag. Any later model change sets the flag, which enables the save and restore
 * buttons. Saving copies the model back and persists the whole StockSetting through SaveRegistry,
 * restoring reloads the stored value, and closing with unsaved changes asks the user first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Setting.Inventory;

namespace Core.Setting.Stock.Forms
{
    public partial class InventoryUpdateForm : Form
    {
        /// <summary>
        /// Owner of SaveRegistry; only this object is persisted, so edits must reach it through
        /// _commonSetting before saving.
        /// </summary>
        private StockSetting _setting;
        private InventoryCommonSetting _commonSetting;

        private bool _isInventoryCommonChanged;
        /// <summary>
        /// Setting this property rather than the field keeps the save and restore buttons enabled
        /// exactly while there are unsaved edits.
        /// </summary>
        private bool _IsInventoryCommonChanged
        {
            get { return _isInventoryCommonChanged; }
            set
            {
                _isInventoryCommonChanged = value;
                btnCsSave.Enabled = value;
                btnCsCancel.Enabled = value;
            }
        }

        private class InventoryCommonViewModel : AViewModelBase
        {
            private InventoryUpdate _updateMode;
            /// <summary>
            /// The setter raises PropertyChanged even when the value is unchanged, so assigning the
            /// same mode still marks the form as changed.
            /// </summary>
            public InventoryUpdate UpdateMode
            {
                get { return _updateMode; }
                set
                {
                    _updateMode = value;
                    this.OnPropertyChanged("UpdateMode");
                }
            }
        }

        private InventoryCommonViewModel _inventoryModel = new InventoryCommonViewModel();

        public InventoryUpdateForm(StockSetting setting)
        {
            this._setting = setting;
            this._commonSetting = this._setting.InventoryCommonSetting;
            // Must precede the binding setup, because the radio buttons are created here.
            InitializeComponent();
            InitializeInventoryCommonSettingForm();
        }

        #region Display Methods

        private void InitializeInventoryCommonSettingForm()
        {
            // Subscribed before the bindings so that a mode picked by clicking a radio, which
            // reaches the model through the binding's Parse, also sets the changed flag.
            this._inventoryModel.PropertyChanged += OnInventoryCommonModelChanged;

            // Both radios bind to the same member; each shows checked only when UpdateMode equals
            // its own value, so picking HalfAuto writes HalfAuto and the Auto radio re-formats to
            // unchecked.
            this.AddRadioCheckedBinding(rbInventoryUpdateAuto, this._inventoryModel, "UpdateMode", InventoryUpdate.Auto);
            this.AddRadioCheckedBinding(rbInventoryUpdateHalfAuto, this._inventoryModel, "UpdateMode", InventoryUpdate.HalfAuto);
        }

        void OnInventoryCommonModelChanged(object sender, PropertyChangedEventArgs e)
        {
            InventoryCommonModelChanged();
        }

        private void InventoryUpdateForm_Load(object sender, EventArgs e)
        {
            LoadInventoryCommonSetting();
        }

        private void InventoryUpdateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Declining to save keeps the form open with the edit still in place.
            if (!CheckAndSaveSettingChanged())
                e.Cancel = true;
        }

        #endregion

        #region Inventory变更控制

        private void InventoryCommonModelChanged()
        {
            this._IsInventoryCommonChanged = true;
        }

        private void ResetInventoryCommonModelChanged()
        {
            this._IsInventoryCommonChanged = false;
        }

        #endregion

        #region StockSetting <--> StockForm Data Mapping

        private void LoadInventoryCommonSetting()
        {
            // This assignment raises PropertyChanged and sets the changed flag, so the reset below
            // must come after it to leave the form clean.
            _inventoryModel.UpdateMode = _commonSetting.UpdateMode;

            this.ResetInventoryCommonModelChanged();
        }

        private void WriteInventoryCommonSetting()
        {
            // Only updates the in-memory setting; nothing is persisted until SaveSetting runs.
            _commonSetting.UpdateMode = _inventoryModel.UpdateMode;

            this.ResetInventoryCommonModelChanged();
        }

        #endregion

        #region Binding Helpers

        //helper methods:
        private void AddRadioCheckedBinding<T>(RadioButton radio, object dataSource, String dataMember, T trueValue)
        {
            //create a binding to bind radio's Checked property with dataSource.dataMember (expect bool type)
            Binding binding = new Binding(
                 "Checked",
                 dataSource,
                 dataMember,
                 true,
                 DataSourceUpdateMode.OnPropertyChanged);

            //Mono's constructor does not set FormattingEnabled; without it an unchecked radio's bool throws instead of being skipped
            binding.FormattingEnabled = true;

            //parse: control(radio.Checked) --> datasource.dataMember
            binding.Parse += (s, a) => { if ((bool)a.Value) a.Value = trueValue; };

            //format: datasource.dataMember --> control(radio.Checked)
            binding.Format += (s, a) => { a.Value = ((T)a.Value).Equals(trueValue); };

            //set binding
            radio.DataBindings.Add(binding);
        }

        #endregion

        #region Button Actions

        private void btnCsSave_Click(object sender, EventArgs e)
        {
            // The model must be copied into the setting before SaveRegistry, or the registry would
            // receive the old mode.
            WriteInventoryCommonSetting();
            SaveSetting();
        }

        private void btnCsCancel_Click(object sender, EventArgs e)
        {
            // Reloading the stored mode discards the edit and disables both buttons again.
            LoadInventoryCommonSetting();
        }

        #endregion

        #region Setting存档

        private void SaveSetting()
        {
            _setting.SaveRegistry();
        }

        private bool CheckAndSaveSettingChanged()
        {
            // With nothing changed, closing goes ahead without a prompt.
            if (!this._IsInventoryCommonChanged)
                return true;

            // Only Yes or No is offered; No returns false and leaves the edit unsaved.
            DialogResult result = MessageBox.Show("您有尚未儲存的變更，儲存並繼續？", "資料遺失警告", MessageBoxButtons.YesNo);

            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                if (_IsInventoryCommonChanged)
                    WriteInventoryCommonSetting();

                SaveSetting();
                return true;
            }
            else
                return false;
        }

        #endregion
    }
}
