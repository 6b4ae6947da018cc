/*
 * Exercises the connection settings form, the connection tester and the connection state form
 * through the CapitalBroker class. Each test stores connection lines with Saved, which writes them
 * to the registry and reloads a FutureSetting the way the program starts. It then drives the forms
 * by calling their WinForms handlers through reflection and checks the outcome by loading yet
 * another FutureSetting. Every setting that Saved returns is kept in _settings so Dispose can log
 * it out. Tests that log in pump messages with Dialogs.PumpUntil for up to LoginMs rather than
 * sleeping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.Setting;
using Core.Setting.BrokerConnect;
using Core.Setting.Future;
using Core.Tests.Support;
using static Core.Tests.Support.Private;
using Microsoft.Win32;
using Xunit;

namespace Core.Tests.Setting
{
    /// <summary>
    /// 連線設定視窗、連線測試與連線狀態視窗，經由 CapitalBroker 與券商 API 替代品。
    /// </summary>
    public class BrokerConnectTests : IDisposable
    {
        /// <summary>
        /// The tester's state label must equal one of these texts exactly; TestConnection keeps
        /// pumping messages until it does.
        /// </summary>
        const string Success = "恭喜! 您的連線測試成功!";
        const string Failure = "很抱歉! 您的連線測試失敗!";
        // CapitalBroker 的登入共用一把鎖，前一個測試留下的登入可能還佔著它。
        const int LoginMs = 40000;
        /// <summary>
        /// Only Saved adds to this list, so a setting built elsewhere with new FutureSetting() is
        /// never logged out by Dispose; those tests call DisconnectBroker themselves.
        /// </summary>
        readonly List<BaseSetting> _settings = new List<BaseSetting>();

        /// <summary>切斷測試建立的設定的連線：留著的登入會關掉下一個測試同一 ID 的回報連線。</summary>
        public void Dispose()
        {
            // The keys come from every saved line, disabled ones included, so nothing a test
            // connected is left running.
            foreach (BaseSetting s in _settings)
                s.DisconnectBroker(s.BrokerConnectInformations.Select(i => i.BrokerKey).ToArray());
        }

        static int Column(Form form, string name)
        {
            // Field reads the form's non-public column object by name, so tests address cells by
            // the column's current index instead of a hard-coded number.
            return Field<DataGridViewColumn>(form, name).Index;
        }

        /// <summary>如同使用者按下格子裡的按鈕或核取方塊。</summary>
        static void ClickCell(DataGridView dgv, int col, int row)
        {
            // Calling the protected OnCellContentClick raises CellContentClick just as a real
            // click would, without needing focus, screen coordinates or a visible cell.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(dgv, new object[] { new DataGridViewCellEventArgs(col, row) });
        }

        static BrokerConnectInformation Capital(string id, string password, bool enable = true)
        {
            // The line is enabled unless told otherwise; State builds one with an empty password
            // only to get its BrokerKey, and relies on the key coming out the same whatever the
            // password is.
            return new BrokerConnectInformation { Enable = enable, Broker = "CapitalBroker", BrokerName = "群益期貨", ID = id, Password = password, Host = "127.0.0.1" };
        }

        /// <summary>清掉登錄值，存入這些連線，再如程式一樣由登錄檔建立設定。</summary>
        FutureSetting Saved(Action<FutureSetting> change)
        {
            // Clearing the stored values first means nothing an earlier test saved is loaded with
            // this one.
            TestEnvironment.Reset();
            FutureSetting setting = new FutureSetting();
            change(setting);
            // The first setting only writes; the one returned is built anew, so it reads the lines
            // back through the same load path the forms use at startup.
            setting.SaveRegistry();
            _settings.Add(setting = new FutureSetting());
            return setting;
        }

        static BrokerConnectForm ShowForm(BaseSetting setting)
        {
            // DoEvents lets the Load and layout handlers run before a test touches the grid.
            BrokerConnectForm form = new BrokerConnectForm(setting, BrokerManager.Manager.BrokerTypeInfos);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>不經「尚未儲存」的詢問關閉。</summary>
        static void Close(Form form)
        {
            // A prompt, if one appears, is answered Yes; the Dialogs scope ends right after the
            // dispose, so later message boxes are not answered by it.
            using (new Dialogs(Dialogs.Message(DialogResult.Yes)))
                form.Dispose();
        }

        /// <summary>如同使用者在表格中按下一個鍵。</summary>
        static void Key(DataGridView dgv, Keys key)
        {
            // ProcessDialogKey is the path Tab takes inside the grid, so the current cell moves
            // and the edit is committed as with a real key press.
            typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dgv, new object[] { key });
        }

        static void ChoosePreset(Form form, int index)
        {
            // The broker's submenu is found by its text and the preset at index is clicked; Single
            // throws if the menu has no such entry or has it twice.
            Field<ContextMenuStrip>(form, "_cellMenu").Items.Cast<ToolStripMenuItem>().Single(i => i.Text == "群益期貨").DropDownItems[index].PerformClick();
        }

        [Fact]
        public void AddedConnectionWithBrokerPresetIsSavedAndReadBack()
        {
            // Nothing is stored, so the grid starts with only its new row.
            FutureSetting setting = Saved(s => { });
            BrokerConnectForm form = ShowForm(setting);
            DataGridView dgv = Field<DataGridView>(form, "dgvConnections");
            int id = Column(form, "dgvColumn_UserID");

            // 點進新增列的登入代號格，輸入代號按 Tab、輸入密碼按 Tab，再離開表格；之後由選單選券商與預設連線設定。
            dgv.CurrentCell = dgv[id, dgv.NewRowIndex];
            // On each pass the typed text goes into the current cell and Tab moves one column
            // right, so the ID lands in the user ID column and the password in the next one.
            foreach (string text in new[] { "A123456789", "1234" })
            {
                dgv.BeginEdit(true);
                dgv.EditingControl.Text = text;
                Key(dgv, Keys.Tab);
            }
            // Losing focus must commit the row without moving the current cell; after the two Tabs
            // it still sits two columns right of the ID column.
            typeof(Control).GetMethod("OnLostFocus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dgv, new object[] { EventArgs.Empty });
            Assert.Equal(id + 2, dgv.CurrentCell.ColumnIndex);
            // Row 0 is the line the typing created; clicking its broker cell opens the cell menu
            // that ChoosePreset uses.
            ClickCell(dgv, Column(form, "dgvColumn_SelBroker"), 0);
            // The preset is read from the same list the menu is built from, so its Domain is what
            // the line's Host must become.
            BrokerConnectPreset preset = BrokerManager.Manager.BrokerTypeInfos.Single(i => i.Name == "群益期貨").Params[0];
            ChoosePreset(form, 0);
            Field<CheckBox>(form, "cbReconn").Checked = true;
            Field<Button>(form, "btnSave").PerformClick();
            Close(form);

            // A fresh setting proves the save reached the registry rather than only the form's
            // copy.
            FutureSetting back = new FutureSetting();
            BrokerConnectInformation info = back.BrokerConnectInformations.Single();
            Assert.Equal("CapitalBroker", info.Broker);
            Assert.Equal("群益期貨", info.BrokerName);
            Assert.Equal("A123456789", info.ID);
            Assert.Equal("1234", info.Password);
            Assert.Equal(preset.Domain, info.Host);
            Assert.True(back.ReconnectEnable);
        }

        [Fact]
        public void PresetsChosenTwiceOnTheNewLineLandOnTheirLinesAndAnUnfilledLineGoes()
        {
            // Nothing is stored, so row 0 is the new row when the loop starts.
            FutureSetting setting = Saved(s => { });
            BrokerConnectForm form = ShowForm(setting);
            DataGridView dgv = Field<DataGridView>(form, "dgvConnections");
            int broker = Column(form, "dgvColumn_SelBroker");
            // 兩次在新增列按券商格選預設連線設定，再點進新增列後離開。
            for (int i = 0; i < 2; i++)
            {
                // Each round uses the current new row: choosing a preset turns it into a real line
                // and a new row appears below it, so the two rounds fill rows 0 and 1.
                int row = dgv.NewRowIndex;
                dgv.CurrentCell = dgv[broker, row];
                ClickCell(dgv, broker, row);
                ChoosePreset(form, i);
            }
            // Entering the new row and then leaving it for row 0 must not leave a blank line
            // behind; the count of 3 is the two preset lines plus the new row.
            dgv.CurrentCell = dgv[broker, dgv.NewRowIndex];
            dgv.CurrentCell = dgv[broker, 0];
            Application.DoEvents();
            Assert.Equal(3, dgv.Rows.Count);
            Field<Button>(form, "btnSave").PerformClick();
            Close(form);

            // The comparison covers every preset the broker lists, so it holds only while the
            // broker offers exactly the two presets chosen, in that order.
            Assert.Equal(BrokerManager.Manager.BrokerTypeInfos.Single(i => i.Name == "群益期貨").Params.Select(p => p.Param1),
                new FutureSetting().BrokerConnectInformations.Select(i => i.Param1));
        }

        FutureSetting SavedTwo()
        {
            // Two enabled lines, A before B, both with the same broker and host.
            return Saved(s =>
            {
                s.BrokerConnectInformations.Add(Capital("A123456789", "1234"));
                s.BrokerConnectInformations.Add(Capital("B223456789", "5678"));
            });
        }

        [Fact]
        public void RevertRestoresTheSavedConnections()
        {
            BrokerConnectForm form = ShowForm(SavedTwo());
            DataGridView dgv = Field<DataGridView>(form, "dgvConnections");
            int id = Column(form, "dgvColumn_UserID");

            // Row 0 is edited while the current cell is on the new row, so the change is made as a
            // direct value change rather than through an editor.
            dgv.CurrentCell = dgv[id, dgv.NewRowIndex];
            dgv[id, 0].Value = "C123456789";
            Assert.True(Field<Button>(form, "btnCancel").Enabled);
            Field<Button>(form, "btnCancel").PerformClick();

            // After Revert the grid shows the stored lines in stored order, the new row's ID cell
            // is null, and Save is disabled because nothing differs.
            Assert.Equal(new object[] { "A123456789", "B223456789", null }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[id].Value));
            Assert.Equal(2, dgv.NewRowIndex);
            Assert.False(Field<Button>(form, "btnSave").Enabled);
            Close(form);
        }

        [Fact]
        public void DraggedLineIsSavedInItsNewPlaceAndRevertShowsTheSavedLines()
        {
            BrokerConnectForm form = ShowForm(SavedTwo());
            DataGridView dgv = Field<DataGridView>(form, "dgvConnections");
            int id = Column(form, "dgvColumn_UserID");

            // 在第二列按下滑鼠，拖到第一列放開。
            Rectangle from = dgv.GetCellDisplayRectangle(id, 1, false), to = dgv.GetCellDisplayRectangle(id, 0, false);
            // The mouse press on row 1 starts the drag; the drop handler is then invoked directly
            // with screen coordinates, since DragEventArgs carry screen points.
            typeof(DataGridView).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(dgv, new object[] { new MouseEventArgs(MouseButtons.Left, 1, from.X + 5, from.Y + 5, 0) });
            Point drop = dgv.PointToScreen(new Point(to.X + 5, to.Y + 5));
            typeof(BrokerConnectForm).GetMethod("DgvConnections_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { dgv, new DragEventArgs(null, 0, drop.X, drop.Y, DragDropEffects.Move, DragDropEffects.Move) });
            Field<Button>(form, "btnSave").PerformClick();
            // The save stores the lines in their new order, B before A.
            Assert.Equal(new[] { "B223456789", "A123456789" }, new FutureSetting().BrokerConnectInformations.Select(i => i.ID));

            // The change after the save must be reverted to the order just saved, not the order
            // first loaded.
            dgv[id, 0].Value = "C123456789";
            Field<Button>(form, "btnCancel").PerformClick();
            Assert.Equal(new object[] { "B223456789", "A123456789", null }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[id].Value));
            Close(form);
        }

        [Fact]
        public void UntickingEnableAloneCanBeSaved()
        {
            FutureSetting setting = Saved(s => s.BrokerConnectInformations.Add(Capital("A123456789", "1234")));
            BrokerConnectForm form = ShowForm(setting);
            DataGridView dgv = Field<DataGridView>(form, "dgvConnections");
            int enabled = Column(form, "dgvColumn_Enabled");

            // Ticking the check box is the only change, and it alone must enable Save.
            dgv.CurrentCell = dgv[enabled, 0];
            ClickCell(dgv, enabled, 0);
            Assert.True(Field<Button>(form, "btnSave").Enabled);
            Field<Button>(form, "btnSave").PerformClick();
            Close(form);
            Assert.False(new FutureSetting().BrokerConnectInformations.Single().Enable);
        }

        [Fact]
        public void SavedOptionsShowAndClosingWithoutAnEditAsksNothing()
        {
            // The reconnect flag and clear time are stored, so the form must show them on load.
            FutureSetting setting = Saved(s => { s.ReconnectEnable = true; s.TimeToClearOrder = "14:00:00"; });
            BrokerConnectForm form = ShowForm(setting);
            Assert.True(Field<CheckBox>(form, "cbReconn").Checked);
            Assert.Equal("14:00:00", Field<TextBox>(form, "tbClearTime").Text);
            // A No answer would be used only if a prompt appeared; the empty message list proves
            // no prompt was shown, and IsDisposed proves the close went through.
            using (Dialogs dialogs = new Dialogs(Dialogs.Message(DialogResult.No)))
            {
                form.Close();
                Application.DoEvents();
                Assert.Empty(dialogs.Messages);
            }
            Assert.True(form.IsDisposed);
        }

        /// <summary>按「更新」開出連線測試，等到狀態文字出現。</summary>
        static BrokerConnectTester TestConnection(FutureSetting setting, string expected)
        {
            BrokerConnectForm form = ShowForm(setting);
            // Clicking the reload-account cell of row 0 opens the tester as a separate open form;
            // Single throws if none or more than one is open.
            ClickCell(Field<DataGridView>(form, "dgvConnections"), Column(form, "dgvColumn_ReloadAccount"), 0);
            BrokerConnectTester tester = Application.OpenForms.OfType<BrokerConnectTester>().Single();
            // On a timeout the assertion message carries the label and the note text, so the cause
            // of a failed login shows in the test output.
            Assert.True(Dialogs.PumpUntil(() => Field<Label>(tester, "lbConnectstate").Text == expected, LoginMs), Field<Label>(tester, "lbConnectstate").Text + Field<TextBox>(tester, "tbNote").Text);
            // Only the settings form is closed; the tester is returned still open and the caller
            // closes it.
            Close(form);
            return tester;
        }

        [Fact]
        public void TesterLogsInShowsTheAccountsAndAddsThemToAccList()
        {
            FutureSetting setting = Saved(s => s.BrokerConnectInformations.Add(Capital("A123456789", "1234")));
            BrokerConnectTester tester = TestConnection(setting, Success);
            DataGridView accounts = Field<DataGridView>(tester, "dgvSetAccount");
            // The accounts arrive after the success text, so the test waits again until the grid
            // has the three rows the login returns.
            Assert.True(Dialogs.PumpUntil(() => accounts.Rows.Count == 3, LoginMs));
            string[] shown = accounts.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
            tester.Close();

            // Closing the tester adds the shown account keys to AccList in the grid's order, both
            // in memory and in the registry.
            Assert.Equal(shown, setting.AccList.Select(a => a.AccKey));
            Assert.Equal(shown, new FutureSetting().AccList.Select(a => a.AccKey));
        }

        [Fact]
        public void TesterWithAWrongPasswordShowsTheFailure()
        {
            FutureSetting setting = Saved(s => s.BrokerConnectInformations.Add(Capital("A123456789", "wrong")));
            BrokerConnectTester tester = TestConnection(setting, Failure);
            // The note carries the broker's error code for the rejected login.
            Assert.Contains("錯誤代碼=1001", Field<TextBox>(tester, "tbNote").Text);
            tester.Close();
            // A failed login adds no account.
            Assert.Empty(setting.AccList);
        }

        static BrokerConnectState State(BaseSetting setting, string id)
        {
            // Indexing throws if there is no state entry for that key, for instance before
            // ConnectBrokers has run.
            return setting.BrokerConnectStateList[Capital(id, "").BrokerKey];
        }

        [Fact]
        public void StateFormListsEnabledConnectionsAndItsButtonDisconnects()
        {
            FutureSetting setting = Saved(s =>
            {
                s.BrokerConnectInformations.Add(Capital("A123456789", "1234"));
                s.BrokerConnectInformations.Add(Capital("B223456789", "5678", false));
            });
            // Only line A is enabled, so the state form must list one row, and line B must never
            // be connected.
            setting.ConnectBrokers();
            BrokerConnectStateForm form = new BrokerConnectStateForm(setting);
            form.Show();
            DataGridView dgv = Field<DataGridView>(form, "dgvConnectState");
            Assert.True(Dialogs.PumpUntil(() => State(setting, "A123456789").IsLive, LoginMs), State(setting, "A123456789").State);
            // 視窗的列由 BeginInvoke 更新：等到列上的狀態也可切斷，如同使用者看到按鈕可按。
            int disconnect = Field<DataGridViewColumn>(form, "csDisconnect").Index;
            // EnableDisconnectBtn is read by reflection from the row's bound item, because that
            // object's type is not visible to the test.
            Assert.True(Dialogs.PumpUntil(() => dgv.Rows.Count == 1 && (bool)dgv.Rows[0].DataBoundItem.GetType().GetProperty("EnableDisconnectBtn").GetValue(dgv.Rows[0].DataBoundItem)));
            Assert.Equal("A123456789", dgv.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);

            // 按到欄位標題（列 -1）不做事。
            typeof(BrokerConnectStateForm).GetMethod("dgvConnectState_CellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { dgv, new DataGridViewCellEventArgs(disconnect, -1) });
            // Column 2 of the row shows the state text, which must change once the button's
            // disconnect has gone through.
            ClickCell(dgv, disconnect, 0);
            Assert.True(Dialogs.PumpUntil(() => (string)dgv[2, 0].Value == "已切斷連線"), (string)dgv[2, 0].Value);
            Assert.False(State(setting, "A123456789").IsLive);
            form.Dispose();
        }

        [Fact]
        public void DroppedConnectionIsConnectedAgainAfterTheWait()
        {
            FutureSetting setting = Saved(s =>
            {
                s.BrokerConnectInformations.Add(Capital("A123456789", "1234"));
                s.ReconnectEnable = true;
                // A one-second wait is short enough to measure and long enough to tell apart from
                // an immediate reconnect.
                s.ReconnectWaitSeconds = 1;
            });
            setting.ConnectBrokers();
            BrokerConnectState state = State(setting, "A123456789");
            Assert.True(Dialogs.PumpUntil(() => state.IsLive, LoginMs));

            // The time is taken before the drop, so the measured gap covers the whole wait before
            // reconnecting.
            DateTime dropped = DateTime.Now;
            // Drop ends the report connection for that ID from outside, as a lost line would.
            CydaTo.SKReplyLibClass.Drop("A123456789");
            // The state must first go down and then come back; waiting on IsLive alone could pass
            // before the drop is seen.
            Assert.True(Dialogs.PumpUntil(() => !state.IsLive));
            Assert.True(Dialogs.PumpUntil(() => state.IsLive, LoginMs));
            Assert.True(DateTime.Now - dropped >= TimeSpan.FromSeconds(1));
            setting.DisconnectBroker(new[] { state.BrokerKey });
        }

        [Fact]
        public void TimeJobReconnectsAtItsTime()
        {
            // 同一個 ID 有兩列，定時作業只在第一列：連線是第一列的，儲存後仍依它的作業。
            FutureSetting setting = Saved(s => s.BrokerConnectInformations.AddRange(new[] { Capital("A123456789", "1234"), Capital("A123456789", "1234") }));
            setting.ConnectBrokers();
            BrokerConnectState state = State(setting, "A123456789");
            Assert.True(Dialogs.PumpUntil(() => state.IsLive, LoginMs));
            // MinValue marks that no disconnect has been seen; the handler keeps only the first
            // one, which is the one the time job causes.
            DateTime disconnected = DateTime.MinValue;
            state.OnBrokerConnectStateChanged += (s, flag) =>
            {
                if (flag == StateFlag.CS_DISCONNECTED && disconnected == DateTime.MinValue)
                    disconnected = DateTime.Now;
            };

            // 在定時作業的格子開出編輯視窗，填入三秒後的時間，儲存。
            DateTime at = DateTime.Now.AddSeconds(3);
            BrokerConnectForm form = ShowForm(setting);
            // When the time job form opens, Dialogs runs this callback: it fills the form's only
            // text box and clicks OK.
            using (new Dialogs(Dialogs.Form<BrokerConnectTimeJobForm>(f =>
            {
                f.Controls.OfType<TextBox>().Single().Text = at.ToString("HH:mm:ss");
                f.Controls.OfType<Button>().Single(b => b.Text == "確定").PerformClick();
            })))
                ClickCell(Field<DataGridView>(form, "dgvConnections"), Column(form, "dgvColumn_TimeJob"), 0);
            Field<Button>(form, "btnSave").PerformClick();
            Close(form);
            // Only the first line's TimeJobs is checked, as the comment above explains; its text
            // must be the single time entered.
            Assert.Equal(at.ToString("HH:mm:ss"), new FutureSetting().BrokerConnectInformations[0].TimeJobs.ToString());

            Assert.True(Dialogs.PumpUntil(() => disconnected != DateTime.MinValue && state.IsLive, LoginMs));
            // 計時器可能比設定的秒稍早幾毫秒觸發（見 ArmTimeJob）；儲存時就斷線則早了兩秒以上。
            Assert.True(disconnected >= at.AddMilliseconds(-at.Millisecond - 500), disconnected.ToString("HH:mm:ss.fff") + " < " + at.ToString("HH:mm:ss"));
            setting.DisconnectBroker(new[] { state.BrokerKey });
        }

        [Fact]
        public void WorkingOrdersAreCancelledAtTheClearTimeAndFilledOnesLeftAlone()
        {
            FutureSetting setting = Saved(s => s.BrokerConnectInformations.Add(Capital("A123456789", "1234")));
            setting.ConnectBrokers();
            BrokerConnectState state = State(setting, "A123456789");
            Assert.True(Dialogs.PumpUntil(() => state.IsLive && setting.AccList.Count > 0, LoginMs));
            // The orders need an account with the Taiwan futures flag; First throws if the login
            // returned none.
            AccRec account = setting.AccList.First(a => a.AccMarket.HasFlag(AccMarket.TW_FUTURE_Account));
            // FindBroker is non-public, so it is called through reflection to reach the broker
            // object behind the account.
            BaseBroker.BaseBroker broker = (BaseBroker.BaseBroker)typeof(BaseSetting).GetMethod("FindBroker", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(setting, new object[] { account });
            Symbol txf = new Symbol("TXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE);
            // The limit order with ROD stays working, while the market order with IOC fills at
            // once, giving one order of each kind to clear.
            Order resting = broker.CreateOrder(account, txf, 17000, 1, OrderPType.Limit, OrderEType.New, TimeInForce.ROD);
            Order filled = broker.CreateOrder(account, txf, 0, 1, OrderPType.Market, OrderEType.New, TimeInForce.IOC);
            broker.SendOrder(resting);
            broker.SendOrder(filled);
            Assert.True(Dialogs.PumpUntil(() => resting.State == OrderState.OrderOK && filled.State == OrderState.AllFilled));

            // 勾選「在 [時間] 清除未成交委託」，時間在兩秒後，如同在連線設定視窗儲存。
            DateTime at = DateTime.Now.AddSeconds(2);
            setting.EnableClearOrder = true;
            setting.TimeToClearOrder = at.ToString("HH:mm:ss");
            // Calling ConnectBrokers again applies the new clear time, as saving the settings form
            // does.
            setting.ConnectBrokers();
            Assert.True(Dialogs.PumpUntil(() => resting.State == OrderState.Canceled));
            // The cancel must not come before the whole second of the clear time.
            Assert.True(DateTime.Now >= at.AddMilliseconds(-at.Millisecond));
            // PumpUntil returning false after 1000 ms shows the filled order was left as it was.
            Assert.False(Dialogs.PumpUntil(() => filled.State != OrderState.AllFilled, 1000));
            setting.DisconnectBroker(new[] { state.BrokerKey });
        }

        [Fact]
        public void ConnectionTextKeepsSeparatorsInValues()
        {
            BrokerConnectInformationList list = new BrokerConnectInformationList();
            // The ID and password hold commas, equal signs, pipes and percent text, so the
            // serialized form must escape these characters and restore them exactly.
            BrokerConnectInformation info = Capital("A1,2=3|4", "p%2C,=|");
            info.TimeJobs = new BrokerConnectTimeJobs("08:45:00;15:00:00");
            list.Add(info);
            list.Add(Capital("B223456789", "5678", false));

            BrokerConnectInformationList back = new BrokerConnectInformationList();
            back.FromString(list.ToSerialize());
            // A second serialization equal to the first shows the round trip loses nothing.
            Assert.Equal(list.ToSerialize(), back.ToSerialize());
            Assert.Equal("p%2C,=|", back[0].Password);
            Assert.Equal("08:45:00;15:00:00", back[0].TimeJobs.ToString());
            Assert.True(back[0].Enable);
            Assert.False(back[1].Enable);
            // The broker's display name is written into the text as is.
            Assert.Contains("群益期貨", list.ToSerialize());
        }

        [Fact]
        public void LoadShowsTheListedBrokerForTheSavedClassNameAndASortKeepsEveryLineLocked()
        {
            // 存的顯示名稱已不在清單中（例如改名前存的），以類別名稱找回目前的券商。
            BrokerConnectInformation old = Capital("A123456789", "1234");
            // The stored display name matches no listed broker, so the form must find the broker
            // by its class name.
            old.BrokerName = "舊名稱";
            FutureSetting setting = Saved(s =>
            {
                s.BrokerConnectInformations.Add(old);
                s.BrokerConnectInformations.Add(Capital("B223456789", "5678"));
            });
            // The key is written after Saved, so a fresh FutureSetting must be loaded to read it.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TestEnvironment.RegPath + "\\Future"))
                key.SetValue("MultiChartsKind", "CAPITAL");
            setting = new FutureSetting();
            Assert.Equal(MCKind.CAPITAL, setting.MultiChartsKind);

            BrokerConnectForm form = ShowForm(setting);
            DataGridView dgv = Field<DataGridView>(form, "dgvConnections");
            // In this mode the grid has no new row, so no lines can be added.
            Assert.False(dgv.AllowUserToAddRows);
            Assert.Equal("群益期貨", dgv[Column(form, "dgvColumn_SelBroker"), 0].Value);

            // 實盤時按兩次「登入代號」欄位標題遞減排序，每一列的登入代號仍是唯讀。
            int id = Column(form, "dgvColumn_UserID");
            // The first header click sorts ascending and the second descending, leaving B before
            // A.
            for (int i = 0; i < 2; i++)
                typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(dgv, new object[] { new DataGridViewCellMouseEventArgs(id, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            Assert.Equal(new object[] { "B223456789", "A123456789" }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[id].Value));
            // Sorting must not drop the read-only state of each row's ID cell.
            Assert.All(dgv.Rows.Cast<DataGridViewRow>(), r => Assert.True(r.Cells[id].ReadOnly));
            Close(form);
        }
    }
}
