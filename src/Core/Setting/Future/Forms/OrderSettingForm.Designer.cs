namespace Core.Setting.Future.Forms
{
    partial class OrderSettingForm
    {
        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.cbOrderSettingGroup = new System.Windows.Forms.ComboBox();
            this.btnOgModeAdd = new System.Windows.Forms.Button();
            this.btnOgModeDelete = new System.Windows.Forms.Button();
            this.btnOgModeInput = new System.Windows.Forms.Button();
            this.btnOgModeOutput = new System.Windows.Forms.Button();
            this.dgvColumn_oSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_oOrderSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_oMarket = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_oMarketOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_oLimitOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_oStopOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_oStopLimitOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_oWashTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_oAollowance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_oPreDeal = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvColumn_oAutoSpliteOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_oDayTrade = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvColumn_oMultiplePrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvOrderGroup = new Core.Setting.BindingDataGridView();
            this.label2 = new System.Windows.Forms.Label();
            this.dgvDefaultColumn_oSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvDefaultColumn_oOrderSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvDefaultColumn_oMarket = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvDefaultColumn_oMarketOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvDefaultColumn_oLimitOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvDefaultColumn_oStopOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvDefaultColumn_oStopLimitOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvDefaultColumn_oWashTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvDefaultColumn_oAollowance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvDefaultColumn_oPreDeal = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvDefaultColumn_oAutoSpliteOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvDefaultColumn_oDayTrade = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dgvDefaultColumn_oMultiplePrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvDefaultSetting = new System.Windows.Forms.DataGridView();
            this.AutoMarketOrder_CheckBox = new System.Windows.Forms.CheckBox();
            this.AutoMarketOrderTime_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.AutoMarketOrderMode_ComboBox = new System.Windows.Forms.ComboBox();
            this.AutoMarketTip_LinkLabel = new System.Windows.Forms.LinkLabel();
            this.NoResponse_CheckBox = new System.Windows.Forms.CheckBox();
            this.NoResponse_NumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.NoResponseTip_Button = new System.Windows.Forms.Button();
            this.btnOgSave = new System.Windows.Forms.Button();
            this.btnOgCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cbStrikePriceGroup = new System.Windows.Forms.ComboBox();
            this.btnSpgModeAdd = new System.Windows.Forms.Button();
            this.btnSpgModeDelete = new System.Windows.Forms.Button();
            this.btnSpgModeInput = new System.Windows.Forms.Button();
            this.btnSpgModeOutput = new System.Windows.Forms.Button();
            this.dgvColumn_StrikePrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvStrikePrice = new Core.Setting.BindingDataGridView();
            this.label4 = new System.Windows.Forms.Label();
            this.nExchMultiple = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.testPrice = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.testStep = new System.Windows.Forms.NumericUpDown();
            this.btnSpTest = new System.Windows.Forms.Button();
            this.testResult = new System.Windows.Forms.Label();
            this.btnSpSave = new System.Windows.Forms.Button();
            this.btnSpCancel = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.cbSymbolGroup = new System.Windows.Forms.ComboBox();
            this.btnSgModeAdd = new System.Windows.Forms.Button();
            this.btnSgModeDelete = new System.Windows.Forms.Button();
            this.btnSgModeInput = new System.Windows.Forms.Button();
            this.btnSgModeOutput = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.dgvColumn_BuySymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_BuyMarket = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_BuyMultiplePrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_BuyCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSymbolBuy = new Core.Setting.BindingDataGridView();
            this.label9 = new System.Windows.Forms.Label();
            this.dgvColumn_SellSymbol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_SellMarket = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_SellMultiplePrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvColumn_SellCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSymbolSell = new Core.Setting.BindingDataGridView();
            this.btnSySave = new System.Windows.Forms.Button();
            this.btnSyCancel = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.cbAccountGroup = new System.Windows.Forms.ComboBox();
            this.btnAgModeAdd = new System.Windows.Forms.Button();
            this.btnAgModeDelete = new System.Windows.Forms.Button();
            this.btnAgModeInput = new System.Windows.Forms.Button();
            this.btnAgModeOutput = new System.Windows.Forms.Button();
            this.dgvColumn_alAccount = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dgvColumn_alMarket = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvColumn_alQtyMultiple = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvAccountGroup = new Core.Setting.BindingDataGridView();
            this.btnOaSave = new System.Windows.Forms.Button();
            this.btnOaCancel = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrderGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDefaultSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStrikePrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSymbolBuy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSymbolSell)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccountGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutoMarketOrderTime_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NoResponse_NumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nExchMultiple)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.testStep)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1000, 520);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cbOrderSettingGroup);
            this.tabPage1.Controls.Add(this.btnOgModeAdd);
            this.tabPage1.Controls.Add(this.btnOgModeDelete);
            this.tabPage1.Controls.Add(this.btnOgModeInput);
            this.tabPage1.Controls.Add(this.btnOgModeOutput);
            this.tabPage1.Controls.Add(this.dgvOrderGroup);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.dgvDefaultSetting);
            this.tabPage1.Controls.Add(this.AutoMarketOrder_CheckBox);
            this.tabPage1.Controls.Add(this.AutoMarketOrderTime_NumericUpDown);
            this.tabPage1.Controls.Add(this.AutoMarketOrderMode_ComboBox);
            this.tabPage1.Controls.Add(this.AutoMarketTip_LinkLabel);
            this.tabPage1.Controls.Add(this.NoResponse_CheckBox);
            this.tabPage1.Controls.Add(this.NoResponse_NumericUpDown);
            this.tabPage1.Controls.Add(this.NoResponseTip_Button);
            this.tabPage1.Controls.Add(this.btnOgSave);
            this.tabPage1.Controls.Add(this.btnOgCancel);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(992, 491);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "下單模組";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.cbStrikePriceGroup);
            this.tabPage2.Controls.Add(this.btnSpgModeAdd);
            this.tabPage2.Controls.Add(this.btnSpgModeDelete);
            this.tabPage2.Controls.Add(this.btnSpgModeInput);
            this.tabPage2.Controls.Add(this.btnSpgModeOutput);
            this.tabPage2.Controls.Add(this.dgvStrikePrice);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.nExchMultiple);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.testPrice);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.testStep);
            this.tabPage2.Controls.Add(this.btnSpTest);
            this.tabPage2.Controls.Add(this.testResult);
            this.tabPage2.Controls.Add(this.btnSpSave);
            this.tabPage2.Controls.Add(this.btnSpCancel);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(992, 491);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "履約價模組";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.cbSymbolGroup);
            this.tabPage3.Controls.Add(this.btnSgModeAdd);
            this.tabPage3.Controls.Add(this.btnSgModeDelete);
            this.tabPage3.Controls.Add(this.btnSgModeInput);
            this.tabPage3.Controls.Add(this.btnSgModeOutput);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.dgvSymbolBuy);
            this.tabPage3.Controls.Add(this.label9);
            this.tabPage3.Controls.Add(this.dgvSymbolSell);
            this.tabPage3.Controls.Add(this.btnSySave);
            this.tabPage3.Controls.Add(this.btnSyCancel);
            this.tabPage3.Location = new System.Drawing.Point(4, 25);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(992, 491);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "商品模組";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label10);
            this.tabPage4.Controls.Add(this.cbAccountGroup);
            this.tabPage4.Controls.Add(this.btnAgModeAdd);
            this.tabPage4.Controls.Add(this.btnAgModeDelete);
            this.tabPage4.Controls.Add(this.btnAgModeInput);
            this.tabPage4.Controls.Add(this.btnAgModeOutput);
            this.tabPage4.Controls.Add(this.dgvAccountGroup);
            this.tabPage4.Controls.Add(this.btnOaSave);
            this.tabPage4.Controls.Add(this.btnOaCancel);
            this.tabPage4.Location = new System.Drawing.Point(4, 25);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(992, 491);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "帳號模組";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 12);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "模組名稱";
            this.label1.AutoSize = true;
            // 
            // cbOrderSettingGroup
            // 
            this.cbOrderSettingGroup.Location = new System.Drawing.Point(80, 8);
            this.cbOrderSettingGroup.Name = "cbOrderSettingGroup";
            this.cbOrderSettingGroup.Size = new System.Drawing.Size(200, 24);
            this.cbOrderSettingGroup.TabIndex = 1;
            this.cbOrderSettingGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderSettingGroup.FormattingEnabled = true;
            this.cbOrderSettingGroup.SelectedIndexChanged += new System.EventHandler(this.ogGroupSelect_SelectedIndexChanged);
            // 
            // btnOgModeAdd
            // 
            this.btnOgModeAdd.Location = new System.Drawing.Point(290, 6);
            this.btnOgModeAdd.Name = "btnOgModeAdd";
            this.btnOgModeAdd.Size = new System.Drawing.Size(64, 27);
            this.btnOgModeAdd.TabIndex = 2;
            this.btnOgModeAdd.Text = "新增";
            this.btnOgModeAdd.UseVisualStyleBackColor = true;
            this.btnOgModeAdd.Click += new System.EventHandler(this.btnOgModeAdd_Click);
            // 
            // btnOgModeDelete
            // 
            this.btnOgModeDelete.Location = new System.Drawing.Point(360, 6);
            this.btnOgModeDelete.Name = "btnOgModeDelete";
            this.btnOgModeDelete.Size = new System.Drawing.Size(64, 27);
            this.btnOgModeDelete.TabIndex = 3;
            this.btnOgModeDelete.Text = "刪除";
            this.btnOgModeDelete.UseVisualStyleBackColor = true;
            this.btnOgModeDelete.Click += new System.EventHandler(this.btnOgModeDelete_Click);
            // 
            // btnOgModeInput
            // 
            this.btnOgModeInput.Location = new System.Drawing.Point(430, 6);
            this.btnOgModeInput.Name = "btnOgModeInput";
            this.btnOgModeInput.Size = new System.Drawing.Size(64, 27);
            this.btnOgModeInput.TabIndex = 4;
            this.btnOgModeInput.Text = "匯入";
            this.btnOgModeInput.UseVisualStyleBackColor = true;
            this.btnOgModeInput.Click += new System.EventHandler(this.btnOgModeInput_Click);
            // 
            // btnOgModeOutput
            // 
            this.btnOgModeOutput.Location = new System.Drawing.Point(500, 6);
            this.btnOgModeOutput.Name = "btnOgModeOutput";
            this.btnOgModeOutput.Size = new System.Drawing.Size(64, 27);
            this.btnOgModeOutput.TabIndex = 5;
            this.btnOgModeOutput.Text = "匯出";
            this.btnOgModeOutput.UseVisualStyleBackColor = true;
            this.btnOgModeOutput.Click += new System.EventHandler(this.btnOgModeOutput_Click);
            // 
            // dgvColumn_oSymbol
            // 
            this.dgvColumn_oSymbol.HeaderText = "主圖代號";
            this.dgvColumn_oSymbol.Name = "dgvColumn_oSymbol";
            this.dgvColumn_oSymbol.DataPropertyName = "MasterSymbol";
            // 
            // dgvColumn_oOrderSymbol
            // 
            this.dgvColumn_oOrderSymbol.HeaderText = "下單商品";
            this.dgvColumn_oOrderSymbol.Name = "dgvColumn_oOrderSymbol";
            this.dgvColumn_oOrderSymbol.DataPropertyName = "OrderCode";
            // 
            // dgvColumn_oMarket
            // 
            this.dgvColumn_oMarket.HeaderText = "市場";
            this.dgvColumn_oMarket.Name = "dgvColumn_oMarket";
            this.dgvColumn_oMarket.DataPropertyName = "Market";
            // 
            // dgvColumn_oMarketOrder
            // 
            this.dgvColumn_oMarketOrder.HeaderText = "市價單";
            this.dgvColumn_oMarketOrder.Name = "dgvColumn_oMarketOrder";
            this.dgvColumn_oMarketOrder.DataPropertyName = "MarketOrder";
            // 
            // dgvColumn_oLimitOrder
            // 
            this.dgvColumn_oLimitOrder.HeaderText = "限價單";
            this.dgvColumn_oLimitOrder.Name = "dgvColumn_oLimitOrder";
            this.dgvColumn_oLimitOrder.DataPropertyName = "LimitOrder";
            // 
            // dgvColumn_oStopOrder
            // 
            this.dgvColumn_oStopOrder.HeaderText = "停止單";
            this.dgvColumn_oStopOrder.Name = "dgvColumn_oStopOrder";
            this.dgvColumn_oStopOrder.DataPropertyName = "StopOrder";
            // 
            // dgvColumn_oStopLimitOrder
            // 
            this.dgvColumn_oStopLimitOrder.HeaderText = "停止限價單";
            this.dgvColumn_oStopLimitOrder.Name = "dgvColumn_oStopLimitOrder";
            this.dgvColumn_oStopLimitOrder.DataPropertyName = "StopLimitOrder";
            // 
            // dgvColumn_oWashTime
            // 
            this.dgvColumn_oWashTime.HeaderText = "洗價時間";
            this.dgvColumn_oWashTime.Name = "dgvColumn_oWashTime";
            this.dgvColumn_oWashTime.DataPropertyName = "WashTime";
            // 
            // dgvColumn_oAollowance
            // 
            this.dgvColumn_oAollowance.HeaderText = "讓價點數";
            this.dgvColumn_oAollowance.Name = "dgvColumn_oAollowance";
            this.dgvColumn_oAollowance.DataPropertyName = "AllowancePoint";
            // 
            // dgvColumn_oPreDeal
            // 
            this.dgvColumn_oPreDeal.HeaderText = "預先成交";
            this.dgvColumn_oPreDeal.Name = "dgvColumn_oPreDeal";
            this.dgvColumn_oPreDeal.DataPropertyName = "PreDeal";
            // 
            // dgvColumn_oAutoSpliteOrder
            // 
            this.dgvColumn_oAutoSpliteOrder.HeaderText = "自動拆單";
            this.dgvColumn_oAutoSpliteOrder.Name = "dgvColumn_oAutoSpliteOrder";
            this.dgvColumn_oAutoSpliteOrder.DataPropertyName = "AutoSpliteOrder";
            // 
            // dgvColumn_oDayTrade
            // 
            this.dgvColumn_oDayTrade.HeaderText = "當沖";
            this.dgvColumn_oDayTrade.Name = "dgvColumn_oDayTrade";
            this.dgvColumn_oDayTrade.DataPropertyName = "DayTrade";
            // 
            // dgvColumn_oMultiplePrice
            // 
            this.dgvColumn_oMultiplePrice.HeaderText = "價格倍數";
            this.dgvColumn_oMultiplePrice.Name = "dgvColumn_oMultiplePrice";
            this.dgvColumn_oMultiplePrice.DataPropertyName = "MultiplePrice";
            // 
            // dgvOrderGroup
            // 
            this.dgvOrderGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.dgvOrderGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOrderGroup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_oSymbol,
            this.dgvColumn_oOrderSymbol,
            this.dgvColumn_oMarket,
            this.dgvColumn_oMarketOrder,
            this.dgvColumn_oLimitOrder,
            this.dgvColumn_oStopOrder,
            this.dgvColumn_oStopLimitOrder,
            this.dgvColumn_oWashTime,
            this.dgvColumn_oAollowance,
            this.dgvColumn_oPreDeal,
            this.dgvColumn_oAutoSpliteOrder,
            this.dgvColumn_oDayTrade,
            this.dgvColumn_oMultiplePrice});
            this.dgvOrderGroup.Location = new System.Drawing.Point(8, 40);
            this.dgvOrderGroup.Name = "dgvOrderGroup";
            this.dgvOrderGroup.RowTemplate.Height = 24;
            this.dgvOrderGroup.Size = new System.Drawing.Size(980, 250);
            this.dgvOrderGroup.TabIndex = 6;
            this.dgvOrderGroup.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvOrderGroup.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvOrderGroup_CellValidating);
            this.dgvOrderGroup.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvOrderGroup_UserDeletedRow);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 298);
            this.label2.Name = "label2";
            this.label2.TabIndex = 7;
            this.label2.Text = "預設設定";
            this.label2.AutoSize = true;
            // 
            // dgvDefaultColumn_oSymbol
            // 
            this.dgvDefaultColumn_oSymbol.HeaderText = "主圖代號";
            this.dgvDefaultColumn_oSymbol.Name = "dgvDefaultColumn_oSymbol";
            this.dgvDefaultColumn_oSymbol.DataPropertyName = "MasterSymbol";
            this.dgvDefaultColumn_oSymbol.ReadOnly = true;
            // 
            // dgvDefaultColumn_oOrderSymbol
            // 
            this.dgvDefaultColumn_oOrderSymbol.HeaderText = "下單商品";
            this.dgvDefaultColumn_oOrderSymbol.Name = "dgvDefaultColumn_oOrderSymbol";
            this.dgvDefaultColumn_oOrderSymbol.DataPropertyName = "OrderCode";
            this.dgvDefaultColumn_oOrderSymbol.ReadOnly = true;
            // 
            // dgvDefaultColumn_oMarket
            // 
            this.dgvDefaultColumn_oMarket.HeaderText = "市場";
            this.dgvDefaultColumn_oMarket.Name = "dgvDefaultColumn_oMarket";
            this.dgvDefaultColumn_oMarket.DataPropertyName = "Market";
            // 
            // dgvDefaultColumn_oMarketOrder
            // 
            this.dgvDefaultColumn_oMarketOrder.HeaderText = "市價單";
            this.dgvDefaultColumn_oMarketOrder.Name = "dgvDefaultColumn_oMarketOrder";
            this.dgvDefaultColumn_oMarketOrder.DataPropertyName = "MarketOrder";
            // 
            // dgvDefaultColumn_oLimitOrder
            // 
            this.dgvDefaultColumn_oLimitOrder.HeaderText = "限價單";
            this.dgvDefaultColumn_oLimitOrder.Name = "dgvDefaultColumn_oLimitOrder";
            this.dgvDefaultColumn_oLimitOrder.DataPropertyName = "LimitOrder";
            // 
            // dgvDefaultColumn_oStopOrder
            // 
            this.dgvDefaultColumn_oStopOrder.HeaderText = "停止單";
            this.dgvDefaultColumn_oStopOrder.Name = "dgvDefaultColumn_oStopOrder";
            this.dgvDefaultColumn_oStopOrder.DataPropertyName = "StopOrder";
            // 
            // dgvDefaultColumn_oStopLimitOrder
            // 
            this.dgvDefaultColumn_oStopLimitOrder.HeaderText = "停止限價單";
            this.dgvDefaultColumn_oStopLimitOrder.Name = "dgvDefaultColumn_oStopLimitOrder";
            this.dgvDefaultColumn_oStopLimitOrder.DataPropertyName = "StopLimitOrder";
            // 
            // dgvDefaultColumn_oWashTime
            // 
            this.dgvDefaultColumn_oWashTime.HeaderText = "洗價時間";
            this.dgvDefaultColumn_oWashTime.Name = "dgvDefaultColumn_oWashTime";
            this.dgvDefaultColumn_oWashTime.DataPropertyName = "WashTime";
            // 
            // dgvDefaultColumn_oAollowance
            // 
            this.dgvDefaultColumn_oAollowance.HeaderText = "讓價點數";
            this.dgvDefaultColumn_oAollowance.Name = "dgvDefaultColumn_oAollowance";
            this.dgvDefaultColumn_oAollowance.DataPropertyName = "AllowancePoint";
            // 
            // dgvDefaultColumn_oPreDeal
            // 
            this.dgvDefaultColumn_oPreDeal.HeaderText = "預先成交";
            this.dgvDefaultColumn_oPreDeal.Name = "dgvDefaultColumn_oPreDeal";
            this.dgvDefaultColumn_oPreDeal.DataPropertyName = "PreDeal";
            // 
            // dgvDefaultColumn_oAutoSpliteOrder
            // 
            this.dgvDefaultColumn_oAutoSpliteOrder.HeaderText = "自動拆單";
            this.dgvDefaultColumn_oAutoSpliteOrder.Name = "dgvDefaultColumn_oAutoSpliteOrder";
            this.dgvDefaultColumn_oAutoSpliteOrder.DataPropertyName = "AutoSpliteOrder";
            // 
            // dgvDefaultColumn_oDayTrade
            // 
            this.dgvDefaultColumn_oDayTrade.HeaderText = "當沖";
            this.dgvDefaultColumn_oDayTrade.Name = "dgvDefaultColumn_oDayTrade";
            this.dgvDefaultColumn_oDayTrade.DataPropertyName = "DayTrade";
            // 
            // dgvDefaultColumn_oMultiplePrice
            // 
            this.dgvDefaultColumn_oMultiplePrice.HeaderText = "價格倍數";
            this.dgvDefaultColumn_oMultiplePrice.Name = "dgvDefaultColumn_oMultiplePrice";
            this.dgvDefaultColumn_oMultiplePrice.DataPropertyName = "MultiplePrice";
            // 
            // dgvDefaultSetting
            // 
            this.dgvDefaultSetting.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.dgvDefaultSetting.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDefaultSetting.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvDefaultColumn_oSymbol,
            this.dgvDefaultColumn_oOrderSymbol,
            this.dgvDefaultColumn_oMarket,
            this.dgvDefaultColumn_oMarketOrder,
            this.dgvDefaultColumn_oLimitOrder,
            this.dgvDefaultColumn_oStopOrder,
            this.dgvDefaultColumn_oStopLimitOrder,
            this.dgvDefaultColumn_oWashTime,
            this.dgvDefaultColumn_oAollowance,
            this.dgvDefaultColumn_oPreDeal,
            this.dgvDefaultColumn_oAutoSpliteOrder,
            this.dgvDefaultColumn_oDayTrade,
            this.dgvDefaultColumn_oMultiplePrice});
            this.dgvDefaultSetting.Location = new System.Drawing.Point(8, 318);
            this.dgvDefaultSetting.Name = "dgvDefaultSetting";
            this.dgvDefaultSetting.RowTemplate.Height = 24;
            this.dgvDefaultSetting.Size = new System.Drawing.Size(980, 60);
            this.dgvDefaultSetting.TabIndex = 8;
            this.dgvDefaultSetting.AllowUserToAddRows = false;
            this.dgvDefaultSetting.AllowUserToDeleteRows = false;
            this.dgvDefaultSetting.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvDefaultSetting.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvOrderGroup_CellValidating);
            // 
            // AutoMarketOrder_CheckBox
            // 
            this.AutoMarketOrder_CheckBox.Location = new System.Drawing.Point(8, 392);
            this.AutoMarketOrder_CheckBox.Name = "AutoMarketOrder_CheckBox";
            this.AutoMarketOrder_CheckBox.Size = new System.Drawing.Size(190, 24);
            this.AutoMarketOrder_CheckBox.TabIndex = 9;
            this.AutoMarketOrder_CheckBox.Text = "讓價單逾時未成交(秒)";
            this.AutoMarketOrder_CheckBox.UseVisualStyleBackColor = true;
            this.AutoMarketOrder_CheckBox.CheckedChanged += new System.EventHandler(this.AutoMarketOrder_CheckBox_CheckedChanged);
            // 
            // AutoMarketOrderTime_NumericUpDown
            // 
            this.AutoMarketOrderTime_NumericUpDown.Location = new System.Drawing.Point(200, 392);
            this.AutoMarketOrderTime_NumericUpDown.Name = "AutoMarketOrderTime_NumericUpDown";
            this.AutoMarketOrderTime_NumericUpDown.Size = new System.Drawing.Size(60, 23);
            this.AutoMarketOrderTime_NumericUpDown.TabIndex = 10;
            this.AutoMarketOrderTime_NumericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.AutoMarketOrderTime_NumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.AutoMarketOrderTime_NumericUpDown.ValueChanged += new System.EventHandler(this.AutoMarketOrderTime_NumericUpDown_ValueChanged);
            // 
            // AutoMarketOrderMode_ComboBox
            // 
            this.AutoMarketOrderMode_ComboBox.Location = new System.Drawing.Point(270, 392);
            this.AutoMarketOrderMode_ComboBox.Name = "AutoMarketOrderMode_ComboBox";
            this.AutoMarketOrderMode_ComboBox.Size = new System.Drawing.Size(120, 24);
            this.AutoMarketOrderMode_ComboBox.TabIndex = 11;
            this.AutoMarketOrderMode_ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AutoMarketOrderMode_ComboBox.FormattingEnabled = true;
            this.AutoMarketOrderMode_ComboBox.SelectedIndexChanged += new System.EventHandler(this.AutoMarketOrderMode_ComboBox_SelectedIndexChanged);
            // 
            // AutoMarketTip_LinkLabel
            // 
            this.AutoMarketTip_LinkLabel.Location = new System.Drawing.Point(400, 396);
            this.AutoMarketTip_LinkLabel.Name = "AutoMarketTip_LinkLabel";
            this.AutoMarketTip_LinkLabel.Size = new System.Drawing.Size(40, 16);
            this.AutoMarketTip_LinkLabel.TabIndex = 12;
            this.AutoMarketTip_LinkLabel.Text = "說明";
            this.AutoMarketTip_LinkLabel.AutoSize = true;
            this.AutoMarketTip_LinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.AutoMarketTip_LinkLabel_LinkClicked);
            // 
            // NoResponse_CheckBox
            // 
            this.NoResponse_CheckBox.Location = new System.Drawing.Point(8, 424);
            this.NoResponse_CheckBox.Name = "NoResponse_CheckBox";
            this.NoResponse_CheckBox.Size = new System.Drawing.Size(190, 24);
            this.NoResponse_CheckBox.TabIndex = 13;
            this.NoResponse_CheckBox.Text = "委託無回應斷線(秒)";
            this.NoResponse_CheckBox.UseVisualStyleBackColor = true;
            this.NoResponse_CheckBox.CheckedChanged += new System.EventHandler(this.NoResponse_CheckBox_CheckedChanged);
            // 
            // NoResponse_NumericUpDown
            // 
            this.NoResponse_NumericUpDown.Location = new System.Drawing.Point(200, 424);
            this.NoResponse_NumericUpDown.Name = "NoResponse_NumericUpDown";
            this.NoResponse_NumericUpDown.Size = new System.Drawing.Size(60, 23);
            this.NoResponse_NumericUpDown.TabIndex = 14;
            this.NoResponse_NumericUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.NoResponse_NumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
            this.NoResponse_NumericUpDown.ValueChanged += new System.EventHandler(this.NoResponse_NumericUpDown_ValueChanged);
            // 
            // NoResponseTip_Button
            // 
            this.NoResponseTip_Button.Location = new System.Drawing.Point(270, 422);
            this.NoResponseTip_Button.Name = "NoResponseTip_Button";
            this.NoResponseTip_Button.Size = new System.Drawing.Size(64, 27);
            this.NoResponseTip_Button.TabIndex = 15;
            this.NoResponseTip_Button.Text = "說明";
            this.NoResponseTip_Button.UseVisualStyleBackColor = true;
            this.NoResponseTip_Button.Click += new System.EventHandler(this.NoResponseTip_Button_Click);
            // 
            // btnOgSave
            // 
            this.btnOgSave.Location = new System.Drawing.Point(820, 446);
            this.btnOgSave.Name = "btnOgSave";
            this.btnOgSave.Size = new System.Drawing.Size(74, 30);
            this.btnOgSave.TabIndex = 16;
            this.btnOgSave.Text = "儲存變更";
            this.btnOgSave.UseVisualStyleBackColor = true;
            this.btnOgSave.Click += new System.EventHandler(this.btnOgSave_Click);
            // 
            // btnOgCancel
            // 
            this.btnOgCancel.Location = new System.Drawing.Point(900, 446);
            this.btnOgCancel.Name = "btnOgCancel";
            this.btnOgCancel.Size = new System.Drawing.Size(74, 30);
            this.btnOgCancel.TabIndex = 17;
            this.btnOgCancel.Text = "復原";
            this.btnOgCancel.UseVisualStyleBackColor = true;
            this.btnOgCancel.Click += new System.EventHandler(this.btnOgCancel_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 12);
            this.label3.Name = "label3";
            this.label3.TabIndex = 18;
            this.label3.Text = "模組名稱";
            this.label3.AutoSize = true;
            // 
            // cbStrikePriceGroup
            // 
            this.cbStrikePriceGroup.Location = new System.Drawing.Point(80, 8);
            this.cbStrikePriceGroup.Name = "cbStrikePriceGroup";
            this.cbStrikePriceGroup.Size = new System.Drawing.Size(200, 24);
            this.cbStrikePriceGroup.TabIndex = 19;
            this.cbStrikePriceGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStrikePriceGroup.FormattingEnabled = true;
            this.cbStrikePriceGroup.SelectedIndexChanged += new System.EventHandler(this.spGroupSelect_SelectedIndexChanged);
            // 
            // btnSpgModeAdd
            // 
            this.btnSpgModeAdd.Location = new System.Drawing.Point(290, 6);
            this.btnSpgModeAdd.Name = "btnSpgModeAdd";
            this.btnSpgModeAdd.Size = new System.Drawing.Size(64, 27);
            this.btnSpgModeAdd.TabIndex = 20;
            this.btnSpgModeAdd.Text = "新增";
            this.btnSpgModeAdd.UseVisualStyleBackColor = true;
            this.btnSpgModeAdd.Click += new System.EventHandler(this.btnSpgModeAdd_Click);
            // 
            // btnSpgModeDelete
            // 
            this.btnSpgModeDelete.Location = new System.Drawing.Point(360, 6);
            this.btnSpgModeDelete.Name = "btnSpgModeDelete";
            this.btnSpgModeDelete.Size = new System.Drawing.Size(64, 27);
            this.btnSpgModeDelete.TabIndex = 21;
            this.btnSpgModeDelete.Text = "刪除";
            this.btnSpgModeDelete.UseVisualStyleBackColor = true;
            this.btnSpgModeDelete.Click += new System.EventHandler(this.btnSpgModeDelete_Click);
            // 
            // btnSpgModeInput
            // 
            this.btnSpgModeInput.Location = new System.Drawing.Point(430, 6);
            this.btnSpgModeInput.Name = "btnSpgModeInput";
            this.btnSpgModeInput.Size = new System.Drawing.Size(64, 27);
            this.btnSpgModeInput.TabIndex = 22;
            this.btnSpgModeInput.Text = "匯入";
            this.btnSpgModeInput.UseVisualStyleBackColor = true;
            this.btnSpgModeInput.Click += new System.EventHandler(this.btnSpgModeInput_Click);
            // 
            // btnSpgModeOutput
            // 
            this.btnSpgModeOutput.Location = new System.Drawing.Point(500, 6);
            this.btnSpgModeOutput.Name = "btnSpgModeOutput";
            this.btnSpgModeOutput.Size = new System.Drawing.Size(64, 27);
            this.btnSpgModeOutput.TabIndex = 23;
            this.btnSpgModeOutput.Text = "匯出";
            this.btnSpgModeOutput.UseVisualStyleBackColor = true;
            this.btnSpgModeOutput.Click += new System.EventHandler(this.btnSpgModeOutput_Click);
            // 
            // dgvColumn_StrikePrice
            // 
            this.dgvColumn_StrikePrice.HeaderText = "履約價";
            this.dgvColumn_StrikePrice.Name = "dgvColumn_StrikePrice";
            this.dgvColumn_StrikePrice.DataPropertyName = "Value";
            // 
            // dgvStrikePrice
            // 
            this.dgvStrikePrice.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.dgvStrikePrice.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvStrikePrice.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_StrikePrice});
            this.dgvStrikePrice.Location = new System.Drawing.Point(8, 40);
            this.dgvStrikePrice.Name = "dgvStrikePrice";
            this.dgvStrikePrice.RowTemplate.Height = 24;
            this.dgvStrikePrice.Size = new System.Drawing.Size(200, 440);
            this.dgvStrikePrice.TabIndex = 24;
            this.dgvStrikePrice.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvStrikePrice.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvStrikePrice_CellValidating);
            this.dgvStrikePrice.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvStrikePrice_UserDeletedRow);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(230, 44);
            this.label4.Name = "label4";
            this.label4.TabIndex = 25;
            this.label4.Text = "價格倍數";
            this.label4.AutoSize = true;
            // 
            // nExchMultiple
            // 
            this.nExchMultiple.Location = new System.Drawing.Point(360, 40);
            this.nExchMultiple.Name = "nExchMultiple";
            this.nExchMultiple.Size = new System.Drawing.Size(80, 23);
            this.nExchMultiple.TabIndex = 26;
            this.nExchMultiple.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.nExchMultiple.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(230, 90);
            this.label5.Name = "label5";
            this.label5.TabIndex = 27;
            this.label5.Text = "測試履約觸發價格";
            this.label5.AutoSize = true;
            // 
            // testPrice
            // 
            this.testPrice.Location = new System.Drawing.Point(360, 86);
            this.testPrice.Name = "testPrice";
            this.testPrice.Size = new System.Drawing.Size(100, 23);
            this.testPrice.TabIndex = 28;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(230, 120);
            this.label6.Name = "label6";
            this.label6.TabIndex = 29;
            this.label6.Text = "+/-檔數";
            this.label6.AutoSize = true;
            // 
            // testStep
            // 
            this.testStep.Location = new System.Drawing.Point(360, 116);
            this.testStep.Name = "testStep";
            this.testStep.Size = new System.Drawing.Size(80, 23);
            this.testStep.TabIndex = 30;
            this.testStep.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.testStep.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            // 
            // btnSpTest
            // 
            this.btnSpTest.Location = new System.Drawing.Point(470, 114);
            this.btnSpTest.Name = "btnSpTest";
            this.btnSpTest.Size = new System.Drawing.Size(64, 27);
            this.btnSpTest.TabIndex = 31;
            this.btnSpTest.Text = "測試";
            this.btnSpTest.UseVisualStyleBackColor = true;
            this.btnSpTest.Click += new System.EventHandler(this.btnSpTest_Click);
            // 
            // testResult
            // 
            this.testResult.Location = new System.Drawing.Point(230, 150);
            this.testResult.Name = "testResult";
            this.testResult.Size = new System.Drawing.Size(400, 90);
            this.testResult.TabIndex = 32;
            // 
            // btnSpSave
            // 
            this.btnSpSave.Location = new System.Drawing.Point(820, 446);
            this.btnSpSave.Name = "btnSpSave";
            this.btnSpSave.Size = new System.Drawing.Size(74, 30);
            this.btnSpSave.TabIndex = 33;
            this.btnSpSave.Text = "儲存變更";
            this.btnSpSave.UseVisualStyleBackColor = true;
            this.btnSpSave.Click += new System.EventHandler(this.btnSpSave_Click);
            // 
            // btnSpCancel
            // 
            this.btnSpCancel.Location = new System.Drawing.Point(900, 446);
            this.btnSpCancel.Name = "btnSpCancel";
            this.btnSpCancel.Size = new System.Drawing.Size(74, 30);
            this.btnSpCancel.TabIndex = 34;
            this.btnSpCancel.Text = "復原";
            this.btnSpCancel.UseVisualStyleBackColor = true;
            this.btnSpCancel.Click += new System.EventHandler(this.btnSpCancel_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 12);
            this.label7.Name = "label7";
            this.label7.TabIndex = 35;
            this.label7.Text = "模組名稱";
            this.label7.AutoSize = true;
            // 
            // cbSymbolGroup
            // 
            this.cbSymbolGroup.Location = new System.Drawing.Point(80, 8);
            this.cbSymbolGroup.Name = "cbSymbolGroup";
            this.cbSymbolGroup.Size = new System.Drawing.Size(200, 24);
            this.cbSymbolGroup.TabIndex = 36;
            this.cbSymbolGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSymbolGroup.FormattingEnabled = true;
            this.cbSymbolGroup.SelectedIndexChanged += new System.EventHandler(this.syGroupSelect_SelectedIndexChanged);
            // 
            // btnSgModeAdd
            // 
            this.btnSgModeAdd.Location = new System.Drawing.Point(290, 6);
            this.btnSgModeAdd.Name = "btnSgModeAdd";
            this.btnSgModeAdd.Size = new System.Drawing.Size(64, 27);
            this.btnSgModeAdd.TabIndex = 37;
            this.btnSgModeAdd.Text = "新增";
            this.btnSgModeAdd.UseVisualStyleBackColor = true;
            this.btnSgModeAdd.Click += new System.EventHandler(this.btnSgModeAdd_Click);
            // 
            // btnSgModeDelete
            // 
            this.btnSgModeDelete.Location = new System.Drawing.Point(360, 6);
            this.btnSgModeDelete.Name = "btnSgModeDelete";
            this.btnSgModeDelete.Size = new System.Drawing.Size(64, 27);
            this.btnSgModeDelete.TabIndex = 38;
            this.btnSgModeDelete.Text = "刪除";
            this.btnSgModeDelete.UseVisualStyleBackColor = true;
            this.btnSgModeDelete.Click += new System.EventHandler(this.btnSgModeDelete_Click);
            // 
            // btnSgModeInput
            // 
            this.btnSgModeInput.Location = new System.Drawing.Point(430, 6);
            this.btnSgModeInput.Name = "btnSgModeInput";
            this.btnSgModeInput.Size = new System.Drawing.Size(64, 27);
            this.btnSgModeInput.TabIndex = 39;
            this.btnSgModeInput.Text = "匯入";
            this.btnSgModeInput.UseVisualStyleBackColor = true;
            this.btnSgModeInput.Click += new System.EventHandler(this.btnSgModeInput_Click);
            // 
            // btnSgModeOutput
            // 
            this.btnSgModeOutput.Location = new System.Drawing.Point(500, 6);
            this.btnSgModeOutput.Name = "btnSgModeOutput";
            this.btnSgModeOutput.Size = new System.Drawing.Size(64, 27);
            this.btnSgModeOutput.TabIndex = 40;
            this.btnSgModeOutput.Text = "匯出";
            this.btnSgModeOutput.UseVisualStyleBackColor = true;
            this.btnSgModeOutput.Click += new System.EventHandler(this.btnSgModeOutput_Click);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 44);
            this.label8.Name = "label8";
            this.label8.TabIndex = 41;
            this.label8.Text = "買進";
            this.label8.AutoSize = true;
            // 
            // dgvColumn_BuySymbol
            // 
            this.dgvColumn_BuySymbol.HeaderText = "商品";
            this.dgvColumn_BuySymbol.Name = "dgvColumn_BuySymbol";
            this.dgvColumn_BuySymbol.DataPropertyName = "Symbol";
            // 
            // dgvColumn_BuyMarket
            // 
            this.dgvColumn_BuyMarket.HeaderText = "市場";
            this.dgvColumn_BuyMarket.Name = "dgvColumn_BuyMarket";
            this.dgvColumn_BuyMarket.DataPropertyName = "Market";
            // 
            // dgvColumn_BuyMultiplePrice
            // 
            this.dgvColumn_BuyMultiplePrice.HeaderText = "價格倍數";
            this.dgvColumn_BuyMultiplePrice.Name = "dgvColumn_BuyMultiplePrice";
            this.dgvColumn_BuyMultiplePrice.DataPropertyName = "MultiplePrice";
            // 
            // dgvColumn_BuyCount
            // 
            this.dgvColumn_BuyCount.HeaderText = "下單數量";
            this.dgvColumn_BuyCount.Name = "dgvColumn_BuyCount";
            this.dgvColumn_BuyCount.DataPropertyName = "Quantity";
            // 
            // dgvSymbolBuy
            // 
            this.dgvSymbolBuy.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.dgvSymbolBuy.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSymbolBuy.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_BuySymbol,
            this.dgvColumn_BuyMarket,
            this.dgvColumn_BuyMultiplePrice,
            this.dgvColumn_BuyCount});
            this.dgvSymbolBuy.Location = new System.Drawing.Point(8, 64);
            this.dgvSymbolBuy.Name = "dgvSymbolBuy";
            this.dgvSymbolBuy.RowTemplate.Height = 24;
            this.dgvSymbolBuy.Size = new System.Drawing.Size(480, 370);
            this.dgvSymbolBuy.TabIndex = 42;
            this.dgvSymbolBuy.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvSymbolBuy.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvSymbol_CellValidating);
            this.dgvSymbolBuy.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvSymbol_UserDeletedRow);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(500, 44);
            this.label9.Name = "label9";
            this.label9.TabIndex = 43;
            this.label9.Text = "放空";
            this.label9.AutoSize = true;
            // 
            // dgvColumn_SellSymbol
            // 
            this.dgvColumn_SellSymbol.HeaderText = "商品";
            this.dgvColumn_SellSymbol.Name = "dgvColumn_SellSymbol";
            this.dgvColumn_SellSymbol.DataPropertyName = "Symbol";
            // 
            // dgvColumn_SellMarket
            // 
            this.dgvColumn_SellMarket.HeaderText = "市場";
            this.dgvColumn_SellMarket.Name = "dgvColumn_SellMarket";
            this.dgvColumn_SellMarket.DataPropertyName = "Market";
            // 
            // dgvColumn_SellMultiplePrice
            // 
            this.dgvColumn_SellMultiplePrice.HeaderText = "價格倍數";
            this.dgvColumn_SellMultiplePrice.Name = "dgvColumn_SellMultiplePrice";
            this.dgvColumn_SellMultiplePrice.DataPropertyName = "MultiplePrice";
            // 
            // dgvColumn_SellCount
            // 
            this.dgvColumn_SellCount.HeaderText = "下單數量";
            this.dgvColumn_SellCount.Name = "dgvColumn_SellCount";
            this.dgvColumn_SellCount.DataPropertyName = "Quantity";
            // 
            // dgvSymbolSell
            // 
            this.dgvSymbolSell.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.dgvSymbolSell.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSymbolSell.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_SellSymbol,
            this.dgvColumn_SellMarket,
            this.dgvColumn_SellMultiplePrice,
            this.dgvColumn_SellCount});
            this.dgvSymbolSell.Location = new System.Drawing.Point(500, 64);
            this.dgvSymbolSell.Name = "dgvSymbolSell";
            this.dgvSymbolSell.RowTemplate.Height = 24;
            this.dgvSymbolSell.Size = new System.Drawing.Size(480, 370);
            this.dgvSymbolSell.TabIndex = 44;
            this.dgvSymbolSell.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvSymbolSell.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvSymbol_CellValidating);
            this.dgvSymbolSell.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvSymbol_UserDeletedRow);
            // 
            // btnSySave
            // 
            this.btnSySave.Location = new System.Drawing.Point(820, 446);
            this.btnSySave.Name = "btnSySave";
            this.btnSySave.Size = new System.Drawing.Size(74, 30);
            this.btnSySave.TabIndex = 45;
            this.btnSySave.Text = "儲存變更";
            this.btnSySave.UseVisualStyleBackColor = true;
            this.btnSySave.Click += new System.EventHandler(this.btnSySave_Click);
            // 
            // btnSyCancel
            // 
            this.btnSyCancel.Location = new System.Drawing.Point(900, 446);
            this.btnSyCancel.Name = "btnSyCancel";
            this.btnSyCancel.Size = new System.Drawing.Size(74, 30);
            this.btnSyCancel.TabIndex = 46;
            this.btnSyCancel.Text = "復原";
            this.btnSyCancel.UseVisualStyleBackColor = true;
            this.btnSyCancel.Click += new System.EventHandler(this.btnSyCancel_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 12);
            this.label10.Name = "label10";
            this.label10.TabIndex = 47;
            this.label10.Text = "模組名稱";
            this.label10.AutoSize = true;
            // 
            // cbAccountGroup
            // 
            this.cbAccountGroup.Location = new System.Drawing.Point(80, 8);
            this.cbAccountGroup.Name = "cbAccountGroup";
            this.cbAccountGroup.Size = new System.Drawing.Size(200, 24);
            this.cbAccountGroup.TabIndex = 48;
            this.cbAccountGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAccountGroup.FormattingEnabled = true;
            this.cbAccountGroup.SelectedIndexChanged += new System.EventHandler(this.oaGroupSelect_SelectedIndexChanged);
            // 
            // btnAgModeAdd
            // 
            this.btnAgModeAdd.Location = new System.Drawing.Point(290, 6);
            this.btnAgModeAdd.Name = "btnAgModeAdd";
            this.btnAgModeAdd.Size = new System.Drawing.Size(64, 27);
            this.btnAgModeAdd.TabIndex = 49;
            this.btnAgModeAdd.Text = "新增";
            this.btnAgModeAdd.UseVisualStyleBackColor = true;
            this.btnAgModeAdd.Click += new System.EventHandler(this.btnAgModeAdd_Click);
            // 
            // btnAgModeDelete
            // 
            this.btnAgModeDelete.Location = new System.Drawing.Point(360, 6);
            this.btnAgModeDelete.Name = "btnAgModeDelete";
            this.btnAgModeDelete.Size = new System.Drawing.Size(64, 27);
            this.btnAgModeDelete.TabIndex = 50;
            this.btnAgModeDelete.Text = "刪除";
            this.btnAgModeDelete.UseVisualStyleBackColor = true;
            this.btnAgModeDelete.Click += new System.EventHandler(this.btnAgModeDelete_Click);
            // 
            // btnAgModeInput
            // 
            this.btnAgModeInput.Location = new System.Drawing.Point(430, 6);
            this.btnAgModeInput.Name = "btnAgModeInput";
            this.btnAgModeInput.Size = new System.Drawing.Size(64, 27);
            this.btnAgModeInput.TabIndex = 51;
            this.btnAgModeInput.Text = "匯入";
            this.btnAgModeInput.UseVisualStyleBackColor = true;
            this.btnAgModeInput.Click += new System.EventHandler(this.btnAgModeInput_Click);
            // 
            // btnAgModeOutput
            // 
            this.btnAgModeOutput.Location = new System.Drawing.Point(500, 6);
            this.btnAgModeOutput.Name = "btnAgModeOutput";
            this.btnAgModeOutput.Size = new System.Drawing.Size(64, 27);
            this.btnAgModeOutput.TabIndex = 52;
            this.btnAgModeOutput.Text = "匯出";
            this.btnAgModeOutput.UseVisualStyleBackColor = true;
            this.btnAgModeOutput.Click += new System.EventHandler(this.btnAgModeOutput_Click);
            // 
            // dgvColumn_alAccount
            // 
            this.dgvColumn_alAccount.HeaderText = "帳號";
            this.dgvColumn_alAccount.Name = "dgvColumn_alAccount";
            this.dgvColumn_alAccount.DataPropertyName = "Account";
            // 
            // dgvColumn_alMarket
            // 
            this.dgvColumn_alMarket.HeaderText = "市場";
            this.dgvColumn_alMarket.Name = "dgvColumn_alMarket";
            this.dgvColumn_alMarket.DataPropertyName = "Market";
            // 
            // dgvColumn_alQtyMultiple
            // 
            this.dgvColumn_alQtyMultiple.HeaderText = "數量倍數";
            this.dgvColumn_alQtyMultiple.Name = "dgvColumn_alQtyMultiple";
            this.dgvColumn_alQtyMultiple.DataPropertyName = "Multiple";
            // 
            // dgvAccountGroup
            // 
            this.dgvAccountGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.dgvAccountGroup.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAccountGroup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgvColumn_alAccount,
            this.dgvColumn_alMarket,
            this.dgvColumn_alQtyMultiple});
            this.dgvAccountGroup.Location = new System.Drawing.Point(8, 40);
            this.dgvAccountGroup.Name = "dgvAccountGroup";
            this.dgvAccountGroup.RowTemplate.Height = 24;
            this.dgvAccountGroup.Size = new System.Drawing.Size(600, 400);
            this.dgvAccountGroup.TabIndex = 53;
            this.dgvAccountGroup.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgv_CellBeginEdit);
            this.dgvAccountGroup.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvAccountGroup_CellContentClick);
            this.dgvAccountGroup.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvAccountGroup_CellValidating);
            this.dgvAccountGroup.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvAccountGroup_UserDeletedRow);
            // 
            // btnOaSave
            // 
            this.btnOaSave.Location = new System.Drawing.Point(820, 446);
            this.btnOaSave.Name = "btnOaSave";
            this.btnOaSave.Size = new System.Drawing.Size(74, 30);
            this.btnOaSave.TabIndex = 54;
            this.btnOaSave.Text = "儲存變更";
            this.btnOaSave.UseVisualStyleBackColor = true;
            this.btnOaSave.Click += new System.EventHandler(this.btnOaSave_Click);
            // 
            // btnOaCancel
            // 
            this.btnOaCancel.Location = new System.Drawing.Point(900, 446);
            this.btnOaCancel.Name = "btnOaCancel";
            this.btnOaCancel.Size = new System.Drawing.Size(74, 30);
            this.btnOaCancel.TabIndex = 55;
            this.btnOaCancel.Text = "復原";
            this.btnOaCancel.UseVisualStyleBackColor = true;
            this.btnOaCancel.Click += new System.EventHandler(this.btnOaCancel_Click);
            // 
            // OrderSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 520);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("微軟正黑體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.Name = "OrderSettingForm";
            this.Text = "【期】下單設定";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OrderSettingForm_FormClosing);
            this.Load += new System.EventHandler(this.OrderSettingForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOrderGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDefaultSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvStrikePrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSymbolBuy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSymbolSell)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAccountGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AutoMarketOrderTime_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NoResponse_NumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nExchMultiple)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.testStep)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbOrderSettingGroup;
        private System.Windows.Forms.Button btnOgModeAdd;
        private System.Windows.Forms.Button btnOgModeDelete;
        private System.Windows.Forms.Button btnOgModeInput;
        private System.Windows.Forms.Button btnOgModeOutput;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_oSymbol;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_oOrderSymbol;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_oMarket;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_oMarketOrder;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_oLimitOrder;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_oStopOrder;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_oStopLimitOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_oWashTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_oAollowance;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvColumn_oPreDeal;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_oAutoSpliteOrder;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvColumn_oDayTrade;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_oMultiplePrice;
        private Core.Setting.BindingDataGridView dgvOrderGroup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvDefaultColumn_oSymbol;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvDefaultColumn_oOrderSymbol;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvDefaultColumn_oMarket;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvDefaultColumn_oMarketOrder;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvDefaultColumn_oLimitOrder;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvDefaultColumn_oStopOrder;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvDefaultColumn_oStopLimitOrder;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvDefaultColumn_oWashTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvDefaultColumn_oAollowance;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvDefaultColumn_oPreDeal;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvDefaultColumn_oAutoSpliteOrder;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dgvDefaultColumn_oDayTrade;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvDefaultColumn_oMultiplePrice;
        private System.Windows.Forms.DataGridView dgvDefaultSetting;
        private System.Windows.Forms.CheckBox AutoMarketOrder_CheckBox;
        private System.Windows.Forms.NumericUpDown AutoMarketOrderTime_NumericUpDown;
        private System.Windows.Forms.ComboBox AutoMarketOrderMode_ComboBox;
        private System.Windows.Forms.LinkLabel AutoMarketTip_LinkLabel;
        private System.Windows.Forms.CheckBox NoResponse_CheckBox;
        private System.Windows.Forms.NumericUpDown NoResponse_NumericUpDown;
        private System.Windows.Forms.Button NoResponseTip_Button;
        private System.Windows.Forms.Button btnOgSave;
        private System.Windows.Forms.Button btnOgCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbStrikePriceGroup;
        private System.Windows.Forms.Button btnSpgModeAdd;
        private System.Windows.Forms.Button btnSpgModeDelete;
        private System.Windows.Forms.Button btnSpgModeInput;
        private System.Windows.Forms.Button btnSpgModeOutput;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_StrikePrice;
        private Core.Setting.BindingDataGridView dgvStrikePrice;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nExchMultiple;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox testPrice;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown testStep;
        private System.Windows.Forms.Button btnSpTest;
        private System.Windows.Forms.Label testResult;
        private System.Windows.Forms.Button btnSpSave;
        private System.Windows.Forms.Button btnSpCancel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbSymbolGroup;
        private System.Windows.Forms.Button btnSgModeAdd;
        private System.Windows.Forms.Button btnSgModeDelete;
        private System.Windows.Forms.Button btnSgModeInput;
        private System.Windows.Forms.Button btnSgModeOutput;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_BuySymbol;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_BuyMarket;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_BuyMultiplePrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_BuyCount;
        private Core.Setting.BindingDataGridView dgvSymbolBuy;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_SellSymbol;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_SellMarket;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_SellMultiplePrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgvColumn_SellCount;
        private Core.Setting.BindingDataGridView dgvSymbolSell;
        private System.Windows.Forms.Button btnSySave;
        private System.Windows.Forms.Button btnSyCancel;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button btnAgModeAdd;
        private System.Windows.Forms.Button btnAgModeDelete;
        private System.Windows.Forms.Button btnAgModeInput;
        private System.Windows.Forms.Button btnAgModeOutput;
        private System.Windows.Forms.DataGridViewComboBoxColumn dgvColumn_alMarket;
        private Core.Setting.BindingDataGridView dgvAccountGroup;
        private System.Windows.Forms.Button btnOaSave;
        private System.Windows.Forms.Button btnOaCancel;
    }
}
