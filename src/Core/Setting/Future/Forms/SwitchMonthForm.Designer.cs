namespace Core.Setting.Future.Forms
{
    partial class SwitchMonthForm
    {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tbSwitchTime = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvSwitchMonth = new Core.Setting.BindingDataGridView();
            this.dgvColumn_smBeginDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_smBeforeMonthSwitchDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_smNewSymbolYearMonth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSmCancel = new System.Windows.Forms.Button();
            this.btnSmSave = new System.Windows.Forms.Button();
            this.btnSmExport = new System.Windows.Forms.Button();
            this.cbSwitchMonthGroup = new System.Windows.Forms.ComboBox();
            this.btnSmImport = new System.Windows.Forms.Button();
            this.btnSmAdd = new System.Windows.Forms.Button();
            this.btnSmDelete = new System.Windows.Forms.Button();
            this.label28 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSiCancel = new System.Windows.Forms.Button();
            this.btnSiSave = new System.Windows.Forms.Button();
            this.dgvSwitchInventory = new Core.Setting.BindingDataGridView();
            this.dgvColumn_siAccount = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgvColumn_siSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_siMonthMode = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgvColumn_siSwtichMethod = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_siMarket = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_siSwitchTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbInventoryUpdateHalfAuto = new System.Windows.Forms.RadioButton();
            this.rbInventoryUpdateAuto = new System.Windows.Forms.RadioButton();
            this.btnCsCancel = new System.Windows.Forms.Button();
            this.btnCsSave = new System.Windows.Forms.Button();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewButtonColumn2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSwitchMonth)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSwitchInventory)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(237, 18);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(839, 595);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tbSwitchTime);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.dgvSwitchMonth);
            this.tabPage1.Controls.Add(this.btnSmCancel);
            this.tabPage1.Controls.Add(this.btnSmSave);
            this.tabPage1.Controls.Add(this.btnSmExport);
            this.tabPage1.Controls.Add(this.cbSwitchMonthGroup);
            this.tabPage1.Controls.Add(this.btnSmImport);
            this.tabPage1.Controls.Add(this.btnSmAdd);
            this.tabPage1.Controls.Add(this.btnSmDelete);
            this.tabPage1.Controls.Add(this.label28);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabPage1.Size = new System.Drawing.Size(831, 569);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "交易月份";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tbSwitchTime
            // 
            this.tbSwitchTime.Location = new System.Drawing.Point(699, 8);
            this.tbSwitchTime.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbSwitchTime.Name = "tbSwitchTime";
            this.tbSwitchTime.Size = new System.Drawing.Size(75, 23);
            this.tbSwitchTime.TabIndex = 41;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(518, 13);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(157, 16);
            this.label1.TabIndex = 40;
            this.label1.Text = "下單月份轉換時間(HH:mm):";
            // 
            // dgvSwitchMonth
            // 
            this.dgvSwitchMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSwitchMonth.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSwitchMonth.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_smBeginDate,
            this.dgvColumn_smBeforeMonthSwitchDate,
            this.dgvColumn_smNewSymbolYearMonth});
            this.dgvSwitchMonth.Location = new System.Drawing.Point(0, 43);
            this.dgvSwitchMonth.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dgvSwitchMonth.Name = "dgvSwitchMonth";
            this.dgvSwitchMonth.RowTemplate.Height = 24;
            this.dgvSwitchMonth.Size = new System.Drawing.Size(830, 463);
            this.dgvSwitchMonth.TabIndex = 39;
            // 
            // dgvColumn_smBeginDate
            // 
            this.dgvColumn_smBeginDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumn_smBeginDate.HeaderText = "新約交易起始日";
            this.dgvColumn_smBeginDate.Name = "dgvColumn_smBeginDate";
            // 
            // dgvColumn_smBeforeMonthSwitchDate
            // 
            this.dgvColumn_smBeforeMonthSwitchDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumn_smBeforeMonthSwitchDate.HeaderText = "舊約強迫轉倉日";
            this.dgvColumn_smBeforeMonthSwitchDate.Name = "dgvColumn_smBeforeMonthSwitchDate";
            this.dgvColumn_smBeforeMonthSwitchDate.ToolTipText = "yyyy/MM/dd";
            // 
            // dgvColumn_smNewSymbolYearMonth
            // 
            this.dgvColumn_smNewSymbolYearMonth.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumn_smNewSymbolYearMonth.HeaderText = "新倉年月";
            this.dgvColumn_smNewSymbolYearMonth.Name = "dgvColumn_smNewSymbolYearMonth";
            this.dgvColumn_smNewSymbolYearMonth.ToolTipText = "yyyy/MM";
            // 
            // btnSmCancel
            // 
            this.btnSmCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSmCancel.Enabled = false;
            this.btnSmCancel.Location = new System.Drawing.Point(412, 513);
            this.btnSmCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSmCancel.Name = "btnSmCancel";
            this.btnSmCancel.Size = new System.Drawing.Size(74, 36);
            this.btnSmCancel.TabIndex = 37;
            this.btnSmCancel.Text = "復原";
            this.btnSmCancel.UseVisualStyleBackColor = true;
            this.btnSmCancel.Click += new System.EventHandler(this.btnSmCancel_Click);
            // 
            // btnSmSave
            // 
            this.btnSmSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSmSave.Enabled = false;
            this.btnSmSave.Location = new System.Drawing.Point(331, 513);
            this.btnSmSave.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSmSave.Name = "btnSmSave";
            this.btnSmSave.Size = new System.Drawing.Size(74, 36);
            this.btnSmSave.TabIndex = 38;
            this.btnSmSave.Text = "儲存變更";
            this.btnSmSave.UseVisualStyleBackColor = true;
            this.btnSmSave.Click += new System.EventHandler(this.btnSmSave_Click);
            // 
            // btnSmExport
            // 
            this.btnSmExport.Location = new System.Drawing.Point(412, 8);
            this.btnSmExport.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSmExport.Name = "btnSmExport";
            this.btnSmExport.Size = new System.Drawing.Size(54, 27);
            this.btnSmExport.TabIndex = 36;
            this.btnSmExport.Text = "匯出";
            this.btnSmExport.UseVisualStyleBackColor = true;
            this.btnSmExport.Click += new System.EventHandler(this.btnSmExport_Click);
            // 
            // cbSwitchMonthGroup
            // 
            this.cbSwitchMonthGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSwitchMonthGroup.FormattingEnabled = true;
            this.cbSwitchMonthGroup.Location = new System.Drawing.Point(82, 8);
            this.cbSwitchMonthGroup.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cbSwitchMonthGroup.Name = "cbSwitchMonthGroup";
            this.cbSwitchMonthGroup.Size = new System.Drawing.Size(140, 24);
            this.cbSwitchMonthGroup.TabIndex = 32;
            this.cbSwitchMonthGroup.SelectedIndexChanged += new System.EventHandler(this.smGroupSelect_SelectedIndexChanged);
            // 
            // btnSmImport
            // 
            this.btnSmImport.Location = new System.Drawing.Point(351, 8);
            this.btnSmImport.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSmImport.Name = "btnSmImport";
            this.btnSmImport.Size = new System.Drawing.Size(54, 27);
            this.btnSmImport.TabIndex = 35;
            this.btnSmImport.Text = "匯入";
            this.btnSmImport.UseVisualStyleBackColor = true;
            this.btnSmImport.Click += new System.EventHandler(this.btnSmImport_Click);
            // 
            // btnSmAdd
            // 
            this.btnSmAdd.Location = new System.Drawing.Point(230, 8);
            this.btnSmAdd.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSmAdd.Name = "btnSmAdd";
            this.btnSmAdd.Size = new System.Drawing.Size(54, 27);
            this.btnSmAdd.TabIndex = 33;
            this.btnSmAdd.Text = "新增";
            this.btnSmAdd.UseVisualStyleBackColor = true;
            this.btnSmAdd.Click += new System.EventHandler(this.btnSmAdd_Click);
            // 
            // btnSmDelete
            // 
            this.btnSmDelete.Location = new System.Drawing.Point(290, 8);
            this.btnSmDelete.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSmDelete.Name = "btnSmDelete";
            this.btnSmDelete.Size = new System.Drawing.Size(54, 27);
            this.btnSmDelete.TabIndex = 34;
            this.btnSmDelete.Text = "刪除";
            this.btnSmDelete.UseVisualStyleBackColor = true;
            this.btnSmDelete.Click += new System.EventHandler(this.btnSmDelete_Click);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("新細明體", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label28.Location = new System.Drawing.Point(6, 12);
            this.label28.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(59, 13);
            this.label28.TabIndex = 31;
            this.label28.Text = "模組名稱";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.btnSiCancel);
            this.tabPage2.Controls.Add(this.btnSiSave);
            this.tabPage2.Controls.Add(this.dgvSwitchInventory);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabPage2.Size = new System.Drawing.Size(831, 569);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "轉倉設定";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(519, 495);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(258, 12);
            this.label2.TabIndex = 41;
            this.label2.Text = "※僅支援格式為\"商品.YYMM\"的期貨連續月商品";
            // 
            // btnSiCancel
            // 
            this.btnSiCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSiCancel.Enabled = false;
            this.btnSiCancel.Location = new System.Drawing.Point(414, 513);
            this.btnSiCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSiCancel.Name = "btnSiCancel";
            this.btnSiCancel.Size = new System.Drawing.Size(74, 36);
            this.btnSiCancel.TabIndex = 39;
            this.btnSiCancel.Text = "復原";
            this.btnSiCancel.UseVisualStyleBackColor = true;
            this.btnSiCancel.Click += new System.EventHandler(this.btnSiCancel_Click);
            // 
            // btnSiSave
            // 
            this.btnSiSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSiSave.Enabled = false;
            this.btnSiSave.Location = new System.Drawing.Point(334, 513);
            this.btnSiSave.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnSiSave.Name = "btnSiSave";
            this.btnSiSave.Size = new System.Drawing.Size(74, 36);
            this.btnSiSave.TabIndex = 40;
            this.btnSiSave.Text = "儲存變更";
            this.btnSiSave.UseVisualStyleBackColor = true;
            this.btnSiSave.Click += new System.EventHandler(this.btnSiSave_Click);
            // 
            // dgvSwitchInventory
            // 
            this.dgvSwitchInventory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSwitchInventory.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_siAccount,
            this.dgvColumn_siSymbol,
            this.dgvColumn_siMonthMode,
            this.dgvColumn_siSwtichMethod,
            this.dgvColumn_siMarket,
            this.dgvColumn_siSwitchTime});
            this.dgvSwitchInventory.Location = new System.Drawing.Point(7, 8);
            this.dgvSwitchInventory.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.dgvSwitchInventory.Name = "dgvSwitchInventory";
            this.dgvSwitchInventory.RowTemplate.Height = 24;
            this.dgvSwitchInventory.Size = new System.Drawing.Size(813, 483);
            this.dgvSwitchInventory.TabIndex = 0;
            this.dgvSwitchInventory.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvSwitchInventory_CellContentClick);
            // 
            // dgvColumn_siAccount
            // 
            this.dgvColumn_siAccount.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dgvColumn_siAccount.HeaderText = "帳號";
            this.dgvColumn_siAccount.Name = "dgvColumn_siAccount";
            this.dgvColumn_siAccount.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvColumn_siAccount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dgvColumn_siSymbol
            // 
            this.dgvColumn_siSymbol.HeaderText = "商品";
            this.dgvColumn_siSymbol.Name = "dgvColumn_siSymbol";
            // 
            // dgvColumn_siMonthMode
            // 
            this.dgvColumn_siMonthMode.HeaderText = "交易月份模組";
            this.dgvColumn_siMonthMode.Name = "dgvColumn_siMonthMode";
            this.dgvColumn_siMonthMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvColumn_siMonthMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dgvColumn_siSwtichMethod
            // 
            this.dgvColumn_siSwtichMethod.HeaderText = "轉倉方式";
            this.dgvColumn_siSwtichMethod.Name = "dgvColumn_siSwtichMethod";
            // 
            // dgvColumn_siMarket
            // 
            this.dgvColumn_siMarket.HeaderText = "商品市場";
            this.dgvColumn_siMarket.Name = "dgvColumn_siMarket";
            this.dgvColumn_siMarket.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dgvColumn_siSwitchTime
            // 
            dataGridViewCellStyle1.NullValue = null;
            this.dgvColumn_siSwitchTime.DefaultCellStyle = dataGridViewCellStyle1;
            this.dgvColumn_siSwitchTime.HeaderText = "轉倉時間";
            this.dgvColumn_siSwitchTime.Name = "dgvColumn_siSwitchTime";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox1);
            this.tabPage3.Controls.Add(this.btnCsCancel);
            this.tabPage3.Controls.Add(this.btnCsSave);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tabPage3.Size = new System.Drawing.Size(831, 569);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "庫存更新方式";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbInventoryUpdateHalfAuto);
            this.groupBox1.Controls.Add(this.rbInventoryUpdateAuto);
            this.groupBox1.Location = new System.Drawing.Point(33, 28);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.groupBox1.Size = new System.Drawing.Size(376, 99);
            this.groupBox1.TabIndex = 43;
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
            this.btnCsCancel.Location = new System.Drawing.Point(415, 516);
            this.btnCsCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCsCancel.Name = "btnCsCancel";
            this.btnCsCancel.Size = new System.Drawing.Size(74, 36);
            this.btnCsCancel.TabIndex = 41;
            this.btnCsCancel.Text = "復原";
            this.btnCsCancel.UseVisualStyleBackColor = true;
            this.btnCsCancel.Click += new System.EventHandler(this.btnCsCancel_Click);
            // 
            // btnCsSave
            // 
            this.btnCsSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnCsSave.Enabled = false;
            this.btnCsSave.Location = new System.Drawing.Point(335, 516);
            this.btnCsSave.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnCsSave.Name = "btnCsSave";
            this.btnCsSave.Size = new System.Drawing.Size(74, 36);
            this.btnCsSave.TabIndex = 42;
            this.btnCsSave.Text = "儲存變更";
            this.btnCsSave.UseVisualStyleBackColor = true;
            this.btnCsSave.Click += new System.EventHandler(this.btnCsSave_Click);
            // 
            // dataGridViewButtonColumn1
            // 
            this.dataGridViewButtonColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewButtonColumn1.HeaderText = "帳號";
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewButtonColumn2
            // 
            this.dataGridViewButtonColumn2.HeaderText = "交易月份模組";
            this.dataGridViewButtonColumn2.Name = "dataGridViewButtonColumn2";
            this.dataGridViewButtonColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewButtonColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // SwitchMonthForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(839, 595);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "SwitchMonthForm";
            this.Text = "【期】轉倉 及 庫存更新 設定";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SwitchMonthForm_FormClosing);
            this.Load += new System.EventHandler(this.SwitchMonthForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSwitchMonth)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSwitchInventory)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnSmExport;
        private System.Windows.Forms.ComboBox cbSwitchMonthGroup;
        private System.Windows.Forms.Button btnSmImport;
        private System.Windows.Forms.Button btnSmAdd;
        private System.Windows.Forms.Button btnSmDelete;
        private System.Windows.Forms.Label label28;
        private Core.Setting.BindingDataGridView dgvSwitchMonth;
        private System.Windows.Forms.Button btnSmCancel;
        private System.Windows.Forms.Button btnSmSave;
        private System.Windows.Forms.Button btnSiCancel;
        private System.Windows.Forms.Button btnSiSave;
        private Core.Setting.BindingDataGridView dgvSwitchInventory;
        private System.Windows.Forms.RadioButton rbInventoryUpdateHalfAuto;
        private System.Windows.Forms.RadioButton rbInventoryUpdateAuto;
        private System.Windows.Forms.Button btnCsCancel;
        private System.Windows.Forms.Button btnCsSave;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_smBeginDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_smBeforeMonthSwitchDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_smNewSymbolYearMonth;
        private System.Windows.Forms.DataGridViewButtonColumn dgvColumn_siAccount;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_siSymbol;
        private System.Windows.Forms.DataGridViewButtonColumn dgvColumn_siMonthMode;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_siSwtichMethod;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_siMarket;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_siSwitchTime;
        private System.Windows.Forms.TextBox tbSwitchTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        private System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn2;
        private System.Windows.Forms.Label label2;
    }
}
