/*
 * Tests the switch-month form's three tabs (trading-month modules, rollover rules, inventory
 * update mode) and the stock inventory update form. The constructor clears the registry and
 * deletes the export file, and Dispose closes leftover forms and deletes the file again, so tests
 * don't see each other's state. Stored writes module text to the registry and returns a freshly
 * loaded setting, as at program start. Tests then drive the forms through Field, Click, Type, Pick
 * and NewRow, answer message boxes and file dialogs in order with Dialogs, and check what a new
 * FutureSetting loads.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.Setting;
using Core.Setting.Future;
using Core.Setting.Future.Forms;
using Core.Setting.Future.SwitchInventory;
using Core.Setting.Future.SwitchMonth;
using Core.Setting.Inventory;
using Core.Setting.OrderGroupList;
using Core.Setting.Stock;
using Core.Setting.Stock.Forms;
using Core.Tests.Support;
using static Core.Tests.Support.Private;
using static Core.Tests.Support.Input;
using FenviviaCryptography;
using Xunit;

namespace Core.Tests.Setting
{
    /// <summary>
    /// 期貨的轉倉及庫存更新設定（SwitchMonthForm）與證券的庫存更新方式（InventoryUpdateForm）。
    /// </summary>
    public class ModuleSettingFormTests : IDisposable
    {
        /// <summary>
        /// Module text is the name, then in brackets the switch time, a dash and rows ending in
        /// "|"; TX has one row with an empty start date.
        /// </summary>
        const string TX = "TX[13:26-NewStartDate=,RollOverDate=2031/01/15,NewMonth=2031/02|]";
        /// <summary>
        /// One rollover rule that names the TX module.
        /// </summary>
        const string Rule = "Account=F020000-7654321-,Symbol=TXF.3101,MonthMode=TX,SwitchMode=0,Market=1,SwitchTime=13:26|";
        const string MTX = "MTX[08:45-NewStartDate=2031/01/16,RollOverDate=2031/02/19,NewMonth=2031/03|]";

        /// <summary>
        /// The export and import file lives under the test log path and is deleted before and after
        /// each test.
        /// </summary>
        readonly string _file = Path.Combine(TestEnvironment.LogPath, "modules.smcfg");

        public ModuleSettingFormTests()
        {
            TestEnvironment.Reset();
            File.Delete(_file);
        }

        public void Dispose()
        {
            // The forms are copied into a list first, since disposing a form removes it from
            // OpenForms while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is SwitchMonthForm || f is InventoryUpdateForm).ToList())
                f.Dispose();
            File.Delete(_file);
        }

        static void Click(Form form, string button)
        {
            Control control = Field<Control>(form, button);
            // PerformClick is declared separately on RadioButton and Button, so the control is
            // cast; any other control type throws InvalidCastException.
            if (control is RadioButton)
                ((RadioButton)control).PerformClick();
            else
                ((Button)control).PerformClick();
        }

        /// <summary> 存下這些交易月份模組，回傳由登錄讀回的新設定，如同程式啟動 </summary>
        static FutureSetting Stored(params string[] modules)
        {
            FutureSetting setting = new FutureSetting();
            // The modules are joined into one string and parsed together, so each must be complete
            // text ending in "]".
            foreach (var module in new SwitchMonthGroupList(string.Concat(modules)))
                setting.SwitchMonthGroupList.Add(module.Key, module.Value);
            setting.SaveRegistry();
            // A new setting is returned so the form sees only what the registry holds.
            return new FutureSetting();
        }

        static SwitchMonthForm Open(FutureSetting setting)
        {
            SwitchMonthForm form = new SwitchMonthForm(setting);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary> 表格的新增列：加入一列並回傳其索引 </summary>
        static int NewRow(Form form, string source)
        {
            BindingSource bs = Field<BindingSource>(form, source);
            // AddNew appends to the end of the source, so its row is Count - 1, which is the grid
            // row as long as the rows follow the source's order.
            bs.AddNew();
            return bs.Count - 1;
        }

        static string[] Answer(Form form, string button, params Func<Form, bool>[] steps)
        {
            // The steps answer the dialogs in order; Done asserts every step was used, and the
            // message texts are returned for checks.
            using (Dialogs d = new Dialogs(steps))
            {
                Click(form, button);
                Assert.True(d.Done);
                return d.Messages.ToArray();
            }
        }

        [Fact]
        public void AddedModuleWithRowsAndSwitchTimeIsFoundInANewSetting()
        {
            SwitchMonthForm form = Open(new FutureSetting());
            AddModule(form, "btnSmAdd", "TX");
            DataGridView dgv = Field<DataGridView>(form, "dgvSwitchMonth");
            Type(dgv[1, 0], "2031/01/15");
            Type(dgv[2, 0], "2031/02");
            int row = NewRow(form, "_dgvSwitchMonthGroupSource");
            Type(dgv[0, row], "2031/01/16");
            Type(dgv[1, row], "2031/02/19");
            Type(dgv[2, row], "2031/03");
            Field<TextBox>(form, "tbSwitchTime").Text = "13:45";
            Click(form, "btnSmSave");

            // The first row's start date stays empty because only its rollover date and new month
            // were typed.
            Assert.Equal("TX[13:45-NewStartDate=,RollOverDate=2031/01/15,NewMonth=2031/02|NewStartDate=2031/01/16,RollOverDate=2031/02/19,NewMonth=2031/03|]",
                new FutureSetting().SwitchMonthGroupList.ToSerialize());
        }

        [Fact]
        public void DeletedModuleIsGoneFromANewSetting()
        {
            SwitchMonthForm form = Open(Stored(TX, MTX));
            // Index 1 is MTX, since Stored keeps the order TX, MTX.
            Field<ComboBox>(form, "cbSwitchMonthGroup").SelectedIndex = 1;
            Assert.Equal(new[] { "您確定要刪除 \"MTX\" 嗎?" }, Answer(form, "btnSmDelete", Dialogs.Message(DialogResult.Yes)));
            Click(form, "btnSmSave");

            Assert.Equal(TX, new FutureSetting().SwitchMonthGroupList.ToSerialize());
        }

        [Fact]
        public void DeletingTheLastModuleEmptiesTheGridAndTimeBox()
        {
            SwitchMonthForm form = Open(Stored(TX));
            Answer(form, "btnSmDelete", Dialogs.Message(DialogResult.Yes));

            // Only the grid's new row remains.
            Assert.Equal(0, Field<DataGridView>(form, "dgvSwitchMonth").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            Assert.Equal("", Field<TextBox>(form, "tbSwitchTime").Text);
        }

        [Fact]
        public void RestoreBringsBackTheStoredRow()
        {
            FutureSetting setting = Stored(TX);
            SwitchMonthForm form = Open(setting);
            DataGridView dgv = Field<DataGridView>(form, "dgvSwitchMonth");
            Type(dgv[1, 0], "2031/01/14");
            Assert.True(Field<Button>(form, "btnSmSave").Enabled);
            Click(form, "btnSmCancel");

            // Cancel restores the grid from the setting and leaves the setting's own list
            // untouched.
            Assert.Equal("2031/01/15", dgv[1, 0].Value);
            Assert.False(Field<Button>(form, "btnSmSave").Enabled);
            Assert.Equal(TX, setting.SwitchMonthGroupList.ToSerialize());
        }

        [Fact]
        public void ExportedModulesImportIntoAnotherSetting()
        {
            SwitchMonthForm form = Open(Stored(TX, MTX));
            // Dialogs gives the file path to the save dialog.
            Answer(form, "btnSmExport", Dialogs.File(_file));
            form.Dispose();

            // The registry is cleared before importing, and the result is read from a new setting
            // without pressing Save, so the import must store what it reads.
            TestEnvironment.Reset();
            form = Open(new FutureSetting());
            Answer(form, "btnSmImport", Dialogs.File(_file));

            Assert.Equal(TX + MTX, new FutureSetting().SwitchMonthGroupList.ToSerialize());
            Assert.Equal(2, Field<ComboBox>(form, "cbSwitchMonthGroup").Items.Count);
        }

        [Fact]
        public void ImportingAFileThatIsNoExportShowsTheFormatMessage()
        {
            // The file holds plain module text rather than an export, so the import must refuse it
            // and keep MTX.
            File.WriteAllText(_file, TX);
            SwitchMonthForm form = Open(Stored(MTX));
            string[] messages = Answer(form, "btnSmImport", Dialogs.File(_file), Dialogs.Message(DialogResult.Cancel));

            Assert.Contains("匯入的檔案不是換月轉倉正確格式", messages.Single());
            Assert.Equal(MTX, new FutureSetting().SwitchMonthGroupList.ToSerialize());
        }

        [Fact]
        public void FailedImportLeavesTheStoredModules()
        {
            // 加密正確但有兩個同名模組：讀到一半失敗
            byte[] data = new AESCrypter(Encoding.UTF8, "smcfg", "smcfg").Encrypt(Encoding.Default.GetBytes("A[13:26-]A[13:26-]"));
            File.WriteAllBytes(_file, data);
            FutureSetting setting = Stored(TX, MTX);
            // The failure must leave both the form's setting and the registry as they were.
            Answer(Open(setting), "btnSmImport", Dialogs.File(_file), Dialogs.Message(DialogResult.Cancel));

            Assert.Equal(TX + MTX, setting.SwitchMonthGroupList.ToSerialize());
            Assert.Equal(TX + MTX, new FutureSetting().SwitchMonthGroupList.ToSerialize());
        }

        [Fact]
        public void DuplicateModuleNameIsRefused()
        {
            SwitchMonthForm form = Open(Stored(TX));
            // Each refusal is a message answered with OK, and neither name is added.
            Assert.Equal(new[] { "模組名稱 \"TX\" 已存在" }, AddModule(form, "btnSmAdd", "TX", Dialogs.Message(DialogResult.OK)));
            Assert.Equal(new[] { "模組名稱 \"TX[near]\" 不能含有 [ 或 ]" }, AddModule(form, "btnSmAdd", "TX[near]", Dialogs.Message(DialogResult.OK)));
            Click(form, "btnSmSave");

            Assert.Equal(TX, new FutureSetting().SwitchMonthGroupList.ToSerialize());
        }

        [Fact]
        public void SwitchTimeEditOfANewModuleAfterASaveIsAskedAtClose()
        {
            SwitchMonthForm form = Open(Stored(TX, MTX));
            AddModule(form, "btnSmAdd", "TE");
            Click(form, "btnSmSave");
            // The time is changed after the save, so the form must still count it as unsaved and
            // ask on close; Yes saves it.
            Field<TextBox>(form, "tbSwitchTime").Text = "09:15";
            using (Dialogs d = new Dialogs(Dialogs.Message(DialogResult.Yes)))
            {
                form.Close();
                Assert.True(d.Done);
            }

            Assert.Equal("09:15", new FutureSetting().SwitchMonthGroupList["TE"].SwitchTime);
        }

        [Fact]
        public void LookingAtModulesIsNoChangeAndSavingKeepsEachModulesTime()
        {
            // TX gets 23:59 so its time can't be confused with MTX's 08:45.
            SwitchMonthForm form = Open(Stored(TX.Replace("13:26", "23:59"), MTX));
            ComboBox modules = Field<ComboBox>(form, "cbSwitchMonthGroup");
            // Only looking at the other module and back must not enable Save.
            modules.SelectedIndex = 1;
            modules.SelectedIndex = 0;
            Assert.False(Field<Button>(form, "btnSmSave").Enabled);
            Type(Field<DataGridView>(form, "dgvSwitchMonth")[2, 0], "2031/03");
            Click(form, "btnSmSave");

            Assert.Equal("23:59", new FutureSetting().SwitchMonthGroupList["TX"].SwitchTime);
            Assert.Equal("08:45", new FutureSetting().SwitchMonthGroupList["MTX"].SwitchTime);
        }

        [Fact]
        public void AddedModuleIsTheOneShownAndEdited()
        {
            SwitchMonthForm form = Open(Stored(TX));
            AddModule(form, "btnSmAdd", "MTX");
            Assert.Equal("MTX", Field<ComboBox>(form, "cbSwitchMonthGroup").Text);
            Field<TextBox>(form, "tbSwitchTime").Text = "08:45";
            Click(form, "btnSmSave");

            Assert.Equal("13:26", new FutureSetting().SwitchMonthGroupList["TX"].SwitchTime);
            Assert.Equal("08:45", new FutureSetting().SwitchMonthGroupList["MTX"].SwitchTime);
        }

        [Fact]
        public void ChoosingAShorterModuleWithTheCurrentRowBelowItsRowsShowsIt()
        {
            // TX gets three rows and MTX one, so row 2 is current when switching to a module that
            // has a single row.
            SwitchMonthForm form = Open(Stored(TX.Replace("|]", "|NewStartDate=,RollOverDate=2031/02/19,NewMonth=2031/03|NewStartDate=,RollOverDate=2031/03/18,NewMonth=2031/04|]"), MTX));
            DataGridView dgv = Field<DataGridView>(form, "dgvSwitchMonth");
            dgv.CurrentCell = dgv[1, 2];
            Field<ComboBox>(form, "cbSwitchMonthGroup").SelectedIndex = 1;
            Assert.Equal("2031/02/19", dgv[1, 0].Value);
            // Typing in the new row adds MTX's second row, which must be what is saved last.
            dgv.CurrentCell = dgv[1, dgv.NewRowIndex];
            Type(dgv.CurrentCell, "2031/03/18");
            Type(dgv[2, 1], "2031/04");
            Click(form, "btnSmSave");

            Assert.Equal("2031/03/18", new FutureSetting().SwitchMonthGroupList["MTX"].Last().RollOverDate);
        }

        [Fact]
        public void DateWithExtraTextIsClearedSoTheModuleStillLoads()
        {
            SwitchMonthForm form = Open(Stored(TX));
            DataGridView dgv = Field<DataGridView>(form, "dgvSwitchMonth");
            int row = NewRow(form, "_dgvSwitchMonthGroupSource");
            // The date has trailing text; after the save the module still loads with its time and
            // only the stored row.
            Type(dgv[1, row], "2031/02/19-1");
            Type(dgv[2, row], "2031/03");
            Click(form, "btnSmSave");

            SwitchMonthGroup tx = new FutureSetting().SwitchMonthGroupList["TX"];
            Assert.Equal("13:26", tx.SwitchTime);
            Assert.Equal("2031/02", tx.Single().NewMonth);
        }

        [Fact]
        public void SavedModuleUpdatesTheOrderSymbolsThatNameIt()
        {
            FutureSetting setting = new FutureSetting();
            OrderGroup group = new OrderGroup();
            // Each symbol names a module in percent signs; MTX has no module here, so its symbol
            // stays null after the save.
            group.Settings.Add(new OrderSetting { SymbolMod = new SymbolMod("TXF.%TX%") });
            group.Settings.Add(new OrderSetting { SymbolMod = new SymbolMod("MXF.%MTX%") });
            setting.OrderGroupList.Add("G", group);
            SwitchMonthForm form = Open(setting);
            AddModule(form, "btnSmAdd", "TX");
            DataGridView dgv = Field<DataGridView>(form, "dgvSwitchMonth");
            Type(dgv[1, 0], "2000/01/19");
            Type(dgv[2, 0], "2031/02");
            Click(form, "btnSmSave");

            // The module's new month 2031/02 gives the symbol TXF.3102, and the rollover date in
            // 2000 has passed, so that month applies.
            Assert.Equal("TXF.3102", group.Settings[0].SymbolMod.Symbol);
            Assert.Null(group.Settings[1].SymbolMod.Symbol);
            Assert.Equal("TXF.3102", new FutureSetting().OrderGroupList["G"].Settings[0].SymbolMod.Symbol);
        }

        [Fact]
        public void RolloverRuleWithAccountAndModuleFromTheMenusIsReadBack()
        {
            FutureSetting setting = Stored(TX, MTX);
            setting.SwitchInventoryGroup.FromString(Rule);
            setting.SaveRegistry();
            // The account is stored so the account menu can offer it.
            setting.AccList.Add(AccRec.FetchAccRec(AccMarket.TW_FUTURE_Account, "F020000", "1234567", "", null));
            setting.SaveAccList();
            SwitchMonthForm form = Open(setting);
            Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
            DataGridView dgv = Field<DataGridView>(form, "dgvSwitchInventory");
            dgv.CurrentCell = dgv[1, dgv.NewRowIndex];
            int row = dgv.CurrentCell.RowIndex;
            Type(dgv.CurrentCell, "TXF.3102");
            Pick(form, dgv, row, "dgvColumn_siAccount", "F020000-1234567-");
            Pick(form, dgv, row, "dgvColumn_siMonthMode", "MTX");
            // The market cell shows its default before anything is chosen.
            Assert.Equal("台灣期貨", dgv[4, row].FormattedValue);
            Type(dgv[3, row], "一平倉一新倉");
            // The time typed as "8:5" must be saved as 08:05.
            Type(dgv[5, row], "8:5");
            Click(form, "btnSiSave");

            Assert.Equal(Rule + "Account=F020000-1234567-,Symbol=TXF.3102,MonthMode=MTX,SwitchMode=1,Market=0,SwitchTime=08:05|",
                new FutureSetting().SwitchInventoryGroup.ToSerialize());
        }

        [Fact]
        public void RestoreAfterAModuleIsPickedInTheNewRowBringsBackTheStoredRules()
        {
            FutureSetting setting = Stored(TX, MTX);
            setting.SwitchInventoryGroup.FromString(Rule + Rule.Replace("TXF", "MXF"));
            setting.SaveRegistry();
            SwitchMonthForm form = Open(setting);
            Field<TabControl>(form, "tabControl1").SelectedIndex = 1;
            DataGridView dgv = Field<DataGridView>(form, "dgvSwitchInventory");
            // Picking a module in the new row makes an unsaved line, which Cancel must drop,
            // leaving the two stored rules.
            Pick(form, dgv, dgv.NewRowIndex, "dgvColumn_siMonthMode", "TX");
            Click(form, "btnSiCancel");

            Assert.Equal(new object[] { "TXF.3101", "MXF.3101" }, dgv.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[1].Value));
        }

        /// <summary> 按下按鈕欄，在跳出的選單中點選 item </summary>
        static void Pick(SwitchMonthForm form, DataGridView dgv, int row, string column, string item)
        {
            int col = Field<DataGridViewColumn>(form, column).Index;
            dgv.CurrentCell = dgv[col, row];
            // Calling the handler directly opens _cellMenu on that cell; the item is clicked and
            // the menu closed so it does not stay open for the next pick.
            form.GetType().GetMethod("dgvSwitchInventory_CellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { dgv, new DataGridViewCellEventArgs(col, row) });
            ContextMenuStrip menu = Field<ContextMenuStrip>(form, "_cellMenu");
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
            menu.Close();
        }

        [Fact]
        public void FutureInventoryUpdateModeIsReadBack()
        {
            SwitchMonthForm form = Open(new FutureSetting());
            // Index 2 is the inventory update tab.
            Field<TabControl>(form, "tabControl1").SelectedIndex = 2;
            Click(form, "rbInventoryUpdateHalfAuto");
            Click(form, "btnCsSave");

            Assert.Equal(InventoryUpdate.HalfAuto, new FutureSetting().InventoryCommonSetting.UpdateMode);
        }

        [Fact]
        public void StockInventoryUpdateModeIsReadBack()
        {
            StockSetting setting = new StockSetting();
            // The callback runs while the modal dialog is shown, and it must close the form itself
            // so the call returns.
            using (Dialogs d = new Dialogs(Dialogs.Form<InventoryUpdateForm>(f =>
            {
                Click(f, "rbInventoryUpdateHalfAuto");
                Click(f, "btnCsSave");
                f.Close();
            })))
            {
                setting.ShowInventoryUpdateFormDialog();
                Assert.True(d.Done);
            }

            Assert.Equal(InventoryUpdate.HalfAuto, new StockSetting().InventoryCommonSetting.UpdateMode);
        }

        [Fact]
        public void LeavingSwitchMonthFormWithUnsavedChangesAsksAndSaves()
        {
            SwitchMonthForm form = Open(Stored(TX));
            Type(Field<DataGridView>(form, "dgvSwitchMonth")[2, 0], "2031/03");
            // Yes saves the change and then lets the form close.
            using (Dialogs d = new Dialogs(Dialogs.Message(DialogResult.Yes)))
            {
                form.Close();
                Assert.Equal(new[] { "您有尚未儲存的變更，儲存並繼續？" }, d.Messages);
            }

            Assert.Equal("2031/03", new FutureSetting().SwitchMonthGroupList["TX"].Single().NewMonth);
        }

        [Fact]
        public void LeavingInventoryUpdateFormWithUnsavedChangesAsksAndStaysWhenDeclined()
        {
            InventoryUpdateForm form = new InventoryUpdateForm(new StockSetting());
            form.Show();
            Click(form, "rbInventoryUpdateHalfAuto");
            // No keeps the form open, saves nothing, and leaves the stored mode at Auto.
            using (Dialogs d = new Dialogs(Dialogs.Message(DialogResult.No)))
            {
                form.Close();
                Assert.Equal(new[] { "您有尚未儲存的變更，儲存並繼續？" }, d.Messages);
            }

            Assert.True(form.Visible);
            Assert.Equal(InventoryUpdate.Auto, new StockSetting().InventoryCommonSetting.UpdateMode);
        }
    }
}
