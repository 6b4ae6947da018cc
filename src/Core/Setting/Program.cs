/*
 * Main sets the registry path and the log directory in GlobalData before any setting is built,
 * because LogUploadSetting reads ApplicationRegPath in its constructor. Start builds both settings
 * from the registry, gets the broker types, initializes the symbol loader, connects the brokers
 * and returns the main window for Application.Run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.PELRATOR;
using Core.Setting.Future;
using Core.Setting.Stock;

namespace Core.Setting
{
    public static class Program
    {
        /// <summary>
        /// 程式進入點：設定登錄與 Log 的路徑後啟動並執行主視窗。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            GlobalData.GlobalData data = GlobalData.GlobalData.GetInstance();
            // A path relative to HKCU, as LogUploadSetting uses it.
            data.ApplicationRegPath = @"Software\Core";
            data.LogDefaultPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

            Application.Run(Start());
        }

        /// <summary>
        /// 由登錄建立期貨與證券的設定，載入券商插件與盤前參考價，連線啟用的連線，傳回主視窗。
        /// </summary>
        public static MainForm Start()
        {
            FutureSetting future = new FutureSetting();
            StockSetting stock = new StockSetting();
            BrokerTypeInfo[] brokerTypes = BrokerManager.Manager.BrokerTypeInfos;

            // Uses the futures setting's MultiChartsKind, so it must come after that setting is
            // constructed.
            DatafeedSYMBSLoader.Init(future.MultiChartsKind);

            future.ConnectBrokers();
            stock.ConnectBrokers();
            return new MainForm(future, stock, brokerTypes);
        }
    }
}
