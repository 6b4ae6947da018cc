/*
 * Shows the stock inventory positions of a StockSetting in a grid and lets the user edit them in a
 * modal edit mode. The constructor subscribes to the inventory group's collection event, and
 * InventoryGroup_OnInventoryCollectionChanged attaches or detaches a per-state PropertyChanged
 * handler and rebuilds the DataTable behind the grid; single property changes then patch one cell
 * through OnInventoryStatePropertyChanged. A small view model holds the account, kind and symbol
 * typed in the bottom panel, and each change of it re-runs CheckAndChangeButtonsStatus. Nearly
 * every read or write of inventory state is done under _setting._lock, and grid reloads are
 * marshalled to the UI thread.
 */
using Core.BaseBroker;
using Core.BaseImplMCTP.Tools;
using Core.Setting.Inventory;
using ExtLib.Enum;
using ExtLib.PropertyChanged;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WinFormExtLib.DataGridViewExt;

namespace Core.Setting.Stock.Forms
{
    public partial class InventoryForm : Form
    {
        #region 部分
        /// <summary>
        /// Holds the values behind the bottom edit panel and the two top labels; each setter raises
        /// PropertyChanged, which InventoryForm routes to CheckAndChangeButtonsStatus through
        /// OnModelPropertyChanged.
        /// </summary>
        private class InventoryFormViewModel : AViewModelBase
        {
            private AccRec _account;
            private InventoryKind _kind;
            private String _symbolCode;
            private InventoryUpdate _updateMethod;

            public AccRec Account
            {
                get { return _account; }
                set
                {
                    _account = value;
                    OnPropertyChanged();
                }
            }

            public InventoryKind InventoryKind
            {
                get { return _kind; }
                set
                {
                    _kind = value;
                    OnPropertyChanged();
                }
            }

            public String SymbolCode
            {
                get { return _symbolCode; }
                set
                {
                    _symbolCode = value;
                    OnPropertyChanged();
                }
            }

            public InventoryUpdate UpdateMethod
            {
                get { return _updateMethod; }
                set
                {
                    _updateMethod = value;
                    OnPropertyChangedExt("UpdateMethod");
                }
            }

