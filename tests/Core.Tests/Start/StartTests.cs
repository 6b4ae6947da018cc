/*
 * Drives the main window the way a user would: it opens every menu entry of both modules, uploads
 * a log to a local FTP server and opens the problem report box. Entry walks the menu by item text.
 * Dialogs answers the modal windows each click opens. PumpUntil waits for results that arrive
 * later, such as the main window showing or the uploaded file appearing. Windows that stay open
 * between clicks are disposed in the final block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Core.Setting;
using Core.Setting.LogUpload;
using Core.Tests.Support;
using Microsoft.Win32;
using Xunit;

namespace Core.Tests.Start
{
    public class StartTests
    {
        public StartTests()
        {
            // Each test gets fresh registry values and GlobalData paths.
            TestEnvironment.Reset();
        }

        /// <summary>主選單中依文字一層層找到的項目。</summary>
        internal static ToolStripMenuItem Entry(Form main, params string[] path)
        {
            ToolStripItemCollection items = main.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                // Single throws when no item, or more than one, has this text, so a renamed or
                // duplicated entry fails the test here.
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                // Each level's drop-down is shown, as a user would open it, before its items are
                // read for the next level.
                item.ShowDropDown();
                items = item.DropDownItems;
            }
            // Returns the last item on the path; an empty path returns null.
            return item;
        }

        [Fact]
        public void StartShowsTheMainWindowAndEachEntryOpensItsWindow()
        {
            // CapitalBroker 的 Log 資料夾在程式旁（CapitalLogUploadAttribute）。
            string log = Path.Combine(Application.StartupPath, "CapitalLog", "Capital_20310103.log");
            // The log file exists before Start, and the test later expects it as an entry under
            // the Log upload menu.
            Directory.CreateDirectory(Path.GetDirectoryName(log));
            File.WriteAllText(log, "log");
            try
            {
                using (LocalServer ftp = LocalServer.Ftp("tester", "secret"))
                using (MainForm main = Program.Start())
                {
                    // The FTP settings are written after Start but before the upload click, so
                    // they only need to be in place when the upload runs.
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TestEnvironment.RegPath + "\\LogUpload"))
                    {
                        key.SetValue("FtpUrl", "ftp://127.0.0.1:" + ftp.Port + "/");
                        key.SetValue("FtpUser", "tester");
                        key.SetValue("FtpPassword", "secret");
                    }
                    main.Show();
                    // Messages are pumped until the window reports itself visible, for up to ten
                    // seconds by default.
                    Assert.True(Dialogs.PumpUntil(() => main.Visible));

                    foreach (string module in new[] { "期貨", "證券" })
                    {
                        // Every window of a module carries this prefix in its title, which is how
                        // the asserts tell the future and stock windows apart.
                        string flag = module == "期貨" ? "【期】" : "【證】";
                        string title = null;
                        // The connect form is modal; the step records its title and cancels it, so
                        // PerformClick returns once the dialog closes.
                        using (Dialogs d = new Dialogs(Dialogs.Form<BrokerConnectForm>(f => { title = f.Text; f.DialogResult = DialogResult.Cancel; })))
                            Entry(main, module, "連線參數設定").PerformClick();
                        Assert.Equal(flag + "連線參數設定", title);

                        // 連線狀態視窗關閉時隱藏，再開時是同一個。
                        Entry(main, module, "Broker連線狀態").PerformClick();
                        // Single with the prefixed title means each module has exactly one state
                        // window of its own.
                        BrokerConnectStateForm state = Application.OpenForms.OfType<BrokerConnectStateForm>().Single(f => f.Text == flag + "Broker連線狀態");
                        Assert.True(state.Visible);
                        // Closing only hides this window, so the same instance reappears below and
                        // the count stays at one.
                        state.Close();
                        Assert.False(state.Visible);
                        Entry(main, module, "Broker連線狀態").PerformClick();
                        Assert.True(state.Visible);
                        Assert.Single(Application.OpenForms.OfType<BrokerConnectStateForm>(), f => f.Text == flag + "Broker連線狀態");

                        // The future module's inventory entry also covers month switching, so its
                        // text differs from the stock one.
                        string inventory = module == "期貨" ? "庫存部位 及 轉倉" : "庫存部位";
                        Entry(main, module, inventory).PerformClick();
                        Assert.Single(Application.OpenForms.Cast<Form>(), f => f.Visible && f.Text == flag + inventory);
                    }

                    string orderTitle = null;
                    using (new Dialogs(Dialogs.Form<Core.Setting.Future.Forms.OrderSettingForm>(f => { orderTitle = f.Text; f.DialogResult = DialogResult.Cancel; })))
                        Entry(main, "期貨", "下單設定").PerformClick();
                    Assert.Equal("【期】下單設定", orderTitle);

                    string switchTitle = null;
                    using (new Dialogs(Dialogs.Form<Core.Setting.Future.Forms.SwitchMonthForm>(f => { switchTitle = f.Text; f.DialogResult = DialogResult.Cancel; })))
                        Entry(main, "期貨", "轉倉 及 庫存更新 設定").PerformClick();
                    Assert.Equal("【期】轉倉 及 庫存更新 設定", switchTitle);

                    string updateTitle = null;
                    using (new Dialogs(Dialogs.Form<Core.Setting.Stock.Forms.InventoryUpdateForm>(f => { updateTitle = f.Text; f.DialogResult = DialogResult.Cancel; })))
                        Entry(main, "證券", "庫存更新方式").PerformClick();
                    Assert.Equal("【證】庫存更新方式", updateTitle);

                    Entry(main, "說明", "Log上傳", "Capital_20310103.log").PerformClick();
                    // The upload finishes after the click returns, so the test waits until the
                    // file shows up in the FTP server's folder.
                    Assert.True(Dialogs.PumpUntil(() => File.Exists(Path.Combine(ftp.Folder, "Capital_20310103.log"))));

                    using (Dialogs d = new Dialogs(Dialogs.Form<InputBox>(f => f.Close())))
                    {
                        Entry(main, "說明", "問題回報").PerformClick();
                        // Done is true only if the step saw an InputBox and closed it, which
                        // proves the entry opened that box.
                        Assert.True(d.Done);
                    }
                }
            }
            finally
            {
                File.Delete(log);
                // The state and inventory windows stay in Application.OpenForms after the test,
                // where later tests would count them. ToList copies the list before Dispose
                // removes them.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is BrokerConnectStateForm || f.Name == "InventoryForm").ToList())
                    f.Dispose();
            }
        }
    }
}
