/*
 * CallUploadDlg collects a description, rebuilds mailContent with the log file names and a new
 * mailID, and shows a preview. The preview's returned bool decides between sending and reopening
 * the prompt with the text already written. sendMail sends asynchronously over SMTP to the host
 * configured in LogUploadSetting and reports progress in a new SendingMailForm. sendCancel cancels
 * through the stored _client and the _cancelled flag. The preview and sending forms both receive
 * this instance.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using System.Windows.Forms;
using WinFormExtLib;

namespace Core.Setting.LogUpload
{
    /// <summary>
    /// 問題回報：使用者填寫問題，預覽(ShowMailForm)後以SMTP寄到設定的郵件伺服器，SendingMailForm顯示傳送狀態
    /// </summary>
    public class MailSender
    {
        private const string TITLE = "問題回報";

        /// <summary>
        /// Set for each composed mail from the local time, down to seconds, and shown in brackets
        /// in the subject.
        /// </summary>
        public string mailID = "";
        public string ServicerName = "客服人員";
        /// <summary>
        /// Cleared and rebuilt at each compose; sendMail sends whatever text it holds at that
        /// moment.
        /// </summary>
        public StringBuilder mailContent = new StringBuilder();

        private readonly IEnumerable<string> _logFiles;
        private readonly LogUploadSetting _setting = new LogUploadSetting();
        private SmtpClient _client;
        // Mono 的 SmtpClient 取消後不設 e.Cancelled（當作傳送成功），取消與否自己記
        private bool _cancelled;

        /// <param name="logFiles">附在回報內容中的Log檔名</param>
        public MailSender(IEnumerable<string> logFiles)
        {
            _logFiles = logFiles;
        }

        /// <summary>
        /// 開啟填寫視窗；確定後組成郵件並預覽，預覽按「傳送」即寄出，按「修改」回到填寫視窗並帶入已寫的文字
        /// </summary>
        public void CallUploadDlg(string written = "")
        {
            // Stays null unless OK was pressed, so a cancel or a closed window returns without
            // building a mail. An empty text entered with OK is not null and continues.
            string text = null;
            using (InputBox dlg = new InputBox(TITLE, "請描述遇到的問題", written))
            {
                dlg.TopMost = true;
                dlg.OnOK += (s) => text = s;
                dlg.ShowDialog();
            }
            if (text == null)
                return;

            mailID = DateTime.Now.ToString("yyyyMMddHHmmss");
            mailContent.Clear();
            mailContent.AppendLine("問題描述：").AppendLine(text).AppendLine().AppendLine("Log檔：");
            foreach (string file in _logFiles)
                mailContent.AppendLine(file);

            bool send;
            using (ShowMailForm preview = new ShowMailForm())
                send = preview.ShowMailContent(this, TITLE);
            if (send)
                sendMail();
            else
                CallUploadDlg(text);
        }

        /// <summary>
        /// 非同步寄出目前的郵件，新開的SendingMailForm顯示傳送中與結果
        /// </summary>
        public void sendMail()
        {
            SendingMailForm form = new SendingMailForm(this, TITLE);
            form.Show();
            form.setState(enuMailState.Sending);

            // A new client and message are created for each send and disposed in the completion
            // handler.
            SmtpClient client = new SmtpClient(_setting.SmtpHost, _setting.SmtpPort);
            MailMessage message = new MailMessage(_setting.MailFrom, _setting.MailTo, "[" + mailID + "] " + TITLE, mailContent.ToString());
            message.SubjectEncoding = message.BodyEncoding = Encoding.UTF8;
            client.SendCompleted += (s, e) =>
            {
                message.Dispose();
                client.Dispose();
                // If the user already closed the status window, the result is not shown.
                if (form.IsDisposed)
                    return;
                form.InvokeExt(() =>
                {
                    if (e.Cancelled || _cancelled)
                        form.setState(enuMailState.Cancel);
                    else if (e.Error != null)
                        form.setState(enuMailState.Error, e.Error.InnerException?.Message ?? e.Error.Message);
                    else
                        form.setState(enuMailState.Success);
                });
            };
            // Stored before SendAsync so that a sendCancel during sending reaches this client. The
            // flag is reset so an earlier cancel does not mark this send.
            _client = client;
            _cancelled = false;
            client.SendAsync(message, null);
        }

        /// <summary>
        /// 取消傳送中的郵件
        /// </summary>
        public void sendCancel()
        {
            _cancelled = true;
            // Before any send _client is null, so only the flag is set.
            _client?.SendAsyncCancel();
        }
    }
}
