namespace Core.Setting.Stock.Forms
{
    partial class InventoryUpdateForm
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbInventoryUpdateHalfAuto = new System.Windows.Forms.RadioButton();
            this.rbInventoryUpdateAuto = new System.Windows.Forms.RadioButton();
            this.btnCsCancel = new System.Windows.Forms.Button();
            this.btnCsSave = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbInventoryUpdateHalfAuto);
            this.groupBox1.Controls.Add(this.rbInventoryUpdateAuto);
            this.groupBox1.Location = new System.Drawing.Point(14, 16);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Size = new System.Drawing.Size(376, 99);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "＊庫存更新方式";
            // 
            // rbInventoryUpdateHalfAuto
            // 
            this.rbInventoryUpdateHalfAuto.AutoSize = true;
            this.rbInventoryUpdateHalfAuto.Location = new System.Drawing.Point(7, 57);
            this.rbInventoryUpdateHalfAuto.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rbInventoryUpdateHalfAuto.Name = "rbInventoryUpdateHalfAuto";
            this.rbInventoryUpdateHalfAuto.Size = new System.Drawing.Size(268, 20);
            this.rbInventoryUpdateHalfAuto.TabIndex = 3;
            this.rbInventoryUpdateHalfAuto.Text = "半自動：人工維護起始庫存 + 成交後更新庫存";
            this.rbInventoryUpdateHalfAuto.UseVisualStyleBackColor = true;
            // 
            // rbInventoryUpdateAuto
            // 
            this.rbInventoryUpdateAuto.AutoSize = true;
            this.rbInventoryUpdateAuto.Checked = true;
            this.rbInventoryUpdateAuto.Location = new System.Drawing.Point(7, 28);
            this.rbInventoryUpdateAuto.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.rbInventoryUpdateAuto.Name = "rbInventoryUpdateAuto";
            this.rbInventoryUpdateAuto.Size = new System.Drawing.Size(256, 20);
            this.rbInventoryUpdateAuto.TabIndex = 2;
            this.rbInventoryUpdateAuto.TabStop = true;
            this.rbInventoryUpdateAuto.Text = "全自動：連線時更新庫存 + 成交後更新庫存";
            this.rbInventoryUpdateAuto.UseVisualStyleBackColor = true;
            // 
            // btnCsCancel
            // 
            this.btnCsCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCsCancel.Enabled = false;
            this.btnCsCancel.Location = new System.Drawing.Point(202, 145);
            this.btnCsCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCsCancel.Name = "btnCsCancel";
            this.btnCsCancel.Size = new System.Drawing.Size(74, 36);
            this.btnCsCancel.TabIndex = 45;
            this.btnCsCancel.Text = "復原";
            this.btnCsCancel.UseVisualStyleBackColor = true;
            this.btnCsCancel.Click += new System.EventHandler(this.btnCsCancel_Click);
            // 
            // btnCsSave
            // 
            this.btnCsSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCsSave.Enabled = false;
            this.btnCsSave.Location = new System.Drawing.Point(121, 145);
            this.btnCsSave.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCsSave.Name = "btnCsSave";
            this.btnCsSave.Size = new System.Drawing.Size(74, 36);
            this.btnCsSave.TabIndex = 46;
            this.btnCsSave.Text = "儲存變更";
            this.btnCsSave.UseVisualStyleBackColor = true;
            this.btnCsSave.Click += new System.EventHandler(this.btnCsSave_Click);
            // 
            // InventoryUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 197);
            this.Controls.Add(this.btnCsCancel);
            this.Controls.Add(this.btnCsSave);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "InventoryUpdateForm";
            this.Text = "【證】庫存更新方式";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InventoryUpdateForm_FormClosing);
            this.Load += new System.EventHandler(this.InventoryUpdateForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbInventoryUpdateHalfAuto;
        private System.Windows.Forms.RadioButton rbInventoryUpdateAuto;
        private System.Windows.Forms.Button btnCsCancel;
        private System.Windows.Forms.Button btnCsSave;
    }
}
