/*
 * Reuses the text input box to edit a connection's reconnect times, and hides its string OnOK
 * behind one that hands subscribers the parsed BrokerConnectTimeJobs.
 */
using System;

namespace Core.Setting.BrokerConnect
{
    /// <summary>
    /// 編輯一個連線的定時作業文字；按「確定」時以解析後的作業引發 OnOK。
    /// </summary>
    public class BrokerConnectTimeJobForm : InputBox
    {
        public new event Action<BrokerConnectTimeJobs> OnOK;

        public BrokerConnectTimeJobForm(string text)
            : base("持續連線狀態的定時作業", "每天斷線後重新連線的時間 (HH:mm:ss，以 ; 分隔)", text)
        {
            // 呼叫端的連線設定視窗是 TopMost，對話盒也要在最上層才看得到。
            this.TopMost = true;
            base.OnOK += t => OnOK?.Invoke(new BrokerConnectTimeJobs(t));
        }
    }
}