            /// <summary>
            /// Marked as depending on UpdateMethod; lbInventoryUpdate is bound to this text in
            /// InitializeForm. Auto and HalfAuto get a full description, and any other value falls
            /// to the bracketed placeholder.
            /// </summary>
            [ChangeDependOn("UpdateMethod")]
            public String UpdateStr
            {
                get
                {
                    switch (UpdateMethod)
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

            private OrderEType _exitType = OrderEType.Common;

            public OrderEType ExitType
            {
                get { return _exitType; }
                set
                {
                    _exitType = value;
                    OnPropertyChangedExt("ExitType");
                }
            }

            /// <summary>
            /// Only MonthSwitch shows the enum's description; every other exit type, including the
            /// default Common set on _exitType, shows the bracketed placeholder, which is also the
            /// designer's initial label text.
            /// </summary>
            [ChangeDependOn("ExitType")]
            public string ExitTypeStr{
                get
                {
                    if (ExitType == OrderEType.MonthSwitch)
                    {
                        return ExtLib.Enum.EnumExtension.GetEnumDescription(ExitType);
                    }
                    return "[舊約平倉單交易型態]";
                }
            }
            public InventoryFormViewModel()
            {
            }
        }
        #endregion

        /// <summary>
        /// Name of the hidden column that stores InventoryState.Key for each row;
        /// GetInventoryStateByRow, CurrentToRow and OnInventoryStatePropertyChanged all use it to
        /// map a grid row back to its state.
        /// </summary>
        private const String ROW_DATA_KEY = "#RowDataKey";

        /// <summary>
        /// Every lock in this form is taken on _setting._lock, so grid rebuilds, cell patches and
        /// state edits are serialized with other code that locks the same object.
        /// </summary>
        private StockSetting _setting = null;
        private InventoryCommonSetting _inventoryCommonSetting = null;
        private InventoryGroup _inventoryGroup = null;
        /// <summary>
        /// The group's own read-only list, not a copy, so LoadInventoryList always sees the current
        /// states.
        /// </summary>
        private ReadOnlyCollection<InventoryState> _inventoryStateList;
        private InventoryFormViewModel _model = new InventoryFormViewModel();
        /// <summary>
        /// Replaced with a fresh table in PresetDataTable; the grid is bound to whichever instance
        /// that method created.
        /// </summary>
        private DataTable _dgvinventoryDataTable = new DataTable();
        private List<ComboBoxModelExt<InventoryKind>> _inventoryKinds = new List<ComboBoxModelExt<InventoryKind>>();
        /// <summary>
        /// A BindingList, so Clear and Add in LoadAccRecList update cbAccRec without rebinding.
        /// </summary>
        private BindingList<ComboBoxModelExt<AccRec>> _accList = new BindingList<ComboBoxModelExt<AccRec>>();

        /// <summary>
        /// True only while the modal edit dialog from btn_ModifyInventory_Click is running; it
        /// gates button logic, row navigation, Quantity editing and the state subscriptions.
        /// </summary>
        private Boolean _isEditMode { get; set; }

        /// <summary>
        /// Subscribes to the group's collection event before the controls exist; the handler is not
        /// reached here, because the first grid load comes from InventoryForm_Load.
        /// </summary>
        public InventoryForm(StockSetting setting)
        {
            _setting = setting;
            _inventoryCommonSetting = _setting.InventoryCommonSetting;
            _inventoryGroup = _setting.InventoryGroup;
            _inventoryGroup.OnInventoryCollectionChanged += InventoryGroup_OnInventoryCollectionChanged;
            _inventoryStateList = _inventoryGroup.InventoryList;

            InitializeComponent();
            InitializeForm();
            Test_Button.Enabled = false;
            Test_Button.Visible = false;
        }

        /// <summary>
        /// Wires the view model to the controls. The PropertyChanged handler is attached first, so
        /// every later binding update already refreshes the buttons.
        /// </summary>
        private void InitializeForm()
        {
            _model.PropertyChanged += OnModelPropertyChanged;

            //設定DataGridView
            PresetDataTable();
            //設定文字
            lbInventoryUpdate.DataBindings.Add(
                "Text",
                _model,
                "UpdateStr",
                false,
                DataSourceUpdateMode.OnPropertyChanged
                );
            // lbExitType follows ExitTypeStr the same way lbInventoryUpdate follows UpdateStr.
            lbExitType.DataBindings.Add(
                "Text",
                _model,
                "ExitTypeStr",
                false,
                DataSourceUpdateMode.OnPropertyChanged
                );
            //設定副格下拉選單
            cbAccRec.DisplayMember = "Display";
            cbAccRec.ValueMember = "Value";
            // Formatting-enabled: under Mono a list of one account has no selection when the combo
            // box is created, and the null it then writes back is skipped instead of thrown.
            cbAccRec.DataBindings.Add(
                "SelectedValue",
                _model,
                "Account",
                true,
                DataSourceUpdateMode.OnPropertyChanged
                );
            // The account binding is added before the data source is set, unlike cbInvKind below,
            // which gets its data source first.
            cbAccRec.DataSource = _accList;
            _inventoryKinds.Clear();
            // One entry per InventoryKind value, in enum order; the list is cleared first so a
            // second call would not duplicate entries.
            var inventoryKinds = Enum.GetValues(typeof(InventoryKind)).Cast<InventoryKind>()
                .Select(e => new ComboBoxModelExt<InventoryKind>(e));
            _inventoryKinds.AddRange(inventoryKinds);
            cbInvKind.DisplayMember = "Display";
            cbInvKind.ValueMember = "Value";
            cbInvKind.DataSource = _inventoryKinds;
            cbInvKind.DataBindings.Add(
                "SelectedValue",
                _model,
                "InventoryKind",
                false,
                DataSourceUpdateMode.OnPropertyChanged
                );
            // Typing in the symbol box writes SymbolCode on each change, and each write
            // re-evaluates the Add/Modify/Goto buttons.
            tbSymbolKey.DataBindings.Add(
                "Text",
                _model,
                "SymbolCode",
                true,
                DataSourceUpdateMode.OnPropertyChanged
                );
        }

        /// <summary>
        /// 設定DataGridView的欄位
        /// </summary>
        private void PresetDataTable()
        {
            // Column order here fixes the grid's column positions, which PresetColumns relies on
            // when it sets widths by index. Every column, including Quantity, is a string column.
            _dgvinventoryDataTable = new DataTable();
            _dgvinventoryDataTable.Columns.Add("Account", typeof(String));
            _dgvinventoryDataTable.Columns.Add("SymbolCode", typeof(String));
            _dgvinventoryDataTable.Columns.Add("KindText", typeof(String));
            _dgvinventoryDataTable.Columns.Add("SideText", typeof(String));
            _dgvinventoryDataTable.Columns.Add("Quantity", typeof(String));
            _dgvinventoryDataTable.Columns.Add("BookingQuantity", typeof(String));
            _dgvinventoryDataTable.Columns.Add("MonthModel", typeof(String));
            _dgvinventoryDataTable.Columns.Add("SwitchTime", typeof(String));
            _dgvinventoryDataTable.Columns.Add("StateText", typeof(String));
            _dgvinventoryDataTable.Columns.Add("Message", typeof(String));
            _dgvinventoryDataTable.Columns.Add(ROW_DATA_KEY, typeof(String));

            // The designer's columns are removed so the grid regenerates its columns from the
            // table; the event is attached before PresetColumns so later regenerations are handled
            // too.
            dgvInventory.Columns.Clear();
            dgvInventory.DataSource = _dgvinventoryDataTable;
            dgvInventory.DataBindingComplete += dgvInventory_DataBindingComplete;
            PresetColumns();
        }

        /// <summary>
        /// Mono's DataGridView generates the table's columns again, visible, when the window is
        /// shown and when the table is cleared. It keeps the button column in front and generates
        /// no Message column, as the button column binds it; named Message, the button column is
        /// replaced as the generated one was, and the columns are set up again.
        /// </summary>
        private void dgvInventory_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // PresetColumns always hides ROW_DATA_KEY, so a visible key column marks a freshly
            // regenerated set; otherwise the setup is already in place.
            if (!dgvInventory.Columns[ROW_DATA_KEY].Visible)
            {
                return;
            }
            // Single throws unless exactly one button column is present.
            dgvInventory.Columns.OfType<DataGridViewDisableButtonColumn>().Single().Name = "Message";
            PresetColumns();
        }

