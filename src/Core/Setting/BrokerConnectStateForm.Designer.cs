namespace Core.Setting
{
    partial class BrokerConnectStateForm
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
            this.dataGridViewDisableButtonColumn1 = new WinFormExtLib.DataGridViewExt.DataGridViewDisableButtonColumn();
            this.csDisconnect = new WinFormExtLib.DataGridViewExt.DataGridViewDisableButtonColumn();
            this.csState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.csID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.csBroker = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvConnectState = new System.Windows.Forms.DataGridView();
            this.dataFeedConn_Label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectState)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewDisableButtonColumn1
            // 
            this.dataGridViewDisableButtonColumn1.HeaderText = "切斷連線";
            this.dataGridViewDisableButtonColumn1.Name = "dataGridViewDisableButtonColumn1";
            this.dataGridViewDisableButtonColumn1.ReadOnly = true;
            this.dataGridViewDisableButtonColumn1.Text = "切斷連線";
            this.dataGridViewDisableButtonColumn1.UseColumnTextForButtonValue = true;
            // 
            // csDisconnect
            // 
            this.csDisconnect.HeaderText = "切斷連線";
            this.csDisconnect.Name = "csDisconnect";
            this.csDisconnect.ReadOnly = true;
            this.csDisconnect.Text = "切斷連線";
            this.csDisconnect.UseColumnTextForButtonValue = true;
            // 
            // csState
            // 
            this.csState.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.csState.HeaderText = "連線狀態";
            this.csState.Name = "csState";
            this.csState.ReadOnly = true;
            // 
            // csID
            // 
            this.csID.FillWeight = 150F;
            this.csID.HeaderText = "連線帳號";
            this.csID.Name = "csID";
            this.csID.ReadOnly = true;
            this.csID.Width = 150;
            // 
            // csBroker
            // 
            this.csBroker.FillWeight = 150F;
            this.csBroker.HeaderText = "下單機名稱";
            this.csBroker.Name = "csBroker";
            this.csBroker.ReadOnly = true;
            this.csBroker.Width = 150;
            // 
            // dgvConnectState
            // 
            this.dgvConnectState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvConnectState.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConnectState.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.csBroker,
            this.csID,
            this.csState,
            this.csDisconnect});
            this.dgvConnectState.Location = new System.Drawing.Point(0, 0);
            this.dgvConnectState.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dgvConnectState.Name = "dgvConnectState";
            this.dgvConnectState.RowTemplate.Height = 24;
            this.dgvConnectState.Size = new System.Drawing.Size(1005, 419);
            this.dgvConnectState.TabIndex = 0;
            this.dgvConnectState.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvConnectState_CellContentClick);
            // 
            // dataFeedConn_Label
            // 
            this.dataFeedConn_Label.AutoSize = true;
            this.dataFeedConn_Label.Location = new System.Drawing.Point(14, 433);
            this.dataFeedConn_Label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.dataFeedConn_Label.Name = "dataFeedConn_Label";
            this.dataFeedConn_Label.Size = new System.Drawing.Size(91, 16);
            this.dataFeedConn_Label.TabIndex = 1;
            this.dataFeedConn_Label.Text = "數據源連線狀態";
            this.dataFeedConn_Label.Visible = false;
            // 
            // BrokerConnectStateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1005, 404);
            this.Controls.Add(this.dataFeedConn_Label);
            this.Controls.Add(this.dgvConnectState);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "BrokerConnectStateForm";
            this.Text = "Broker連線狀態";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BrokerConnectStateForm_FormClosing);
            this.Load += new System.EventHandler(this.BrokerConnectStateForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConnectState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WinFormExtLib.DataGridViewExt.DataGridViewDisableButtonColumn dataGridViewDisableButtonColumn1;
        private WinFormExtLib.DataGridViewExt.DataGridViewDisableButtonColumn csDisconnect;
        private System.Windows.Forms.DataGridViewTextBoxColumn csState;
        private System.Windows.Forms.DataGridViewTextBoxColumn csID;
        private System.Windows.Forms.DataGridViewTextBoxColumn csBroker;
        private System.Windows.Forms.DataGridView dgvConnectState;
        private System.Windows.Forms.Label dataFeedConn_Label;
    }
}
