/*
 * Uploads one log file to an FTP server while a small always-on-top window shows progress.
 * StartUpload shows the window and runs UploadFile on a thread-pool thread. UploadFile builds the
 * target URL from LogUploadSetting, copies the file in 1 KB chunks, and touches controls only
 * through InvokeExt, since it runs off the UI thread. Every path ends by closing the window.
 */
using FenviviaExceptionLib;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using WinFormExtLib;

namespace Core.Setting.LogUpload
{
    public class UploadingLogForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ProgressBar barProgress;
        private Label labText;

        /// <summary>
        /// Full path of the file to send; only its file name part goes into the FTP URL.
        /// </summary>
        public string LogName = "";

        public UploadingLogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 顯示進度視窗，在背景執行緒上傳LogName，讓進度條能重繪
        /// </summary>
        public Task StartUpload()
        {
            Show();
            // The Task completes when UploadFile returns. Errors inside its try are caught there,
            // while ones raised before the try, such as from LogUploadSetting or Path.GetFileName,
            // fault the Task.
            return Task.Run(() => UploadFile());
        }

        /// <summary>
        /// 上傳選定LOG(ftp)
        /// </summary>
        /// <param name="showForm">上傳成功後是否show出提示視窗</param>
        public void UploadFile(bool showForm = true)
        {
            // With no file name nothing is sent; the message is shown only when showForm is true,
            // but the window is closed either way.
            if (string.IsNullOrEmpty(LogName))
            {
                if (showForm)
                    this.InvokeExt(() => MessageBox.Show("找不到要上傳的Log檔", "Log上傳"));
                this.InvokeExt(() => this.Close());
                return;
            }

            //建立FTP連線
            FtpWebResponse uploadResponse = null;
            System.IO.Stream requestStream = null;
            FileStream fs = null;
            LogUploadSetting setting = new LogUploadSetting();

            // The file name is appended directly to FtpUrl, with no separator added.
            string url = setting.FtpUrl + Path.GetFileName(LogName);
            try
            {                
                FtpWebRequest ftp = (FtpWebRequest)WebRequest.Create(url);
                ftp.Credentials = new NetworkCredential(setting.FtpUser, setting.FtpPassword);
                ftp.Method = WebRequestMethods.Ftp.UploadFile;

                // FileMode.Open throws if the file is gone, before anything is sent. The catch
                // reports that only when showForm is true. The logger may still hold the file.
                fs = System.IO.File.Open(LogName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                requestStream = ftp.GetRequestStream();
                long fileLength = fs.Length;
                long uploadLength = 0;

                byte[] buffer = new byte[1024];
                int bytesRead;
                while (true)
                {
                    bytesRead = fs.Read(buffer, 0, buffer.Length);
                    if (bytesRead == 0)
                        break;
                    requestStream.Write(buffer, 0, bytesRead);
                    // This running total drives the bar. For a 3000-byte file, after 2048 bytes
                    // the percentage is 68.27, shown as 68 on the default 0 to 100 bar. An empty
                    // file leaves the loop at the first read, so no division happens.
                    uploadLength += bytesRead;

                    //進度條
                    double percentage = ((double)uploadLength / fileLength) * 100;
                    this.InvokeExt(() =>
                    {
                        barProgress.Value = (int)percentage;
                    });
                }

                this.InvokeExt(() =>
                {
                    // Sets the bar to full explicitly, which also covers an empty file whose loop
                    // never updated it.
                    barProgress.Value = barProgress.Maximum;
                });

                // The request stream must be closed before GetResponse, since FtpWebRequest
                // completes the upload on close. LogName is cleared only after the server's response,
                // so an upload that fails at any step, the close and the response included, keeps it.
                requestStream.Close();

                uploadResponse = (FtpWebResponse)ftp.GetResponse();
                LogName = "";
                Console.WriteLine("完成上傳檔案.");

                this.InvokeExt(() =>
                {
                    this.Close();
                });
            }
            catch (Exception ex)
            {
                // Any failure from opening the file to reading the response lands here; showForm
                // only controls the message, and the window is closed regardless.
                if (showForm)
                    this.InvokeExt(() => MessageBox.Show(ex.GetSimplifiedStackTrace()));
                this.InvokeExt(() => this.Close());
            }
            finally
            {
                // Releases whatever was opened, whichever step failed; on the success path the
                // request stream has already been closed once.
                if (uploadResponse != null)
                    uploadResponse.Close();

                if (requestStream != null)
                    requestStream.Close();

                if (fs != null)
                    fs.Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.barProgress = new System.Windows.Forms.ProgressBar();
            this.labText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // barProgress
            // 
            this.barProgress.Location = new System.Drawing.Point(11, 25);
            this.barProgress.Name = "barProgress";
            this.barProgress.Size = new System.Drawing.Size(192, 33);
            this.barProgress.TabIndex = 3;
            // 
            // labText
            // 
            this.labText.AutoSize = true;
            this.labText.Font = new System.Drawing.Font("新細明體", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.labText.Location = new System.Drawing.Point(66, 7);
            this.labText.Name = "labText";
            this.labText.Size = new System.Drawing.Size(75, 15);
            this.labText.TabIndex = 2;
            this.labText.Text = "Log上傳中";
            // 
            // UploadingLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 64);
            this.Controls.Add(this.barProgress);
            this.Controls.Add(this.labText);
            this.Name = "UploadingLogForm";
            this.Text = "UploadingLogForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