        /// <summary>
        /// Must run after the grid has generated its columns from the table, since every lookup
        /// here is by the table's column names.
        /// </summary>
        private void PresetColumns()
        {
            dgvInventory.Columns["Account"].HeaderText = "帳戶";
            dgvInventory.Columns["SymbolCode"].HeaderText = "商品ID";
            dgvInventory.Columns["KindText"].HeaderText = "庫存種類";
            dgvInventory.Columns["SideText"].HeaderText = "買/賣";
            dgvInventory.Columns["Quantity"].HeaderText = "庫存數量";
            dgvInventory.Columns["BookingQuantity"].HeaderText = "預扣數量";
            dgvInventory.Columns["MonthModel"].HeaderText = "轉倉交易月份模組";
            dgvInventory.Columns["SwitchTime"].HeaderText = "轉倉時間";
            dgvInventory.Columns["StateText"].HeaderText = "狀態";

            //訊息欄改為按鈕欄
            dgvInventory.Columns.RemoveAt(dgvInventory.Columns["Message"].Index);
            // The button column is appended last, so after the removal above it moves from index 9
            // to index 10, after ROW_DATA_KEY, and stays bound to the table's Message field
            // through DataPropertyName.
            var messageColumn = new DataGridViewDisableButtonColumn();
            messageColumn.HeaderText = "作業/訊息";
            messageColumn.ValueType = typeof(String);
            messageColumn.DataPropertyName = "Message";
            dgvInventory.Columns.Add(messageColumn);
            messageColumn.Visible = false;

            dgvInventory.Columns["BookingQuantity"].Visible = false;
            dgvInventory.Columns["MonthModel"].Visible = false;
            dgvInventory.Columns["SwitchTime"].Visible = false;
            dgvInventory.Columns["StateText"].Visible = false;
            dgvInventory.Columns[ROW_DATA_KEY].Visible = false;

            // Widths are set by position, so they follow the column order above. Indices 5 to 9
            // are the hidden columns, including ROW_DATA_KEY; they keep their width, because a
            // width below MinimumWidth throws.
            dgvInventory.Columns[0].Width = 200;
            dgvInventory.Columns[1].Width = 180;
            dgvInventory.Columns[2].Width = 130;
            dgvInventory.Columns[3].Width = 110;
            dgvInventory.Columns[4].Width = 130;

            // All columns are locked first, and then Quantity alone is opened when edit mode is
            // on, so a regeneration during editing keeps the cell editable.
            foreach (DataGridViewColumn column in dgvInventory.Columns)
            {
                column.ReadOnly = true;
            }
            dgvInventory.Columns["Quantity"].ReadOnly = !_isEditMode;
        }

