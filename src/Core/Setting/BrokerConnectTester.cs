/*
 * Runs a one-off connection test for a single broker configuration. When the form is shown, it
 * creates a broker instance, hooks its connection-state and account-list events, and connects.
 * State reports set the status label and the note box. A non-empty account list fills the grid and
 * is passed out through OnAcctListBack. Closing the form unhooks the events and disconnects and
 * disposes the broker.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Core.BaseBroker;
using Core.Setting.BrokerConnect;

namespace Core.Setting
{
    public partial class BrokerConnectTester : Form
    {
        BrokerConnectInformation _connectInfo;
        BaseBroker.BaseBroker _broker;
        /// <summary>
        /// The last account list received. It stays null until one arrives.
        /// </summary>
        AccRecs _loadedAccRec;

        /// <summary>
        /// Raised with an array copy of the loaded accounts, only when the list has at least one
        /// entry.
        /// </summary>
        internal event OnAcctListBack OnAcctListBack;

        public BrokerConnectTester(BrokerConnectInformation info)
        {
            _connectInfo = info;
            InitializeComponent();
        }

        /// <summary>
        /// If no instance is created, _broker stays null and Init in the Shown handler throws; its
        /// catch reports a failed test.
        /// </summary>
        void LoadBroker()
        {
            _broker = null;
            BaseBroker.BaseBroker broker = BaseBroker.BrokerManager.Manager.CreateBrokerInstance(_connectInfo.Broker);
            if (broker != null)
            {
                _broker = broker;
                _broker.OnConnectionState += OnConnectionState;
                _broker.OnCanTradeAccList += OnCanTradeAccList;
            }
        }

        /// <summary>
        /// Only CS_LOGON and CS_LOGOFF count as success. CS_CONNECTED and CS_CONNECTING still show
        /// the connecting text. Every other flag shows the failure text and the broker's message.
        /// </summary>
        void OnConnectionState(StateFlag flag, string message)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() => {
                    OnConnectionState(flag, message);
                }));
                return;
            }
            string text;
            switch(flag)
            {
                case StateFlag.CS_LOGON:
                case StateFlag.CS_LOGOFF:
                    {
                        text = "恭喜! 您的連線測試成功!";
                        tbNote.Text = "";
                        break;
                    }
                case StateFlag.CS_CONNERROR:
                case StateFlag.CS_DISCONNECTED:
                default:
                    {
                        text = "很抱歉! 您的連線測試失敗!";
                        tbNote.Text = message;
                        break;
                    }
                case StateFlag.CS_CONNECTED:
                case StateFlag.CS_CONNECTING:
                    {
                        text = "連線中...";
                        break;
                    }
            }
            SetlbConnectstateText(text);
        }

        void OnCanTradeAccList(AccRecs accs, string errmsg)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    OnCanTradeAccList(accs, errmsg);
                }));
                return;
            }
            // The grid is cleared first, so each report replaces the previous list. A null or
            // empty list leaves the grid empty and raises no event.
            dgvSetAccount.Rows.Clear();
            _loadedAccRec = accs;
            if (accs?.Count > 0)
            {
                foreach (AccRec acc in accs.ToArray())
                {
                    DataGridViewRow row = new DataGridViewRow();
                    // True goes into the hidden default-account checkbox column, and AccKey goes
                    // into the account column.
                    row.CreateCells(dgvSetAccount, new object[] { true, acc.AccKey });
                    if (row != null)
                    {
                        dgvSetAccount.Rows.Add(row);
                    }
                }
                ReturnAcctList();
                // Restores and raises the window, so the results are visible if it was minimised
                // or hidden.
                this.WindowState = FormWindowState.Normal;
                this.BringToFront();
            }
        }

        delegate void SetTextCallback(string text);

        private void SetlbConnectstateText(string text)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.lbConnectstate.InvokeRequired)
            {
                SetTextCallback callback = new SetTextCallback(SetlbConnectstateText);
                this.BeginInvoke(callback, new object[] { text });
            }
            else
            {
                lbConnectstate.Text = text;
            }
        }

        /// <summary>
        /// Any exception from creating, initialising or connecting shows the failure text and the
        /// exception message.
        /// 在 Shown 才連線：Mono 在建立視窗代碼途中就引發 Load，那時 InvokeRequired 仍為 false，
        /// 很快到的回報(例如密碼錯誤)會在券商的執行緒上直接改控制項而偶爾丟出 NullReferenceException。
        /// </summary>
        private void BrokerConnectTester_Shown(object sender, EventArgs e)
        {
            try
            {
                SetlbConnectstateText("連線中...");
                LoadBroker();
                // Throws if LoadBroker produced no instance. Connect's results arrive later
                // through the two handlers hooked in LoadBroker.
                _broker.Init(_connectInfo.BrokerName);
                _broker.Connect(_connectInfo.CloneConnectParam());
            }
            catch (Exception exception)
            {
                SetlbConnectstateText("很抱歉! 您的連線測試失敗!");
                tbNote.Text = exception.Message;
            }
        }

        private void ReturnAcctList()
        {
            // Only reached from OnCanTradeAccList after a non-empty list has been stored, so
            // _loadedAccRec is set here.
            this.OnAcctListBack?.Invoke(_loadedAccRec.ToArray());
        }

        private void BrokerConnectTester_FormClosing(object sender, FormClosingEventArgs e)
        {
            // _broker is null if creating the instance failed. The handlers are removed before
            // Disconnect, so any state reports it raises do not reach this closing form.
            if (_broker != null)
            {
                _broker.OnConnectionState -= OnConnectionState;
                _broker.OnCanTradeAccList -= OnCanTradeAccList;
                _broker.Disconnect();
                _broker.Dispose();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Closing runs the FormClosing cleanup that disconnects and disposes the broker.
            this.Close();
        }
    }
}
