/*
 * Tests the position windows and rollover handling of FutureSetting and StockSetting, with
 * settings connected through CapitalBroker and windows shown and driven from code. Settings
 * created by Connect are collected so Dispose can disconnect them after closing every open form.
 * Row reads the grid through its bound data rows, so assertions compare the seven column values as
 * text. Hold places positions directly through the broker API before a setting logs on, and
 * RolloverSetting builds a half-auto setting whose rollover day is an offset from today. Modal
 * dialogs are answered through Dialogs handlers while a button click blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.Setting;
using Core.Setting.BrokerConnect;
using Core.Setting.Future;
using Core.Setting.Future.SwitchInventory;
using Core.Setting.Future.SwitchMonth;
using Core.Setting.Inventory;
using Core.Setting.Stock;
using Core.Tests.Support;
using CydaTo;
using Xunit;

namespace Core.Tests.Inventory
{
    // 設定經由 CapitalBroker 連上 stubs/ 的券商 API 替代品；庫存視窗在 Xvfb 下以程式操作。
    public class InventoryTests : IDisposable
    {
        /// <summary>
        /// Account keys in branch-account-subaccount form, with an empty sub-account.
        /// </summary>
        const string FutureAccount = "F020000-1234567-";
        const string OverseaAccount = "F020000-7654321-";

        /// <summary>
        /// Every setting that connected, so Dispose can disconnect all of its broker connections.
        /// </summary>
        readonly List<BaseSetting> _settings = new List<BaseSetting>();

        public InventoryTests()
        {
            TestEnvironment.Reset();
            BrokerApi.DataFile = BrokerApi.DataFile; // 從頭開始：沒有別的測試留下的登入與庫存
        }

        public void Dispose()
        {
            // The forms are copied to a list first, because disposing a form removes it from
            // OpenForms while it is being walked.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                f.Dispose();
            foreach (BaseSetting s in _settings)
                s.DisconnectBroker(s.BrokerConnectInformations.Select(i => i.BrokerKey).ToArray());
        }

        T Connect<T>(T setting, string id, string password) where T : BaseSetting
        {
            _settings.Add(setting);
            // Adds an enabled CapitalBroker connection entry; ConnectBrokers starts the log-on,
            // and the outcome is observed later through LoggedOn or the grid.
            setting.BrokerConnectInformations.Add(new BrokerConnectInformation { Enable = true, Broker = "CapitalBroker", BrokerName = "群益", ID = id, Password = password });
            setting.ConnectBrokers();
            return setting;
        }

        static bool LoggedOn(BaseSetting setting)
        {
            // True as soon as any one connection of the setting is in the logged-on state.
            return setting.BrokerConnectStateList.Values.Any(s => s.ConnectStateFlag == StateFlag.CS_LOGON);
        }

        static T Control<T>(Form form, string name) where T : Control
        {
            // Searches child controls recursively; indexing the empty result throws when the name
            // is not found.
            return (T)form.Controls.Find(name, true)[0];
        }

        static DataGridView Grid(Form form)
        {
            return Control<DataGridView>(form, "dgvInventory");
        }

        static AccRec Account(string key)
        {
            // "F020000-1234567-" splits into branch, account and an empty sub-account; the market
            // is left as NONE.
            string[] part = key.Split('-');
            return AccRec.FetchAccRec(AccMarket.NONE, part[0], part[1], part[2], null);
        }

        /// <summary>連線中可交易這個帳號的下單元件，如同自動交易送單時所用。</summary>
        static BaseBroker.BaseBroker BrokerOf(BaseSetting setting, string account)
        {
            // Calls the private FindBroker with the account, the same lookup automatic trading
            // uses to choose a connection.
            return (BaseBroker.BaseBroker)typeof(BaseSetting).GetMethod("FindBroker", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(setting, new object[] { Account(account) });
        }

        /// <summary>商品列的欄位值（帳戶、商品ID、庫存種類、買/賣、庫存數量、狀態、作業/訊息）；沒有這列時為 null。</summary>
        static string[] Row(Form form, string symbol, string kind = "一般")
        {
            // Each row's values come from its bound DataRowView by column name. The first row
            // matching both symbol code and kind text is returned, so a symbol held under two
            // kinds is read one kind at a time.
            return Grid(form).Rows.Cast<DataGridViewRow>().Select(r => new[] { "Account", "SymbolCode", "KindText", "SideText", "Quantity", "StateText", "Message" }
                .Select(c => Convert.ToString(((System.Data.DataRowView)r.DataBoundItem)[c])).ToArray())
                .FirstOrDefault(r => r[1] == symbol && r[2] == kind);
        }

        /// <summary>
        /// 程式啟動前帳號已有的部位：直接向券商 API 替代品下一筆市價買單。委託結構是內嵌的 COM 型別，只能以反射建立。
        /// </summary>
        static void Hold(string id, string password, string method, string orderType, string account, string product, int qty)
        {
            // Logs the id on directly through the API before building the order, so the order is
            // accepted under that id.
            new SKCenterLibClass().SKCenterLib_Login(id, password);
            // The order structure type is looked up by name in the API assembly, and its fields
            // are set one by one from the dictionary.
            object order = Activator.CreateInstance(typeof(SKOrderLibClass).Assembly.GetType("CydaTo." + orderType));
            foreach (var field in new Dictionary<string, object> { { "bstrFullAccount", account }, { "bstrStockNo", product }, { "bstrPrice", "M" }, { "nQty", qty } })
                order.GetType().GetField(field.Key).SetValue(order, field.Value);
            // The send method must return 0; any other value fails the test before the setting
            // ever connects.
            Assert.Equal(0, typeof(SKOrderLibClass).GetMethod(method).Invoke(new SKOrderLibClass(), new object[] { id, true, order, null }));
        }

        [Fact]
        public void FuturesWindowListsTheAccountPositionsAfterLogOn()
        {
            // A long of 2 for a second id exists before any setting connects, so it can only reach
            // the window through the position query after log-on.
            Hold("B223456789", "5678", "SendFutureOrder", "FUTUREORDER", "F0200002345678", "TX12", 2);

            // 上次存下的部位，券商已沒有
            FutureSetting saved = new FutureSetting();
            // A saved quantity of 3 on a month that the broker does not hold for this account.
            saved.SetInventory(Account("F020000-2345678-"), new Symbol("TXFA5", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE), InventoryKind.Normal, 3);
            saved.SaveInventoryState();

            // A fresh setting reads back the saved state, so the window shows 3 before any
            // connection exists.
            FutureSetting setting = new FutureSetting();
            Form form = new Core.Setting.Future.Forms.InventoryForm(setting);
            form.Show();
            Assert.Equal("3", Row(form, "TXFA5")[4]);
            Connect(setting, "B223456789", "5678");
            Assert.True(Dialogs.PumpUntil(() => Row(form, "TXFL4") != null, 20000));

            Assert.Equal(new[] { "F020000-2345678-", "TXFL4", "一般", "買", "2", "", "" }, Row(form, "TXFL4"));
            // After log-on the saved row stays in the grid but drops to 0, since the broker
            // reports no such position.
            Assert.Equal("0", Row(form, "TXFA5")[4]);
        }

        [Fact]
        public void FillChangesTheRowOfItsAccountAndSymbol()
        {
            FutureSetting setting = new FutureSetting();
            // Half-auto mode lets fills update the held positions shown in the window.
            setting.InventoryCommonSetting.UpdateMode = InventoryUpdate.HalfAuto;
            setting.SetInventory(Account(FutureAccount), new Symbol("TXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE), InventoryKind.Normal, 2);
            // The same account and symbol held both as normal (long 2) and as day-trade (long 1).
            setting.SetInventory(Account(FutureAccount), new Symbol("TXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE), InventoryKind.DayTrade, 1);
            Form form = new Core.Setting.Future.Forms.InventoryForm(setting);
            form.Show();
            Connect(setting, "A123456789", "1234");
            Assert.True(Dialogs.PumpUntil(() => LoggedOn(setting), 20000));

            BaseBroker.BaseBroker broker = BrokerOf(setting, FutureAccount);
            // An IOC market sell of 3 lots goes through the broker the setting itself uses to
            // trade this account.
            broker.SendOrder(broker.CreateOrder(Account(FutureAccount), new Symbol("TXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE),
                0, -3, OrderPType.Market, OrderEType.New, TimeInForce.IOC));
            Assert.True(Dialogs.PumpUntil(() => Row(form, "TXFL4")[4] == "1"));

            // The fill changes only the normal row: 2 - 3 = -1, shown as side sell with quantity
            // 1. The day-trade row keeps its long 1.
            Assert.Equal(new[] { FutureAccount, "TXFL4", "一般", "賣", "1", "", "" }, Row(form, "TXFL4"));
            Assert.Equal(new[] { FutureAccount, "TXFL4", "當沖", "買", "1", "", "" }, Row(form, "TXFL4", "當沖"));
        }

        [Fact]
        public void EditedPositionsAreSavedAndReadBackByANewSetting()
        {
            FutureSetting setting = new FutureSetting();
            setting.AccList.Add(Account(FutureAccount));
            setting.SaveAccList();
            Form form = new Core.Setting.Future.Forms.InventoryForm(setting);
            // The handler runs Edit on the modal position form once it is shown and enabled, and
            // then reports done.
            using (Dialogs dialogs = new Dialogs(f => f is Core.Setting.Future.Forms.InventoryForm && f.Modal && f.Enabled && Edit(f)))
            {
                form.Show();
                Control<Button>(form, "btn_ModifyInventory").PerformClick();
                Assert.True(dialogs.Done);
            }

            // A new setting reads back one saved position: the edited row, now keyed as a
            // day-trade MXFL4 with quantity -3.
            InventoryState state = new FutureSetting().InventoryGroup.InventoryList.Single();
            Assert.Equal(new object[] { FutureAccount, "MXFL4", InventoryKind.DayTrade, -3 }, new object[] { state.Account.AccKey, state.SymbolCode, state.Kind, state.RealQuantity });
        }

        [Fact]
        public void OpenWindowsAreEnabledAgainAfterModifyingPositions()
        {
            // The main form gets an empty list of broker types.
            MainForm main = new MainForm(new FutureSetting(), new StockSetting(), new BrokerTypeInfo[0]);
            main.Show();
            foreach (string[] entry in new[] { new[] { "期貨", "庫存部位 及 轉倉" }, new[] { "證券", "庫存部位" } })
                // 修改庫存 以視窗的關閉結束
                using (Dialogs dialogs = new Dialogs(f => { if (!f.Modal || !f.Text.EndsWith(entry[1])) return false; f.Close(); return true; }))
                {
                    Start.StartTests.Entry(main, entry).PerformClick();
                    Control<Button>(Application.OpenForms.Cast<Form>().Single(f => f.Text.EndsWith(entry[1])), "btn_ModifyInventory").PerformClick();
                    Assert.True(dialogs.Done);
                    // After the modal editor closes, every open form, the main form included, must
                    // be enabled again.
                    Assert.All(Application.OpenForms.Cast<Form>(), f => Assert.True(f.Enabled, f.Text));
                }
        }

        // 新增 TXFL4、數量改為 -3、改為當沖的 MXFL4，然後儲存修改。
        static bool Edit(Form form)
        {
            DataGridView grid = Grid(form);
            // Selects the first account, adds a TXFL4 row, sets its quantity, then changes its key
            // to MXFL4 with kind index 1 before saving.
            Control<ComboBox>(form, "cbAccRec").SelectedIndex = 0;
            Control<TextBox>(form, "tbSymbolKey").Text = "TXFL4";
            Control<Button>(form, "btnAdd").PerformClick();
            // The current cell must be set before BeginEdit, because the editing control only
            // exists for the current cell.
            grid.CurrentCell = grid[grid.Columns["Quantity"].Index, 0];
            grid.BeginEdit(true);
            grid.EditingControl.Text = "-3";
            grid.EndEdit();
            Control<TextBox>(form, "tbSymbolKey").Text = "MXFL4";
            Control<ComboBox>(form, "cbInvKind").SelectedIndex = 1;
            Control<Button>(form, "btnChgKey").PerformClick();
            Control<Button>(form, "btnSaveEdit").PerformClick();
            return true;
        }

        static string Day(int offset)
        {
            // Dates are written as yyyy/MM/dd, the form the month-group text carries.
            return DateTime.Today.AddDays(offset).ToString("yyyy/MM/dd");
        }

        /// <summary>
        /// 半自動的期貨設定：商品根 root（預設輕原油）的轉倉設定（帳號、方式 SiSwitchMode 的整數）與月份模組 root，
        /// 模組中持有的 2025/01 之後一列的強迫轉倉日是 today 天後。
        /// </summary>
        static FutureSetting RolloverSetting(string account, int switchMode, int today, string monthMode = "CL", string root = "CL")
        {
            FutureSetting setting = new FutureSetting();
            setting.InventoryCommonSetting.UpdateMode = InventoryUpdate.HalfAuto;
            // The rule text names the account, a root with a YYMM placeholder, the month module
            // and the switch mode as an integer. Market is 1 for the overseas account and 0
            // otherwise.
            setting.SwitchInventoryGroup.Add(new SwitchInventory("Account=" + account + ",Symbol=" + root + ".YYMM,MonthMode=" + monthMode + ",SwitchMode=" + switchMode +
                ",Market=" + (account == OverseaAccount ? 1 : 0) + ",SwitchTime="));
            // Two month rows. The first row's rollover day is 30 days before the offset. The
            // second row starts 5 days before the offset and rolls over on it. A position in the
            // first row's month takes its rollover status from the second row.
            setting.SwitchMonthGroupList.Add(root, new SwitchMonthGroup("13:26-NewStartDate=,RollOverDate=" + Day(today - 30) + ",NewMonth=2025/01|" +
                "NewStartDate=" + Day(today - 5) + ",RollOverDate=" + Day(today) + ",NewMonth=2025/02|"));
            return setting;
        }

        /// <summary>按下商品列的 作業/訊息 按鈕。</summary>
        static void ClickMessage(Form form, string symbol)
        {
            DataGridView grid = Grid(form);
            // Finds the first grid row whose SymbolCode cell holds the given symbol.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["SymbolCode"].Value == symbol);
            DataGridViewColumn button = grid.Columns.Cast<DataGridViewColumn>().First(c => c.DataPropertyName == "Message" && c is DataGridViewButtonColumn);
            // Calls the grid's protected OnCellContentClick for the Message button cell, which
            // raises the same event as a click on the button.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(button.Index, row.Index) });
        }

        [Fact]
        public void RolloverOnItsDayClosesTheOldMonthAndOpensTheNew()
        {
            // The rule is built and then removed, so the window first opens with no rule and gets
            // it back only through the change-setting dialog.
            FutureSetting setting = RolloverSetting(OverseaAccount, (int)SiSwitchMode.OneExitOneEntry, 0);
            SwitchInventory rule = setting.SwitchInventoryGroup.Single();
            setting.SwitchInventoryGroup.Clear();
            setting.SetInventory(Account(OverseaAccount), new Symbol("CL.202501.NYMEX"), InventoryKind.Normal, 1);
            Form form = new Core.Setting.Future.Forms.InventoryForm(setting);
            form.Show();
            Connect(setting, "A123456789", "1234");
            Assert.True(Dialogs.PumpUntil(() => LoggedOn(setting), 20000));
            // With no rule, the status column of the held row is empty.
            Assert.Equal("", Row(form, "CL.202501")[5]);
            // 轉倉設定在「修改設定...」開啟的視窗中加入
            using (Dialogs dialogs = new Dialogs(Dialogs.Form<Core.Setting.Future.Forms.SwitchMonthForm>(f => { setting.SwitchInventoryGroup.Add(rule); f.Close(); })))
            {
                Control<Button>(form, "btn_ChangeSetting").PerformClick();
                Assert.True(dialogs.Done);
            }
            // Offset 0 makes today the rollover day, so the row shows that status and offers the
            // rollover action.
            Assert.Equal(new[] { OverseaAccount, "CL.202501", "一般", "買", "1", "今日為轉倉日", "轉倉" }, Row(form, "CL.202501"));

            ClickMessage(form, "CL.202501");
            // One-exit-one-entry closes the old month and opens a long of 1 in the next month. The
            // old row is left at quantity 0 and shows the no-rollover-needed status.
            Assert.True(Dialogs.PumpUntil(() => Row(form, "CL.202501")[6] == "轉倉:處理完畢!"));
            Assert.Equal(new[] { OverseaAccount, "CL.202502", "一般", "買", "1" }, Row(form, "CL.202502").Take(5));
            Assert.Equal("數量0,不用轉倉", Row(form, "CL.202501")[5]);

            // Clicking a finished message again acknowledges it and clears the message column.
            ClickMessage(form, "CL.202501");
            Assert.True(Dialogs.PumpUntil(() => Row(form, "CL.202501")[6] == ""));
        }

        [Theory]
        [InlineData(SiSwitchMode.OneExitOneEntry, "TXF", "TXF.202501")]
        [InlineData(SiSwitchMode.OverMonth, "MXF", "MXF.2501")]
        public void DomesticRolloverMovesThePositionToTheNewMonth(SiSwitchMode mode, string root, string typed)
        {
            // The same root serves as both the month module and the symbol root.
            FutureSetting setting = RolloverSetting(FutureAccount, (int)mode, 0, root, root);
            // The symbol is typed either with a full or a four-digit month; either way the grid
            // shows root plus full year-month.
            setting.SetInventory(Account(FutureAccount), new Symbol(typed), InventoryKind.Normal, 2);
            Form form = new Core.Setting.Future.Forms.InventoryForm(setting);
            form.Show();
            Connect(setting, "A123456789", "1234");
            Assert.True(Dialogs.PumpUntil(() => LoggedOn(setting), 20000));
            string old = root + ".202501", next = root + ".202502";
            Assert.Equal(new[] { FutureAccount, old, "一般", "買", "2", "今日為轉倉日", "轉倉" }, Row(form, old));

            ClickMessage(form, old);
            Assert.True(Dialogs.PumpUntil(() => Row(form, old)[6] == "轉倉:處理完畢!"));
            // The old month's row stays in the grid at quantity 0 after the position moves.
            Assert.Equal("0", Row(form, old)[4]);
            Assert.Equal(new[] { FutureAccount, next, "一般", "買", "2" }, Row(form, next).Take(5));
        }

        [Fact]
        public void RuleSavedFromTheMainMenuReachesTheOpenPositionWindow()
        {
            FutureSetting setting = RolloverSetting(OverseaAccount, (int)SiSwitchMode.OneExitOneEntry, 0);
            SwitchInventory rule = setting.SwitchInventoryGroup.Single();
            setting.SwitchInventoryGroup.Clear();
            setting.SetInventory(Account(OverseaAccount), new Symbol("CL.202501.NYMEX"), InventoryKind.Normal, 1);
            // The main form is built on this setting, so windows opened from its menus share the
            // same position and rule state.
            MainForm main = new MainForm(setting, new StockSetting(), new BrokerTypeInfo[0]);
            main.Show();
            Start.StartTests.Entry(main, "期貨", "庫存部位 及 轉倉").PerformClick();
            Form form = Application.OpenForms.OfType<Core.Setting.Future.Forms.InventoryForm>().Single();
            Assert.Equal("", Row(form, "CL.202501")[5]);
            using (Dialogs dialogs = new Dialogs(Dialogs.Form<Core.Setting.Future.Forms.SwitchMonthForm>(f => { setting.SwitchInventoryGroup.Add(rule); f.Close(); })))
            {
                // The rule is saved through a separate menu entry while the position window is
                // already open.
                Start.StartTests.Entry(main, "期貨", "轉倉 及 庫存更新 設定").PerformClick();
                Assert.True(dialogs.Done);
            }
            // The open window picks up both the rule's month module and the rollover status
            // without being reopened.
            Assert.Equal(new[] { "CL", "今日為轉倉日" }, new[] { Grid(form).Rows[0].Cells["MonthModel"].Value, Row(form, "CL.202501")[5] });
        }

        [Fact]
        public void ClearingRemovesTheRowsOfQuantityZero()
        {
            FutureSetting setting = new FutureSetting();
            // One row at quantity 0 and one at -1; clearing must remove only the zero row.
            setting.SetInventory(Account(FutureAccount), new Symbol("TXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE), InventoryKind.Normal, 0);
            setting.SetInventory(Account(FutureAccount), new Symbol("MXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE), InventoryKind.Normal, -1);
            Form form = new Core.Setting.Future.Forms.InventoryForm(setting);
            form.Show();
            Assert.True(Dialogs.PumpUntil(() => Grid(form).Rows.Count == 2));

            Control<Button>(form, "btn_ClearZero").PerformClick();
            Assert.True(Dialogs.PumpUntil(() => Grid(form).Rows.Count == 1));
            Assert.NotNull(Row(form, "MXFL4"));
        }

        [Fact]
        public void FuturesPositionsAreFoundByAccountAndRoot()
        {
            FutureSetting setting = new FutureSetting();
            // Months are added newest first; Keys below must still come back in ascending month
            // order.
            foreach (string month in new[] { "202502", "202501" })
                setting.SetInventory(Account(FutureAccount), new Symbol("TXF." + month, "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE), InventoryKind.Normal, 1);
            // The private GetFutureInventory groups an account's positions for one root by month.
            var months = (FutureInventoryMonthGroup)typeof(InventoryGroup).GetMethod("GetFutureInventory", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(setting.InventoryGroup, new object[] { FutureAccount, "TXF" });
            Assert.Equal(new[] { 202501, 202502 }, months.Keys);
        }

        [Fact]
        public void StockWindowListsTheAccountPositionsAfterLogOn()
        {
            // A stock position of 1000 shares for a third id, placed before the setting connects.
            Hold("C323456789", "9012", "SendStockOrder", "STOCKORDER", "9A950054321", "2330", 1000);

            StockSetting setting = new StockSetting();
            Form form = new Core.Setting.Stock.Forms.InventoryForm(setting);
            form.Show();
            Connect(setting, "C323456789", "9012");
            Assert.True(Dialogs.PumpUntil(() => Row(form, "2330") != null, 20000));

            // The API account string shows in the grid in branch-account form.
            Assert.Equal(new[] { "9A95-0054321-", "2330", "一般", "買", "1000", "", "" }, Row(form, "2330"));
        }

        [Fact]
        public void EachSettingKeepsToTheAccountsOfItsMarket()
        {
            Hold("A123456789", "1234", "SendFutureOrder", "FUTUREORDER", "F0200001234567", "TX12", 1);
            Hold("A123456789", "1234", "SendStockOrder", "STOCKORDER", "9A950012345", "2330", 1000);
            StockSetting stock = Connect(new StockSetting(), "A123456789", "1234");
            // 查回的部位到了才開視窗：不與視窗建立途中從別的執行緒到的部位賽跑。
            Assert.True(Dialogs.PumpUntil(() => { lock (stock._lock) return LoggedOn(stock) && stock.InventoryGroup.InventoryList.Any(s => s.SymbolCode == "2330"); }, 20000));
            Form stockForm = new Core.Setting.Stock.Forms.InventoryForm(stock);
            stockForm.Show();
            Assert.True(Dialogs.PumpUntil(() => Row(stockForm, "2330") != null, 20000));

            // 證券設定的連線上期貨帳號的成交
            BaseBroker.BaseBroker broker = BrokerOf(stock, FutureAccount);
            bool dealt = false;
            // The flag is set by the broker's deal event, so the test knows the fill reached that
            // broker before checking the grid.
            broker.OnDealReply += (flag, order, deal, msg) => dealt = true;
            broker.SendOrder(broker.CreateOrder(Account(FutureAccount), new Symbol("MXFL4", "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE),
                0, 1, OrderPType.Market, OrderEType.New, TimeInForce.IOC));
            Assert.True(Dialogs.PumpUntil(() => dealt));
            // Handles any pending window messages before counting rows, so an update queued by the
            // fill would already be visible.
            Application.DoEvents();
            // A futures fill on the stock setting's connection adds no row to the stock window.
            Assert.Equal(new object[] { "2330" }, Grid(stockForm).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["SymbolCode"].Value));

            // 帳號清單：證券視窗只有證券帳號，期貨視窗只有期貨與海外期貨帳號
            FutureSetting future = new FutureSetting();
            // The future setting takes the same account list, so any difference in the combo boxes
            // comes from filtering by market.
            future.AccList.AddRange(stock.AccList);
            future.SaveAccList();
            Form futureForm = new Core.Setting.Future.Forms.InventoryForm(future);
            futureForm.Show();
            Func<Form, IEnumerable<string>> accounts = f => Control<ComboBox>(f, "cbAccRec").Items.Cast<object>().Select(Control<ComboBox>(f, "cbAccRec").GetItemText);
            Assert.Equal(new[] { "9A95-0012345-" }, accounts(stockForm));
            Assert.Equal(new[] { FutureAccount, OverseaAccount }, accounts(futureForm));
            Form rules = new Core.Setting.Future.Forms.SwitchMonthForm(future);
            rules.Show();
            // The rule editor's private account list holds the same two futures accounts as the
            // position window.
            Assert.Equal(new[] { FutureAccount, OverseaAccount }, Private.Field<System.ComponentModel.BindingList<string>>(rules, "_accountList"));
        }

        [Fact]
        public void GridsKeepTheirColumnSetupWhenShownAndRefilled()
        {
            FutureSetting future = new FutureSetting();
            StockSetting stock = new StockSetting();
            foreach (BaseSetting setting in new BaseSetting[] { future, stock })
            {
                Form form = setting == future ? (Form)new Core.Setting.Future.Forms.InventoryForm(future) : new Core.Setting.Stock.Forms.InventoryForm(stock);
                form.Show();
                // 新的部位使表格清空重填
                foreach (string symbol in new[] { "TXFL4", "MXFL4" })
                {
                    // Each new position clears and refills the grid, and the column setup must
                    // survive every refill.
                    setting.SetInventory(Account(FutureAccount), new Symbol(symbol, "TAIFEX", MarketType.FUTURE, CommodityCategory.FUTURE), InventoryKind.Normal, 1);
                    Assert.True(Dialogs.PumpUntil(() => Row(form, symbol) != null));
                    DataGridView grid = Grid(form);
                    // After a refill the Account header text is set, the row-key column stays
                    // hidden, and quantity cells are read-only.
                    Assert.Equal(new object[] { "帳戶", false, true }, new object[] { grid.Columns["Account"].HeaderText, grid.Columns["#RowDataKey"].Visible, grid.Rows[0].Cells["Quantity"].ReadOnly });
                }
            }
        }

        /// <summary>部位的 狀態|作業/訊息。</summary>
        static string Status(int today, string symbol = "CL.202501.NYMEX", int qty = 1, string account = OverseaAccount, string monthMode = "CL")
        {
            // Each call builds a fresh setting with a one-exit-one-entry rule for the overseas
            // account and a single position, so no state carries over between cases.
            FutureSetting setting = RolloverSetting(OverseaAccount, (int)SiSwitchMode.OneExitOneEntry, today, monthMode);
            setting.SetInventory(Account(account), new Symbol(symbol), InventoryKind.Normal, qty);
            InventoryState state = setting.InventoryGroup.InventoryList.Single();
            return state.StateText + "|" + state.Message;
        }

        [Fact]
        public void RolloverStatusComesFromTheRowAfterTheHeldMonth()
        {
            // Offset 0 is the rollover day and offers the action; -1 means the day has passed and
            // still offers it.
            Assert.Equal("今日為轉倉日|轉倉", Status(0));
            Assert.Equal("已超過轉倉日|轉倉", Status(-1));
            // Offset 5 puts the second row's start date on today; at offset 3 the start is two
            // days past and rollover three days away, an ordinary trading day.
            Assert.Equal("今日為新約開始日|", Status(5));
            Assert.Equal("一般交易日|", Status(3));
            // Holding the second row's month leaves no row after it, so no rollover day can be
            // found.
            Assert.Equal("找不到舊約轉倉日|", Status(0, "CL.202502.NYMEX"));
            // A symbol with no month, a zero quantity, a module name with no month group, or an
            // account with no rule each gives its own status. An account with no rule leaves both
            // parts empty.
            Assert.Equal("不支援轉倉|", Status(0, "CL"));
            Assert.Equal("數量0,不用轉倉|", Status(0, qty: 0));
            Assert.Equal("找不到模組|", Status(0, monthMode: "ES"));
            Assert.Equal("|", Status(0, account: FutureAccount));
        }

        [Fact]
        public void FailedRolloverShowsWhyAndIsAcknowledged()
        {
            // Over-month mode on a short of 2, with the window opened before any connection
            // exists.
            FutureSetting setting = RolloverSetting(OverseaAccount, (int)SiSwitchMode.OverMonth, 0);
            setting.SetInventory(Account(OverseaAccount), new Symbol("CL.202501.NYMEX"), InventoryKind.Normal, -2);
            Form form = new Core.Setting.Future.Forms.InventoryForm(setting);
            form.Show();
            ClickMessage(form, "CL.202501");
            // With no logged-on connection for the account, the rollover fails and shows why.
            Assert.True(Dialogs.PumpUntil(() => Row(form, "CL.202501")[6] == "轉倉:處理失敗! 帳號沒有已登入的連線"));
            ClickMessage(form, "CL.202501");
            // Clicking the failure message acknowledges it and puts the action back.
            Assert.True(Dialogs.PumpUntil(() => Row(form, "CL.202501")[6] == "轉倉"));

            // 券商沒有這個跨月價差商品
            Connect(setting, "A123456789", "1234");
            Assert.True(Dialogs.PumpUntil(() => LoggedOn(setting), 20000));
            ClickMessage(form, "CL.202501");
            // Waits for the message to change from the action text, which happens once the attempt
            // ends.
            Assert.True(Dialogs.PumpUntil(() => Row(form, "CL.202501")[6] != "轉倉"));
            // The failure names the spread code the broker could not find, and the position itself
            // is left unchanged.
            Assert.Equal(new[] { "賣", "2", "今日為轉倉日", "轉倉:處理失敗! 找不到指定外期商品CL2501/2502" }, Row(form, "CL.202501").Skip(3));
        }
    }
}