        /// <summary>
        /// 重新載入庫存列表到DataTable
        /// </summary>
        private void LoadInventoryList()
        {
            // Callable from any thread: a call off the UI thread reposts itself with BeginInvoke
            // and returns at once, so the grid is rebuilt later, not before the caller continues.
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(LoadInventoryList));
                return;
            }
            lock (_setting._lock)
            {
                // Rebuilds every row instead of diffing, so row order follows the state list and
                // any unsaved text in a cell is discarded.
                _dgvinventoryDataTable.Rows.Clear();
                foreach (var state in _inventoryStateList)
                {
                    // Values go in positional column order; the last one, the state's Key, lands
                    // in the hidden ROW_DATA_KEY column.
                    _dgvinventoryDataTable.Rows.Add(
                        state.Account,
                        state.SymbolCode,
                        state.KindText,
                        state.SideText,
                        state.Quantity,
                        state.BookingQuantity,
                        state.MonthModel,
                        state.SwitchTime,
                        state.StateText,
                        state.Message,
                        state.Key);
                }
            }
        }

        /// <summary>
        /// 重新載入帳號下拉選單
        /// </summary>
        private void LoadAccRecList()
        {
            // The combo list is emptied before the accounts are reloaded, then refilled with only
            // the accounts IsOwnAccount accepts.
            lock (_setting._lock)
            {
                _accList.Clear();
                _setting.LoadAccList();
                foreach (var acc in _setting.AccList.Where(_setting.IsOwnAccount))
                {
                    _accList.Add(new ComboBoxModelExt<AccRec>(acc));
                }
            }
        }

        /// <summary>
        /// 切換編輯模式
        /// </summary>
        /// <param name="editing"></param>
        private void EditMode(Boolean editing)
        {
            // Swaps the panels: the top buttons are hidden and the bottom edit panel and save
            // button are shown while editing, and the reverse afterwards.
            _isEditMode = editing;
            pTop.Visible = !editing;
            pBottom.Visible = editing;
            pBottom.Enabled = editing;
            btnSaveEdit.Visible = editing;
            btn_ClearZero.Visible = !editing;
            btn_ModifyInventory.Enabled = !editing;
            btn_ChangeSetting.Visible = !editing;
            lock (_setting._lock)
            {
                dgvInventory.Columns["Quantity"].ReadOnly = !editing;
            }
            // Leaving edit mode passes every state as added, which attaches the live-update
            // handler again; entering passes every state as removed, so state changes stop
            // patching the grid while the user edits. Both branches end in a grid reload.
            if (!_isEditMode)
            {
                InventoryGroup_OnInventoryCollectionChanged(_inventoryStateList.ToArray(), new InventoryState[0]);
            }
            else
            {
                InventoryGroup_OnInventoryCollectionChanged(new InventoryState[0], _inventoryStateList.ToArray());
            }
        }

