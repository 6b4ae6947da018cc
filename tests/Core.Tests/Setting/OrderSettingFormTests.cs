/*
 * Drives the order settings form through its four tabs (order groups, strike prices, symbol
 * groups, account groups) by typing into grids and clicking buttons as a user would. It then
 * checks what a newly built FutureSetting reads back from storage. Each test starts from a reset
 * environment and opens the form on one tab with Open. Rows are built with AddRow or TypeNew.
 * Message and file dialogs are answered through Dialogs scopes, which must wrap the click that
 * raises them. ExportDeleteImport is the shared round trip: it exports the modules, deletes the
 * selected one, saves, and imports the file back.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.Setting;
using Core.Setting.Future;
using Core.Setting.Future.Forms;
using Core.Setting.Future.StrikePrice;
using Core.Setting.OrderGroupList;
using Core.Setting.SymbolGroup;
using Core.Tests.Support;
using static Core.Tests.Support.Input;
using Xunit;

namespace Core.Tests.Setting
{
    /// <summary>
    /// 在 Xvfb 下以程式操作下單設定視窗；設定如同程式建立的一樣，由登錄讀入。
    /// </summary>
    public class OrderSettingFormTests : IDisposable
    {
        /// <summary>
        /// Every form a test opens uses this object. Tests that preload data add to it and save it
        /// before calling Open. Assertions mostly read a new FutureSetting, so they see only what
        /// was persisted.
        /// </summary>
        private readonly FutureSetting _setting;
        /// <summary>
        /// Each Open call replaces this without disposing the previous form, so a test that reopens
        /// must dispose it first.
        /// </summary>
        private OrderSettingForm _form;

        /// <summary>
        /// xUnit builds a new instance for each test, so Reset runs before every test and the
        /// FutureSetting created next reads the reset storage.
        /// </summary>
        public OrderSettingFormTests()
        {
            TestEnvironment.Reset();
            _setting = new FutureSetting();
        }

        public void Dispose()
        {
            // Null when a test fails before Open.
            _form?.Dispose();
        }

        private void Open(int tab)
        {
            // Tab indexes used below: 0 order groups, 1 strike prices, 2 symbol groups, 3 account
            // groups.
            _form = new OrderSettingForm(_setting);
            _form.Show();
            Get<TabControl>("tabControl1").SelectedIndex = tab;
            // Processes pending window messages so the tab change and its handlers take effect
            // before the test reads any control.
            Application.DoEvents();
        }

        private T Get<T>(string name) where T : Control
        {
            // Find searches nested containers too. Single throws when the name matches no control
            // or more than one, so a renamed control fails the test right here.
            return (T)_form.Controls.Find(name, true).Single();
        }

        private void Click(string button)
        {
            // PerformClick raises Click only when the button can be selected, so clicking a
            // disabled Save button does nothing.
            Get<Button>(button).PerformClick();
        }

        /// <summary> 加一列，經由表格資料來源的 AddNew（表單的 AddingNew）；回傳列號 </summary>
        private static int AddRow(DataGridView grid)
        {
            // Mono 的 DataGridView 在清單變動時若目前儲存格在新列上會出錯，所以新增時先收起新列。
            grid.AllowUserToAddRows = false;
            // The cast assumes each grid here is bound through a BindingSource.
            BindingSource source = (BindingSource)grid.DataSource;
            // AddNew raises the form's AddingNew handler, which creates the item, and EndEdit
            // commits it to the list.
            source.AddNew();
            source.EndEdit();
            grid.AllowUserToAddRows = true;
            // Returns the last list position, relying on new items being appended and grid rows
            // following list order. For example, with two rows already present this returns 2.
            return source.Count - 1;
        }

        private static string Text(IDictionary modules)
        {
            // Modules are compared as serialized text, so two reads match only if every module and
            // option serializes the same way.
            return ((ISettingItemSerializable)modules).ToSerialize();
        }

        /// <summary>
        /// 匯出模組；刪除目前選的模組並儲存，它就不在新讀入的設定中；匯入匯出的檔，模組回到匯出時的樣子並已存檔。
        /// </summary>
        private void ExportDeleteImport(string prefix, string save, string extension, string selected, Func<FutureSetting, IDictionary> modules)
        {
            // Read from storage before any change, so this is the baseline the import must restore
            // exactly.
            string exported = Text(modules(new FutureSetting()));
            string file = Path.Combine(TestEnvironment.LogPath, "modules." + extension);
            // Removing an earlier file lets the Exists check prove that this export wrote it.
            File.Delete(file);
            // The scope answers the file dialog with the path, and it has to wrap the click that
            // opens the dialog.
            using (new Dialogs(Dialogs.File(file)))
                Click(prefix + "ModeOutput");
            Assert.True(File.Exists(file));

            // Yes confirms the delete prompt. The module removed is the selected one, which in
            // every caller is the last module added.
            using (new Dialogs(Dialogs.Message(DialogResult.Yes)))
                Click(prefix + "ModeDelete");
            // Deleting only changes the form, so the save is what makes the re-read below reflect
            // the delete.
            Click(save);
            IDictionary afterDelete = modules(new FutureSetting());
            Assert.False(afterDelete.Contains(selected));
            // The other module must survive, which shows that only the selected one was removed.
            Assert.NotEmpty(afterDelete);

            using (new Dialogs(Dialogs.File(file)))
                Click(prefix + "ModeInput");
            // The text is read from a new FutureSetting, so this also shows that the import saved
            // to storage.
            Assert.Equal(exported, Text(modules(new FutureSetting())));
        }

        [Fact]
        public void OrderGroupModuleIsSavedReadBackDeletedExportedAndImported()
        {
            Open(0);
            AddModule(_form, "btnOgModeAdd", "期貨");
            DataGridView grid = Get<DataGridView>("dgvOrderGroup");
            int row = AddRow(grid);
            Type(grid.Rows[row].Cells["dgvColumn_oSymbol"], "TXF");
            Type(grid.Rows[row].Cells["dgvColumn_oOrderSymbol"], "TXF%TX%");
            Type(grid.Rows[row].Cells["dgvColumn_oAollowance"], "-2");
            Type(grid.Rows[row].Cells["dgvColumn_oWashTime"], "08:45-13:45");
            // The combo column is set through Value with the enum here; another test types the
            // description text instead.
            grid.Rows[row].Cells["dgvColumn_oMarketOrder"].Value = MarketOrderType.OrderAllowance;
            grid.Rows[row].Cells["dgvColumn_oDayTrade"].Value = true;
            Type(Get<DataGridView>("dgvDefaultSetting").Rows[0].Cells["dgvDefaultColumn_oMultiplePrice"], "2.5");
            // Adding a second module switches the grids over to it; this is the module
            // ExportDeleteImport later deletes.
            AddModule(_form, "btnOgModeAdd", "選擇權");
            Click("btnOgSave");

            // global:: names the OrderGroup type declared outside any namespace.
            global::OrderGroup group = new FutureSetting().OrderGroupList["期貨"];
            OrderSetting setting = group.Settings.Single();
            Assert.Equal("TXF", setting.MasterSymbol);
            Assert.Equal("TXF%TX%", setting.SymbolMod.Original);
            Assert.Equal(-2, setting.AllowancePoint);
            // The typed wash time 08:45-13:45 is stored as two integers, hours times 100 plus
            // minutes: 845 and 1345.
            Assert.Equal(845, setting.WashStartTime);
            Assert.Equal(1345, setting.WashEndTime);
            Assert.Equal(MarketOrderType.OrderAllowance, setting.MarketOrder);
            Assert.True(setting.DayTrade);
            Assert.Equal(2.5, group.DefaultSetting.Single().MultiplePrice);

            ExportDeleteImport("btnOg", "btnOgSave", "ogMod", "選擇權", s => s.OrderGroupList);
            // Disposed before reopening because Open overwrites _form.
            _form.Dispose();
            Open(0);
            // After reopening, the grid shows the stored integers 845-1345, not the 08:45 text
            // that was typed.
            Assert.Equal("845-1345", Get<DataGridView>("dgvOrderGroup").Rows[0].Cells["dgvColumn_oWashTime"].Value);
        }

        [Fact]
        public void StrikePriceModuleIsSavedSortedWithItsMultipleDeletedExportedAndImported()
        {
            Open(1);
            AddModule(_form, "btnSpgModeAdd", "TXO");
            DataGridView grid = Get<DataGridView>("dgvStrikePrice");
            foreach (string strike in new[] { "17100", "17000", "17050" })
                Type(grid.Rows[AddRow(grid)].Cells["dgvColumn_StrikePrice"], strike);
            // The multiple applies to the selected module, TXO, and is saved with it.
            Get<NumericUpDown>("nExchMultiple").Value = 10;
            AddModule(_form, "btnSpgModeAdd", "MXO");
            Click("btnSpSave");

            StrikePriceMode mode = new FutureSetting().StrikePriceModeGroup["TXO"];
            // The strikes come back sorted: 17100, 17000, 17050 are read as 17000, 17050, 17100.
            Assert.Equal(new double[] { 17000, 17050, 17100 }, mode);
            Assert.Equal(10, mode.Multiple);

            ExportDeleteImport("btnSpg", "btnSpSave", "spgMod", "MXO", s => s.StrikePriceModeGroup);
        }

        [Fact]
        public void SymbolModuleIsSavedReadBackDeletedExportedAndImported()
        {
            Open(2);
            AddModule(_form, "btnSgModeAdd", "多空");
            DataGridView buy = Get<DataGridView>("dgvSymbolBuy");
            int row = AddRow(buy);
            Type(buy.Rows[row].Cells["dgvColumn_BuySymbol"], "TXO.$TXO+1$C");
            Type(buy.Rows[row].Cells["dgvColumn_BuyCount"], "2");
            DataGridView sell = Get<DataGridView>("dgvSymbolSell");
            row = AddRow(sell);
            Type(sell.Rows[row].Cells["dgvColumn_SellSymbol"], "MTX%TX%");
            Type(sell.Rows[row].Cells["dgvColumn_SellMultiplePrice"], "0.5");
            AddModule(_form, "btnSgModeAdd", "其他");
            Click("btnSySave");

            var group = new FutureSetting().SymbolGroupList["多空"];
            Assert.Equal("TXO.$TXO+1$C", group.BuySymbolGroup.Single().SymbolMod.Original);
            Assert.Equal(2, group.BuySymbolGroup.Single().OrderQuantity);
            Assert.Equal("MTX%TX%", group.SellShortSymbolGroup.Single().SymbolMod.Original);
            Assert.Equal(0.5, group.SellShortSymbolGroup.Single().MultiplePrice);

            ExportDeleteImport("btnSg", "btnSySave", "sgMod", "其他", s => s.SymbolGroupList);
        }

        [Fact]
        public void AccountModuleIsSavedReadBackDeletedExportedAndImported()
        {
            Open(3);
            AddModule(_form, "btnAgModeAdd", "主帳號");
            DataGridView grid = Get<DataGridView>("dgvAccountGroup");
            int row = AddRow(grid);
            // The account cell is set through Value here; another test picks it from the popup
            // menu.
            grid.Rows[row].Cells["dgvColumn_alAccount"].Value = "F000-1234567-";
            Type(grid.Rows[row].Cells["dgvColumn_alQtyMultiple"], "3");
            // 數量倍數 0 被拒：儲存格留在編輯中，使用者按 Esc 放棄輸入，存的仍是 3。
            using (Dialogs d = new Dialogs(Dialogs.Message(DialogResult.OK)))
            {
                Type(grid.Rows[row].Cells["dgvColumn_alQtyMultiple"], "0");
                // Waits until the message box has been answered, and fails if it never appears.
                Assert.True(Dialogs.PumpUntil(() => d.Done));
            }
            Assert.True(grid.IsCurrentCellInEditMode);
            grid.CancelEdit();
            grid.EndEdit();
            AddModule(_form, "btnAgModeAdd", "副帳號");
            Click("btnOaSave");

            // The group maps account keys to their info; Single shows the refused 0 neither added
            // nor replaced an entry.
            var info = new FutureSetting().OrderAccountGroupList["主帳號"].Values.Single();
            Assert.Equal("F000-1234567-", info.Key);
            Assert.Equal(3, info.MultipleQty);

            ExportDeleteImport("btnAg", "btnOaSave", "agMod", "副帳號", s => s.OrderAccountGroupList);
        }

        [Fact]
        public void ModuleNameInUseIsRefusedAndDeletingTheLastUnbindsTheGrid()
        {
            Open(1);
            AddModule(_form, "btnSpgModeAdd", "TXO");
            DataGridView grid = Get<DataGridView>("dgvStrikePrice");
            Type(grid.Rows[AddRow(grid)].Cells["dgvColumn_StrikePrice"], "100");
            // ModuleName("TXO") answers the name prompt with a name already in use, and OK answers
            // the refusal message.
            using (Dialogs d = new Dialogs(ModuleName("TXO"), Dialogs.Message(DialogResult.OK)))
            {
                Click("btnSpgModeAdd");
                Assert.True(Dialogs.PumpUntil(() => d.Done));
                // Messages records each message box text in the order shown.
                Assert.Equal(new[] { "模組名稱 : [TXO] 已經存在!" }, d.Messages);
            }
            Click("btnSpSave");
            // The refused name left only the one TXO module.
            Assert.Equal("TXO", new FutureSetting().StrikePriceModeGroup.Keys.Single());

            using (new Dialogs(Dialogs.Message(DialogResult.Yes)))
                Click("btnSpgModeDelete");
            // Deleting the only module leaves nothing to bind, so the grid is disabled and its
            // source is emptied.
            Assert.False(grid.Enabled);
            Assert.Equal(0, ((BindingSource)grid.DataSource).Count);
        }

        [Fact]
        public void DuplicateMasterSymbolIsRefusedWithItsMessage()
        {
            Open(0);
            AddModule(_form, "btnOgModeAdd", "期貨");
            DataGridView grid = Get<DataGridView>("dgvOrderGroup");
            Type(grid.Rows[AddRow(grid)].Cells["dgvColumn_oSymbol"], "TXF");
            int second = AddRow(grid);
            // The second row first gets a different symbol, so changing it to TXF is a duplicate
            // edit of an existing row.
            Type(grid.Rows[second].Cells["dgvColumn_oSymbol"], "MTX");
            using (Dialogs d = new Dialogs(Dialogs.Message(DialogResult.OK)))
            {
                Type(grid.Rows[second].Cells["dgvColumn_oSymbol"], "TXF");
                Assert.True(Dialogs.PumpUntil(() => d.Done));
                Assert.Equal(new[] { "主圖代號 : [TXF] 已經存在!" }, d.Messages);
            }
            // 儲存格留在編輯中，使用者按 Esc 放棄輸入。
            Assert.True(grid.IsCurrentCellInEditMode);
            grid.CancelEdit();
            grid.EndEdit();
            Click("btnOgSave");
            // Rows are saved in row order, and the second row kept MTX because the edit was
            // cancelled.
            Assert.Equal(new[] { "TXF", "MTX" }, new FutureSetting().OrderGroupList["期貨"].Settings.Select(s => s.MasterSymbol));
        }

        [Fact]
        public void AutoMarketAndNoResponseOptionsAreSavedPerModule()
        {
            Open(0);
            AddModule(_form, "btnOgModeAdd", "A");
            // These options belong to module A, which is the module selected when they are set.
            Get<CheckBox>("AutoMarketOrder_CheckBox").Checked = false;
            Get<NumericUpDown>("AutoMarketOrderTime_NumericUpDown").Value = 10;
            Get<ComboBox>("AutoMarketOrderMode_ComboBox").SelectedValue = EAutoMarketOrderMode.TurnCancel;
            Get<NumericUpDown>("NoResponse_NumericUpDown").Value = 7;
            // 新的模組有自己的選項，控制項跟著所選的模組。
            AddModule(_form, "btnOgModeAdd", "B");
            // Module B starts with its own options, so the check box is on again.
            Assert.True(Get<CheckBox>("AutoMarketOrder_CheckBox").Checked);
            Get<CheckBox>("NoResponse_CheckBox").Checked = false;
            Click("btnOgSave");

            OrderGroupList list = new FutureSetting().OrderGroupList;
            Assert.False(list["A"].UseAutoMarket);
            Assert.Equal(10, list["A"].AutoMarketSeconds);
            Assert.Equal(EAutoMarketOrderMode.TurnCancel, list["A"].AutoMarketOrderMode);
            Assert.Equal(7, list["A"].NoResponseSeconds);
            // This option was never touched for A, so it keeps its default of true.
            Assert.True(list["A"].UseNoResponse);
            Assert.True(list["B"].UseAutoMarket);
            // B's seconds were never set and come back as 3.
            Assert.Equal(3, list["B"].AutoMarketSeconds);
            Assert.False(list["B"].UseNoResponse);
        }

        [Fact]
        public void StrikeTestShowsTheStrikeThatFindGives()
        {
            Open(1);
            AddModule(_form, "btnSpgModeAdd", "TXO");
            Get<TextBox>("testPrice").Text = "96.2";
            Get<NumericUpDown>("testStep").Value = 1;
            Click("btnSpTest");
            // With no strikes in the selected module, the test button shows this message instead
            // of a result.
            Assert.Equal("無法取得履約價，請填寫左邊的列表。", Get<Label>("testResult").Text);

            DataGridView grid = Get<DataGridView>("dgvStrikePrice");
            foreach (string text in new[] { "100", "105", "95.5" })
                Type(grid.Rows[AddRow(grid)].Cells["dgvColumn_StrikePrice"], text);
            Get<NumericUpDown>("nExchMultiple").Value = 10;
            Click("btnSpTest");

            // Builds the same strikes and multiple outside the form, so Find and ToTwNormal
            // compute the expected label rather than a literal. For example, 96.2 is nearest to
            // 95.5, and one step up gives 100.
            StrikePriceMode mode = new StrikePriceMode("Multiple=10,95.5,100,105,");
            double strike = 96.2;
            Assert.True(mode.Find(ref strike, 1));
            Assert.Equal("委託觸發價 = 96.2\n+/-檔數 = 1\n實際使用的履約價 = " + strike + "\n交易所格式商品ID = " + mode.ToTwNormal(strike),
                Get<Label>("testResult").Text);
            Assert.Equal(100, strike);
        }

        [Fact]
        public void AccountIsPickedFromAccList()
        {
            // Two accounts are added and saved before the form opens, so its account menu can list
            // them in this order.
            _setting.AccList.Add(AccRec.FetchAccRec(AccMarket.NONE, "F000", "1111111", "", null));
            _setting.AccList.Add(AccRec.FetchAccRec(AccMarket.NONE, "F000", "2222222", "", null));
            _setting.SaveAccList();
            Open(3);
            AddModule(_form, "btnAgModeAdd", "主帳號");
            DataGridView grid = Get<DataGridView>("dgvAccountGroup");
            int row = AddRow(grid);
            // 表格的 CellContentClick：按標題列不開選單；按帳號儲存格開出 AccList 的帳號，選第二個。
            MethodInfo contentClick = typeof(OrderSettingForm).GetMethod("dgvAccountGroup_CellContentClick", BindingFlags.Instance | BindingFlags.NonPublic);
            int column = grid.Columns["dgvColumn_alAccount"].Index;
            // Row -1 is the header row.
            contentClick.Invoke(_form, new object[] { grid, new DataGridViewCellEventArgs(column, -1) });
            contentClick.Invoke(_form, new object[] { grid, new DataGridViewCellEventArgs(column, row) });
            ContextMenuStrip menu = (ContextMenuStrip)typeof(OrderSettingForm).GetField("_cellMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_form);
            Assert.Equal(new[] { "F000-1111111-", "F000-2222222-" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            // Choosing the second item writes that account into the cell.
            menu.Items[1].PerformClick();
            Click("btnOaSave");

            Assert.Equal("F000-2222222-", new FutureSetting().OrderAccountGroupList["主帳號"].Keys.Single());
        }
    
        /// <summary> 在表格的新增列輸入，如同使用者點新增列的儲存格再打字 </summary>
        private static void TypeNew(DataGridView grid, string column, string text)
        {
            // Typing into the new row line commits a new row, so NewRowIndex moves down by one
            // after each call.
            Type(grid.Rows[grid.NewRowIndex].Cells[column], text);
        }

        [Fact]
        public void OrderTypeColumnsShowAndStoreTheChosenDescription()
        {
            Open(0);
            AddModule(_form, "btnOgModeAdd", "期貨");
            DataGridView grid = Get<DataGridView>("dgvOrderGroup");
            TypeNew(grid, "dgvColumn_oSymbol", "TXF");
            // Combo columns accept the description text and store the matching enum value.
            Type(grid.Rows[0].Cells["dgvColumn_oMarketOrder"], "委託-讓價");
            Type(Get<DataGridView>("dgvDefaultSetting").Rows[0].Cells["dgvDefaultColumn_oStopOrder"], "委託-停止");
            Assert.Equal("委託-讓價", grid.Rows[0].Cells["dgvColumn_oMarketOrder"].FormattedValue);
            // A column left untouched shows the description of its default value.
            Assert.Equal("委託-限價", grid.Rows[0].Cells["dgvColumn_oLimitOrder"].FormattedValue);
            Click("btnOgSave");

            global::OrderGroup group = new FutureSetting().OrderGroupList["期貨"];
            Assert.Equal(MarketOrderType.OrderAllowance, group.Settings.Single().MarketOrder);
            Assert.Equal(StopOrderType.OrderStop, group.DefaultSetting.Single().StopOrder);
        }

        [Fact]
        public void RefusedEntriesShowTheColumnMessageAndAreNotKept()
        {
            Open(0);
            AddModule(_form, "btnOgModeAdd", "期貨");
            DataGridView grid = Get<DataGridView>("dgvOrderGroup");
            TypeNew(grid, "dgvColumn_oSymbol", "TXF");
            // Two OK answers, one for each refused entry below.
            using (Dialogs d = new Dialogs(Dialogs.Message(DialogResult.OK), Dialogs.Message(DialogResult.OK)))
            {
                foreach (var entry in new[] { new[] { "dgvColumn_oAollowance", "abc" }, new[] { "dgvColumn_oAutoSpliteOrder", "-3" } })
                {
                    Type(grid.Rows[0].Cells[entry[0]], entry[1]);
                    // A refused value keeps the cell in edit mode, and CancelEdit drops it before
                    // the next entry is typed.
                    Assert.True(grid.IsCurrentCellInEditMode);
                    grid.CancelEdit();
                }
                // Done becomes true only once both messages are answered, and they are checked in
                // the order typed.
                Assert.True(Dialogs.PumpUntil(() => d.Done));
                Assert.Equal(new[] { "讓價點數輸入格式錯誤，請輸入整數", "自動拆單輸入格式錯誤，請輸入正整數" }, d.Messages);
            }
            Click("btnOgSave");
            // The refused -3 was not kept, so the auto split value stays at 0.
            Assert.Equal(0, new FutureSetting().OrderGroupList["期貨"].Settings.Single().AutoSpliteOrder);
        }

        [Fact]
        public void RowsAreTypedIntoTheNewRowLineAlsoOfALaterModule()
        {
            Open(0);
            AddModule(_form, "btnOgModeAdd", "A");
            DataGridView grid = Get<DataGridView>("dgvOrderGroup");
            TypeNew(grid, "dgvColumn_oSymbol", "TXF");
            TypeNew(grid, "dgvColumn_oSymbol", "MTX");
            AddModule(_form, "btnOgModeAdd", "B");
            // A new row index of 0 shows that B's grid is empty, so the next typed row belongs to
            // B, not A.
            Assert.Equal(0, grid.NewRowIndex);
            TypeNew(grid, "dgvColumn_oSymbol", "TXO");
            Click("btnOgSave");

            OrderGroupList list = new FutureSetting().OrderGroupList;
            Assert.Equal(new[] { "TXF", "MTX" }, list["A"].Settings.Select(s => s.MasterSymbol));
            Assert.Equal("TXO", list["B"].Settings.Single().MasterSymbol);
        }

        [Fact]
        public void RowDeletedWithTheDeleteKeyIsAChangeToSave()
        {
            // The data is written to storage before Open, so the form starts with one buy row.
            _setting.SymbolGroupList.Add("多空");
            _setting.SymbolGroupList["多空"].BuySymbolGroup.Add(new SymbolSetting { SymbolMod = new SymbolMod("TXF") });
            _setting.SaveRegistry();
            Open(2);
            DataGridView grid = Get<DataGridView>("dgvSymbolBuy");
            grid.Rows[0].Selected = true;
            // Calls DataGridView's non-public ProcessDeleteKey so the selected row is deleted as
            // if the Delete key were pressed.
            typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { Keys.Delete });
            // The deletion counts as a change, so Save becomes enabled.
            Assert.True(Get<Button>("btnSySave").Enabled);
            Click("btnSySave");
            Assert.Empty(new FutureSetting().SymbolGroupList["多空"].BuySymbolGroup);
        }

        [Fact]
        public void WindowOpensOnTheFirstModuleOfEachTabAndBrowsingChangesNothing()
        {
            // FromString loads each list from the same text form used in storage, and SaveRegistry
            // writes them all before Open.
            _setting.OrderGroupList.FromString("A[UseDefault=False|Setting:MasterSymbol=TXF|]B[UseDefault=False|]");
            _setting.StrikePriceModeGroup.FromString("TXO:Multiple=3,100,|MXO:Multiple=1,200,|");
            _setting.SymbolGroupList.FromString("S[Buy:Symbol=MTX|]S2[]");
            _setting.OrderAccountGroupList.FromString("G[Account=F-1-1|]G2[]");
            _setting.SaveRegistry();
            Open(0);
            // Selects each tab in turn, processing messages after every switch, and reads that
            // tab's module combo box.
            var texts = new[] { "cbOrderSettingGroup", "cbStrikePriceGroup", "cbSymbolGroup", "cbAccountGroup" }.Select((n, i) => { Get<TabControl>("tabControl1").SelectedIndex = i; Application.DoEvents(); return Get<ComboBox>(n).Text; }).ToList();
            Assert.Equal(new[] { "A", "TXO", "S", "G" }, texts);
            // Takes the first cell of the first row of each grid; the strike reads back as the
            // double 100.0.
            Assert.Equal(new object[] { "TXF", 100.0, "MTX", "F-1-1" }, new[] { "dgvOrderGroup", "dgvStrikePrice", "dgvSymbolBuy", "dgvAccountGroup" }.Select(n => Get<DataGridView>(n).Rows[0].Cells[0].Value));
            Get<TabControl>("tabControl1").SelectedIndex = 1;

            ComboBox strikes = Get<ComboBox>("cbStrikePriceGroup");
            // Browsing to MXO and back restores TXO's multiple of 3 and, with no edits, leaves
            // Save disabled.
            strikes.SelectedIndex = 1;
            strikes.SelectedIndex = 0;
            Assert.Equal(3, Get<NumericUpDown>("nExchMultiple").Value);
            Assert.False(Get<Button>("btnSpSave").Enabled);
        }

        [Fact]
        public void StrikeRowsLeftBlankAreNeitherTestedNorStored()
        {
            Open(1);
            AddModule(_form, "btnSpgModeAdd", "SP1");
            DataGridView grid = Get<DataGridView>("dgvStrikePrice");
            TypeNew(grid, "dgvColumn_StrikePrice", "97.5");
            TypeNew(grid, "dgvColumn_StrikePrice", "100");
            // Leaves the current cell on the blank new row, so the test runs while that empty line
            // is current.
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[0];
            Get<TextBox>("testPrice").Text = "90";
            Get<NumericUpDown>("testStep").Value = -1;
            Click("btnSpTest");
            // 90 snaps to the lowest strike, 97.5, and the -1 step cannot go lower; a blank row
            // read as a lower strike would change this result.
            Assert.Contains("實際使用的履約價 = 97.5\n", Get<Label>("testResult").Text);
            Click("btnSpSave");
            // Only the two typed values are stored, not the blank new row.
            Assert.Equal(new[] { 97.5, 100 }, new FutureSetting().StrikePriceModeGroup["SP1"]);
        }

        [Fact]
        public void CancelledImportKeepsTheUnsavedEdits()
        {
            _setting.StrikePriceModeGroup.FromString("TXO:Multiple=1,100,|");
            _setting.SaveRegistry();
            Open(1);
            // An unsaved edit that the cancelled import must not overwrite.
            Get<NumericUpDown>("nExchMultiple").Value = 3;
            // The predicate matches a form whose type is named DialogForm and that has a
            // CancelButton, then clicks that button; Do lets the click run inside the boolean
            // expression.
            using (Dialogs d = new Dialogs(f => f.GetType().Name == "DialogForm" && (f.CancelButton as Button) != null && Do(((Button)f.CancelButton).PerformClick)))
            {
                Click("btnSpgModeInput");
                // Done is true once the predicate has matched a dialog and answered it.
                Assert.True(d.Done);
            }
            Assert.Equal(3, Get<NumericUpDown>("nExchMultiple").Value);
            Assert.True(Get<Button>("btnSpSave").Enabled);
            // Storage still holds the multiple 1 saved before the form opened.
            Assert.Equal(1, new FutureSetting().StrikePriceModeGroup["TXO"].Multiple);
        }

        private static bool Do(Action act)
        {
            // Runs the action and always returns true, so it can sit inside a && chain of a
            // predicate.
            act();
            return true;
        }

        [Fact]
        public void SavedOrderModuleKeepsStockModeAndItsMonthSymbol()
        {
            // Using today's date makes the TX month row's rollover fall on the day the test runs.
            string day = DateTime.Today.ToString("yyyy/MM/dd");
            _setting.SwitchMonthGroupList.FromString("TX[00:00-NewStartDate=,RollOverDate=" + day + ",NewMonth=2031/02|]");
            _setting.OrderGroupList.FromString("A[UseDefault=False|Setting:MasterSymbol=TXF,SymbolMod=TXF.%TX%,StockMode=1|]");
            _setting.SaveRegistry();
            Open(0);
            // Makes a change so Save is enabled; the browsing test shows that Save stays disabled
            // when nothing has been edited.
            Get<CheckBox>("NoResponse_CheckBox").Checked = false;
            Click("btnOgSave");

            // This reads _setting, the object the form was given. After the save, %TX% has been
            // filled from the TX row, giving 3102 for month 2031/02.
            Assert.Equal("TXF.3102", _setting.OrderGroupList["A"].Settings.Single().SymbolMod.Symbol);
            // StockMode=1 survives the save and reads back as 資券波段.
            Assert.Equal(StockInOutMode.資券波段, new FutureSetting().OrderGroupList["A"].Settings.Single().StockMode);
        }
}
}
