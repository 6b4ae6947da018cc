/*
 * Shows the progress and outcome of sending a mail through a MailSender, and lets the user cancel,
 * retry or reopen the upload dialog. setState records the state and rewrites the text and buttons.
 * The two click handlers then read that recorded state to decide which MailSender call to make.
 */
using System;
using System.Windows.Forms;

namespace Core.Setting.LogUpload
{
    public class SendingMailForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Button btnReWrite;
        private Button btnCancel;
        private RichTextBox rtxtSendResult;
        private Panel panel1;
        enuMailState state;
        MailSender _mailSender;
        private bool _autoEnd;

        /// <summary>
        /// Leaves _mailSender null, and setState for Success, Cancel and Error, as well as both
        /// click handlers, read it. Beyond showing the Sending text, this form needs the other
        /// constructor.
        /// </summary>
        public SendingMailForm()
        {
            InitializeComponent();
        }

        public SendingMailForm(MailSender mailSender, string title, bool autoEnd = false)
        {
            InitializeComponent();

            _mailSender = mailSender;
            this.Text = title;
            _autoEnd = autoEnd;
        }

        public void setState(enuMailState mailState)
        {
            setState(mailState, "");
        }

        /// <summary>
        /// Each state rewrites the text, the button captions and the button placement. Sending and
        /// Success center the single button; Cancel and Error move it to a fixed spot beside the
        /// visible retry button.
        /// </summary>
        public void setState(enuMailState mailState, string strError)
        {
            // Raises the form over other windows on every state change, alongside its TopMost
            // setting.
            this.BringToFront();
            state = mailState;
            if (mailState == enuMailState.Sending)
            {
                rtxtSendResult.Text = "傳送中........";
                btnCancel.Text = "取消";
                // Centres the button on the outer width, borders included: with Width 300 and a
                // 75-wide button the left edge is 150 - 37 = 113.
                btnCancel.SetBounds(this.Width / 2 - btnCancel.Size.Width / 2, btnCancel.Location.Y, btnCancel.Size.Width, btnCancel.Size.Height);
                btnReWrite.Visible = false;
            }
            else if (mailState == enuMailState.Success)
            {
                // Reads _mailSender.mailID and .ServicerName, so it must be non-null here. Only the
                // MailSender constructor sets it.
                rtxtSendResult.Text = string.Format("傳送成功，請用郵件單號{0}\n向{1}查詢處理結果 ", _mailSender.mailID, _mailSender.ServicerName);
                btnCancel.Text = "關閉";
                btnCancel.SetBounds(this.Width / 2 - btnCancel.Size.Width / 2, btnCancel.Location.Y, btnCancel.Size.Width, btnCancel.Size.Height);
                btnReWrite.Visible = false;
            }
            else if (mailState == enuMailState.Cancel)
            {
                rtxtSendResult.Text = string.Format("[{0}] 取消傳送", _mailSender.mailID);
                btnCancel.Text = "關閉";
                btnReWrite.Text = "重新填寫";
                btnCancel.SetBounds(162, 102, btnCancel.Size.Width, btnCancel.Size.Height);
                btnReWrite.Visible = true;
            }
            else if (mailState == enuMailState.Error)
            {
                rtxtSendResult.Text = string.Format("[{0}]傳送失敗\n{1} ", _mailSender.mailID, strError);
                btnCancel.Text = "關閉";
                btnReWrite.Text = "重新傳送";
                btnCancel.SetBounds(162, 102, btnCancel.Size.Width, btnCancel.Size.Height);
                btnReWrite.Visible = true;
            }

            // Runs after every state, Sending included, so with autoEnd the form never stays
            // visible, though its text is still updated.
            if (_autoEnd)
            {
                this.Hide();
            }
        }

        private void btnReWrite_Click(object sender, EventArgs e)
        {
            if (state == enuMailState.Cancel)
            {
                // Invoke runs the call on the form's thread and waits for it, so Close below
                // happens only after the retry or reopen call returns.
                this.Invoke(new MethodInvoker(() => _mailSender.CallUploadDlg()));
            }
            else if (state == enuMailState.Error)
            {
                this.Invoke(new MethodInvoker(() => _mailSender.sendMail()));
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // While sending, the button only asks the sender to cancel. The form stays open so a later
            // setState can show the outcome.
            if (state == enuMailState.Sending)
            {
                _mailSender.sendCancel();
            }
            else
            {
                this.Close();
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

        /// <summary>
        /// Lays out the text panel and the two buttons; the button positions set here are later
        /// overwritten by setState.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnReWrite = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.rtxtSendResult = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnReWrite
            // 
            this.btnReWrite.Location = new System.Drawing.Point(48, 102);
            this.btnReWrite.Name = "btnReWrite";
            this.btnReWrite.Size = new System.Drawing.Size(75, 23);
            this.btnReWrite.TabIndex = 7;
            this.btnReWrite.Text = "重新輸入";
            this.btnReWrite.UseVisualStyleBackColor = true;
            this.btnReWrite.Click += new System.EventHandler(this.btnReWrite_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(165, 102);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // rtxtSendResult
            // 
            this.rtxtSendResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtxtSendResult.BackColor = System.Drawing.Color.White;
            this.rtxtSendResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtxtSendResult.Font = new System.Drawing.Font("新細明體", 11F);
            this.rtxtSendResult.Location = new System.Drawing.Point(18, 16);
            this.rtxtSendResult.Name = "rtxtSendResult";
            this.rtxtSendResult.Size = new System.Drawing.Size(247, 55);
            this.rtxtSendResult.TabIndex = 4;
            this.rtxtSendResult.Text = "";
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.rtxtSendResult);
            this.panel1.Location = new System.Drawing.Point(2, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(283, 84);
            this.panel1.TabIndex = 8;
            // 
            // SendingMailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(286, 133);
            this.Controls.Add(this.btnReWrite);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.panel1);
            this.Name = "SendingMailForm";
            this.Text = "SendingMailForm";
            this.TopMost = true;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