        /// <summary>
        /// 依目前選取列與表單內容，更新按鈕狀態
        /// </summary>
        private void CheckAndChangeButtonsStatus()
        {
            // Decides Add, Modify and Goto from the typed account, kind and symbol against the
            // selected row. Example: a row for account A, symbol X is selected and the user types
            // symbol Y; if some other state already has A/Y with the same kind only Goto is
            // enabled, otherwise Add and Modify are.
            if (!_isEditMode)
            {
                return;
            }
            var row = dgvInventory.CurrentRow;
            var state = row != null ? GetInventoryStateByRow(row) : null;
            // With no row selected, only Add can be enabled, and only when an account is chosen
            // and a symbol typed.
            if (state == null)
            {
                btnChgKey.Enabled = false;
                btnAdd.Enabled = _model.Account != null && !String.IsNullOrEmpty(_model.SymbolCode);
                btnGoto.Enabled = false;
                return;
            }
            // The typed key equals the selected row's key, so there is nothing to add, re-key or
            // jump to.
            if (_model.Account?.AccKey == state.Account.AccKey && _model.InventoryKind == state.Kind && _model.SymbolCode == state.SymbolCode)
            {
                btnChgKey.Enabled = false;
                btnAdd.Enabled = false;
                btnGoto.Enabled = false;
                return;
            }
            // The comparison uses the raw SymbolCode text, while the click handlers pass the code
            // through Symbol first.
            if (_inventoryStateList.Any(o => _model.Account?.AccKey == o.Account.AccKey && _model.InventoryKind == o.Kind && _model.SymbolCode == o.SymbolCode))
            {
                btnChgKey.Enabled = false;
                btnAdd.Enabled = false;
                btnGoto.Enabled = true;
                return;
            }
            btnChgKey.Enabled = true;
            btnAdd.Enabled = true;
            btnGoto.Enabled = false;
        }

        /// <summary>
        /// 重新載入庫存共用設定
        /// </summary>
        private void LoadInventoryCommonSetting()
        {
            lock (_setting._lock)
            {
                // Setting these raises the model's change events, which refresh both top labels
                // through their bindings.
                _model.UpdateMethod = _inventoryCommonSetting.UpdateMode;
                _model.ExitType = _inventoryCommonSetting.ExitType;
            }
        }

        /// <summary>
        /// 將Grid的CurrentCell移至指定庫存所在列
        /// </summary>
        /// <param name="account"></param>
        /// <param name="symbol"></param>
        /// <param name="kind"></param>
        private void CurrentToRow(String account, String symbol, InventoryKind kind)
        {
            // Outside edit mode this is a no-op, and the button state is not refreshed either.
            if (!_isEditMode)
            {
                return;
            }
            // First state matching account key, symbol code and kind; no match leaves the current
            // cell where it is.
            var state = _inventoryStateList.Where(
                o => o.Account.AccKey == account && o.SymbolCode == symbol && o.Kind == kind).FirstOrDefault();
            if (state == null)
            {
                return;
            }
            var index = -1;
            // Rows are matched on the hidden key column, so the state must already be in the grid
            // for the jump to happen.
            foreach (DataGridViewRow row in dgvInventory.Rows)
            {
                if (row.Cells[ROW_DATA_KEY].Value.ToString().Equals(state.Key))
                {
                    index = row.Index;
                    break;
                }
            }
            if (index >= 0 && index < dgvInventory.Rows.Count)
            {
                // Column 0 is the account column, so the selection lands on the row's first cell;
                // this in turn raises CurrentCellChanged, which copies the row's key into the
                // model.
                dgvInventory.CurrentCell = dgvInventory[0, index];
            }
            CheckAndChangeButtonsStatus();
        }

        /// <summary>
        /// 取得Grid列所對應的庫存
        /// </summary>
        /// <param name="gridRow"></param>
        /// <returns></returns>
        private InventoryState GetInventoryStateByRow(Object gridRow)
        {
            // Accepts any object; anything that is not a DataGridViewRow, a grid without the key
            // column, or an empty key cell yields null.
            lock (_setting._lock)
            {
                var row = gridRow as DataGridViewRow;
                if (row == null)
                {
                    return null;
                }
                Object key = null;
                if (row.DataGridView.Columns.Contains(ROW_DATA_KEY))
                {
                    key = row.Cells[ROW_DATA_KEY].Value;
                }
                if (key == null)
                {
                    return null;
                }
                // Keys are compared as strings, and the first match is returned.
                return _inventoryStateList.Where(c => c.Key == key.ToString()).FirstOrDefault();
            }
        }

        #region 事件
        /// <summary>
        /// 當Form初始化時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InventoryForm_Load(Object sender, EventArgs e)
        {
            //reset acc list
            LoadAccRecList();
            //reload common setting
            LoadInventoryCommonSetting();
            //重設Grid資訊
            LoadInventoryList();
            //設定編輯狀態
            if (!_isEditMode)
            {
                // Same subscription pass as at the end of EditMode, chosen by the current mode; it
                // also reloads the grid a second time.
                InventoryGroup_OnInventoryCollectionChanged(_inventoryStateList.ToArray(), new InventoryState[0]);
            }
            else
            {
                InventoryGroup_OnInventoryCollectionChanged(new InventoryState[0], _inventoryStateList.ToArray());
            }

        }

