/*
 * Shows one grid row per broker connection state and keeps the rows current. Each row is a
 * StateModel. The model listens to its own BrokerConnectState object and copies that object's
 * fields to the UI thread. Any property change on a model refreshes the enabled state of every
 * disconnect button. The list-level OnStateChange event only adds rows for brokers that have no
 * row yet. A five-second UI timer drops rows whose broker is no longer enabled in the settings.
 * The disconnect button forwards the row's broker key to the settings object. Closing the form
 * only hides it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.Setting.BrokerConnect;
using ExtLib.PropertyChanged;
using WinFormExtLib.DataGridViewExt;

namespace Core.Setting
{
    public partial class BrokerConnectStateForm : Form
    {
        #region Members
        /// <summary>
        /// Rows bound to the grid through _source. Changes to this list reach the grid, so they are
        /// made on the UI thread under _refreshLock.
        /// </summary>
        BindingList<StateModel> _dgvList = new BindingList<StateModel>();
        BrokerConnectStateList _connectStateList;
        BaseSetting _setting;
        BindingSource _source = new BindingSource();
        /// <summary>
        /// Guards every read and write of _dgvList, and the grid row walk in UpdateCellStatus.
        /// </summary>
        object _refreshLock = new object();
        /// <summary>
        /// This resolves to the Windows Forms timer, so Tick runs on the UI thread.
        /// </summary>
        Timer _recheckTimer = new Timer();
        #endregion
        public BrokerConnectStateForm(BaseSetting setting)
        {
            InitializeComponent();
            CreateControl();
            CreateGraphics();

            _setting = setting;
            _connectStateList = _setting.BrokerConnectStateList;
            _connectStateList.OnStateChange += StateList_OnStateChange;

            InitializeStateForm();
            LoadBrokerData();
            try
            {
                // The instance made by the field initializer is stopped and disposed here. A new
                // one is then created and wired up.
                if (_recheckTimer != null)
                {
                    _recheckTimer.Stop();
                    _recheckTimer.Dispose();
                }
            }
            catch { }
            _recheckTimer = new Timer();
            _recheckTimer.Interval = 5000;
            _recheckTimer.Tick += CheckEnableBroker;
            _recheckTimer.Start();

            // Prefixes the designer title with the setting's TitleFlag in corner brackets.
            this.Text = "【" + _setting.TitleFlag + "】" + this.Text;
        }
        /// <summary>
        /// Removes rows for brokers that are no longer enabled. For example, if the screen shows
        /// keys A, B and C and only A and C are enabled, the row for B is removed and released.
        /// </summary>
        private void CheckEnableBroker(object sender, EventArgs e)
        {
            string[] brokerKeyListInScreen;
            lock (_refreshLock)
            {
                brokerKeyListInScreen = _dgvList.Select(s => s.BrokerKey).ToArray();
            }
            
            var enableBrokerKeyList = _setting.BrokerConnectInformations
                                                .Where(o => o.Enable)
                                                .Select(o => o.BrokerKey).ToArray();

            // Except is lazy and removes duplicates. It is evaluated again on each Contains call
            // below.
            var disabledBrokerKeys = brokerKeyListInScreen.Except(enableBrokerKeyList);

            StateModel[] rows;
            lock (_refreshLock)
            {
                // Works on a snapshot, so removing rows inside the loop does not change the
                // collection being enumerated.
                rows = _dgvList.ToArray();
            }
            foreach(var state in rows)
            {
                if(disabledBrokerKeys.Contains(state.BrokerKey))
                {
                    lock (_refreshLock)
                    {
                        RemoveFromScreen(state);
                    }
                        
                }
            }
                
        }
        /// <summary>
        /// Only adds a row for a broker key that is not on screen yet. An existing row updates
        /// itself through its own subscription, so repeated notifications for a known key change
        /// nothing here.
        /// </summary>
        void UpdateStateModel(BrokerConnectState state)
        {
            lock (_refreshLock)
            {
                if (!_dgvList.Any(o => o.BrokerKey == state.BrokerKey))
                {
                    StateModel model = new StateModel(this, state);
                    AddToScreen(model);
                }
            }
        }
        void AddToScreen(StateModel model)
        {
            // Removing the handler before adding it keeps a model subscribed exactly once, even if
            // it is added again.
            model.PropertyChanged -= OnStateItemChange;
            model.PropertyChanged += OnStateItemChange;
            _dgvList.Add(model);
        }
        void RemoveFromScreen(StateModel model)
        {
            if (_dgvList.Contains(model))
            {
                _dgvList.Remove(model);
                // 移除的列不再跟著狀態更新：之後狀態再變時由 UpdateStateModel 建立新的一列
                model.PropertyChanged -= OnStateItemChange;
                // Unhooks the model from its BrokerConnectState, so a removed row no longer reacts
                // to that broker.
                model.Release();
            }
        }

        private void InitializeStateForm()
        {
            dgvConnectState.AllowUserToAddRows = false;
            // With column generation off, only the designer's four columns appear. The three text
            // columns are mapped below by property name. The button column shows its own fixed
            // text.
            dgvConnectState.AutoGenerateColumns = false;
            dgvConnectState.DataSource = _source;

            lock (_refreshLock)
            {
                _source.DataSource = _dgvList;
            }

            csBroker.DataPropertyName = "BrokerName";
            csID.DataPropertyName = "ConnectID";
            csState.DataPropertyName = "State";
        }
        
        void LoadBrokerData()
        {
            // Fills the grid with every state already known when the form is built. Later entries
            // arrive through StateList_OnStateChange.
            foreach (var state in _connectStateList)
            {
                UpdateStateModel(state.Value);
            }
        }

        private void BrokerConnectStateForm_Load(object sender, EventArgs e)
        {
            UpdateCellStatus();
        }
        /// <summary>
        /// Can be raised on a non-UI thread. The call is posted to the UI thread because adding a
        /// row changes the bound list.
        /// </summary>
        void StateList_OnStateChange(BrokerConnectState state)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => {
                    UpdateStateModel(state);
                }));
                return;
            }
            UpdateStateModel(state);
        }
        /// <summary>
        /// Any property change on any row refreshes all button cells, not just the row that
        /// changed.
        /// </summary>
        void OnStateItemChange(object sender, PropertyChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(UpdateCellStatus));
                return;
            }
            UpdateCellStatus();
        }

        private void dgvConnectState_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex is the header row, so it is ignored. The model's flag decides
            // whether to disconnect, not the cell's drawn Enabled state.
            if (e.ColumnIndex == csDisconnect.Index && e.RowIndex >= 0)
            {
                DataGridViewRow row = dgvConnectState.Rows[e.RowIndex];
                StateModel model;
                lock (_refreshLock)
                {
                    model = row.DataBoundItem as StateModel;
                }
                if (model != null)
                {
                    if (model.EnableDisconnectBtn)
                    {
                        _setting.DisconnectBroker(new string[] { model.BrokerKey });
                    }
                }
            }
        }

        private void BrokerConnectStateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding the form keeps the instance, its subscriptions and
            // its timer alive, so the same form can be shown again.
            e.Cancel = true;
            this.Visible = false;
        }

        /// <summary>
        /// Copies each model's EnableDisconnectBtn onto its disable-button cell. If called off the
        /// UI thread, it posts itself to the UI thread first.
        /// </summary>
        void UpdateCellStatus()
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new Action(UpdateCellStatus));
                return;
            }
            lock (_refreshLock)
            {
                foreach (DataGridViewRow row in dgvConnectState.Rows)
                {
                    StateModel model = row.DataBoundItem as StateModel;
                    if (model != null)
                    {
                        DataGridViewDisableButtonCell button = row.Cells[csDisconnect.Index] as DataGridViewDisableButtonCell;
                        button.Enabled = model.EnableDisconnectBtn;
                        // Marks the current cell dirty and then clears the mark again.
                        dgvConnectState.NotifyCurrentCellDirty(true);
                        dgvConnectState.NotifyCurrentCellDirty(false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for CS_CONNECTED and CS_LOGON. Note that EnableDisconnectBtn also
        /// accepts CS_LOGOFF.
        /// </summary>
        bool CanUserDisconnect(StateFlag flag)
        {
            if (flag == StateFlag.CS_CONNECTED || flag == StateFlag.CS_LOGON)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A bindable snapshot of one BrokerConnectState. It is refreshed whenever that state
        /// object raises OnBrokerConnectStateChanged, until Release is called.
        /// </summary>
        class StateModel : AViewModelBase
        {
            object _lock = new object();
            string _brokerKey = "";
            string _brokerName = "";
            string _connectID = "";
            string _state = "";
            public string BrokerKey
            {
                get { return _brokerKey; }
                set
                {
                    _brokerKey = value;
                    OnPropertyChanged("BrokerKey");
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
            public string ConnectID
            {
                get { return _connectID; }
                set
                {
                    _connectID = value;
                    OnPropertyChanged("ConnectID");
                }
            }
            public string State
            {
                get { return _state; }
                set
                {
                    _state = value;
                    OnPropertyChanged("State");
                }
            }
            StateFlag _flag;
            public StateFlag Flag
            {
                get { return _flag; }
                set
                {
                    _flag = value;
                    OnPropertyChangedExt("Flag");
                }
            }
            /// <summary>
            /// Marked as depending on Flag, whose setter announces the change through
            /// OnPropertyChangedExt rather than OnPropertyChanged.
            /// </summary>
            [ChangeDependOn("Flag")]
            public bool EnableDisconnectBtn
            {
                get
                {
                    // True for connected, logged-on and logged-off flags. Any other flag, such as
                    // CS_CONNECTING or CS_DISCONNECTED, disables the button.
                    switch (_flag)
                    {
                        case StateFlag.CS_CONNECTED:
                        case StateFlag.CS_LOGOFF:
                        case StateFlag.CS_LOGON:
                            return true;
                    }
                    return false;
                }
            }

            Control _parent;
            BrokerConnectState _stateObj;

            public StateModel(Control parent, BrokerConnectState state)
            {
                _parent = parent;
                _stateObj = state;
                _stateObj.OnBrokerConnectStateChanged += OnBrokerConnectStateChanged;
                SetParam(state);
            }

            void SetParam(BrokerConnectState state)
            {
                // A null parent counts as not needing invoke, so the fields are then set on the
                // calling thread.
                if (_parent?.InvokeRequired ?? false)
                {
                    _parent.BeginInvoke(new MethodInvoker(() => {
                        SetParam(state);
                    }));
                    return;
                }
                // The five fields are copied together under the model's own lock, so that parallel
                // updates do not interleave.
                lock (_lock)
                {
                    BrokerKey = state.BrokerKey;
                    BrokerName = state.BrokerName;
                    ConnectID = state.ConnectID;
                    State = state.State;
                    Flag = state.ConnectStateFlag;
                }
            }

            void OnBrokerConnectStateChanged(BrokerConnectState state, StateFlag flag)
            {
                SetParam(state);
            }

            public void Release()
            {
                _stateObj.OnBrokerConnectStateChanged -= OnBrokerConnectStateChanged;
            }
        }
    }
}
