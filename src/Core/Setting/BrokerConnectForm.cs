/*
 * Shows and edits the broker connection list and the reconnection options held by a BaseSetting.
 * LoadSetting copies each stored BrokerConnectInformation into a BrokerConnectViewModel inside a
 * BindingList, which the grid shows through a BindingSource, and copies the reconnect fields into
 * a ReconnectionViewModel bound to the controls below the grid. Any list or view-model change sets
 * a dirty flag that enables Save and Undo. Save runs WriteSetting to rebuild the stored list and
 * fields, then SaveSetting; Undo and Reload run LoadSetting again. Rows can be dragged and
 * header-sorted, and SetRowEditable locks cells according to MCKind and a per-broker attribute.
 * Closing with unsaved edits asks whether to save, and stays open on No.
 */
using Core.BaseBroker;
using Core.BaseBroker.Attributes;
using Core.Setting.BrokerConnect;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Rectangle = System.Drawing.Rectangle;
using System.Drawing;
using StringFormat = System.Drawing.StringFormat;
using PointF = System.Drawing.PointF;
using Point = System.Drawing.Point;
using System.Reflection;
using Core.GlobalData;

namespace Core.Setting
{
    public class BrokerConnectForm : Form
    {
        private BaseSetting _setting;
        /// <summary>
        /// Fetched once in the constructor. LoadSetting reads it, and WriteSetting clears and
        /// refills it, so a list the setting swaps in later is not seen here.
        /// </summary>
        private BrokerConnectInformationList _connInfoList;
        /// <summary>
        /// Bound to the four reconnection controls. Its PropertyChanged is hooked in the
        /// constructor, so every edit there marks the form dirty.
        /// </summary>
        private ReconnectionViewModel _reconnectModel = new ReconnectionViewModel();
        /// <summary>
        /// One view model per grid row, in display order. Sorting and dragging reorder this list,
        /// and WriteSetting saves rows in this same order.
        /// </summary>
        private BindingList<BrokerConnectViewModel> _brokerConnectViewModels = new BindingList<BrokerConnectViewModel>();
        //broker name, type
        private Dictionary<string, BrokerTypeInfo> _brokerList = new Dictionary<string, BrokerTypeInfo>();
        /// <summary>
        /// Sits between the grid and _brokerConnectViewModels. Its AddingNew handler supplies new
        /// row objects, and its ListChanged handler reapplies read-only state and marks changes.
        /// </summary>
        private BindingSource _dgvConnectsSource = new BindingSource();
        /// <summary>
        /// One menu reused for every broker pick; ShowBrokerSelectMenu clears and rebuilds its
        /// items each time it opens.
        /// </summary>
        private ContextMenuStrip _cellMenu = new ContextMenuStrip();
        private bool _isSettingChanged;

        private System.ComponentModel.IContainer components = null;
        private Button btnCancel;
        private Button btnSave;
        private Label lbApiLogPath;
        private TextBox edApiLogPath;
        private CheckBox cbReconn;
        private Label lbReconnInterval;
        private NumericUpDown edReconnInterval;
        private Label label1;
        private Button button1;
        private DataGridView dgvConnections;
        private CheckBox cbClearOrder;
        private TextBox tbClearTime;
        private Label label2;
        private Label label3;
        private DataGridViewCheckBoxColumn dgvColumn_Enabled;
        private DataGridViewButtonColumn dgvColumn_SelBroker;
        private DataGridViewTextBoxColumn dgvColumn_UserID;
        private DataGridViewTextBoxColumn dgvColumn_Password;
        private DataGridViewTextBoxColumn dgvColumn_HostParam;
        private DataGridViewTextBoxColumn dgvColumn_OtherParam;
        private DataGridViewTextBoxColumn dgvColumn_OtherParam2;
        private DataGridViewButtonColumn dgvColumn_ReloadAccount;
        private DataGridViewButtonColumn dgvColumn_TimeJob;

        /// <summary>
        /// Writes go through this property, not the field, so Save and Undo are enabled exactly
        /// while unsaved changes exist.
        /// </summary>
        private bool _IsSettingChanged
        {
            get { return _isSettingChanged; }
            set
            {
                _isSettingChanged = value;
                btnSave.Enabled = value;
                btnCancel.Enabled = value;
            }
        }

        /// <summary>
        /// The reconnect model is hooked and the name dictionary is filled before the controls
        /// exist. Rows are only created later, when Load runs LoadSetting. The title prefix is
        /// added after InitializeComponent sets the base text: with a TitleFlag of X, "連線參數設定"
        /// becomes "【X】連線參數設定".
        /// </summary>
        public BrokerConnectForm(BaseSetting setting, BrokerTypeInfo[] brokerInfos)
        {
            _reconnectModel.PropertyChanged += OnViewModelChanged;
            _setting = setting;
            _connInfoList = _setting.BrokerConnectInformations;
            InitializeBrokerNameList(brokerInfos);

            // InitializeForm binds and wires the controls, so it must follow InitializeComponent,
            // which creates them.
            InitializeComponent();
            InitializeForm();
            this.Text = $"【{_setting.TitleFlag}】" + this.Text;
        }

        private void InitializeForm()
        {
            // Only the SIM kind keeps the grid's add and delete rows. The broker menu and the test
            // that runs on ticking Enabled are also limited to SIM in
            // dgvConnections_CellContentClick.
            if (_setting.MultiChartsKind != MCKind.SIM)
            {
                this.dgvConnections.AllowUserToAddRows = false;
                this.dgvConnections.AllowUserToDeleteRows = false;
            }
            // Only the nine designer columns are shown, each mapped by a DataPropertyName below.
            // Auto-generation would add a column for every public view-model property,
            // BrokerClassName included.
            this.dgvConnections.AutoGenerateColumns = false;
            this.dgvConnections.CurrentCellDirtyStateChanged += DataGridView_CurrentCellDirtyStateChanged;
            this.dgvConnections.DataSource = _dgvConnectsSource;

            _dgvConnectsSource.DataSource = _brokerConnectViewModels;

            _dgvConnectsSource.AddingNew += OnDgvConnectsSourceAddingNew;
            _dgvConnectsSource.ListChanged += OnDgvConnectsSourceListChanged;
            // These strings must match the BrokerConnectViewModel property names exactly. Sorting
            // reads them back and looks the property up by reflection. ReloadAccount has no
            // property name, so clicking its header sorts nothing.
            dgvColumn_Enabled.DataPropertyName = "IsEnable";
            dgvColumn_SelBroker.DataPropertyName = "BrokerName";
            dgvColumn_UserID.DataPropertyName = "Account";
            dgvColumn_Password.DataPropertyName = "Password";
            dgvColumn_HostParam.DataPropertyName = "Host";
            dgvColumn_OtherParam.DataPropertyName = "Other";
            dgvColumn_OtherParam2.DataPropertyName = "Other2";
            dgvColumn_TimeJob.DataPropertyName = "TimeJobs";
            // The three OnPropertyChanged bindings push each tick or spin to the model at once, so
            // the dirty flag turns on immediately. The clear-time box uses OnValidation, so its
            // text reaches the model, and is parsed there, only when the box validates, for
            // example on leaving it.
            cbReconn.DataBindings.Add("Checked", _reconnectModel, "Enable", false, DataSourceUpdateMode.OnPropertyChanged);
            edReconnInterval.DataBindings.Add("Value", _reconnectModel, "WaitSeconds", false, DataSourceUpdateMode.OnPropertyChanged);
            cbClearOrder.DataBindings.Add("Checked", _reconnectModel, "ClearOrder", false, DataSourceUpdateMode.OnPropertyChanged);
            tbClearTime.DataBindings.Add("Text", _reconnectModel, "TimeToClearOrder", false, DataSourceUpdateMode.OnValidation);

            this.dgvConnections.RowsAdded += DgvConnections_RowsAdded;

            dgvConnections.AllowDrop = true;
            dgvConnections.AutoGenerateColumns = false;
            dgvConnections.CurrentCellDirtyStateChanged += DataGridView_CurrentCellDirtyStateChanged;
            dgvConnections.DataSource = _dgvConnectsSource;

            dgvConnections.MouseDown += DgvConnections_MouseDown;
            dgvConnections.MouseMove += DgvConnections_MouseMove;
            dgvConnections.DragOver += DgvConnections_DragOver;
            dgvConnections.DragDrop += DgvConnections_DragDrop;
            dgvConnections.ColumnHeaderMouseClick += DgvConnections_ColumnHeaderMouseClick;
            // BeginInvoke defers the cleanup until the RowLeave event has returned. By then
            // CurrentRow is the row being entered, and RemoveUnfilledRows spares exactly that row.
            dgvConnections.RowLeave += (s, e) => BeginInvoke(new Action(RemoveUnfilledRows));

        }

