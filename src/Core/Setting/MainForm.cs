/*
 * The main window. Its constructor fills the futures, stock and help menus with entries whose
 * handlers capture the setting they act on. Modal setting dialogs are created on each click and
 * disposed by OpenDialog. Status and inventory windows are kept in fields and reused by ShowOnce.
 * The help menu's log list is rebuilt every time it opens, from LogUploadAttribute on the broker
 * types.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.BaseBroker.Attributes;
using Core.Setting.Future;
using Core.Setting.Future.Forms;
using Core.Setting.Inventory;
using Core.Setting.LogUpload;
using Core.Setting.Stock;

namespace Core.Setting
{
    /// <summary>
    /// 主視窗：每個交易模組一個選單，項目開啟該模組的設定視窗；說明選單有 Log上傳 與 問題回報。
    /// </summary>
    public class MainForm : Form
    {
        private readonly BrokerTypeInfo[] _brokerTypes;

        /// <summary>
        /// These fields start null and are filled by ShowOnce the first time each window is opened.
        /// </summary>
        private BrokerConnectStateForm _futureStateForm;
        private BrokerConnectStateForm _stockStateForm;
        private Future.Forms.InventoryForm _futureInventoryForm;
        private Stock.Forms.InventoryForm _stockInventoryForm;

        private MenuStrip menuMain;
        private ToolStripMenuItem menuFuture;
        private ToolStripMenuItem menuStock;
        private ToolStripMenuItem menuHelp;
        private ToolStripMenuItem menuLogUpload;

        public MainForm(FutureSetting future, StockSetting stock, BrokerTypeInfo[] brokerTypes)
        {
            _brokerTypes = brokerTypes;
            InitializeComponent();

            // AddEntry must run after InitializeComponent, because the parent menus are null until
            // then.
            AddEntry(menuFuture, "連線參數設定", Properties.Resources.ConnParams, (s, e) => OpenDialog(new BrokerConnectForm(future, brokerTypes)));
            AddEntry(menuFuture, "Broker連線狀態", Properties.Resources.Disconnect, (s, e) => ShowOnce(ref _futureStateForm, () => new BrokerConnectStateForm(future)));
            AddEntry(menuFuture, "庫存部位 及 轉倉", Properties.Resources.InventoryRollOver, (s, e) => ShowOnce(ref _futureInventoryForm, () => new Future.Forms.InventoryForm(future)));
            AddEntry(menuFuture, "下單設定", Properties.Resources.CommonSettings, (s, e) => OpenDialog(new OrderSettingForm(future)));
            AddEntry(menuFuture, "轉倉 及 庫存更新 設定", Properties.Resources.InventoryRollOver, (s, e) => ShowSwitchMonthFormDialog(future));

            AddEntry(menuStock, "連線參數設定", Properties.Resources.ConnParams, (s, e) => OpenDialog(new BrokerConnectForm(stock, brokerTypes)));
            AddEntry(menuStock, "Broker連線狀態", Properties.Resources.Disconnect, (s, e) => ShowOnce(ref _stockStateForm, () => new BrokerConnectStateForm(stock)));
            AddEntry(menuStock, "庫存部位", Properties.Resources.InventoryRollOver, (s, e) => ShowOnce(ref _stockInventoryForm, () => new Stock.Forms.InventoryForm(stock)));
            AddEntry(menuStock, "庫存更新方式", Properties.Resources.InventoryRollOver, (s, e) => stock.ShowInventoryUpdateFormDialog());

            // Kept in a field because menuHelp_DropDownOpening rebuilds its dropdown.
            menuLogUpload = AddEntry(menuHelp, "Log上傳", Properties.Resources.LogViewer, menuLogUpload_Click);
            // Each click creates a new MailSender with the current list of log files.
            AddEntry(menuHelp, "問題回報", null, (s, e) => new MailSender(LogFiles()).CallUploadDlg());
        }

        private static ToolStripMenuItem AddEntry(ToolStripMenuItem menu, string text, Image image, EventHandler click)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, image, click);
            menu.DropDownItems.Add(item);
            return item;
        }

        private void OpenDialog(Form form)
        {
            // The using block disposes the form that was passed in once its modal loop ends.
            using (form)
                form.ShowDialog(this);
        }

        /// <summary>
        /// 連線狀態與庫存視窗關閉時只是隱藏：每個模組一個實體，再開時顯示同一個。
        /// </summary>
        private void ShowOnce<T>(ref T form, Func<T> create) where T : Form
        {
            // A window is created only while its field is null. Every later click shows and
            // activates the same instance.
            if (form == null)
                form = create();
            form.Show();
            form.Activate();
        }

        /// <summary>
        /// 如同期貨庫存視窗的「修改設定...」：設定後各部位重新取得轉倉設定，開過的庫存視窗重新顯示庫存更新方式。
        /// </summary>
        private void ShowSwitchMonthFormDialog(FutureSetting future)
        {
            future.ShowSwitchMonthFormDialog();
            // Each state is reloaded while holding future._lock, so every ReloadSwitchMod change
            // notification is raised inside that lock.
            lock (future._lock)
                foreach (InventoryState state in future.InventoryGroup.InventoryList)
                    state.ReloadSwitchMod();
            // Runs only if the futures inventory window has been opened.
            _futureInventoryForm?.LoadInventoryCommonSetting();
        }

        /// <summary>
        /// 各券商插件以 LogUploadAttribute 標示的 Log 檔。
        /// </summary>
        private IEnumerable<string> LogFiles()
        {
            // Attributes are looked up with inheritance, and broker types without one are skipped.
            // ToList makes the result a fixed snapshot.
            return _brokerTypes
                .Select(b => b.Type.GetCustomAttribute<LogUploadAttribute>(true))
                .Where(a => a != null)
                .SelectMany(a => a.LogFiles)
                .ToList();
        }

        private void menuHelp_DropDownOpening(object sender, EventArgs e)
        {
            // 每次打開時重列 Log 檔：檔案與其日期會隨時間變動。
            menuLogUpload.DropDownItems.Clear();
            foreach (string file in LogFiles())
                menuLogUpload.DropDownItems.Add(Path.GetFileName(file), null, (s, a) => new UploadingLogForm { LogName = file }.StartUpload());
        }

        private void menuLogUpload_Click(object sender, EventArgs e)
        {
            // 沒有 Log 檔時沒有下拉清單，上傳視窗顯示「找不到要上傳的Log檔」。
            if (menuLogUpload.DropDownItems.Count == 0)
                new UploadingLogForm().StartUpload();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates only the three top-level menus. menuLogUpload is created later by AddEntry in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuMain = new MenuStrip();
            this.menuFuture = new ToolStripMenuItem();
            this.menuStock = new ToolStripMenuItem();
            this.menuHelp = new ToolStripMenuItem();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new ToolStripItem[] {
            this.menuFuture,
            this.menuStock,
            this.menuHelp});
            this.menuMain.Location = new Point(0, 0);
            this.menuMain.Name = "menuMain";
            this.menuMain.Size = new Size(420, 24);
            this.menuMain.TabIndex = 0;
            // 
            // menuFuture
            // 
            this.menuFuture.Name = "menuFuture";
            this.menuFuture.Text = "期貨";
            // 
            // menuStock
            // 
            this.menuStock.Name = "menuStock";
            this.menuStock.Text = "證券";
            // 
            // menuHelp
            // 
            this.menuHelp.Name = "menuHelp";
            this.menuHelp.Text = "說明";
            this.menuHelp.DropDownOpening += new EventHandler(this.menuHelp_DropDownOpening);
            // 
            // MainForm
            // 
            this.ClientSize = new Size(420, 60);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Core 交易前端";
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
