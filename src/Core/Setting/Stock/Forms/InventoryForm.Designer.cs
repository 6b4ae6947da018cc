namespace Core.Setting.Stock.Forms
{
    partial class InventoryForm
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
            this.dgvInventory = new System.Windows.Forms.DataGridView();
            this.dgvColumn_Account = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Symbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Kind = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Side = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Count = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_BookingCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_SwitchMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_SwitchTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_State = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_Message = new System.Windows.Forms.DataGridViewButtonColumn();
            this.btn_ChangeSetting = new System.Windows.Forms.Button();
            this.btn_ClearZero = new System.Windows.Forms.Button();
            this.btn_ModifyInventory = new System.Windows.Forms.Button();
            this.pTop = new System.Windows.Forms.Panel();
            this.Test_Button = new System.Windows.Forms.Button();
            this.lbExitType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbInventoryUpdate = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pBottom = new System.Windows.Forms.Panel();
            this.tbSymbolKey = new System.Windows.Forms.TextBox();
            this.lbInvKind = new System.Windows.Forms.Label();
            this.cbInvKind = new System.Windows.Forms.ComboBox();
            this.cbAccRec = new System.Windows.Forms.ComboBox();
            this.btnGoto = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnChgKey = new System.Windows.Forms.Button();
            this.btnSaveEdit = new System.Windows.Forms.Button();
            this.lbSymbolKey = new System.Windows.Forms.Label();
            this.lbAccRec = new System.Windows.Forms.Label();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInventory)).BeginInit();
            this.pTop.SuspendLayout();
            this.pBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvInventory
            // 
            this.dgvInventory.AllowUserToAddRows = false;
            this.dgvInventory.AllowUserToDeleteRows = false;
            this.dgvInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvInventory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvInventory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_Account,
            this.dgvColumn_Symbol,
            this.dgvColumn_Kind,
            this.dgvColumn_Side,
            this.dgvColumn_Count,
            this.dgvColumn_BookingCount,
            this.dgvColumn_SwitchMode,
            this.dgvColumn_SwitchTime,
            this.dgvColumn_State,
            this.dgvColumn_Message});
            this.dgvInventory.Location = new System.Drawing.Point(0, 80);
            this.dgvInventory.Margin = new System.Windows.Forms.Padding(4);
            this.dgvInventory.Name = "dgvInventory";
            this.dgvInventory.RowTemplate.Height = 24;
            this.dgvInventory.Size = new System.Drawing.Size(954, 313);
            this.dgvInventory.TabIndex = 0;
            this.dgvInventory.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvInventory_CellBeginEdit);
            this.dgvInventory.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvInventory_CellEndEdit);
            this.dgvInventory.CurrentCellChanged += new System.EventHandler(this.dgvInventory_CurrentCellChanged);
            // 
            // dgvColumn_Account
            // 
            this.dgvColumn_Account.HeaderText = "帳戶";
            this.dgvColumn_Account.Name = "dgvColumn_Account";
            this.dgvColumn_Account.ReadOnly = true;
            this.dgvColumn_Account.Width = 200;
            // 
            // dgvColumn_Symbol
            // 
            this.dgvColumn_Symbol.HeaderText = "商品ID";
            this.dgvColumn_Symbol.Name = "dgvColumn_Symbol";
            this.dgvColumn_Symbol.ReadOnly = true;
            this.dgvColumn_Symbol.Width = 180;
            // 
            // dgvColumn_Kind
            // 
            this.dgvColumn_Kind.HeaderText = "庫存種類";
            this.dgvColumn_Kind.Name = "dgvColumn_Kind";
            this.dgvColumn_Kind.ReadOnly = true;
            this.dgvColumn_Kind.Width = 130;
            // 
            // dgvColumn_Side
            // 
            this.dgvColumn_Side.HeaderText = "買/賣";
            this.dgvColumn_Side.Name = "dgvColumn_Side";
            this.dgvColumn_Side.ReadOnly = true;
            this.dgvColumn_Side.Width = 110;
            // 
            // dgvColumn_Count
            // 
            this.dgvColumn_Count.HeaderText = "庫存數量";
            this.dgvColumn_Count.Name = "dgvColumn_Count";
            this.dgvColumn_Count.ReadOnly = true;
            this.dgvColumn_Count.Width = 130;
            // 
            // dgvColumn_BookingCount
            // 
            this.dgvColumn_BookingCount.HeaderText = "預扣數量";
            this.dgvColumn_BookingCount.Name = "dgvColumn_BookingCount";
            this.dgvColumn_BookingCount.ReadOnly = true;
            this.dgvColumn_BookingCount.Visible = false;
            this.dgvColumn_BookingCount.Width = 80;
            // 
            // dgvColumn_SwitchMode
            // 
            this.dgvColumn_SwitchMode.HeaderText = "轉倉交易月份模組";
            this.dgvColumn_SwitchMode.Name = "dgvColumn_SwitchMode";
            this.dgvColumn_SwitchMode.ReadOnly = true;
            this.dgvColumn_SwitchMode.Visible = false;
            this.dgvColumn_SwitchMode.Width = 130;
            // 
            // dgvColumn_SwitchTime
            // 
            this.dgvColumn_SwitchTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumn_SwitchTime.HeaderText = "轉倉時間";
            this.dgvColumn_SwitchTime.Name = "dgvColumn_SwitchTime";
            this.dgvColumn_SwitchTime.ReadOnly = true;
            this.dgvColumn_SwitchTime.Visible = false;
            // 
            // dgvColumn_State
            // 
            this.dgvColumn_State.HeaderText = "狀態";
            this.dgvColumn_State.Name = "dgvColumn_State";
            this.dgvColumn_State.ReadOnly = true;
            this.dgvColumn_State.Visible = false;
            // 
            // dgvColumn_Message
            // 
            this.dgvColumn_Message.HeaderText = "作業/訊息";
            this.dgvColumn_Message.Name = "dgvColumn_Message";
            this.dgvColumn_Message.ReadOnly = true;
            this.dgvColumn_Message.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvColumn_Message.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dgvColumn_Message.Visible = false;
            this.dgvColumn_Message.Width = 110;
            // 
            // btn_ChangeSetting
            // 
            this.btn_ChangeSetting.Location = new System.Drawing.Point(14, 8);
            this.btn_ChangeSetting.Margin = new System.Windows.Forms.Padding(4);
            this.btn_ChangeSetting.Name = "btn_ChangeSetting";
            this.btn_ChangeSetting.Size = new System.Drawing.Size(119, 64);
            this.btn_ChangeSetting.TabIndex = 1;
            this.btn_ChangeSetting.Text = "修改設定...";
            this.btn_ChangeSetting.UseVisualStyleBackColor = true;
            this.btn_ChangeSetting.Click += new System.EventHandler(this.btn_ChangeSetting_Click);
            // 
            // btn_ClearZero
            // 
            this.btn_ClearZero.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ClearZero.Location = new System.Drawing.Point(695, 8);
            this.btn_ClearZero.Margin = new System.Windows.Forms.Padding(4);
            this.btn_ClearZero.Name = "btn_ClearZero";
            this.btn_ClearZero.Size = new System.Drawing.Size(119, 64);
            this.btn_ClearZero.TabIndex = 1;
            this.btn_ClearZero.Text = "清除: 數量0";
            this.btn_ClearZero.UseVisualStyleBackColor = true;
            this.btn_ClearZero.Click += new System.EventHandler(this.btn_ClearZero_Click);
            // 
            // btn_ModifyInventory
            // 
            this.btn_ModifyInventory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_ModifyInventory.Location = new System.Drawing.Point(821, 8);
            this.btn_ModifyInventory.Margin = new System.Windows.Forms.Padding(4);
            this.btn_ModifyInventory.Name = "btn_ModifyInventory";
            this.btn_ModifyInventory.Size = new System.Drawing.Size(119, 64);
            this.btn_ModifyInventory.TabIndex = 1;
            this.btn_ModifyInventory.Text = "修改庫存";
            this.btn_ModifyInventory.UseVisualStyleBackColor = true;
            this.btn_ModifyInventory.Click += new System.EventHandler(this.btn_ModifyInventory_Click);
            // 
            // pTop
            // 
            this.pTop.Controls.Add(this.Test_Button);
            this.pTop.Controls.Add(this.lbExitType);
            this.pTop.Controls.Add(this.label1);
            this.pTop.Controls.Add(this.lbInventoryUpdate);
            this.pTop.Controls.Add(this.label2);
            this.pTop.Controls.Add(this.btn_ChangeSetting);
            this.pTop.Controls.Add(this.btn_ClearZero);
            this.pTop.Controls.Add(this.btn_ModifyInventory);
            this.pTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pTop.Location = new System.Drawing.Point(0, 0);
            this.pTop.Margin = new System.Windows.Forms.Padding(4);
            this.pTop.Name = "pTop";
            this.pTop.Size = new System.Drawing.Size(954, 80);
            this.pTop.TabIndex = 3;
            // 
            // Test_Button
            // 
            this.Test_Button.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Test_Button.Enabled = false;
            this.Test_Button.Location = new System.Drawing.Point(601, 8);
            this.Test_Button.Margin = new System.Windows.Forms.Padding(4);
            this.Test_Button.Name = "Test_Button";
            this.Test_Button.Size = new System.Drawing.Size(88, 64);
            this.Test_Button.TabIndex = 8;
            this.Test_Button.Text = "壓力測試";
            this.Test_Button.UseVisualStyleBackColor = true;
            this.Test_Button.Visible = false;
            this.Test_Button.Click += new System.EventHandler(this.ButtonTest_Click);
            // 
            // lbExitType
            // 
            this.lbExitType.AutoSize = true;
            this.lbExitType.Location = new System.Drawing.Point(260, 48);
            this.lbExitType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbExitType.Name = "lbExitType";
            this.lbExitType.Size = new System.Drawing.Size(123, 16);
            this.lbExitType.TabIndex = 6;
            this.lbExitType.Text = "[舊約平倉單交易型態]";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(149, 48);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 16);
            this.label1.TabIndex = 5;
            this.label1.Text = "舊約交易型態：";
            // 
            // lbInventoryUpdate
            // 
            this.lbInventoryUpdate.AutoSize = true;
            this.lbInventoryUpdate.Location = new System.Drawing.Point(260, 19);
            this.lbInventoryUpdate.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbInventoryUpdate.Name = "lbInventoryUpdate";
            this.lbInventoryUpdate.Size = new System.Drawing.Size(87, 16);
            this.lbInventoryUpdate.TabIndex = 4;
            this.lbInventoryUpdate.Text = "[庫存更新方式]";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(149, 19);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "庫存更新方式：";
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.tbSymbolKey);
            this.pBottom.Controls.Add(this.lbInvKind);
            this.pBottom.Controls.Add(this.cbInvKind);
            this.pBottom.Controls.Add(this.cbAccRec);
            this.pBottom.Controls.Add(this.btnGoto);
            this.pBottom.Controls.Add(this.btnAdd);
            this.pBottom.Controls.Add(this.btnChgKey);
            this.pBottom.Controls.Add(this.btnSaveEdit);
            this.pBottom.Controls.Add(this.lbSymbolKey);
            this.pBottom.Controls.Add(this.lbAccRec);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Enabled = false;
            this.pBottom.Location = new System.Drawing.Point(0, 393);
            this.pBottom.Margin = new System.Windows.Forms.Padding(4);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(954, 72);
            this.pBottom.TabIndex = 4;
            this.pBottom.Visible = false;
            // 
            // tbSymbolKey
            // 
            this.tbSymbolKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbSymbolKey.Location = new System.Drawing.Point(54, 37);
            this.tbSymbolKey.Margin = new System.Windows.Forms.Padding(4);
            this.tbSymbolKey.Name = "tbSymbolKey";
            this.tbSymbolKey.Size = new System.Drawing.Size(240, 23);
            this.tbSymbolKey.TabIndex = 85;
            // 
            // lbInvKind
            // 
            this.lbInvKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbInvKind.AutoSize = true;
            this.lbInvKind.Location = new System.Drawing.Point(313, 9);
            this.lbInvKind.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbInvKind.Name = "lbInvKind";
            this.lbInvKind.Size = new System.Drawing.Size(34, 16);
            this.lbInvKind.TabIndex = 91;
            this.lbInvKind.Text = "種類:";
            // 
            // cbInvKind
            // 
            this.cbInvKind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbInvKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbInvKind.FormattingEnabled = true;
            this.cbInvKind.Location = new System.Drawing.Point(357, 9);
            this.cbInvKind.Margin = new System.Windows.Forms.Padding(4);
            this.cbInvKind.Name = "cbInvKind";
            this.cbInvKind.Size = new System.Drawing.Size(240, 24);
            this.cbInvKind.TabIndex = 86;
            // 
            // cbAccRec
            // 
            this.cbAccRec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbAccRec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAccRec.FormattingEnabled = true;
            this.cbAccRec.Location = new System.Drawing.Point(54, 5);
            this.cbAccRec.Margin = new System.Windows.Forms.Padding(4);
            this.cbAccRec.Name = "cbAccRec";
            this.cbAccRec.Size = new System.Drawing.Size(240, 24);
            this.cbAccRec.TabIndex = 84;
            // 
            // btnGoto
            // 
            this.btnGoto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnGoto.Location = new System.Drawing.Point(751, 5);
            this.btnGoto.Margin = new System.Windows.Forms.Padding(4);
            this.btnGoto.Name = "btnGoto";
            this.btnGoto.Size = new System.Drawing.Size(65, 61);
            this.btnGoto.TabIndex = 89;
            this.btnGoto.Text = "移至";
            this.btnGoto.UseVisualStyleBackColor = true;
            this.btnGoto.Click += new System.EventHandler(this.btnGoto_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.Location = new System.Drawing.Point(679, 5);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(4);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(65, 61);
            this.btnAdd.TabIndex = 88;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnChgKey
            // 
            this.btnChgKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnChgKey.Location = new System.Drawing.Point(607, 5);
            this.btnChgKey.Margin = new System.Windows.Forms.Padding(4);
            this.btnChgKey.Name = "btnChgKey";
            this.btnChgKey.Size = new System.Drawing.Size(65, 61);
            this.btnChgKey.TabIndex = 87;
            this.btnChgKey.Text = "修改";
            this.btnChgKey.UseVisualStyleBackColor = true;
            this.btnChgKey.Click += new System.EventHandler(this.btnChgKey_Click);
            // 
            // btnSaveEdit
            // 
            this.btnSaveEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveEdit.BackColor = System.Drawing.Color.LightCoral;
            this.btnSaveEdit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSaveEdit.Location = new System.Drawing.Point(841, 5);
            this.btnSaveEdit.Margin = new System.Windows.Forms.Padding(4);
            this.btnSaveEdit.Name = "btnSaveEdit";
            this.btnSaveEdit.Size = new System.Drawing.Size(97, 61);
            this.btnSaveEdit.TabIndex = 90;
            this.btnSaveEdit.Text = "儲存修改";
            this.btnSaveEdit.UseVisualStyleBackColor = false;
            this.btnSaveEdit.Visible = false;
            this.btnSaveEdit.Click += new System.EventHandler(this.btnSaveEdit_Click);
            // 
            // lbSymbolKey
            // 
            this.lbSymbolKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbSymbolKey.AutoSize = true;
            this.lbSymbolKey.Location = new System.Drawing.Point(16, 41);
            this.lbSymbolKey.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbSymbolKey.Name = "lbSymbolKey";
            this.lbSymbolKey.Size = new System.Drawing.Size(34, 16);
            this.lbSymbolKey.TabIndex = 82;
            this.lbSymbolKey.Text = "商品:";
            // 
            // lbAccRec
            // 
            this.lbAccRec.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbAccRec.AutoSize = true;
            this.lbAccRec.Location = new System.Drawing.Point(16, 9);
            this.lbAccRec.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbAccRec.Name = "lbAccRec";
            this.lbAccRec.Size = new System.Drawing.Size(34, 16);
            this.lbAccRec.TabIndex = 83;
            this.lbAccRec.Text = "帳號:";
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.HeaderText = "作業/訊息";
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.ReadOnly = true;
            this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dataGridViewButtonColumn1.Visible = false;
            this.dataGridViewButtonColumn1.Width = 110;
            // 
            // InventoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(954, 465);
            this.Controls.Add(this.dgvInventory);
            this.Controls.Add(this.pTop);
            this.Controls.Add(this.pBottom);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "InventoryForm";
            this.Text = "【證】庫存部位";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InventoryForm_FormClosing);
            this.Load += new System.EventHandler(this.InventoryForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInventory)).EndInit();
            this.pTop.ResumeLayout(false);
            this.pTop.PerformLayout();
            this.pBottom.ResumeLayout(false);
            this.pBottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvInventory;
        private System.Windows.Forms.Button btn_ChangeSetting;
        private System.Windows.Forms.Button btn_ClearZero;
        private System.Windows.Forms.Button btn_ModifyInventory;
        private System.Windows.Forms.Panel pTop;
        private System.Windows.Forms.Label lbInventoryUpdate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel pBottom;
        private System.Windows.Forms.Label lbInvKind;
        private System.Windows.Forms.TextBox tbSymbolKey;
        private System.Windows.Forms.ComboBox cbInvKind;
        private System.Windows.Forms.ComboBox cbAccRec;
        private System.Windows.Forms.Button btnGoto;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnChgKey;
        private System.Windows.Forms.Button btnSaveEdit;
        private System.Windows.Forms.Label lbSymbolKey;
        private System.Windows.Forms.Label lbAccRec;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbExitType;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Account;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Symbol;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Kind;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Side;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_Count;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_BookingCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_SwitchMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_SwitchTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_State;
        private System.Windows.Forms.DataGridViewButtonColumn dgvColumn_Message;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        private System.Windows.Forms.Button Test_Button;
    }
}