        /// <summary>
        /// For each added row bound to a known broker name, applies SetRowEditable with that broker
        /// type's ReWriteParamEditAttribute. Rows with an unknown or empty name keep their current
        /// read-only state, so a fresh blank row stays editable.
        /// </summary>
        private void DgvConnections_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            var dgv = sender as DataGridView;
            if (dgv == null)
            {
                return;
            }

            // 排序、拖曳等重設清單時，一次加入的是全部的列
            for (int rowIndex = e.RowIndex; rowIndex < e.RowIndex + e.RowCount; rowIndex++)
            {
                var row = dgv.Rows[rowIndex];
                var connViewModel = row.DataBoundItem as BrokerConnectViewModel;

                // For example, a list reset of three rows arrives as RowIndex 0 and RowCount 3 and
                // visits rows 0 to 2. A row whose DataBoundItem is not a BrokerConnectViewModel is
                // skipped.
                if (connViewModel != null && _brokerList.ContainsKey(connViewModel.BrokerName))
                {
                    // GetCustomAttribute gives null when the type has no such attribute.
                    // SetRowEditable then applies only its live and lock rules.
                    var reWriteAttr = _brokerList[connViewModel.BrokerName].Type
                        .GetCustomAttribute<ReWriteParamEditAttribute>();

                    SetRowEditable(row, _setting.MultiChartsKind, reWriteAttr);
                }
            }
        }

        /// <summary>
        /// 進入新增列時就加入的一列(見 BindingDataGridView)，離開時還沒填任何欄位就拿掉。
        /// </summary>
        private void RemoveUnfilledRows()
        {
            // The row the user is on is spared even when it is blank, so entering the placeholder
            // row and then leaving it for another row removes it only on that later leave.
            var current = dgvConnections.CurrentRow?.DataBoundItem;
            // A row counts as unfilled when it is not enabled and each of its seven text
            // properties is null or empty; string.Concat treats null as empty. BrokerClassName is
            // not checked. The matches are snapshotted with ToList because Remove changes the list
            // being enumerated, and each Remove raises ListChanged, which marks the form dirty.
            foreach (var viewModel in _brokerConnectViewModels.Where(x => x != current && !x.IsEnable &&
                string.Concat(x.BrokerName, x.Account, x.Password, x.Host, x.Other, x.Other2, x.TimeJobs) == "").ToList())
            {
                _brokerConnectViewModels.Remove(viewModel);
            }
        }

        /// <summary>
        /// Runs on every list change, including LoadSetting's refill, RemoveUnfilledRows' removals
        /// and the single reset after a sort or drag. The passed range covers every grid row, so
        /// editability is reapplied to all rows each time. LoadSetting must therefore clear the
        /// dirty flag at its end.
        /// </summary>
        private void OnDgvConnectsSourceListChanged(object sender, ListChangedEventArgs e)
        {
            // Mono 的表格加入繫結的列時不引發 RowsAdded：表格已隨清單更新，在這裡設定每一列可否編輯
            DgvConnections_RowsAdded(dgvConnections, new DataGridViewRowsAddedEventArgs(0, dgvConnections.RowCount));
            SettingChanged();
        }


