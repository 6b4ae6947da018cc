/*
 * Tests for the log upload over FTP and the problem report over SMTP, each run against a local
 * server on the loopback address. Settings go into the test registry key before the forms run. The
 * Dialogs handlers answer the message boxes and forms that pop up, and Dialogs.PumpUntil keeps the
 * message loop running until the asynchronous work ends. Reports leave a SendingMailForm open, and
 * its result box is what the tests read. Dispose closes those forms so no window carries over into
 * the next test.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Core.Setting;
using Core.Setting.LogUpload;
using Core.Tests.Support;
using Microsoft.Win32;
using Xunit;

namespace Core.Tests.LogUpload
{
    public class LogUploadTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so the environment is reset before each one.
        /// </summary>
        public LogUploadTests()
        {
            TestEnvironment.Reset();
        }

        public void Dispose()
        {
            // ToList takes a copy first, because disposing a form removes it from
            // Application.OpenForms while the loop is running.
            foreach (Form f in Application.OpenForms.OfType<SendingMailForm>().ToList())
                f.Dispose();
        }

        /// <summary>
        /// Takes name/value pairs. An odd count throws on the missing value. An int value such as a
        /// port is stored as a DWORD.
        /// </summary>
        static void SetSettings(params object[] nameValues)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(TestEnvironment.RegPath + "\\LogUpload"))
                for (int i = 0; i < nameValues.Length; i += 2)
                    key.SetValue((string)nameValues[i], nameValues[i + 1]);
        }

        static void SetFtp(LocalServer ftp, string password)
        {
            // The URL uses the port the local server got. The password can differ from the
            // server's, which lets a test check the refusal.
            SetSettings("FtpUrl", "ftp://127.0.0.1:" + ftp.Port + "/", "FtpUser", "tester", "FtpPassword", password);
        }

        static string WriteLog(string name, byte[] bytes)
        {
            string path = Path.Combine(TestEnvironment.LogPath, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        // 如同主視窗的Log上傳：上傳一個檔，回答途中的訊息盒，回傳訊息盒的文字；上傳結束後進度視窗已關閉。
        static string[] Upload(string logName)
        {
            // Every message box is answered with OK, and its text is collected in Messages, which
            // the method returns.
            using (Dialogs d = new Dialogs(Dialogs.Message(DialogResult.OK)))
            using (UploadingLogForm form = new UploadingLogForm { LogName = logName })
            {
                Task upload = form.StartUpload();
                // True only if the upload task finished before PumpUntil gave up. The progress
                // form must already be gone from OpenForms.
                Assert.True(Dialogs.PumpUntil(() => upload.IsCompleted));
                Assert.DoesNotContain(form, Application.OpenForms.Cast<Form>());
                return d.Messages.ToArray();
            }
        }

        [Fact]
        public void LogFileArrivesOnTheFtpServerWithTheSameBytes()
        {
            using (LocalServer ftp = LocalServer.Ftp("tester", "secret"))
            {
                SetFtp(ftp, "secret");
                byte[] bytes = new byte[5000];
                // The seeded Random gives the same 5000 bytes on every run.
                new Random(1).NextBytes(bytes);
                string log = WriteLog("Capital_20310101.log", bytes);
                // 記錄器仍開著這個檔
                using (new FileStream(log, FileMode.Open, FileAccess.Write, FileShare.Read))
                    Assert.Empty(Upload(log));
                // The file must keep its name and every byte on the server.
                Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(ftp.Folder, "Capital_20310101.log")));
            }
        }

        [Fact]
        public void UploadWithNoFileShowsItsMessageAndSendsNothing()
        {
            using (LocalServer ftp = LocalServer.Ftp("tester", "secret"))
            {
                SetFtp(ftp, "secret");
                // An empty name gives a fixed message. A missing path shows the exception type and
                // its message.
                Assert.Equal(new[] { "找不到要上傳的Log檔" }, Upload(""));
                string[] missing = Upload(Path.Combine(TestEnvironment.LogPath, "gone.log"));
                Assert.StartsWith("FileNotFoundException: Could not find file", missing.Single());
                // Neither case may leave a file on the server.
                Assert.Empty(Directory.GetFiles(ftp.Folder));
            }
        }

        [Fact]
        public void WrongFtpPasswordShowsTheError()
        {
            using (LocalServer ftp = LocalServer.Ftp("tester", "secret"))
            {
                SetFtp(ftp, "wrong");
                string[] shown = Upload(WriteLog("Capital_20310102.log", new byte[] { 1, 2, 3 }));
                // The 530 reply from the server comes up as a WebException in a single message
                // box.
                Assert.StartsWith("WebException: The remote server returned an error: (530)", shown.Single());
                Assert.Empty(Directory.GetFiles(ftp.Folder));
            }
        }

        static Func<Form, bool> Write(string text)
        {
            // Types the text into the only TextBox of the InputBox and then clicks its accept
            // button.
            return Dialogs.Form<InputBox>(f => { f.Controls.OfType<TextBox>().Single().Text = text; f.AcceptButton.PerformClick(); });
        }

        static Func<Form, bool> Preview(string button)
        {
            // Clicks the preview button whose caption matches exactly.
            return Dialogs.Form<ShowMailForm>(f => f.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick());
        }

        // 如同主視窗的問題回報：填寫、預覽後按「傳送」。
        static MailSender Report(string text)
        {
            // The log name given here is listed in the mail body, as the expected text below
            // shows.
            MailSender ms = new MailSender(new[] { "Capital_20310101.log" });
            // The handlers answer the input box first and the preview second. Sending continues
            // after CallUploadDlg returns.
            using (new Dialogs(Write(text), Preview("傳送")))
                ms.CallUploadDlg();
            return ms;
        }

        static string SendingText()
        {
            // Takes the most recent form. With no form it returns an empty string, so StartsWith
            // checks keep waiting instead of throwing.
            SendingMailForm form = Application.OpenForms.OfType<SendingMailForm>().LastOrDefault();
            return form == null ? "" : form.Controls.Find("rtxtSendResult", true)[0].Text;
        }

        // 伺服器收到的唯一一封郵件：標頭原文，與 base64 解開的內文。
        static string[] ReceivedMail(LocalServer smtp)
        {
            // Single fails the test unless exactly one mail reached the Maildir new folder.
            string mail = File.ReadAllText(Directory.GetFiles(Path.Combine(smtp.Folder, "Maildir", "new")).Single());
            // Splits only at the first blank line with LF endings. The headers come first and the
            // base64 body follows.
            string[] parts = mail.Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
            return new[] { parts[0], Encoding.UTF8.GetString(Convert.FromBase64String(parts[1])) };
        }

        [Fact]
        public void ReportReachesTheSmtpServerWithItsIdAndText()
        {
            // The port is picked before the server starts, so the settings can point at it.
            int port = LocalServer.FreePort();
            SetSettings("SmtpHost", "127.0.0.1", "SmtpPort", port);
            using (LocalServer smtp = LocalServer.Smtp(port))
            {
                MailSender ms = Report("下單後沒有回報");
                // The second argument puts the current result text into the failure message.
                Assert.True(Dialogs.PumpUntil(() => SendingText().StartsWith("傳送成功，請用郵件單號" + ms.mailID)), SendingText());
                string[] mail = ReceivedMail(smtp);
                Assert.Contains("Subject: =?utf-8?Q?[" + ms.mailID + "]", mail[0]);
                Assert.Contains("To: service@mail.example", mail[0]);
                // Carriage returns are removed so the body is compared no matter which line
                // endings were used.
                Assert.Equal("問題描述：\n下單後沒有回報\n\nLog檔：\nCapital_20310101.log\n", mail[1].Replace("\r", ""));
            }
        }

        [Fact]
        public void ServerDownShowsTheErrorAndSendingAgainDelivers()
        {
            int port = LocalServer.FreePort();
            SetSettings("SmtpHost", "127.0.0.1", "SmtpPort", port);
            // Nothing listens on the port yet, so this first send must fail.
            MailSender ms = Report("報價停住");
            Assert.True(Dialogs.PumpUntil(() => SendingText().StartsWith("[" + ms.mailID + "]傳送失敗")), SendingText());
            // A server now starts on the same port, and resending must deliver the original text.
            using (LocalServer smtp = LocalServer.Smtp(port))
            {
                Application.OpenForms.OfType<SendingMailForm>().Single().Controls.OfType<Button>().Single(b => b.Text == "重新傳送").PerformClick();
                Assert.True(Dialogs.PumpUntil(() => SendingText().StartsWith("傳送成功")), SendingText());
                Assert.Contains("報價停住", ReceivedMail(smtp)[1]);
            }
        }

        [Fact]
        public void EditInThePreviewReopensTheInputWithTheTextWritten()
        {
            string reopened = null;
            // The third handler catches the input box that "修改" reopens. It records that box's
            // text and then cancels it.
            using (new Dialogs(Write("下單後沒有回報"), Preview("修改"),
                Dialogs.Form<InputBox>(f => { reopened = f.Controls.OfType<TextBox>().Single().Text; f.CancelButton.PerformClick(); })))
                new MailSender(new string[0]).CallUploadDlg();
            Assert.Equal("下單後沒有回報", reopened);
        }

        [Fact]
        public void CancelBeforeTheServerGreetsEndsCancelled()
        {
            // Port 0 lets the system choose a free port. This bare listener sends no SMTP greeting
            // unless the test writes one.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            SetSettings("SmtpHost", "127.0.0.1", "SmtpPort", ((IPEndPoint)server.LocalEndpoint).Port);
            try
            {
                MailSender ms = Report("報價停住");
                // Waits until the sender has connected.
                Assert.True(Dialogs.PumpUntil(server.Pending));
                using (TcpClient client = server.AcceptTcpClient())
                {
                    // Cancel is clicked before any greeting arrives. The late greeting after it
                    // checks that the result still ends as cancelled.
                    Application.OpenForms.OfType<SendingMailForm>().Single().Controls.OfType<Button>().Single(b => b.Text == "取消").PerformClick();
                    byte[] greeting = Encoding.ASCII.GetBytes("220 late\r\n");
                    client.GetStream().Write(greeting, 0, greeting.Length);
                    Assert.True(Dialogs.PumpUntil(() => SendingText() == "[" + ms.mailID + "] 取消傳送"), SendingText());
                }
            }
            finally
            {
                // The listener is stopped even when an assertion fails.
                server.Stop();
            }
        }
    }
}
