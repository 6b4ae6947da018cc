/*
 * Shows a MailSender's ID and content in a modal, always-on-top dialog and reports whether the
 * user confirmed sending. The send and edit buttons end the dialog through their DialogResult
 * settings, OK and Cancel, and ShowMailContent reads that result after ShowDialog returns.
 */
using System;
using System.Windows.Forms;

namespace Core.Setting.LogUpload
{
    public class ShowMailForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private RichTextBox rtxtMailContent;
        private Label labMailCOntent1;
        private TextBox txtMailID;
        private Label labMailID;
        private Button btnRewrite;
        /// <summary>
        /// The send button, whose DialogResult of OK is the only way ShowMailContent returns true.
        /// </summary>
        private Button button1;

        public ShowMailForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the mail ID and content modally. Returns true only when the dialog ends with OK,
        /// which the send button sets through its DialogResult. The edit button or closing the
        /// window returns false.
        /// </summary>
        public bool ShowMailContent(MailSender mailSender, string title)
        {
            // mailSender and its mailContent must be non-null, since both are read before the
            // dialog opens.
            txtMailID.Text = mailSender.mailID;
            rtxtMailContent.Text = mailSender.mailContent.ToString();
            this.Text = title;
            ShowDialog();
            return DialogResult == DialogResult.OK;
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
            this.rtxtMailContent = new System.Windows.Forms.RichTextBox();
            this.labMailCOntent1 = new System.Windows.Forms.Label();
            this.txtMailID = new System.Windows.Forms.TextBox();
            this.labMailID = new System.Windows.Forms.Label();
            this.btnRewrite = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rtxtMailContent
            // 
            this.rtxtMailContent.BackColor = System.Drawing.Color.White;
            this.rtxtMailContent.Location = new System.Drawing.Point(19, 104);
            this.rtxtMailContent.Margin = new System.Windows.Forms.Padding(4);
            this.rtxtMailContent.Name = "rtxtMailContent";
            this.rtxtMailContent.ReadOnly = true;
            this.rtxtMailContent.Size = new System.Drawing.Size(373, 264);
            this.rtxtMailContent.TabIndex = 11;
            this.rtxtMailContent.Text = "";
            // 
            // labMailCOntent1
            // 
            this.labMailCOntent1.AutoSize = true;
            this.labMailCOntent1.Font = new System.Drawing.Font("新細明體", 12F);
            this.labMailCOntent1.Location = new System.Drawing.Point(18, 67);
            this.labMailCOntent1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labMailCOntent1.Name = "labMailCOntent1";
            this.labMailCOntent1.Size = new System.Drawing.Size(87, 16);
            this.labMailCOntent1.TabIndex = 10;
            this.labMailCOntent1.Text = "上傳內容：";
            // 
            // txtMailID
            // 
            this.txtMailID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtMailID.Location = new System.Drawing.Point(118, 29);
            this.txtMailID.Margin = new System.Windows.Forms.Padding(4);
            this.txtMailID.Name = "txtMailID";
            this.txtMailID.ReadOnly = true;
            this.txtMailID.Size = new System.Drawing.Size(139, 16);
            this.txtMailID.TabIndex = 9;
            // 
            // labMailID
            // 
            this.labMailID.AutoSize = true;
            this.labMailID.Font = new System.Drawing.Font("新細明體", 12F);
            this.labMailID.Location = new System.Drawing.Point(27, 28);
            this.labMailID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labMailID.Name = "labMailID";
            this.labMailID.Size = new System.Drawing.Size(71, 16);
            this.labMailID.TabIndex = 8;
            this.labMailID.Text = "郵件ID：";
            // 
            // btnRewrite
            // 
            this.btnRewrite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRewrite.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnRewrite.Location = new System.Drawing.Point(236, 379);
            this.btnRewrite.Margin = new System.Windows.Forms.Padding(4);
            this.btnRewrite.Name = "btnRewrite";
            this.btnRewrite.Size = new System.Drawing.Size(88, 31);
            this.btnRewrite.TabIndex = 7;
            this.btnRewrite.Text = "修改";
            this.btnRewrite.UseVisualStyleBackColor = true;
            this.btnRewrite.Click += new System.EventHandler(this.btnRewrite_Click);
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Location = new System.Drawing.Point(88, 379);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(88, 31);
            this.button1.TabIndex = 6;
            this.button1.Text = "傳送";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ShowMailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 437);
            this.Controls.Add(this.rtxtMailContent);
            this.Controls.Add(this.labMailCOntent1);
            this.Controls.Add(this.txtMailID);
            this.Controls.Add(this.labMailID);
            this.Controls.Add(this.btnRewrite);
            this.Controls.Add(this.button1);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ShowMailForm";
            this.Text = "ShowMailForm";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void btnRewrite_Click(object sender, EventArgs e)
        {

        }
    }
}