        /// <summary>
        /// Closing is always cancelled and the form is only hidden, so the same instance, its
        /// bindings and its subscriptions are reused the next time it is shown.
        /// </summary>
        private void InventoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }

        /// <summary>
        /// 當啟用庫存更新時：綁定回傳方法、解除綁定回傳方法
        /// </summary>
        /// <param name="adds"></param>
        /// <param name="removes"></param>
        private void InventoryGroup_OnInventoryCollectionChanged(InventoryState[] adds, InventoryState[] removes)
        {
            // Runs on the caller's thread; only the final reload is marshalled to the UI thread.
            lock (_setting._lock)
            {
                foreach (var state in adds)
                {
                    // Removing before adding keeps one subscription per state, even though
                    // EditMode and Load pass the whole list again. States added or re-keyed in
                    // edit mode stay unsubscribed until it ends.
                    state.PropertyChanged -= OnInventoryStatePropertyChanged;
                    if (!_isEditMode)
                        state.PropertyChanged += OnInventoryStatePropertyChanged;
                }
                foreach (var state in removes)
                {
                    state.PropertyChanged -= OnInventoryStatePropertyChanged;
                }
            }
            LoadInventoryList();
        }

        /// <summary>
        /// 當庫存初始化 或 庫存屬性更新：反應內容到DataTable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInventoryStatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // State changes can come from worker threads; this call reposts itself to the UI
            // thread, and an exception thrown by BeginInvoke is swallowed.
            if (this.InvokeRequired)
            {
                try
                {
                    if (this != null)
                    {
                        BeginInvoke(new Action(() => { OnInventoryStatePropertyChanged(sender, e); }));
                    }
                }
                catch { }
                return;
            }
            lock (_setting._lock)
            {
                // Reads the changed property by reflection. An unknown name, a property with no
                // column of the same name, or a null value, leaves the row unchanged.
                var property = String.IsNullOrEmpty(e.PropertyName) ? null : sender.GetType().GetProperty(e.PropertyName);
                if (property == null)
                {
                    return;
                }
                // Example: a change of Quantity reads state.Quantity, finds the row whose key
                // column equals state.Key, and writes the value into the Quantity column. A
                // property such as Kind has no column of that name and is skipped.
                var value = property.GetValue(sender, null);
                var row = _dgvinventoryDataTable.Rows.Cast<DataRow>().Where(
                    r => r[ROW_DATA_KEY].ToString().Equals(((InventoryState)sender).Key)).FirstOrDefault();
                var col = _dgvinventoryDataTable.Columns.Cast<DataColumn>().Where(
                    c => c.ColumnName.Equals(e.PropertyName)).FirstOrDefault();
                if (row == null || value == null || col == null)
                {
                    return;
                }
                // The value is passed unconverted into a string column, leaving the conversion to
                // the DataTable.
                row.SetField(_dgvinventoryDataTable.Columns.IndexOf(col), value);
            }
        }

        /// <summary>
        /// 當表單內容屬性更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CheckAndChangeButtonsStatus();
        }

        /// <summary>
        /// 當Grid的CurrentCell改變
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvInventory_CurrentCellChanged(object sender, EventArgs e)
        {
            // Outside edit mode moving the selection leaves the model untouched.
            if (!_isEditMode)
            {
                return;
            }
            var row = dgvInventory.CurrentRow;
            if (row == null)
            {
                return;
            }
            var state = GetInventoryStateByRow(row);
            if (state != null)
            {
                // Copying the row's key into the model makes the bottom panel show the selected
                // inventory; each setter re-runs the button check.
                _model.Account = state.Account;
                _model.InventoryKind = state.Kind;
                _model.SymbolCode = state.SymbolCode;
            }
        }

        private void dgvInventory_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only an edit of the Quantity cell in edit mode is written back to a state.
            if (!_isEditMode || dgvInventory.CurrentRow == null || dgvInventory.Columns[e.ColumnIndex] != dgvInventory.Columns["Quantity"])
            {
                return;
            }
            var row = dgvInventory.CurrentRow;
            var isRefresh = false;
            lock (_setting._lock)
            {
                var state = GetInventoryStateByRow(row);
                if (state != null)
                {
                    // Text that does not parse as an integer gives 0, so clearing the cell or
                    // typing letters sets the quantity to 0. The sign is kept as typed, whereas
                    // CellBeginEdit shows sell-side quantities negated.
                    Int32.TryParse(row.Cells["Quantity"].Value.ToString(), out int quantity);
                    state.Quantity = quantity;
                    // For TAIFEX symbols the parsed value is then overwritten with the state's
                    // RealQuantity times 1000.
                    if (state.Symbol.Market == MarketType.TAIFEX)
                    {
                        state.Quantity = state.RealQuantity * 1000;
                    }
                    isRefresh = true;
                }
            }
            if (isRefresh)
            {
                // The reload replaces the typed text with the values the state now holds. It is
                // posted, because the grid still uses the current cell after this event.
                BeginInvoke(new Action(LoadInventoryList));
            }
        }

        /// <summary>
        /// 當按下「移至」按鈕：檢查條件、移動至現行位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGoto_Click(object sender, EventArgs e)
        {
            try
            {
                // The typed code is wrapped in a Symbol with market bcTAIEX and an empty category,
                // and its M_Code is used for lookup, the same as in the Modify and Add handlers.
                Symbol symbolKey = new Symbol(_model.SymbolCode, null, MarketType.bcTAIEX, CommodityCategory._null);
                CurrentToRow(_model.Account.AccKey, symbolKey.M_Code, _model.InventoryKind);
            }
            catch (Exception exc)
            {
                // Any exception in the block, including a missing account selection, is reported
                // with the same wrong-product message.
                MessageBox.Show("錯誤的商品資訊:" + exc.Message);
            }
        }
        /// <summary>
        /// 當修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnChgKey_Click(object sender, EventArgs e)
        {
            try
            {
                // The selected row's state is re-keyed to the typed account, symbol and kind only
                // when no state already has that key; either way the selection then moves to the
                // row for the new key.
                var state = GetInventoryStateByRow(dgvInventory.CurrentRow);
                Symbol symbolKey = new Symbol(_model.SymbolCode, null, MarketType.bcTAIEX, CommodityCategory._null);
                if (state != null)
                {
                    // This lookup passes the account's ToString(), while CurrentToRow below
                    // matches on AccKey.
                    var existing = _setting.GetInventoryState(_model.Account.ToString(), symbolKey.M_Code, _model.InventoryKind);
                    if (existing == null)
                    {
                        _setting.ChangeInventoryKey(state, _model.Account, new Symbol(_model.SymbolCode, null, MarketType.bcTAIEX, CommodityCategory._null), _model.InventoryKind);
                    }
                }
                CurrentToRow(_model.Account.AccKey, symbolKey.M_Code, _model.InventoryKind);
            }
            catch (Exception exc)
            {
                MessageBox.Show("錯誤的商品資訊:" + exc.Message);
            }
        }
        /// <summary>
        /// 當新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Adds or sets an inventory with quantity 0 for the typed key, then selects its
                // row if the grid already shows it.
                var acc = _model.Account;
                Symbol symbolKey = new Symbol(_model.SymbolCode, null, MarketType.bcTAIEX, CommodityCategory._null);
                var kind = _model.InventoryKind;
                _setting.SetInventory(acc, symbolKey, kind, 0);
                CurrentToRow(acc.AccKey, symbolKey.M_Code, kind);
            }
            catch (Exception exc)
            {
                MessageBox.Show("錯誤的商品資訊:" + exc.Message);
            }
        }

        /// <summary>
        /// 當按下「修改設定」按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ChangeSetting_Click(object sender, EventArgs e)
        {
            // Runs the settings dialog, then pulls the updated common setting into the labels and
            // asks every state to reload its switch mode.
            _setting.ShowInventoryUpdateFormDialog();//showdialog
            LoadInventoryCommonSetting();
            foreach (var state in _inventoryStateList)
            {
                state.ReloadSwitchMod();
            }
        }

        /// <summary>
        /// 當按下「清除: 數量0」按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ClearZero_Click(object sender, EventArgs e)
        {
            // Which states are removed is decided inside the setting; the grid follows through the
            // collection event.
            _setting.ClearEmptyInventory();
        }

        /// <summary>
        /// 當按下「修改庫存」按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ModifyInventory_Click(object sender, EventArgs e)
        {
            // LoadAccRecList runs before edit mode so the account combo offers current accounts.
            // CheckAndChangeButtonsStatus returns at once here, since _isEditMode is still false.
            LoadAccRecList();
            CheckAndChangeButtonsStatus();
            // The form is hidden before ShowDialog, because Windows Forms refuses to show an
            // already visible form modally.
            this.Visible = false;
            EditMode(true);
            // Mono's ShowDialog disables every enabled form in Application.OpenForms (this hidden form and
            // the main window too) and enables them again only in OnFormClosed, which this form never
            // reaches because closing only hides it. So this form is enabled once the dialog runs, and
            // the others once it ends.
            this.BeginInvoke(new Action(() => this.Enabled = true));
            // Captured before the dialog so exactly these forms can be re-enabled afterwards.
            var enabledForms = Application.OpenForms.Cast<Form>().Where(f => f.Enabled).ToList();
            // Blocks until the dialog ends, for example when Save hides the form; the lines after
            // it restore the normal view and leave edit mode.
            this.ShowDialog();
            enabledForms.ForEach(f => f.Enabled = true);
            this.Visible = true;
            EditMode(false);
        }

        /// <summary>
        /// 當按下「編輯模式」下的「儲存修改」按鈕
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveEdit_Click(object sender, EventArgs e)
        {
            // Close goes through InventoryForm_FormClosing, which cancels and hides the form,
            // ending the modal dialog; the save and the grid reload follow in this handler.
            Close();
            _setting.SaveInventoryState();
            LoadInventoryList();
        }

        #region 測試用
        /// <summary>
        /// Empty array means no test threads are running; the Test_Button click toggles between
        /// starting and stopping them.
        /// </summary>
        private Thread[] testThreads = new Thread[] { };
        /// <summary>
        /// 壓力測試
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonTest_Click(object sender, EventArgs e)
        {
            // Starts ten background threads that, under the shared lock, pick an index 0 to 9 and
            // a lot count -5 to 4, and set that state's Quantity to lots times 1000 when the index
            // exists. Example: index 3, lots -2 sets the fourth state to -2000, then the thread
            // sleeps 5 to 24 ms.
            if (testThreads.Length == 0)
            {
                testThreads = new Thread[10];
                for (int i = 0; i < testThreads.Length; i++)
                {
                    testThreads[i] = new Thread(() =>
                    {
                        Random random = new Random();
                        while (true)
                        {
                            lock (_setting._lock)
                            {
                                var index = random.Next(0, 10);
                                var lots = random.Next(-5, 5);
                                InventoryState state = null;
                                if (_inventoryStateList.Count > index)
                                {
                                    state = _inventoryStateList[index];
                                }
                                if (state != null)
                                {
                                    state.Quantity = lots * 1000;//小台
                                }
                            }
                            Thread.Sleep(random.Next(5, 25));
                        }
                    });
                    testThreads[i].IsBackground = true;
                    testThreads[i].Start();
                }
            }
            else
            {
                for (int i = 0; i < testThreads.Length; i++)
                {
                    testThreads[i].Abort();
                }
                testThreads = new Thread[] { };
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// 開始編輯時 限制顯示為純數字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvInventory_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Runs only for the Quantity column in edit mode, and replaces the cell's text with
            // the state's raw quantity before editing starts.
            if (!_isEditMode || dgvInventory.CurrentRow == null || dgvInventory.Columns[e.ColumnIndex] != dgvInventory.Columns["Quantity"])
            {
                return;
            }
            if (sender is DataGridView grid)
            {
                var row = grid.CurrentRow;
                DataGridViewCell cell = row.Cells[e.ColumnIndex];
                lock (_setting._lock)
                {
                    var state = GetInventoryStateByRow(row);
                    if (state != null)
                    {
                        int value = state.Quantity;
                        // Example: a sell-side state with Quantity 3000 is shown as -3000 in the
                        // editor; a buy-side one shows 3000 unchanged.
                        if (state.Side == OrderSide.Sell)//做一個特殊的空單顯示。
                        {
                            value *= -1;
                        }
                        cell.Value = value.ToString();
                    }
                }
            }
        }
    }
}
