namespace Core.Setting
{
    partial class BrokerConnectTester
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tbNote = new System.Windows.Forms.TextBox();
            this.lbConnectstate = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.dgvSetAccount = new System.Windows.Forms.DataGridView();
            this.SetDefaultAcc = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.AvailableAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSetAccount)).BeginInit();
            this.SuspendLayout();
            // 
            // tbNote
            // 
            this.tbNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNote.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbNote.Location = new System.Drawing.Point(10, 41);
            this.tbNote.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbNote.Multiline = true;
            this.tbNote.Name = "tbNote";
            this.tbNote.ReadOnly = true;
            this.tbNote.Size = new System.Drawing.Size(355, 45);
            this.tbNote.TabIndex = 10;
            // 
            // lbConnectstate
            // 
            this.lbConnectstate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbConnectstate.AutoSize = true;
            this.lbConnectstate.Location = new System.Drawing.Point(10, 13);
            this.lbConnectstate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbConnectstate.Name = "lbConnectstate";
            this.lbConnectstate.Size = new System.Drawing.Size(82, 16);
            this.lbConnectstate.TabIndex = 9;
            this.lbConnectstate.Text = "連線測試狀態:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.Location = new System.Drawing.Point(140, 275);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(88, 31);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "完成";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // dgvSetAccount
            // 
            this.dgvSetAccount.AllowUserToAddRows = false;
            this.dgvSetAccount.AllowUserToDeleteRows = false;
            this.dgvSetAccount.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSetAccount.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSetAccount.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SetDefaultAcc,
            this.AvailableAccount});
            this.dgvSetAccount.Location = new System.Drawing.Point(10, 95);
            this.dgvSetAccount.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dgvSetAccount.Name = "dgvSetAccount";
            this.dgvSetAccount.ReadOnly = true;
            this.dgvSetAccount.RowTemplate.Height = 24;
            this.dgvSetAccount.Size = new System.Drawing.Size(351, 172);
            this.dgvSetAccount.TabIndex = 6;
            // 
            // SetDefaultAcc
            // 
            this.SetDefaultAcc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SetDefaultAcc.HeaderText = "設為預設帳號";
            this.SetDefaultAcc.Name = "SetDefaultAcc";
            this.SetDefaultAcc.ReadOnly = true;
            this.SetDefaultAcc.Visible = false;
            // 
            // AvailableAccount
            // 
            this.AvailableAccount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.AvailableAccount.HeaderText = "可用帳號";
            this.AvailableAccount.Name = "AvailableAccount";
            this.AvailableAccount.ReadOnly = true;
            this.AvailableAccount.Width = 308;
            // 
            // BrokerConnectTester
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 319);
            this.Controls.Add(this.tbNote);
            this.Controls.Add(this.lbConnectstate);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.dgvSetAccount);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "BrokerConnectTester";
            this.Text = "連線測試";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BrokerConnectTester_FormClosing);
            this.Shown += new System.EventHandler(this.BrokerConnectTester_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSetAccount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox tbNote;
        private System.Windows.Forms.Label lbConnectstate;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.DataGridView dgvSetAccount;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SetDefaultAcc;
        private System.Windows.Forms.DataGridViewTextBoxColumn AvailableAccount;
    }
}