        /// <summary>
        /// New grid rows get their object from the same factory as loaded rows, so they are hooked
        /// to OnViewModelChanged. With no connInfo, every field stays at its default of "" or
        /// false.
        /// </summary>
        private void OnDgvConnectsSourceAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = CreateBrokerConnectViewModel();
            SettingChanged();
        }

        /// <summary>
        /// Only the Enabled check box is committed at the moment it changes. Text columns still
        /// commit in the usual way when the cell is left.
        /// </summary>
        private void DataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var currentCell = dgvConnections.CurrentCell;
            // A null current cell gives a null column index, which never equals the column index,
            // so the commit is skipped.
            if (dgvConnections.IsCurrentCellDirty && currentCell?.ColumnIndex == dgvColumn_Enabled.Index)
            {
                // 立刻結束編輯, 使值能傳回BindingList的物件中
                dgvConnections.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when two BrokerTypeInfo entries share a Name, so
        /// the names passed in must be unique.
        /// </summary>
        private void InitializeBrokerNameList(BrokerTypeInfo[] brokerInfos)
        {
            _brokerList.Clear();
            foreach (var brokerInfo in brokerInfos)
            {
                _brokerList.Add(brokerInfo.Name, brokerInfo);
            }
        }

        /// <summary>
        /// Rebuilds every row from _connInfoList and the reconnect fields from _setting, then
        /// clears the dirty flag. Handlers on the old view models are removed before Clear, so
        /// discarded objects can no longer mark the form dirty. The form's Load event, Undo and
        /// Reload all call this.
        /// </summary>
        private void LoadSetting()
        {
            // Under Mono, rows added to the bound list while the new-row placeholder is the
            // current row throw, so the placeholder is taken away during the refill.
            var allowUserToAddRows = dgvConnections.AllowUserToAddRows;
            dgvConnections.AllowUserToAddRows = false;
            if (_brokerConnectViewModels.Count > 0)
            {
                // 先把event拿掉
                foreach (var viewModel in _brokerConnectViewModels)
                {
                    viewModel.PropertyChanged -= OnViewModelChanged;
                }
                _brokerConnectViewModels.Clear();
            }

            // Each Add raises ListChanged and sets the dirty flag. ResetSettingChanged at the end
            // turns it off again.
            foreach (var connInfo in _connInfoList)
            {
                var viewModel = CreateBrokerConnectViewModel(connInfo);

                _brokerConnectViewModels.Add(viewModel);
            }
            // Restores the value read before the refill: SIM keeps its placeholder row, and other
            // kinds stay without one.
            dgvConnections.AllowUserToAddRows = allowUserToAddRows;
            edReconnInterval.Minimum = 0;

            // Each assignment notifies and marks the form dirty. The WaitSeconds setter turns a
            // stored value outside 5 to 120 into 5.
            _reconnectModel.Enable = _setting.ReconnectEnable;
            _reconnectModel.WaitSeconds = _setting.ReconnectWaitSeconds;
            _reconnectModel.ClearOrder = _setting.EnableClearOrder;
            _reconnectModel.TimeToClearOrder = _setting.TimeToClearOrder;

            edReconnInterval.Minimum = 10;

            // Clearing last makes the freshly loaded state count as unchanged, whatever the refill
            // raised.
            ResetSettingChanged();
        }

        /// <summary>
        /// Copies the rows and reconnect values into _setting and clears the dirty flag, but
        /// persists nothing. SaveSetting does that, so Save and the closing prompt call the two in
        /// this order.
        /// </summary>
        private void WriteSetting()
        {
            // 寫進_connInfoList中
            _connInfoList.Clear();
            foreach (var viewModel in _brokerConnectViewModels)
            {
                // skip empty box
                if (string.IsNullOrEmpty(viewModel.BrokerName?.Trim()))
                {
                    continue;
                }

                var connInfo = CreateBrokerConnectInformation(viewModel);
                _connInfoList.Add(connInfo);
            }

            _setting.ReconnectEnable = _reconnectModel.Enable;
            _setting.ReconnectWaitSeconds = _reconnectModel.WaitSeconds;
            _setting.EnableClearOrder = _reconnectModel.ClearOrder;
            _setting.TimeToClearOrder = _reconnectModel.TimeToClearOrder;


            ResetSettingChanged();
        }

        private void SettingChanged()
        {
            _IsSettingChanged = true;
        }

        private void ResetSettingChanged()
        {
            _IsSettingChanged = false;
        }

        /// <summary>
        /// Every model, new or loaded, gets the change handler attached. BrokerClassName keeps the
        /// stored class name, so a row whose broker is not in the list still saves its original
        /// class name.
        /// </summary>
        private BrokerConnectViewModel CreateBrokerConnectViewModel(BrokerConnectInformation connInfo = null)
        {
            var model = new BrokerConnectViewModel();
            if (connInfo != null)
            {
                model.IsEnable = connInfo.Enable;
                model.BrokerClassName = connInfo.Broker;
                // When a listed broker's class name equals the stored Broker value, that
                // dictionary key is shown. Otherwise the saved BrokerName is shown as is.
                model.BrokerName = _brokerList.Any(x => x.Value.Type.Name == connInfo.Broker)
                    ? _brokerList.First(o => o.Value.Type.Name == connInfo.Broker).Key
                    : connInfo.BrokerName;
                model.Account = connInfo.ID;
                model.Password = connInfo.Password;
                model.Host = connInfo.Host;
                model.Other = connInfo.Param1;
                model.Other2 = connInfo.Param2;
                // The time jobs travel as text. The TimeJob dialog edits this string, and
                // CreateBrokerConnectInformation parses it back through the BrokerConnectTimeJobs
                // constructor.
                model.TimeJobs = connInfo.TimeJobs.ToString();
            }
            model.PropertyChanged += OnViewModelChanged;
            return model;
        }

        /// <summary>
        /// Reverse of CreateBrokerConnectViewModel. A listed display name becomes its Type.Name;
        /// otherwise the class name kept at load is written back unchanged. ContainsKey throws on a
        /// null key, and both callers skip rows with a null or empty BrokerName first.
        /// </summary>
        private BrokerConnectInformation CreateBrokerConnectInformation(BrokerConnectViewModel model)
        {
            return new BrokerConnectInformation
            {
                Enable = model.IsEnable,
                BrokerName = model.BrokerName,
                Broker = _brokerList.ContainsKey(model.BrokerName) ?
                        _brokerList[model.BrokerName].Type.Name : model.BrokerClassName,
                ID = model.Account,
                Password = model.Password,
                Host = model.Host,
                Param1 = model.Other,
                Param2 = model.Other2,
                TimeJobs = new BrokerConnectTimeJobs(model.TimeJobs)
            };
        }

        /// <summary>
        /// Shared by every row view model and the reconnect model; any property change on them
        /// marks unsaved edits.
        /// </summary>
        private void OnViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            SettingChanged();
        }

        /// <summary>
        /// Runs SaveRegistry, ConnectBrokers and then the static SyncConnectInformationTimeJobs on
        /// _setting. It reads only _setting, so WriteSetting must run first for grid edits to be
        /// included.
        /// </summary>
        private void SaveSetting()
        {
            this._setting.SaveRegistry();
            this._setting.ConnectBrokers();
            BaseSetting.SyncConnectInformationTimeJobs(_setting);
        }

        /// <summary>
        /// Returns true when closing may go ahead: either nothing changed, or the user answered Yes
        /// and the edits were written and saved. On No it returns false and leaves the edits in
        /// place, still unsaved.
        /// </summary>
        private bool CheckAndSaveSettingChanged()
        {
            if (_IsSettingChanged)
            {
                if (MessageBox.Show("您有尚未儲存的變更，儲存並繼續？", "資料遺失警告", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    WriteSetting();
                    SaveSetting();
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tests the row's current, unsaved values, not the stored ones, and opens the tester
        /// without blocking. Rows with no broker name are ignored.
        /// </summary>
        private void TestBrokerConnection(int rowIdx)
        {
            var viewModel = dgvConnections.Rows[rowIdx].DataBoundItem as BrokerConnectViewModel;
            if (string.IsNullOrEmpty(viewModel?.BrokerName))
            {
                return;
            }

            var connInfo = CreateBrokerConnectInformation(viewModel);

            var testForm = new BrokerConnectTester(connInfo);

            // Each account sent back is added only if AccList.Contains reports it absent, so
            // repeated tests add no duplicates under AccRec's equality. The list is saved after
            // each callback.
            testForm.OnAcctListBack += delegate (AccRec[] accs)
            {
                foreach (var acc in accs)
                {
                    if (!_setting.AccList.Contains(acc))
                    {
                        _setting.AccList.Add(acc);
                    }
                }
                this._setting.SaveAccList();
            };
            testForm.Show();
        }
        
        /// <summary>
        /// Builds one top item per broker, checked when its key equals the cell's value, with one
        /// sub-item per preset in Params, labelled by its ToString. A broker with no presets gets
        /// an item with no sub-items, and clicking it does nothing. With an empty broker list no
        /// menu opens.
        /// </summary>
        private void ShowBrokerSelectMenu(DataGridView parent, int columnIdx, int rowIdx)
        {

            var cell = parent[columnIdx, rowIdx];
            if (_brokerList.Count > 0)
            {
                _cellMenu.Items.Clear();
                foreach (var pair in _brokerList)
                {
                    var brokerInfo = pair.Value;

                    var plugin = new ToolStripMenuItem(pair.Key);
                    if (pair.Key.Equals(cell.Value))
                    {
                        plugin.Checked = true;
                    }
                    var reWriteParamEdit = brokerInfo.Type.GetCustomAttribute<ReWriteParamEditAttribute>();

                    foreach (var param in brokerInfo.Params)
                    {
                        var presetItem = new ToolStripMenuItem(param.ToString());

                        presetItem.Click += delegate
                        {
                            var row = cell.OwningRow;

                            // The handler captures this pass's pair, param and attribute; foreach
                            // variables are fresh on each pass in current C#. It resolves the row
                            // through the cell only when clicked.
                            SetConnectParamToDataGridViewRow(row, pair.Key, param.Domain, param.Param1, param.Param2, reWriteParamEdit);

                        };

                        plugin.DropDownItems.Add(presetItem);
                    }
                    _cellMenu.Items.Add(plugin);
                }

                var location = GetMenuOpenLocation(parent, columnIdx, rowIdx);
                _cellMenu.Show(location);
            }

        }

        /// <summary>
        /// Fills the broker, host and both parameter cells from the chosen preset, then reapplies
        /// read-only state using the new broker's attribute. The account and password cells are
        /// left as they were.
        /// </summary>
        private void SetConnectParamToDataGridViewRow(DataGridViewRow row, string broker, string domain, string param1, string param2, ReWriteParamEditAttribute reWriteParamEdit)
        {
            row.Cells[dgvColumn_SelBroker.Index].Value = broker;
            row.Cells[dgvColumn_HostParam.Index].Value = domain;
            row.Cells[dgvColumn_OtherParam.Index].Value = param1;
            row.Cells[dgvColumn_OtherParam2.Index].Value = param2;

            SetRowEditable(row, _setting.MultiChartsKind, reWriteParamEdit);

            //以上行為會使DataGridViewRow雖然被設定為唯讀，但DataGridViewRow整行卻不會變灰
            //以下方法強制更新畫面
            var dgv = row.DataGridView;
            dgv.NotifyCurrentCellDirty(true);
            dgv.NotifyCurrentCellDirty(false);
        }

        /// <summary>
        /// GetCellDisplayRectangle gives client coordinates, and (X, Bottom) is the cell's
        /// lower-left corner. PointToScreen converts it because ContextMenuStrip.Show(Point)
        /// expects screen coordinates.
        /// </summary>
        private Point GetMenuOpenLocation(DataGridView parent, int columnIdx, int rowIdx)
        {
            Rectangle rect = parent.GetCellDisplayRectangle(columnIdx, rowIdx, false);
            return parent.PointToScreen(new Point(rect.X, rect.Bottom));
        }

        /// <summary>
        /// Handles clicks on a cell's content, such as the check box or a button. Header clicks
        /// carry row index -1 and are ignored. The branches exclude each other. Outside SIM, a
        /// click on the Enabled or broker column falls through every branch and does nothing more.
        /// </summary>
        private void dgvConnections_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var dataGridView = sender as DataGridView;
            if (dataGridView == null || e.RowIndex < 0)
            {
                return;
            }

            // Mono 的核取方塊儲存格勾選時不引發 CurrentCellDirtyStateChanged，在這裡提交勾選
            if (e.ColumnIndex == dgvColumn_Enabled.Index)
            {
                dgvConnections.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }

            if (e.ColumnIndex == dgvColumn_Enabled.Index && _setting.MultiChartsKind == MCKind.SIM)
            {
                // EditedFormattedValue already holds the state after the click, and as bool?
                // yields null for anything else, so only a tick to true starts a test; unticking
                // just commits.
                if ((dgvConnections[e.ColumnIndex, e.RowIndex].EditedFormattedValue as bool?) == true)
                {
                    TestBrokerConnection(e.RowIndex);
                    return;
                }
            }
            else if (e.ColumnIndex == dgvColumn_ReloadAccount.Index && !dgvConnections.Rows[e.RowIndex].IsNewRow)
            {
                TestBrokerConnection(e.RowIndex);
                return;
            }
            else if (e.ColumnIndex == dgvColumn_TimeJob.Index && !dgvConnections.Rows[e.RowIndex].IsNewRow)
            {
                var cell = dgvConnections[e.ColumnIndex, e.RowIndex];
                // Opens the editor modally with the cell's current text. The cell changes only if
                // OnOK is raised. The form is disposed after ShowDialog returns because a modal
                // form is not disposed on close.
                var form = new BrokerConnectTimeJobForm(cell.EditedFormattedValue as string);
                form.OnOK += delegate (BrokerConnectTimeJobs timeJobs)
                {
                    cell.Value = timeJobs.ToString();
                };
                form.ShowDialog();
                form.Dispose();
                return;
            }
            else if (e.ColumnIndex == dgvColumn_SelBroker.Index && _setting.MultiChartsKind == MCKind.SIM)
            {
                // The broker picker opens only in SIM. Outside SIM, the broker button cell does
                // nothing when clicked.
                ShowBrokerSelectMenu(dataGridView, e.ColumnIndex, e.RowIndex);
                return;
            }
        }

        /// <summary>
        /// The grid reuses one TextBox editing control across text columns, so the mask is set
        /// every time editing starts. It is on for the password column and off elsewhere; otherwise
        /// it would carry over into the next text cell edited.
        /// </summary>
        private void dgvConnections_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            TextBox textBox = e.Control as TextBox;
            if (textBox != null)
            {
                textBox.UseSystemPasswordChar = dgvConnections.CurrentCell.ColumnIndex == dgvColumn_Password.Index;
            }
        }

        /// <summary>
        /// For a non-empty password cell, paints everything except the text and then draws one ●
        /// per character, vertically centred without wrapping, in white when the cell is selected
        /// and black otherwise. For example, "abc12" shows five dots. Empty passwords and header
        /// cells are left to default painting.
        /// </summary>
        private void dgvConnections_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            if (e.ColumnIndex == dgvColumn_Password.Index)
            {
                string password = e.FormattedValue.ToString();
                if (!string.IsNullOrEmpty(password))
                {
                    e.Handled = true;
                    e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
                    // GenericDefault 是共用的一個：改它的對齊會改到別處，所以用自己的一個，畫完釋放
                    var format = new StringFormat();
                    format.LineAlignment = StringAlignment.Center;
                    format.FormatFlags = format.FormatFlags | StringFormatFlags.NoWrap;

                    var selected = (e.State & DataGridViewElementStates.Selected) ==
                        DataGridViewElementStates.Selected;

                    // The dot count equals the real length, so only the characters are hidden, not
                    // how many there are.
                    var hiddenText = new string('●', password.Length);
                    e.Graphics.DrawString(hiddenText, e.CellStyle.Font, selected ? Brushes.White : Brushes.Black, e.CellBounds, format);
                    format.Dispose();
                }
            }
        }

        private void BrokerConnectForm_Load(object sender, EventArgs e)
        {
            LoadSetting();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            WriteSetting();
            SaveSetting();
        }

        /// <summary>
        /// Reloads from _connInfoList and _setting, which hold the last written values, so every
        /// unsaved edit is dropped.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            LoadSetting();
        }

        /// <summary>
        /// Does the same reload as Undo, so any unsaved edits in the grid are lost.
        /// </summary>
        internal void Reload()
        {
            LoadSetting();
        }

        /// <summary>
        /// With the lock from GlobalData present, all seven data cells become editable except
        /// Enabled and the broker cell outside SIM, and the attribute is never consulted. Without
        /// the lock, outside SIM all seven are locked. A given attribute then sets the three
        /// parameter cells by Open. Example: outside SIM, no lock, Open true gives an editable host
        /// and both other params. In SIM with no attribute nothing changes. Button columns are
        /// never touched.
        /// </summary>
        private void SetRowEditable(DataGridViewRow row, MCKind mCKind, ReWriteParamEditAttribute reWriteParamEdit = null)
        {
            var isLive = _setting.MultiChartsKind != MCKind.SIM;

            if (GlobalData.GlobalData.GetInstance().DoesSystemLockExist())
            {
                row.Cells[dgvColumn_Enabled.Index].ReadOnly = false;
                row.Cells[dgvColumn_SelBroker.Index].ReadOnly = false;
                row.Cells[dgvColumn_UserID.Index].ReadOnly = false;
                row.Cells[dgvColumn_Password.Index].ReadOnly = false;
                row.Cells[dgvColumn_HostParam.Index].ReadOnly = false;
                row.Cells[dgvColumn_OtherParam.Index].ReadOnly = false;
                row.Cells[dgvColumn_OtherParam2.Index].ReadOnly = false;

                if (isLive)
                {
                    row.Cells[dgvColumn_Enabled.Index].ReadOnly = true;
                    row.Cells[dgvColumn_SelBroker.Index].ReadOnly = true;
                }

                return;
            }

            if (isLive)
            {
                //實盤環境不開放編輯
                row.Cells[dgvColumn_Enabled.Index].ReadOnly = true;
                row.Cells[dgvColumn_SelBroker.Index].ReadOnly = true;
                row.Cells[dgvColumn_UserID.Index].ReadOnly = true;
                row.Cells[dgvColumn_Password.Index].ReadOnly = true;
                row.Cells[dgvColumn_HostParam.Index].ReadOnly = true;
                row.Cells[dgvColumn_OtherParam.Index].ReadOnly = true;
                row.Cells[dgvColumn_OtherParam2.Index].ReadOnly = true;
            }

            if (reWriteParamEdit == null)
            {
                return;
            }

            //已經在上面的實盤狀態包含唯讀設定了
            var editable = reWriteParamEdit.Open;
            row.Cells[dgvColumn_HostParam.Index].ReadOnly = !editable;
            row.Cells[dgvColumn_OtherParam.Index].ReadOnly = !editable;
            row.Cells[dgvColumn_OtherParam2.Index].ReadOnly = !editable;
        }

        /// <summary>
        /// EndEdit commits a cell still being typed into, so that edit counts as a change before
        /// the check. Setting e.Cancel keeps the form open with its edits.
        /// </summary>
        private void BrokerConnectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            dgvConnections.EndEdit();
            // check setting change
            if (!CheckAndSaveSettingChanged())
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Grid row under the last left press. HitTest gives -1 for the header or blank space, and
        /// MouseMove then starts no drag.
        /// </summary>
        private int _rowIndexFromMouseDown; 

        // Handle mouse down to initiate dragging
        private void DgvConnections_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                DataGridView.HitTestInfo hitTest = dgvConnections.HitTest(e.X, e.Y);
                _rowIndexFromMouseDown = hitTest.RowIndex; // Store the row index being dragged
            }
        }

        // Handle mouse move to detect drag action
        private void DgvConnections_MouseMove(object sender, MouseEventArgs e)
        {

            // The drag starts on the first move with the left button held. The index is
            // bounds-checked because rows may have changed since the press, and the placeholder
            // row cannot be dragged. The payload is the DataGridViewRow itself, the type DragOver
            // checks for.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left && _rowIndexFromMouseDown != -1 && _rowIndexFromMouseDown < dgvConnections.Rows.Count)
            {
                if (dgvConnections.Rows[_rowIndexFromMouseDown].IsNewRow)
                {
                    return;
                }
                
                dgvConnections.DoDragDrop(dgvConnections.Rows[_rowIndexFromMouseDown], DragDropEffects.Move);
            }
        }

        // Check if dragging over a valid drop location
        private void DgvConnections_DragOver(object sender, DragEventArgs e)
        {

            // 只有表格自己拖曳的列可以移動；由外面拖進來的檔案或文字不接受
            e.Effect = e.Data.GetDataPresent(typeof(DataGridViewRow)) ? DragDropEffects.Move : DragDropEffects.None;
        }

        // Handle drop action
        private void DgvConnections_DragDrop(object sender, DragEventArgs e)
        {
            // The screen drop point is converted to client coordinates and hit-tested against the
            // rows. A drop below the last row, or on the placeholder row, goes to the end of the
            // list.
            Point clientPoint = dgvConnections.PointToClient(new Point(e.X, e.Y));
            int rowIndex = dgvConnections.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            // Adjust rowIndex for valid positions including the end of the list
            if (rowIndex == -1) // Dragging below the last row
            {
                rowIndex = _brokerConnectViewModels.Count; // Place at the end
            }
            else if (rowIndex >= dgvConnections.Rows.Count - 1 && dgvConnections.AllowUserToAddRows)
            {
                // Adjust for the new row plaseholder (if present) will drop in end.
                rowIndex = _brokerConnectViewModels.Count;
            }

            // DragOver sets Move only for a dragged row, so a drop from outside moves nothing.
            if (e.Effect == DragDropEffects.Move && _rowIndexFromMouseDown != -1 && _rowIndexFromMouseDown < _brokerConnectViewModels.Count)
            {
                // The grid row index from the press is used as the list index, which holds because
                // rows are shown in list order.
                var draggedRow = _brokerConnectViewModels[_rowIndexFromMouseDown];

                // Mono 的表格逐項跟著移除與插入時，目前儲存格會移到新增列而加入一列：移好後才一次重新整理
                _brokerConnectViewModels.RaiseListChangedEvents = false;
                // Remove from original position
                _brokerConnectViewModels.RemoveAt(_rowIndexFromMouseDown);

                // Determine new target index
                if (_rowIndexFromMouseDown < rowIndex)
                {
                    // Removing the dragged item first shifts later items up by one. With A B C D,
                    // dragging B onto D removes B to leave A C D, then target 3 becomes 2, giving
                    // A C B D. Dragging D onto B gives A D B C. Either way the item lands just
                    // before the row it was dropped on.
                    rowIndex--; // Adjust index since we removed an item
                }

                // The clamp keeps the target between 0 and Count. A drop past the end, target 4
                // becomes 3 after the shift, and A C D B results.
                rowIndex = Math.Max(0, rowIndex);
                rowIndex = Math.Min(_brokerConnectViewModels.Count, rowIndex);

                _brokerConnectViewModels.Insert(rowIndex, draggedRow);
                _brokerConnectViewModels.RaiseListChangedEvents = true;
                // ResetBindings raises one Reset, so the grid rebuilds once.
                // OnDgvConnectsSourceListChanged then reapplies editability and marks the new
                // order as an unsaved change.
                _brokerConnectViewModels.ResetBindings();

                dgvConnections.ClearSelection();
                // Selects the moved row in its new place, if the grid has that row.
                if (rowIndex < dgvConnections.Rows.Count)
                {
                    dgvConnections.Rows[rowIndex].Selected = true;
                }
            }
        }

        /// <summary>
        /// Shared by both sort paths. Clicking the same header again flips the direction, and
        /// clicking a different header restarts at ascending.
        /// </summary>
        private int _lastSortColumnIndex = -1; // Track the last clicked column
        private bool _isAscending = true;      // Track sort order

        // Click header to sort
        private void DgvConnections_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Toggle sort order if clicking the same column
            if (_lastSortColumnIndex == e.ColumnIndex)
            {
                _isAscending = !_isAscending;
            }
            else
            {
                _isAscending = true;
                _lastSortColumnIndex = e.ColumnIndex;
            }

            // Check if multiple columns are selected
            var selectedColumns = dgvConnections.SelectedCells
                .Cast<DataGridViewCell>()
                .Select(c => c.ColumnIndex)
                .Distinct()
                .OrderBy(i => i)
                .ToList();

            // When the selected cells span two or more distinct columns, the sort keys are those
            // columns in index order, not the clicked header, though the direction comes from the
            // clicked header. Example: cells selected in columns 2 and 4, then any header click,
            // sorts by Account and then Host.
            if (selectedColumns.Count > 1)
            {
                // Multi-column sorting
                SortByMultipleColumns(selectedColumns, _isAscending);
            }
            else
            {
                // Single-column sorting
                SortBySingleColumn(e.ColumnIndex, _isAscending);
            }
        }

        // Sort by multiple columns
        private void SortByMultipleColumns(List<int> columnIndices, bool ascending)
        {
            var originalList = _brokerConnectViewModels.ToList();
            IOrderedEnumerable<BrokerConnectViewModel> sortedList = null;
            bool first = true;

            foreach (int colIndex in columnIndices)
            {
                // propertyName is declared inside the loop, so each deferred key selector keeps
                // its own column, although the sort only runs at ToList.
                string propertyName = dgvConnections.Columns[colIndex].DataPropertyName;
                if (string.IsNullOrEmpty(propertyName))
                {
                    continue;
                }

                if (first)
                {
                    if (ascending)
                    {
                        // Keys are compared as objects through the default comparer. Each column
                        // yields a single type, either string or, for IsEnable, bool, so the keys
                        // are always comparable.
                        sortedList = originalList.OrderBy(x => GetPropertyValue(x, propertyName));
                    }
                    else
                    {
                        sortedList = originalList.OrderByDescending(x => GetPropertyValue(x, propertyName));
                    }
                    first = false;
                }
                else
                {
                    if (ascending)
                    {
                        sortedList = sortedList.ThenBy(x => GetPropertyValue(x, propertyName));
                    }
                    else
                    {
                        sortedList = sortedList.ThenByDescending(x => GetPropertyValue(x, propertyName));
                    }
                }

            }

            if (sortedList != null)
            {
                UpdateBindingList(sortedList.ToList());
            }
        }

        // Sort by a single column
        private void SortBySingleColumn(int columnIndex, bool ascending)
        {
            string propertyName = dgvConnections.Columns[columnIndex].DataPropertyName;
            if (string.IsNullOrEmpty(propertyName))
            {
                return;
            }

            var originalList = _brokerConnectViewModels.ToList();
            List<BrokerConnectViewModel> sortedList;

            if (ascending)
            {
                sortedList = originalList.OrderBy(x => GetPropertyValue(x, propertyName)).ToList();
            }
            else
            {
                sortedList = originalList.OrderByDescending(x => GetPropertyValue(x, propertyName)).ToList();
            }

            UpdateBindingList(sortedList);
        }

        // Update the BindingList with a sorted list
        private void UpdateBindingList(List<BrokerConnectViewModel> sortedList)
        {
            // Track current selection
            var selectedItems = new List<Tuple<BrokerConnectViewModel, int>>();
            foreach (DataGridViewCell cell in dgvConnections.SelectedCells)
            {
                // The placeholder row has no view model and so is not recorded.
                if (cell.RowIndex >= 0 && cell.RowIndex < dgvConnections.Rows.Count)
                {
                    var item = dgvConnections.Rows[cell.RowIndex].DataBoundItem as BrokerConnectViewModel;
                    if (item != null)
                    {
                        selectedItems.Add(Tuple.Create(item, cell.ColumnIndex));
                    }
                }
            }

            // Update BindingList
            _brokerConnectViewModels.RaiseListChangedEvents = false; // Prevent multiple events
            _brokerConnectViewModels.Clear();
            foreach (var item in sortedList)
            {
                _brokerConnectViewModels.Add(item);
            }
            _brokerConnectViewModels.RaiseListChangedEvents = true;
            _brokerConnectViewModels.ResetBindings();

            // Restore selection
            dgvConnections.ClearSelection();
            foreach (var selected in selectedItems)
            {
                var item = selected.Item1;
                int colIndex = selected.Item2;
                int newRowIndex = _brokerConnectViewModels.IndexOf(item);
                // An item no longer in the list gives IndexOf -1 and is skipped.
                if (newRowIndex >= 0 && newRowIndex < dgvConnections.Rows.Count &&
                    colIndex >= 0 && colIndex < dgvConnections.Columns.Count)
                {
                    dgvConnections.Rows[newRowIndex].Cells[colIndex].Selected = true;
                }
            }

            // Trigger setting changed
            SettingChanged();
        }

        /// <summary>
        /// Looks up a public instance property by name and returns null when the object or property
        /// is missing. With a mistyped DataPropertyName every key is null, and the stable sort
        /// leaves the order unchanged.
        /// </summary>
        private object GetPropertyValue(object obj, string propertyName)
        {
            if (obj == null)
            {
                return null;
            }

            var prop = obj.GetType().GetProperty(propertyName);
            if (prop == null)
            {
                return null;
            }

            return prop.GetValue(obj, null);
        }

        /// <summary>
        /// components is never assigned in this class and stays null, so only the base disposal
        /// runs here.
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
        /// Builds the controls and layout. The grid is created as a BindingDataGridView. Save and
        /// Undo start disabled, and the wait box allows 10 to 120 with a default of 10. The
        /// clear-time box's "23:00:00" is replaced once InitializeForm binds it to the model.
        /// BeginInit and EndInit batch the setup of the numeric box and the grid.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            this.btnCancel = new Button();
            this.btnSave = new Button();
            this.lbApiLogPath = new Label();
            this.edApiLogPath = new TextBox();
            this.cbReconn = new CheckBox();
            this.lbReconnInterval = new Label();
            this.edReconnInterval = new NumericUpDown();
            this.label1 = new Label();
            this.button1 = new Button();
            this.dgvConnections = new BindingDataGridView();
            this.dgvColumn_Enabled = new DataGridViewCheckBoxColumn();
            this.dgvColumn_SelBroker = new DataGridViewButtonColumn();
            this.dgvColumn_UserID = new DataGridViewTextBoxColumn();
            this.dgvColumn_Password = new DataGridViewTextBoxColumn();
            this.dgvColumn_HostParam = new DataGridViewTextBoxColumn();
            this.dgvColumn_OtherParam = new DataGridViewTextBoxColumn();
            this.dgvColumn_OtherParam2 = new DataGridViewTextBoxColumn();
            this.dgvColumn_ReloadAccount = new DataGridViewButtonColumn();
            this.dgvColumn_TimeJob = new DataGridViewButtonColumn();
            this.cbClearOrder = new CheckBox();
            this.tbClearTime = new TextBox();
            this.label2 = new Label();
            this.label3 = new Label();
            ((ISupportInitialize)(this.edReconnInterval)).BeginInit();
            ((ISupportInitialize)(this.dgvConnections)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom;
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new Point(505, 342);
            this.btnCancel.Margin = new Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 43);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "復原";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Bottom;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new Point(410, 342);
            this.btnSave.Margin = new Padding(4);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(90, 43);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "儲存變更";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // lbApiLogPath
            // 
            this.lbApiLogPath.Anchor = AnchorStyles.Bottom;
            this.lbApiLogPath.AutoSize = true;
            this.lbApiLogPath.Location = new Point(738, 247);
            this.lbApiLogPath.Margin = new Padding(4, 0, 4, 0);
            this.lbApiLogPath.Name = "lbApiLogPath";
            this.lbApiLogPath.Size = new Size(146, 16);
            this.lbApiLogPath.TabIndex = 39;
            this.lbApiLogPath.Text = "＊元件測試時log檔路徑：";
            this.lbApiLogPath.Visible = false;
            // 
            // edApiLogPath
            // 
            this.edApiLogPath.Anchor = AnchorStyles.Bottom;
            this.edApiLogPath.Location = new Point(741, 267);
            this.edApiLogPath.Margin = new Padding(4);
            this.edApiLogPath.Name = "edApiLogPath";
            this.edApiLogPath.Size = new Size(143, 23);
            this.edApiLogPath.TabIndex = 38;
            this.edApiLogPath.Visible = false;
            // 
            // cbReconn
            // 
            this.cbReconn.Anchor = AnchorStyles.Bottom;
            this.cbReconn.AutoSize = true;
            this.cbReconn.Location = new Point(360, 278);
            this.cbReconn.Margin = new Padding(4);
            this.cbReconn.Name = "cbReconn";
            this.cbReconn.Size = new Size(110, 20);
            this.cbReconn.TabIndex = 29;
            this.cbReconn.Text = "斷線後，間隔：";
            this.cbReconn.UseVisualStyleBackColor = true;
            // 
            // lbReconnInterval
            // 
            this.lbReconnInterval.Anchor = AnchorStyles.Bottom;
            this.lbReconnInterval.AutoSize = true;
            this.lbReconnInterval.Location = new Point(564, 280);
            this.lbReconnInterval.Margin = new Padding(4, 0, 4, 0);
            this.lbReconnInterval.Name = "lbReconnInterval";
            this.lbReconnInterval.Size = new Size(67, 16);
            this.lbReconnInterval.TabIndex = 31;
            this.lbReconnInterval.Text = "秒自動連線";
            // 
            // edReconnInterval
            // 
            this.edReconnInterval.Anchor = AnchorStyles.Bottom;
            this.edReconnInterval.Location = new Point(473, 277);
            this.edReconnInterval.Margin = new Padding(4);
            this.edReconnInterval.Maximum = new decimal(new int[] { 120, 0, 0, 0 });
            this.edReconnInterval.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.edReconnInterval.Name = "edReconnInterval";
            this.edReconnInterval.Size = new Size(72, 23);
            this.edReconnInterval.TabIndex = 32;
            this.edReconnInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom;
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(355, 302);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(283, 16);
            this.label1.TabIndex = 46;
            this.label1.Text = "(MultiCharts不會中斷連線，且可能會造成倉位異常)";
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Bottom;
            this.button1.Location = new Point(892, 267);
            this.button1.Margin = new Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new Size(63, 23);
            this.button1.TabIndex = 47;
            this.button1.Text = "瀏覽";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            // 
            // dgvConnections
            // 
            this.dgvConnections.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dgvConnections.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font("微軟正黑體", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            headerCellStyle.WrapMode = DataGridViewTriState.True;
            this.dgvConnections.ColumnHeadersDefaultCellStyle = headerCellStyle;
            this.dgvConnections.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConnections.Columns.AddRange(new DataGridViewColumn[] {
                this.dgvColumn_Enabled,
                this.dgvColumn_SelBroker,
                this.dgvColumn_UserID,
                this.dgvColumn_Password,
                this.dgvColumn_HostParam,
                this.dgvColumn_OtherParam,
                this.dgvColumn_OtherParam2,
                this.dgvColumn_ReloadAccount,
                this.dgvColumn_TimeJob});
            this.dgvConnections.Location = new Point(0, 0);
            this.dgvConnections.Margin = new Padding(4);
            this.dgvConnections.Name = "dgvConnections";
            this.dgvConnections.RowHeadersWidth = 25;
            this.dgvConnections.RowTemplate.Height = 24;
            this.dgvConnections.Size = new Size(1008, 227);
            this.dgvConnections.TabIndex = 1;
            this.dgvConnections.CellContentClick += new DataGridViewCellEventHandler(this.dgvConnections_CellContentClick);
            this.dgvConnections.CellPainting += new DataGridViewCellPaintingEventHandler(this.dgvConnections_CellPainting);
            this.dgvConnections.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.dgvConnections_EditingControlShowing);
            // 
            // dgvColumn_Enabled
            // 
            this.dgvColumn_Enabled.HeaderText = "啟用";
            this.dgvColumn_Enabled.Name = "dgvColumn_Enabled";
            this.dgvColumn_Enabled.Width = 40;
            // 
            // dgvColumn_SelBroker
            // 
            this.dgvColumn_SelBroker.HeaderText = "券商下單元件";
            this.dgvColumn_SelBroker.Name = "dgvColumn_SelBroker";
            this.dgvColumn_SelBroker.Resizable = DataGridViewTriState.True;
            this.dgvColumn_SelBroker.Width = 120;
            // 
            // dgvColumn_UserID
            // 
            this.dgvColumn_UserID.HeaderText = "登入代號";
            this.dgvColumn_UserID.Name = "dgvColumn_UserID";
            // 
            // dgvColumn_Password
            // 
            this.dgvColumn_Password.HeaderText = "登入密碼";
            this.dgvColumn_Password.Name = "dgvColumn_Password";
            // 
            // dgvColumn_HostParam
            // 
            this.dgvColumn_HostParam.HeaderText = "登入主機參數";
            this.dgvColumn_HostParam.Name = "dgvColumn_HostParam";
            this.dgvColumn_HostParam.Width = 150;
            // 
            // dgvColumn_OtherParam
            // 
            this.dgvColumn_OtherParam.HeaderText = "其他參數";
            this.dgvColumn_OtherParam.Name = "dgvColumn_OtherParam";
            // 
            // dgvColumn_OtherParam2
            // 
            this.dgvColumn_OtherParam2.HeaderText = "其他參數2";
            this.dgvColumn_OtherParam2.Name = "dgvColumn_OtherParam2";
            // 
            // dgvColumn_ReloadAccount
            // 
            this.dgvColumn_ReloadAccount.HeaderText = "更新帳號";
            this.dgvColumn_ReloadAccount.Name = "dgvColumn_ReloadAccount";
            this.dgvColumn_ReloadAccount.Text = "更新";
            this.dgvColumn_ReloadAccount.UseColumnTextForButtonValue = true;
            this.dgvColumn_ReloadAccount.Width = 61;
            // 
            // dgvColumn_TimeJob
            // 
            this.dgvColumn_TimeJob.HeaderText = "持續連線狀態的定時作業";
            this.dgvColumn_TimeJob.Name = "dgvColumn_TimeJob";
            this.dgvColumn_TimeJob.Width = 200;
            // 
            // cbClearOrder
            // 
            this.cbClearOrder.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cbClearOrder.AutoSize = true;
            this.cbClearOrder.Location = new Point(13, 285);
            this.cbClearOrder.Margin = new Padding(4);
            this.cbClearOrder.Name = "cbClearOrder";
            this.cbClearOrder.Size = new Size(38, 20);
            this.cbClearOrder.TabIndex = 48;
            this.cbClearOrder.Text = "在";
            this.cbClearOrder.UseVisualStyleBackColor = true;
            // 
            // tbClearTime
            // 
            this.tbClearTime.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.tbClearTime.Location = new Point(56, 282);
            this.tbClearTime.Margin = new Padding(4);
            this.tbClearTime.Name = "tbClearTime";
            this.tbClearTime.Size = new Size(59, 23);
            this.tbClearTime.TabIndex = 49;
            this.tbClearTime.Text = "23:00:00";
            // 
            // label2
            // 
            this.label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(122, 286);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(151, 16);
            this.label2.TabIndex = 50;
            this.label2.Text = "(hh:mm:ss)清除未成交委託";
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(355, 248);
            this.label3.Name = "label3";
            this.label3.Size = new Size(89, 16);
            this.label3.TabIndex = 51;
            this.label3.Text = "-斷線重連功能-";
            // 
            // BrokerConnectForm
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1008, 411);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbClearTime);
            this.Controls.Add(this.cbClearOrder);
            this.Controls.Add(this.dgvConnections);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.edReconnInterval);
            this.Controls.Add(this.lbReconnInterval);
            this.Controls.Add(this.cbReconn);
            this.Controls.Add(this.edApiLogPath);
            this.Controls.Add(this.lbApiLogPath);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Font = new Font("微軟正黑體", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new Padding(4);
            this.Name = "BrokerConnectForm";
            this.Text = "連線參數設定";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.BrokerConnectForm_FormClosing);
            this.Load += new EventHandler(this.BrokerConnectForm_Load);
            ((ISupportInitialize)(this.edReconnInterval)).EndInit();
            ((ISupportInitialize)(this.dgvConnections)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// One grid row. Every setter stores the value and calls OnPropertyChanged with its own
        /// name, even when the value is unchanged, so rewriting the same value still marks the form
        /// dirty. The string fields default to "", which the unfilled-row check and sorting rely
        /// on. BrokerClassName has no column; it only carries the stored class name from load to
        /// save.
        /// </summary>
        private class BrokerConnectViewModel : AViewModelBase
        {
            private bool _isEnable;
            private string _brokerName = "";
            private string _brokerClassName = "";
            private string _account = "";
            private string _password = "";
            private string _host = "";
            private string _other = "";
            private string _other2 = "";
            private string _timeJobs = "";

            public bool IsEnable
            {
                get { return _isEnable; }
                set
                {
                    _isEnable = value;
                    OnPropertyChanged("IsEnable");
                }
            }

            public string BrokerName
            {
                get { return _brokerName; }
                set
                {
                    _brokerName = value;
                    OnPropertyChanged("BrokerName");
                }
            }

            public string BrokerClassName
            {
                get { return _brokerClassName; }
                set
                {
                    _brokerClassName = value;
                    OnPropertyChanged("BrokerClassName");
                }
            }

            public string Account
            {
                get { return _account; }
                set
                {
                    _account = value;
                    OnPropertyChanged("Account");
                }
            }

            public string Password
            {
                get { return _password; }
                set
                {
                    _password = value;
                    OnPropertyChanged("Password");
                }
            }

            public string Host
            {
                get { return _host; }
                set
                {
                    _host = value;
                    OnPropertyChanged("Host");
                }
            }

            public string Other
            {
                get { return _other; }
                set
                {
                    _other = value;
                    OnPropertyChanged("Other");
                }
            }

            public string Other2
            {
                get { return _other2; }
                set
                {
                    _other2 = value;
                    OnPropertyChanged("Other2");
                }
            }

            public string TimeJobs
            {
                get { return _timeJobs; }
                set
                {
                    _timeJobs = value;
                    OnPropertyChanged("TimeJobs");
                }
            }
        }

        /// <summary>
        /// Holds the four reconnection values between their bound controls and _setting.
        /// LoadSetting and WriteSetting copy them field by field.
        /// </summary>
        private class ReconnectionViewModel : AViewModelBase
        {
            private bool _enable;
            private bool _clearOrder;
            private int _waitSeconds = 10;
            private string _timeToClearOrder = "";

            public bool Enable
            {
                get { return _enable; }
                set
                {
                    _enable = value;
                    OnPropertyChanged("Enable");
                }
            }

            /// <summary>
            /// Accepts 5 to 120 inclusive; anything else becomes 5. For example, 30 stays 30, while
            /// 0 or 200 become 5. It notifies on every set.
            /// </summary>
            public int WaitSeconds
            {
                get { return _waitSeconds; }
                set
                {
                    if (value >= 5 && value <= 120)
                    {
                        _waitSeconds = value;
                    }
                    else
                    {
                        _waitSeconds = 5;
                    }
                    OnPropertyChanged("WaitSeconds");
                }
            }

            public bool ClearOrder
            {
                get { return _clearOrder; }
                set
                {
                    _clearOrder = value;
                    OnPropertyChanged("ClearOrder");
                }
            }

            public string TimeToClearOrder
            {
                get { return _timeToClearOrder; }
                set
                {
                    // The box writes its text back on every validation, closing included; an
                    // unchanged value is no edit.
                    if (value == _timeToClearOrder)
                        return;
                    // A value that TimeSpan.TryParse reads, such as "23:00:00", is kept as typed.
                    // Anything it rejects, such as "abc", is stored as "", and the change is still
                    // reported.
                    TimeSpan parsedTime;
                    if (TimeSpan.TryParse(value, out parsedTime))
                    {
                        _timeToClearOrder = value;
                    }
                    else
                    {
                        _timeToClearOrder = "";
                    }
                    OnPropertyChanged("TimeToClearOrder");
                }
            }
        }
    }
}
