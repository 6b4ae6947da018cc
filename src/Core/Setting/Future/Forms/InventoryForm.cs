/*
 * Shows the futures inventory states held by a FutureSetting in a live grid, and lets an operator
 * edit them in a modal pass on the same form instance. The grid is backed by a DataTable.
 * LoadInventoryList rebuilds that table from the group's state list, and between rebuilds the
 * per-state PropertyChanged handlers patch single cells; reads of the states and writes to the
 * table take the setting's shared lock. Opening the editor hides the form, switches EditMode on
 * (which unsubscribes those handlers) and shows the form again with ShowDialog. In the editor, the
 * account, kind and symbol inputs feed a view model whose every change re-evaluates the Goto, Add
 * and re-key buttons. Closing only hides the form, so the instance, its table and its
 * subscriptions last across showings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.Setting.Inventory;
using ExtLib.PropertyChanged;



using WinFormExtLib.DataGridViewExt;
using ExtLib.Enum;

namespace Core.Setting.Future.Forms
{
    public class InventoryForm : Form
    {
        /// <summary>
        /// Binding source for the two header labels and the editor's inputs. Every setter raises a
        /// change notification, which reaches both the bound controls and OnModelPropertyChanged.
        /// UpdateMethod and ExitType raise theirs through the Ext notifier, and the two display
        /// strings are tied to them with ChangeDependOn.
        /// </summary>
        class InventoryFormViewModel : AViewModelBase
        {
            private AccRec _account;

            /// <summary>
            /// Two-way bound to the SelectedValue of cbAccRec, and also written from the selected
            /// grid row in edit mode. Null means no account, and CheckAndChangeButtonsStatus then
            /// enables nothing while no row matches.
            /// </summary>
            public AccRec Account
            {
                get { return _account; }
                set { _account = value; OnPropertyChanged("Account"); }
            }

            private InventoryKind _kind;
            /// <summary>
            /// Bound to cbInvKind without formatting. Like Account, it is overwritten from the grid
            /// row that becomes current in edit mode.
            /// </summary>
            public InventoryKind InventoryKind
            {
                get { return _kind; }
                set { _kind = value; OnPropertyChanged("InventoryKind"); }
            }

            private string _symbolCode;
            /// <summary>
            /// Raw text from tbSymbolKey. It is parsed into a Symbol only when Goto, re-key or Add
            /// is clicked. The button rules compare this text as is with each state's SymbolCode.
            /// </summary>
            public string SymbolCode
            {
                get { return _symbolCode; }
                set { _symbolCode = value; OnPropertyChanged("SymbolCode"); }
            }

            private InventoryUpdate _updateMethod;
            /// <summary>
            /// Only LoadInventoryCommonSetting writes this, copying
            /// InventoryCommonSetting.UpdateMode, so the label changes only on Load and after the
            /// settings dialog.
            /// </summary>
            public InventoryUpdate UpdateMethod
            {
                get { return _updateMethod; }
                set { _updateMethod = value; OnPropertyChangedExt("UpdateMethod"); }
            }

            /// <summary>
            /// The label binds to this text, not to UpdateMethod. The ChangeDependOn attribute ties
            /// it to UpdateMethod, whose setter uses the Ext notifier. Any other update mode shows
            /// the placeholder text.
            /// </summary>
            [ChangeDependOn("UpdateMethod")]
            public string UpdateStr
            {
                get
                {
                    // Example: HalfAuto returns the second text. Before LoadInventoryCommonSetting
                    // has run, the label keeps the designer's placeholder text.
                    switch (this.UpdateMethod)
                    {
                        case InventoryUpdate.Auto:
                            return "全自動：啟動自動交易時更新庫存 + 成交後更新庫存";
                        case InventoryUpdate.HalfAuto:
                            return "半自動：人工維護起始庫存 + 成交後更新庫存";
                        default:
                            return "[庫存更新方式]";
                    }
                }
            }

            /// <summary>
            /// Starts as ROD, which shows the placeholder until LoadInventoryCommonSetting copies
            /// the configured exit type in.
            /// </summary>
            private OrderEType _exitType = OrderEType.ROD;
            public OrderEType ExitType
            {
                get { return _exitType; }
                set { _exitType = value; OnPropertyChangedExt("ExitType"); }
            }

            [ChangeDependOn("ExitType")]
            public string ExitTypeStr
            {
                get
                {
                    // Only EndSession shows the enum description. Any other exit type, including
                    // the default ROD, shows the placeholder text.
                    if (this.ExitType == OrderEType.EndSession)
                        return EnumExtension.GetEnumDescription(this.ExitType);
                    else
                        return "[舊約平倉單交易型態]";
                }
            }
        }

        /// <summary>
        /// Name of the hidden column that holds InventoryState.Key, which is the only link from a
        /// grid row back to its state.
        /// </summary>
        private const string ROW_DATA_KEY = "#RowDataKey";

        /// <summary>
        /// Supplies the states, the accounts and the persistence calls. Its _lock object guards
        /// every read of the state list and every change to the grid table made in this form,
        /// including those made by the cell handlers that run on the UI thread.
        /// </summary>
        private FutureSetting _setting;

        private InventoryCommonSetting _inventoryCommonSetting;
        private InventoryGroup _inventoryGroup;
        /// <summary>
        /// Fetched once in the constructor and never fetched again. Rebuilds, lookups and the
        /// button rules all read this reference, so they see later adds and removes only as far as
        /// this collection reflects them.
        /// </summary>
        private ReadOnlyCollection<InventoryState> _inventoryStateList;

        /// <summary>
        /// Written only by EditMode. It gates the button rules, the copying from row to model,
        /// CurrentToRow, the two Quantity edit handlers, and whether states reported as added are
        /// subscribed.
        /// </summary>
        private bool _isEditMode { get; set; }

        InventoryFormViewModel _model = new InventoryFormViewModel();
        /// <summary>
        /// Replaced by PresetDataTable, which then makes the new table the grid's DataSource, so
        /// this initial instance is never bound.
        /// </summary>
        DataTable _dgvinventoryDataTable = new DataTable();

        /// <summary>
        /// Filled once in InitializeForm from the InventoryKind values. It is a plain List because
        /// it does not change after cbInvKind is bound to it.
        /// </summary>
        private List<ComboBoxModelExt<InventoryKind>> _inventoryKinds = new List<ComboBoxModelExt<InventoryKind>>();
        /// <summary>
        /// A BindingList, so LoadAccRecList can clear and refill it while cbAccRec stays bound and
        /// follows each change.
        /// </summary>
        private BindingList<ComboBoxModelExt<AccRec>> _accList = new BindingList<ComboBoxModelExt<AccRec>>();

        /// <summary>
        /// The setting must already hold InventoryCommonSetting and InventoryGroup, because both
        /// are dereferenced before any control exists.
        /// </summary>
        public InventoryForm(FutureSetting setting)
        {
            _setting = setting;

            _inventoryCommonSetting = _setting.InventoryCommonSetting;
            _inventoryGroup = _setting.InventoryGroup;
            // Subscribed before the controls exist. The handler only updates subscriptions and the
            // table, and the table is created in InitializeForm.
            _inventoryGroup.OnInventoryCollectionChanged += InventoryGroup_OnInventoryCollectionChanged;
            _inventoryStateList = _inventoryGroup.InventoryList;


            // InitializeComponent has to run first. InitializeForm binds the designer's controls
            // and replaces the grid's columns.
            InitializeComponent();
            this.InitializeForm();

            Test_Button.Enabled = false;
            Test_Button.Visible = false;
        }

        private void InitializeForm()
        {
            // The whole setup runs under the setting's lock, because PresetDataTable binds the
            // grid to the same table that the state handlers write into.
            lock(_setting._lock)
            {
                // Subscribed before the bindings are added. Values that binding pushes into the
                // model then reach CheckAndChangeButtonsStatus, which returns at once outside edit
                // mode.
                _model.PropertyChanged += OnModelPropertyChanged;

                // UI::DataGridView
                this.PresetDataTable();

                // UI::Label::UpdateStr
                this.lbInventoryUpdate.DataBindings.Add("Text", _model, "UpdateStr", false, DataSourceUpdateMode.OnPropertyChanged);

                // UI::Label::ExitTypeStr
                this.lbExitType.DataBindings.Add("Text", _model, "ExitTypeStr", false, DataSourceUpdateMode.OnPropertyChanged);

               

                // UI::ComboBox::cbAccRec
                this.cbAccRec.DisplayMember = "Display";
                this.cbAccRec.ValueMember = "Value";
                // Formatting-enabled: under Mono a list of one account has no selection when the combo
                // box is created, and the null it then writes back is skipped instead of thrown.
                this.cbAccRec.DataBindings.Add("SelectedValue", _model, "Account", true, DataSourceUpdateMode.OnPropertyChanged);
                // The list is still empty at this point. LoadAccRecList fills it on Load and again
                // each time the editor opens.
                this.cbAccRec.DataSource = this._accList;

                // UI::ComboBox::cbInvKind
                this._inventoryKinds.Clear();
                // One entry per value of InventoryKind, in the order Enum.GetValues returns them,
                // so every kind can be chosen whether or not a state uses it.
                var inventoryKinds = Enum.GetValues(typeof(InventoryKind))
                    .Cast<InventoryKind>().Select(e =>
                    {
                        return new ComboBoxModelExt<InventoryKind>(e);
                    });
                this._inventoryKinds.AddRange(inventoryKinds);

              
                this.cbInvKind.DisplayMember = "Display";
                this.cbInvKind.ValueMember = "Value";
                this.cbInvKind.DataSource = this._inventoryKinds;
                // Unlike cbAccRec, DataSource is set before the binding here, and formatting is
                // off, so SelectedValue is written back as the enum value itself.
                this.cbInvKind.DataBindings.Add("SelectedValue", _model, "InventoryKind", false, DataSourceUpdateMode.OnPropertyChanged);

                // UI::TextBox::tbSymbolKey
                this.tbSymbolKey.DataBindings.Add("Text", _model, "SymbolCode", true, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        #region Form Event

        /// <summary>
        /// Runs when the form is first shown. The steps are: accounts, then header labels, then the
        /// grid, then the subscriptions. The last step rebuilds the grid a second time through the
        /// collection handler.
        /// </summary>
        void InventoryForm_Load(object sender, EventArgs e)
        {
            LoadAccRecList();
            LoadInventoryCommonSetting();

            LoadInventoryList();

            // Puts the per-state subscriptions into the state that matches the current mode, using
            // the same rule as EditMode.
            if (!this._isEditMode)
                InventoryGroup_OnInventoryCollectionChanged(this._inventoryStateList.ToArray(), new InventoryState[0]);
            else
                InventoryGroup_OnInventoryCollectionChanged(new InventoryState[0], this._inventoryStateList.ToArray());
        }

        /// <summary>
        /// Closing only cancels and hides, so this instance, its grid and its event subscriptions
        /// stay alive and the form can be shown again. Close() in btnSaveEdit_Click also comes
        /// through here, and hiding the modal form is what ends the ShowDialog call in
        /// btn_ModifyInventory_Click.
        /// </summary>
        void InventoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }

        #endregion

        /// <summary>
        /// Besides the group's own event, Load and EditMode call this directly, passing the whole
        /// state list as either the adds or the removes.
        /// </summary>
        void InventoryGroup_OnInventoryCollectionChanged(InventoryState[] adds, InventoryState[] removes)
        {
            lock(_setting._lock)
            {
                // The subscription is removed before it is added, so a state that is reported
                // again, or resubscribed when leaving edit mode, ends up with exactly one handler.
                // States added or re-keyed in edit mode stay unsubscribed until it ends.
                foreach (var item in adds)
                {
                    item.PropertyChanged -= OnInventoryStatePropertyChanged;
                    if (!this._isEditMode)
                        item.PropertyChanged += OnInventoryStatePropertyChanged;
                }

                foreach (var item in removes)
                {
                    // Removed states are unsubscribed in either mode, so a state dropped from the
                    // group stops patching the table.
                    item.PropertyChanged -= OnInventoryStatePropertyChanged;
                }
            }

            // Runs outside this lock because LoadInventoryList takes the lock itself, and may
            // first re-post itself to the UI thread.
            this.LoadInventoryList();
        }

        void OnInventoryStatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // State changes can be raised on other threads, so the handler re-posts itself to the
            // UI thread and returns before it touches the table. When the window handle does not
            // exist the update is dropped.
            if (this.InvokeRequired)
            {
                try
                {
                    if (this != null)
                    {
                        // The re-posted call carries the same sender and args, so the property is
                        // read by reflection when the call runs on the UI thread, not when the
                        // event was raised.
                        this.BeginInvoke(new Action(() => { OnInventoryStatePropertyChanged(sender, e); }));
                    }
                }
                catch
                {

                }
                return;
            }

            lock(_setting._lock)
            {
                // The changed property is read by reflection and copied only into a column whose
                // name matches the property name. Unknown names, properties with no such column,
                // rows whose key is not in the table, and null values are ignored, so a value that
                // becomes null leaves the old cell text in place.
                PropertyInfo property = string.IsNullOrEmpty(e.PropertyName) ? null : sender.GetType().GetProperty(e.PropertyName);
                if (property == null)
                    return;
                object newValue = property.GetValue(sender, null);
                // The row is found by a linear scan that compares each hidden key cell with
                // InventoryState.Key, so each event costs one pass over the table.
                var eventRow = this._dgvinventoryDataTable.Rows.Cast<DataRow>()
                    .Where(r => r[ROW_DATA_KEY].ToString().Equals(((InventoryState)sender).Key))
                    .FirstOrDefault();

                var eventColumn = this._dgvinventoryDataTable.Columns.Cast<DataColumn>()
                    .Where(c => c.ColumnName.Equals(e.PropertyName))
                    .FirstOrDefault();

                if (eventRow == null || newValue == null || eventColumn == null)
                    return;

                // The cell is written by column index under the lock, so it cannot interleave with
                // a rebuild in LoadInventoryList.
                eventRow.SetField(this._dgvinventoryDataTable.Columns.IndexOf(eventColumn), newValue);
            }           
        }

        /// <summary>
        /// Every change to the model re-evaluates the buttons, including the account, kind and
        /// symbol changes made by selecting a row or typing.
        /// </summary>
        void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.CheckAndChangeButtonsStatus();
        }

        /// <summary>
        /// The DataTable column order must match the argument order of Rows.Add in
        /// LoadInventoryList. Column names also have to equal InventoryState property names for
        /// OnInventoryStatePropertyChanged to find them.
        /// </summary>
        private void PresetDataTable()
        {
            // Only InitializeForm calls this. It sets up eleven string columns, and the last of
            // them holds the key.
            this._dgvinventoryDataTable = new DataTable();
            this._dgvinventoryDataTable.Columns.Add("Account", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("SymbolCode", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("KindText", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("SideText", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("Quantity", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("BookingQuantity", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("MonthModel", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("SwitchTime", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("StateText", typeof(string));
            this._dgvinventoryDataTable.Columns.Add("Message", typeof(string));
            this._dgvinventoryDataTable.Columns.Add(ROW_DATA_KEY, typeof(string));

            // The designer columns are removed so that binding the DataTable generates one column
            // per table column instead.
            this.dgvInventory.Columns.Clear();

            this.dgvInventory.DataSource = this._dgvinventoryDataTable;
            // Attached after the first bind. The first column setup comes from the direct
            // PresetColumns call below, and this handler serves only later regenerations.
            this.dgvInventory.DataBindingComplete += dgvInventory_DataBindingComplete;
            this.PresetColumns();
        }

        /// <summary>
        /// Mono's DataGridView generates the table's columns again, visible, when the window is
        /// shown and when the table is cleared. It keeps the button column in front and generates
        /// no Message column, as the button column binds it; named Message, the button column is
        /// replaced as the generated one was, and the columns are set up again.
        /// </summary>
        private void dgvInventory_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // After PresetColumns the key column is hidden. A visible key column therefore means
            // the columns were generated again, and an ordinary rebind returns here.
            if (!this.dgvInventory.Columns[ROW_DATA_KEY].Visible)
                return;
            // Single throws unless exactly one button column exists. Renaming it to Message makes
            // PresetColumns remove it and append a fresh button column.
            this.dgvInventory.Columns.OfType<DataGridViewDisableButtonColumn>().Single().Name = "Message";
            this.PresetColumns();
        }

        /// <summary>
        /// Looks up the generated columns by name, and those names equal the DataTable column
        /// names, so renaming a table column means renaming it here as well.
        /// </summary>
        private void PresetColumns()
        {
            // #Role: Column Header
            this.dgvInventory.Columns["Account"].HeaderText = "帳戶";
            this.dgvInventory.Columns["SymbolCode"].HeaderText = "商品ID";
            this.dgvInventory.Columns["KindText"].HeaderText = "庫存種類";
            this.dgvInventory.Columns["SideText"].HeaderText = "買/賣";
            this.dgvInventory.Columns["Quantity"].HeaderText = "庫存數量";
            this.dgvInventory.Columns["BookingQuantity"].HeaderText = "預扣數量";
            this.dgvInventory.Columns["MonthModel"].HeaderText = "轉倉交易月份模組";
            this.dgvInventory.Columns["SwitchTime"].HeaderText = "轉倉時間";
            this.dgvInventory.Columns["StateText"].HeaderText = "狀態";


            // The generated Message column is replaced by a button column bound through
            // DataPropertyName, so each row's message is shown as a clickable button. This column
            // is appended after the hidden key column.
            this.dgvInventory.Columns.RemoveAt(this.dgvInventory.Columns["Message"].Index);
            DataGridViewDisableButtonColumn disableColumn = new DataGridViewDisableButtonColumn();
            disableColumn.HeaderText = "作業/訊息";
            disableColumn.ValueType = typeof(string);
            disableColumn.DataPropertyName = "Message";

            this.dgvInventory.Columns.Add(disableColumn);
            this.dgvInventory.Columns[ROW_DATA_KEY].Visible = false;

            // Widths are set by position. Once Message is removed and the button column appended,
            // the hidden key column sits at index 9 and the button column at index 10, so index 9
            // gets no width.
            this.dgvInventory.Columns[0].Width = 190;
            this.dgvInventory.Columns[1].Width = 100;
            this.dgvInventory.Columns[2].Width = 100;
            this.dgvInventory.Columns[3].Width = 55;
            this.dgvInventory.Columns[4].Width = 80;
            this.dgvInventory.Columns[5].Width = 80;
            this.dgvInventory.Columns[6].Width = 130;
            this.dgvInventory.Columns[7].Width = 100;
            this.dgvInventory.Columns[8].Width = 100;
            this.dgvInventory.Columns[10].Width = 110;

            // Every column starts read-only. EditMode unlocks only Quantity, and only while
            // editing.
            foreach (DataGridViewColumn item in this.dgvInventory.Columns)
            {
                // This runs on every regeneration too, so ReadOnly is set again each time and
                // Quantity follows the current edit mode.
                item.ReadOnly = true;
            }
            this.dgvInventory.Columns["Quantity"].ReadOnly = !this._isEditMode;
        }

        private void LoadInventoryList()
        {
            // Called from collection-change events that may arrive off the UI thread, so the call
            // is re-posted. The table is cleared and rebuilt completely each time.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(this.LoadInventoryList));
                return;
            }

            lock(_setting._lock)
            {
                // Clearing and refilling under the lock keeps a cell update from
                // OnInventoryStatePropertyChanged from landing between the two steps.
                this._dgvinventoryDataTable.Rows.Clear();
                foreach (var item in this._inventoryStateList)
                {
                    // The argument order must match the columns set in PresetDataTable. Key goes
                    // last, into the hidden column.
                    this._dgvinventoryDataTable.Rows.Add(
                        item.Account,
                        item.SymbolCode,
                        item.KindText,
                        item.SideText,
                        item.Quantity,
                        item.BookingQuantity,
                        item.MonthModel,
                        item.SwitchTime,
                        item.StateText,
                        item.Message,
                        item.Key
                    );
                }
            }
        }

        /// <summary>
        /// Called on Load and again each time the editor opens, so accounts the setting loaded in
        /// the meantime appear in the combo box.
        /// </summary>
        private void LoadAccRecList()
        {
            lock(_setting._lock)
            {
                // The accounts are reloaded from the setting and the BindingList is rebuilt.
                // Because BindingList raises change notifications, the account combo box refreshes
                // itself.
                this._accList.Clear();
                this._setting.LoadAccList();
                // Only accounts that pass the setting's IsOwnAccount check are listed.
                foreach (var item in this._setting.AccList.Where(this._setting.IsOwnAccount))
                {
                    this._accList.Add(new ComboBoxModelExt<AccRec>(item));
                }
            }
        }

        /// <summary>
        /// Switches the form between the read-only view and the editor. pTop holds the settings,
        /// clear-zero and modify buttons; pBottom holds the inputs and the save button. Exactly one
        /// of the two panels is visible.
        /// </summary>
        private void EditMode(bool editing)
        {
            this._isEditMode = editing;
            this.pTop.Visible = !editing;
            this.pBottom.Visible = editing;
            this.pBottom.Enabled = editing;
            this.btnSaveEdit.Visible = editing;
            this.btn_ClearZero.Visible = !editing;
            this.btn_ModifyInventory.Enabled = !editing;
            this.btn_ChangeSetting.Visible = !editing;

            lock(_setting._lock)
            {
                // Only Quantity is unlocked. PresetColumns applies the same rule whenever the
                // columns are generated again.
                this.dgvInventory.Columns["Quantity"].ReadOnly = !editing;
            }

            // Outside edit mode every state is subscribed, so live changes go straight into the
            // grid cells. In edit mode every state is unsubscribed, so background updates cannot
            // overwrite a quantity the operator is typing. Either way the handler then rebuilds
            // the whole table.
            if (!this._isEditMode)
                InventoryGroup_OnInventoryCollectionChanged(this._inventoryStateList.ToArray(), new InventoryState[0]);
            else
                InventoryGroup_OnInventoryCollectionChanged(new InventoryState[0], this._inventoryStateList.ToArray());
        }

        /// <summary>
        /// 確認式否填寫正確的商品以及選擇的帳號
        /// 『修改』、『新增』 ---- 啟用更改的按鈕
        /// </summary>
        private void CheckAndChangeButtonsStatus()
        {
            // Button rules apply only in edit mode. With no matching row, Add needs an account and
            // a symbol. When the key equals the selected row's key, nothing is enabled. When the
            // key belongs to another row, only Goto is enabled. Otherwise re-key and add are both
            // allowed.
            if (!this._isEditMode)
                return;

            var row = this.dgvInventory.CurrentRow;
            // The comparisons below use the typed symbol text as is, while Goto, re-key and Add
            // look states up by the parsed Symbol's M_Code.
            InventoryState currentInvState = row != null ? GetInventoryStateByRow(row) : null;

            if (currentInvState == null)
            {
                if (this._model.Account != null && !string.IsNullOrEmpty(this._model.SymbolCode))
                {
                    this.btnChgKey.Enabled = false;
                    this.btnAdd.Enabled = true;
                    this.btnGoto.Enabled = false;
                }
                else
                {
                    this.btnChgKey.Enabled = false;
                    this.btnAdd.Enabled = false;
                    this.btnGoto.Enabled = false;
                }
            }
            // 不可修改到相同的部位
            else if (this._model.Account?.AccKey == currentInvState.Account.AccKey
                && this._model.InventoryKind == currentInvState.Kind
                && this._model.SymbolCode == currentInvState.SymbolCode)
            {
                // The inputs still describe the selected row, as they do right after the row was
                // selected.
                this.btnChgKey.Enabled = false;
                this.btnAdd.Enabled = false;
                this.btnGoto.Enabled = false;
            }
            // 是否有重複，有就不能修改和新增，要移至該site
            else if (this._inventoryStateList.Any(o =>
                this._model.Account?.AccKey == o.Account.AccKey
                && this._model.InventoryKind == o.Kind
                && this._model.SymbolCode == o.SymbolCode))
            {
                // Another state already has this account, kind and symbol, so the only choice
                // offered is to jump to it.
                this.btnChgKey.Enabled = false;
                this.btnAdd.Enabled = false;
                this.btnGoto.Enabled = true;
            }
            // 可修改的部位
            else
            {
                // Example: row A/X/K is selected and the symbol is changed to Y. If no state has
                // A/Y/K, this branch enables both re-key and add.
                this.btnChgKey.Enabled = true;
                this.btnAdd.Enabled = true;
                this.btnGoto.Enabled = false;
            }
        }

        /// <summary>
        /// Copying these values into the model refreshes both header labels through their dependent
        /// display strings. Called on Load and after the settings dialog.
        /// </summary>
        internal void LoadInventoryCommonSetting()
        {
            lock(_setting._lock)
            {
                this._model.UpdateMethod = _inventoryCommonSetting.UpdateMode;
                this._model.ExitType = _inventoryCommonSetting.ExitType;
            }
        }

        /// <summary>
        /// Does nothing outside edit mode or when no state matches. Setting CurrentCell raises
        /// CurrentCellChanged, which copies the row's key back into the model.
        /// </summary>
        private void CurrentToRow(string account, string symbol, InventoryKind kind)
        {
            if (!this._isEditMode)
                return;

            // A state matches on AccKey, symbol and kind, and the first match is used.
            var state = this._inventoryStateList
                .Where(o => o.Account.AccKey == account && o.SymbolCode == symbol && o.Kind == kind)
                .FirstOrDefault();

            if (state == null)
                return;

            var rowIndex = -1;
            foreach (DataGridViewRow item in this.dgvInventory.Rows)
            {
                if (item.Cells[ROW_DATA_KEY].Value.ToString().Equals(state.Key))
                {
                    rowIndex = item.Index;
                    break;
                }
            }

            // rowIndex stays -1 when no grid row carries the state's key. The current cell is then
            // left as it was, but the buttons are still re-evaluated below.
            if (rowIndex >= 0 && rowIndex < this.dgvInventory.Rows.Count)
            {
                // Column 0 is the Account column.
                this.dgvInventory.CurrentCell = this.dgvInventory[0, rowIndex];
            }

            this.CheckAndChangeButtonsStatus();
        }

        /// <summary>
        /// 取得點所的儲存
        /// </summary>
        private InventoryState GetInventoryStateByRow(object gridRow)
        {
            lock(_setting._lock)
            {
                // Takes any object. It returns null unless the object is a DataGridViewRow whose
                // grid has the key column and whose key cell holds a value.
                if (gridRow is DataGridViewRow)
                {
                    DataGridViewRow row = gridRow as DataGridViewRow;
                    object rowKey = null;
                    if (row != null && row.DataGridView.Columns.Contains(ROW_DATA_KEY))
                    {
                        rowKey = row.Cells[ROW_DATA_KEY].Value;
                    }

                    if (rowKey == null)
                        return null;

                    // Matches by the key's text, and the first state with that key is returned.
                    return _inventoryStateList.Where(c => c.Key == rowKey.ToString()).FirstOrDefault();
                }
                else
                {
                    return null;
                }
            }
        }

        #region Private Form Control Events

        private void dgvInventory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The button column is identified by DataPropertyName rather than by index because it
            // is added at run time. A row index of -1 is the header.
            if (e.ColumnIndex >= 0 && this.dgvInventory.Columns[e.ColumnIndex].DataPropertyName == "Message")
            {
                if (e.RowIndex <= -1)
                    return;

                var row = this.dgvInventory.Rows[e.RowIndex];
                var currentInvState = GetInventoryStateByRow(row);
                if (currentInvState == null)
                    return;

                // A finished rollover, whether it succeeded or failed, is closed on click.
                // Otherwise a click starts one, but only when the state reports CanSwitch.
                if (currentInvState.ProcessState == EProcessState.ProcessedError ||
                    currentInvState.ProcessState == EProcessState.Processed)
                {
                    currentInvState.EndSwitchInventory();
                }
                else if (currentInvState.CanSwitch)
                {
                    // The rollover request goes through the setting rather than being started on
                    // the state itself.
                    _setting.SendSwitchInventory(currentInvState);
                }
            }
        }

        private void dgvInventory_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dgvInventory_CurrentCellChanged(object sender, EventArgs e)
        {
            if (!this._isEditMode)
                return;

            var row = this.dgvInventory.CurrentRow;
            // An empty grid has no current row.
            if (row == null)
                return;

            // Copying the row's account, kind and symbol into the model raises three property
            // changes, so the button state is evaluated after each one.
            var currentInvState = GetInventoryStateByRow(row);
            if (currentInvState != null)
            {
                this._model.Account = currentInvState.Account;
                this._model.InventoryKind = currentInvState.Kind;
                this._model.SymbolCode = currentInvState.SymbolCode;
            }
        }

        private void btnGoto_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from building the Symbol or from the setting calls are shown in a
                // message box and are not propagated.
                Symbol symbol = new Symbol(this._model.SymbolCode);
                // Only the selection moves; nothing in the setting changes. A null Account fails
                // here, and that failure ends up in the message box below.
                this.CurrentToRow(this._model.Account.AccKey, symbol.M_Code, this._model.InventoryKind);
            }
            catch (Exception exc)
            {
                MessageBox.Show("錯誤的商品資訊:" + exc.Message);
            }
        }

        private void btnChgKey_Click(object sender, EventArgs e)
        {
            try
            {
                // The source state comes from the row that was current when the button was
                // clicked, and is read before anything changes.
                var currentInvState = GetInventoryStateByRow(this.dgvInventory.CurrentRow);

                Symbol symbol = new Symbol(this._model.SymbolCode);
                // Re-keying happens only when no state already exists for the target account,
                // symbol and kind. The grid then moves to the target key whether or not the re-key
                // was done.
                if (currentInvState != null && this._setting.GetInventoryState(this._model.Account.ToString(), symbol.M_Code, this._model.InventoryKind) == null)
                {
                    this._setting.ChangeInventoryKey(currentInvState, this._model.Account, new Symbol(this._model.SymbolCode), this._model.InventoryKind);
                }

                this.CurrentToRow(this._model.Account.AccKey, symbol.M_Code, this._model.InventoryKind);
            }
            catch (Exception exc)
            {
                MessageBox.Show("錯誤的商品資訊:" + exc.Message);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                var account = this._model.Account;
                var symbol = new Symbol(this._model.SymbolCode);
                var kind = this._model.InventoryKind;

                // A new position starts at quantity 0. Its quantity is set afterwards by editing
                // the Quantity cell.
                this._setting.SetInventory(account, symbol, kind, 0);

                // Selecting the new state right away leaves its Quantity cell ready to be edited
                // next.
                this.CurrentToRow(account.AccKey, symbol.M_Code, kind);
            }
            catch (Exception exc)
            {
                MessageBox.Show("錯誤的商品資訊:" + exc.Message);
            }
        }

        private void btn_ChangeSetting_Click(object sender, EventArgs e)
        {
            // After the dialog, the header labels are reloaded and each state reloads its rollover
            // month mode so that the new settings take effect.
            this._setting.ShowSwitchMonthFormDialog();
            this.LoadInventoryCommonSetting();
            foreach (var item in this._inventoryStateList)
            {
                item.ReloadSwitchMod();
            }
        }

        private void btn_ClearZero_Click(object sender, EventArgs e)
        {
            // No reload is done here. The grid is rebuilt when the group raises its
            // collection-change event.
            this._setting.ClearEmptyInventory();
        }

        private void btn_ModifyInventory_Click(object sender, EventArgs e)
        {
            // Accounts are reloaded before the editor opens, so the combo box offers the current
            // list.
            this.LoadAccRecList();
            this.CheckAndChangeButtonsStatus();

            // ShowDialog cannot be called on a form that is already visible, so the modeless view
            // is hidden first. The same instance is then reused as the modal editor and made
            // visible again once the dialog returns.
            this.Visible = false;
            this.EditMode(true);
            // Mono's ShowDialog disables every enabled form in Application.OpenForms (this hidden form and
            // the main window too) and enables them again only in OnFormClosed, which this form never
            // reaches because closing only hides it. So this form is enabled once the dialog runs, and
            // the others once it ends.
            this.BeginInvoke(new Action(() => this.Enabled = true));
            // This snapshot is taken before ShowDialog runs, while this form is hidden but still
            // enabled, so it includes this form and the main window.
            var enabledForms = Application.OpenForms.Cast<Form>().Where(f => f.Enabled).ToList();
            this.ShowDialog();
            enabledForms.ForEach(f => f.Enabled = true);

            // The exit runs in the reverse order of entry: the form becomes visible first, then
            // EditMode(false) resubscribes the states and rebuilds the table.
            this.Visible = true;
            this.EditMode(false);
        }

        private void btnSaveEdit_Click(object sender, EventArgs e)
        {
            // Close only hides the form, so the save and the reload below still run inside this
            // handler before ShowDialog returns.
            this.Close();
            // Saving goes through the setting after the dialog is hidden, and the grid is rebuilt
            // before ShowDialog returns to btn_ModifyInventory_Click.
            this._setting.SaveInventoryState();
            this.LoadInventoryList();
        }

        private Thread[] testThreads = new Thread[0];
        private void ButtonTest_Click(object sender, EventArgs e)
        {
            // Start
            if (testThreads.Length == 0)
            {
                testThreads = new Thread[10];
                for (int i = 0; i < testThreads.Length; i++)
                {
                    testThreads[i] = new Thread(new ThreadStart(() =>
                    {
                        var rnd = new Random();
                        while (true)
                        {
                            lock(_setting._lock)
                            {
                                var index = rnd.Next(0, 5);
                                var quantity = rnd.Next(-100, 100);
                                InventoryState state = null;
                                if (this._inventoryStateList.Count > index)
                                {
                                    state = this._inventoryStateList[index];
                                }

                                if (state != null)
                                {
                                    state.Quantity = quantity;
                                }
                            }

                            Thread.Sleep(rnd.Next(5, 25));
                        }
                    }));
                    testThreads[i].IsBackground = true;
                    testThreads[i].Start();
                }
            }
            // Reset
            else
            {
                for (int i = 0; i < testThreads.Length; i++)
                {
                    testThreads[i].Abort();
                }
                testThreads = new Thread[0];
            }
        }

        private void dgvInventory_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only edits to Quantity, made in edit mode on a current row, are handled. Every other
            // column is read-only.
            if (!this._isEditMode || this.dgvInventory.CurrentRow == null || this.dgvInventory.Columns[e.ColumnIndex] != this.dgvInventory.Columns["Quantity"])
                return;

            var currentRow = this.dgvInventory.CurrentRow;
            var quantitySet = false;

            lock(_setting._lock)
            {
                // The state is found through the row's hidden key, not through the edited cell.
                var state = this.GetInventoryStateByRow(currentRow);
                if (state != null)
                {
                    int newValue;
                    // Text that does not parse as an int leaves newValue at 0, so the quantity is
                    // set to 0.
                    int.TryParse(currentRow.Cells["Quantity"].Value.ToString(), out newValue);
                    // Example: typing 12 sets the quantity to 12. The new value goes straight to
                    // the state, and only saving persists it.
                    state.Quantity = newValue;
                    quantitySet = true;
                }
            }

            // While in edit mode the per-state handlers are unsubscribed, so the table is rebuilt
            // here to show the stored value in its display form. The rebuild is posted, because
            // the grid still uses the current cell after this event.
            if (quantitySet)
                this.BeginInvoke(new Action(this.LoadInventoryList));
        }

        private void dgvInventory_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!this._isEditMode || this.dgvInventory.CurrentRow == null || this.dgvInventory.Columns[e.ColumnIndex] != this.dgvInventory.Columns["Quantity"])
                return;

            var dgv = sender as DataGridView;
            if (dgv == null)
                return;

            var currentRow = dgv.CurrentRow;
            // e.ColumnIndex is the Quantity column here, as checked above.
            var currentCell = currentRow.Cells[e.ColumnIndex];

            lock(_setting._lock)
            {
                var state = this.GetInventoryStateByRow(currentRow);
                if (state != null)
                {
                    // The cell shows a display string. For editing it is replaced with
                    // RealQuantity, so the operator edits the underlying number.
                    currentCell.Value = state.RealQuantity.ToString();
                }
            }
        }

        #endregion

        #region Designer

        private IContainer components = null;

        /// <summary>
        /// Only an explicit Dispose reaches this, because the close path hides the form instead of
        /// disposing it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. PresetDataTable clears the ten grid columns built here and sets their
        /// header texts and widths again on the generated columns, so changes to those columns
        /// belong there. pBottom and btnSaveEdit start hidden, and EditMode shows them.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvInventory = new System.Windows.Forms.DataGridView();
            this.dgvColumn_Account = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Symbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Kind = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Side = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Count = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_BookingCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_SwitchMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_SwitchTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_State = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Message = new WinFormExtLib.DataGridViewExt.DataGridViewDisableButtonColumn();
            this.btn_ChangeSetting = new System.Windows.Forms.Button();
            this.btn_ClearZero = new System.Windows.Forms.Button();
            this.btn_ModifyInventory = new System.Windows.Forms.Button();
            this.pTop = new System.Windows.Forms.Panel();
            this.Test_Button = new System.Windows.Forms.Button();
            this.lbExitType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbInventoryUpdate = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pBottom = new System.Windows.Forms.Panel();
            this.tbSymbolKey = new System.Windows.Forms.TextBox();
            this.lbInvKind = new System.Windows.Forms.Label();
            this.cbInvKind = new System.Windows.Forms.ComboBox();
            this.cbAccRec = new System.Windows.Forms.ComboBox();
            this.btnGoto = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnChgKey = new System.Windows.Forms.Button();
            this.btnSaveEdit = new System.Windows.Forms.Button();
            this.lbSymbolKey = new System.Windows.Forms.Label();
            this.lbAccRec = new System.Windows.Forms.Label();
            this.dataGridViewDisableButtonColumn1 = new WinFormExtLib.DataGridViewExt.DataGridViewDisableButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInventory)).BeginInit();
            this.pTop.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvInventory
            // 
            this.dgvInventory.AllowUserToAddRows = false;
            this.dgvInventory.AllowUserToDeleteRows = false;
            this.dgvInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvInventory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvInventory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_Account,
            this.dgvColumn_Symbol,
            this.dgvColumn_Kind,
            this.dgvColumn_Side,
            this.dgvColumn_Count,
            this.dgvColumn_BookingCount,
            this.dgvColumn_SwitchMode,
            this.dgvColumn_SwitchTime,
            this.dgvColumn_State,
            this.dgvColumn_Message});
            this.dgvInventory.Location = new System.Drawing.Point(0, 80);
            this.dgvInventory.Margin = new System.Windows.Forms.Padding(4);
            this.dgvInventory.Name = "dgvInventory";
            this.dgvInventory.RowTemplate.Height = 24;
            this.dgvInventory.Size = new System.Drawing.Size(1269, 313);
            this.dgvInventory.TabIndex = 0;
            this.dgvInventory.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvInventory_CellBeginEdit);
            this.dgvInventory.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInventory_CellContentClick);
            this.dgvInventory.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInventory_CellEndEdit);
            this.dgvInventory.CurrentCellChanged += new System.EventHandler(this.dgvInventory_CurrentCellChanged);
            // 
            // dgvColumn_Account
            // 
            this.dgvColumn_Account.HeaderText = "帳戶";
            this.dgvColumn_Account.Name = "dgvColumn_Account";
            this.dgvColumn_Account.ReadOnly = true;
            this.dgvColumn_Account.Width = 190;
            // 
            // dgvColumn_Symbol
            // 
            this.dgvColumn_Symbol.HeaderText = "商品ID";
            this.dgvColumn_Symbol.Name = "dgvColumn_Symbol";
            this.dgvColumn_Symbol.ReadOnly = true;
            // 
            // dgvColumn_Kind
            // 
            this.dgvColumn_Kind.HeaderText = "庫存種類";
            this.dgvColumn_Kind.Name = "dgvColumn_Kind";
            this.dgvColumn_Kind.ReadOnly = true;
            // 
            // dgvColumn_Side
            // 
            this.dgvColumn_Side.HeaderText = "買/賣";
            this.dgvColumn_Side.Name = "dgvColumn_Side";
            this.dgvColumn_Side.ReadOnly = true;
            this.dgvColumn_Side.Width = 60;
            // 
            // dgvColumn_Count
            // 
            this.dgvColumn_Count.HeaderText = "庫存數量";
            this.dgvColumn_Count.Name = "dgvColumn_Count";
            this.dgvColumn_Count.ReadOnly = true;
            this.dgvColumn_Count.Width = 80;
            // 
            // dgvColumn_BookingCount
            // 
            this.dgvColumn_BookingCount.HeaderText = "預扣數量";
            this.dgvColumn_BookingCount.Name = "dgvColumn_BookingCount";
            this.dgvColumn_BookingCount.ReadOnly = true;
            this.dgvColumn_BookingCount.Width = 80;
            // 
            // dgvColumn_SwitchMode
            // 
            this.dgvColumn_SwitchMode.HeaderText = "轉倉交易月份模組";
            this.dgvColumn_SwitchMode.Name = "dgvColumn_SwitchMode";
            this.dgvColumn_SwitchMode.ReadOnly = true;
            this.dgvColumn_SwitchMode.Width = 130;
            // 
            // dgvColumn_SwitchTime
            // 
            this.dgvColumn_SwitchTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumn_SwitchTime.HeaderText = "轉倉時間";
            this.dgvColumn_SwitchTime.Name = "dgvColumn_SwitchTime";
            this.dgvColumn_SwitchTime.ReadOnly = true;
            // 
            // dgvColumn_State
            // 
            this.dgvColumn_State.HeaderText = "狀態";
            this.dgvColumn_State.Name = "dgvColumn_State";
            this.dgvColumn_State.ReadOnly = true;
            // 
            // dgvColumn_Message
            // 
            this.dgvColumn_Message.HeaderText = "作業/訊息";
            this.dgvColumn_Message.Name = "dgvColumn_Message";
            this.dgvColumn_Message.ReadOnly = true;
            this.dgvColumn_Message.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvColumn_Message.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dgvColumn_Message.Width = 110;
            // 
            // btn_ChangeSetting
            // 
            this.btn_ChangeSetting.Location = new System.Drawing.Point(14, 8);
            this.btn_ChangeSetting.Margin = new System.Windows.Forms.Padding(4);
            this.btn_ChangeSetting.Name = "btn_ChangeSetting";
            this.btn_ChangeSetting.Size = new System.Drawing.Size(119, 64);
            this.btn_ChangeSetting.TabIndex = 1;
            this.btn_ChangeSetting.Text = "修改設定...";
            this.btn_ChangeSetting.UseVisualStyleBackColor = true;
            this.btn_ChangeSetting.Click += new System.EventHandler(this.btn_ChangeSetting_Click);
            // 
            // btn_ClearZero
            // 
            this.btn_ClearZero.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ClearZero.Location = new System.Drawing.Point(1010, 8);
            this.btn_ClearZero.Margin = new System.Windows.Forms.Padding(4);
            this.btn_ClearZero.Name = "btn_ClearZero";
            this.btn_ClearZero.Size = new System.Drawing.Size(119, 64);
            this.btn_ClearZero.TabIndex = 1;
            this.btn_ClearZero.Text = "清除: 數量0";
            this.btn_ClearZero.UseVisualStyleBackColor = true;
            this.btn_ClearZero.Click += new System.EventHandler(this.btn_ClearZero_Click);
            // 
            // btn_ModifyInventory
            // 
            this.btn_ModifyInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ModifyInventory.Location = new System.Drawing.Point(1136, 8);
            this.btn_ModifyInventory.Margin = new System.Windows.Forms.Padding(4);
            this.btn_ModifyInventory.Name = "btn_ModifyInventory";
            this.btn_ModifyInventory.Size = new System.Drawing.Size(119, 64);
            this.btn_ModifyInventory.TabIndex = 1;
            this.btn_ModifyInventory.Text = "修改庫存";
            this.btn_ModifyInventory.UseVisualStyleBackColor = true;
            this.btn_ModifyInventory.Click += new System.EventHandler(this.btn_ModifyInventory_Click);
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.Test_Button);
            this.pTop.Controls.Add(this.lbExitType);
            this.pTop.Controls.Add(this.label1);
            this.pTop.Controls.Add(this.lbInventoryUpdate);
            this.pTop.Controls.Add(this.label2);
            this.pTop.Controls.Add(this.btn_ChangeSetting);
            this.pTop.Controls.Add(this.btn_ClearZero);
            this.pTop.Controls.Add(this.btn_ModifyInventory);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 0);
            this.pTop.Margin = new System.Windows.Forms.Padding(4);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(1269, 80);
            this.pTop.TabIndex = 3;
            // 
            // Test_Button
            // 
            this.Test_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Test_Button.Enabled = false;
            this.Test_Button.Location = new System.Drawing.Point(916, 8);
            this.Test_Button.Margin = new System.Windows.Forms.Padding(4);
            this.Test_Button.Name = "Test_Button";
            this.Test_Button.Size = new System.Drawing.Size(88, 64);
            this.Test_Button.TabIndex = 7;
            this.Test_Button.Text = "壓力測試";
            this.Test_Button.UseVisualStyleBackColor = true;
            this.Test_Button.Visible = false;
            this.Test_Button.Click += new System.EventHandler(this.ButtonTest_Click);
            // 
            // lbExitType
            // 
            this.lbExitType.AutoSize = true;
            this.lbExitType.Location = new System.Drawing.Point(260, 48);
            this.lbExitType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbExitType.Name = "lbExitType";
            this.lbExitType.Size = new System.Drawing.Size(123, 16);
            this.lbExitType.TabIndex = 6;
            this.lbExitType.Text = "[舊約平倉單交易型態]";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(149, 48);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "舊約交易型態：";
            // 
            // lbInventoryUpdate
            // 
            this.lbInventoryUpdate.AutoSize = true;
            this.lbInventoryUpdate.Location = new System.Drawing.Point(260, 19);
            this.lbInventoryUpdate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbInventoryUpdate.Name = "lbInventoryUpdate";
            this.lbInventoryUpdate.Size = new System.Drawing.Size(87, 16);
            this.lbInventoryUpdate.TabIndex = 4;
            this.lbInventoryUpdate.Text = "[庫存更新方式]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(149, 19);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "庫存更新方式：";
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.tbSymbolKey);
            this.pBottom.Controls.Add(this.lbInvKind);
            this.pBottom.Controls.Add(this.cbInvKind);
            this.pBottom.Controls.Add(this.cbAccRec);
            this.pBottom.Controls.Add(this.btnGoto);
            this.pBottom.Controls.Add(this.btnAdd);
            this.pBottom.Controls.Add(this.btnChgKey);
            this.pBottom.Controls.Add(this.btnSaveEdit);
            this.pBottom.Controls.Add(this.lbSymbolKey);
            this.pBottom.Controls.Add(this.lbAccRec);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Enabled = false;
            this.pBottom.Location = new System.Drawing.Point(0, 393);
            this.pBottom.Margin = new System.Windows.Forms.Padding(4);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(1269, 72);
            this.pBottom.TabIndex = 4;
            this.pBottom.Visible = false;
            // 
            // tbSymbolKey
            // 
            this.tbSymbolKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbSymbolKey.Location = new System.Drawing.Point(54, 37);
            this.tbSymbolKey.Margin = new System.Windows.Forms.Padding(4);
            this.tbSymbolKey.Name = "tbSymbolKey";
            this.tbSymbolKey.Size = new System.Drawing.Size(240, 23);
            this.tbSymbolKey.TabIndex = 85;
            // 
            // lbInvKind
            // 
            this.lbInvKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbInvKind.AutoSize = true;
            this.lbInvKind.Location = new System.Drawing.Point(313, 9);
            this.lbInvKind.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbInvKind.Name = "lbInvKind";
            this.lbInvKind.Size = new System.Drawing.Size(34, 16);
            this.lbInvKind.TabIndex = 91;
            this.lbInvKind.Text = "種類:";
            // 
            // cbInvKind
            // 
            this.cbInvKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbInvKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInvKind.FormattingEnabled = true;
            this.cbInvKind.Location = new System.Drawing.Point(357, 9);
            this.cbInvKind.Margin = new System.Windows.Forms.Padding(4);
            this.cbInvKind.Name = "cbInvKind";
            this.cbInvKind.Size = new System.Drawing.Size(240, 24);
            this.cbInvKind.TabIndex = 86;
            // 
            // cbAccRec
            // 
            this.cbAccRec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbAccRec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAccRec.FormattingEnabled = true;
            this.cbAccRec.Location = new System.Drawing.Point(54, 5);
            this.cbAccRec.Margin = new System.Windows.Forms.Padding(4);
            this.cbAccRec.Name = "cbAccRec";
            this.cbAccRec.Size = new System.Drawing.Size(240, 24);
            this.cbAccRec.TabIndex = 84;
            // 
            // btnGoto
            // 
            this.btnGoto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGoto.Location = new System.Drawing.Point(751, 5);
            this.btnGoto.Margin = new System.Windows.Forms.Padding(4);
            this.btnGoto.Name = "btnGoto";
            this.btnGoto.Size = new System.Drawing.Size(65, 61);
            this.btnGoto.TabIndex = 89;
            this.btnGoto.Text = "移至";
            this.btnGoto.UseVisualStyleBackColor = true;
            this.btnGoto.Click += new System.EventHandler(this.btnGoto_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(679, 5);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(65, 61);
            this.btnAdd.TabIndex = 88;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnChgKey
            // 
            this.btnChgKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChgKey.Location = new System.Drawing.Point(607, 5);
            this.btnChgKey.Margin = new System.Windows.Forms.Padding(4);
            this.btnChgKey.Name = "btnChgKey";
            this.btnChgKey.Size = new System.Drawing.Size(65, 61);
            this.btnChgKey.TabIndex = 87;
            this.btnChgKey.Text = "修改";
            this.btnChgKey.UseVisualStyleBackColor = true;
            this.btnChgKey.Click += new System.EventHandler(this.btnChgKey_Click);
            // 
            // btnSaveEdit
            // 
            this.btnSaveEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveEdit.BackColor = System.Drawing.Color.LightCoral;
            this.btnSaveEdit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSaveEdit.Location = new System.Drawing.Point(1156, 5);
            this.btnSaveEdit.Margin = new System.Windows.Forms.Padding(4);
            this.btnSaveEdit.Name = "btnSaveEdit";
            this.btnSaveEdit.Size = new System.Drawing.Size(97, 61);
            this.btnSaveEdit.TabIndex = 90;
            this.btnSaveEdit.Text = "儲存修改";
            this.btnSaveEdit.UseVisualStyleBackColor = false;
            this.btnSaveEdit.Visible = false;
            this.btnSaveEdit.Click += new System.EventHandler(this.btnSaveEdit_Click);
            // 
            // lbSymbolKey
            // 
            this.lbSymbolKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbSymbolKey.AutoSize = true;
            this.lbSymbolKey.Location = new System.Drawing.Point(16, 41);
            this.lbSymbolKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbSymbolKey.Name = "lbSymbolKey";
            this.lbSymbolKey.Size = new System.Drawing.Size(34, 16);
            this.lbSymbolKey.TabIndex = 82;
            this.lbSymbolKey.Text = "商品:";
            // 
            // lbAccRec
            // 
            this.lbAccRec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbAccRec.AutoSize = true;
            this.lbAccRec.Location = new System.Drawing.Point(16, 9);
            this.lbAccRec.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbAccRec.Name = "lbAccRec";
            this.lbAccRec.Size = new System.Drawing.Size(34, 16);
            this.lbAccRec.TabIndex = 83;
            this.lbAccRec.Text = "帳號:";
            // 
            // dataGridViewDisableButtonColumn1
            // 
            this.dataGridViewDisableButtonColumn1.HeaderText = "作業/訊息";
            this.dataGridViewDisableButtonColumn1.Name = "dataGridViewDisableButtonColumn1";
            this.dataGridViewDisableButtonColumn1.ReadOnly = true;
            this.dataGridViewDisableButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewDisableButtonColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewDisableButtonColumn1.Width = 110;
            // 
            // InventoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1269, 465);
            this.Controls.Add(this.dgvInventory);
            this.Controls.Add(this.pTop);
            this.Controls.Add(this.pBottom);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "InventoryForm";
            this.Text = "【期】庫存部位 及 轉倉";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InventoryForm_FormClosing);
            this.Load += new System.EventHandler(this.InventoryForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInventory)).EndInit();
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            this.pBottom.ResumeLayout(false);
            this.pBottom.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// At run time it is bound to _dgvinventoryDataTable, and its designer columns are replaced
        /// by ones generated from that table.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvInventory;
        private System.Windows.Forms.Button btn_ChangeSetting;
        private System.Windows.Forms.Button btn_ClearZero;
        private System.Windows.Forms.Button btn_ModifyInventory;
        /// <summary>
        /// pTop holds the read-only view's controls and pBottom the editor's. EditMode shows one at
        /// a time.
        /// </summary>
        private System.Windows.Forms.Panel pTop;
        private System.Windows.Forms.Label lbInventoryUpdate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Label lbInvKind;
        private System.Windows.Forms.TextBox tbSymbolKey;
        private System.Windows.Forms.ComboBox cbInvKind;
        /// <summary>
        /// Its items come from _accList, which contains only the setting's own accounts.
        /// </summary>
        private System.Windows.Forms.ComboBox cbAccRec;
        private System.Windows.Forms.Button btnGoto;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnChgKey;
        private System.Windows.Forms.Button btnSaveEdit;
        private System.Windows.Forms.Label lbSymbolKey;
        private System.Windows.Forms.Label lbAccRec;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbExitType;
        private System.Windows.Forms.Button Test_Button;
        private WinFormExtLib.DataGridViewExt.DataGridViewDisableButtonColumn dataGridViewDisableButtonColumn1;
        /// <summary>
        /// These designer columns are cleared in PresetDataTable before the table is bound.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Account;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Symbol;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Kind;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Side;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Count;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_BookingCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_SwitchMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_SwitchTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_State;
        private WinFormExtLib.DataGridViewExt.DataGridViewDisableButtonColumn dgvColumn_Message;

        #endregion
    }
}
