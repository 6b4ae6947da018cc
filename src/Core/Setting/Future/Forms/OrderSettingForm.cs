/*
 * Edits four kinds of stored trading modes in one tabbed window: order groups, strike-price lists,
 * symbol groups and account groups, all taken from the FutureSetting passed to the constructor.
 * Each tab copies its stored dictionary into a BindingList of view models. The group picked in a
 * combo box is shown through BindingSource-backed grids. Saving clears and rebuilds the stored
 * dictionary from the view models before SaveSetting runs. Each tab has a dirty flag tied to its
 * save and cancel buttons: PropertyChanged, AddingNew and row deletion set it, and every load or
 * write clears it. Bindings are made in the constructor and data is loaded only in the Load event,
 * while closing or exporting first offers to write and save every dirty tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.BaseBroker;
using Core.GlobalData;
using Core.Setting.OrderAccount;
using Core.Setting.OrderGroupList;
using Core.Setting.SymbolGroup;
using DataTable = System.Data.DataTable;
using Core.Setting.Future.StrikePrice;
using ExtLib.DataObject;

namespace Core.Setting.Future.Forms
{
    public partial class OrderSettingForm : Form
    {
        #region 變數宣告
        /// <summary> 下單設定所屬的期貨設定 </summary>
        private FutureSetting _setting;
        /// <summary> 下單模組 </summary>
        private OrderGroupList.OrderGroupList _orderGroupList;
        /// <summary> 履約價模組 </summary>
        private StrikePriceModeGroup _strikePriceModeList;
        /// <summary> 商品模組 </summary>
        private SymbolGroupList _symbolGroupList;

        /// <summary> 帳號列表 </summary>
        private BindingList<string> _accountList = new BindingList<string>();
        /// <summary>
        /// One view model per stored order group. The combo box lists these, and the two order
        /// grids show the selected one's Settings and DefaultSetting lists. LoadOrderGroupSetting
        /// fills it from _orderGroupList and WriteOrderGroupSetting copies it back.
        /// </summary>
        private BindingList<OrderGroupViewModel> _orderGroupModels = new BindingList<OrderGroupViewModel>();
        /// <summary>
        /// Strike-price groups as view models, edited apart from the stored StrikePriceModeGroup
        /// until WriteStrikePriceGroupSetting copies them back.
        /// </summary>
        private BindingList<StrikePriceGroupViewModel> _strikeGroupModels = new BindingList<StrikePriceGroupViewModel>();
        /// <summary>
        /// Symbol groups, each holding a buy list and a sell-short list shown in two separate
        /// grids.
        /// </summary>
        private BindingList<SymbolGroupViewModel> _symbolGroupModels = new BindingList<SymbolGroupViewModel>();
        /// <summary>
        /// Account groups, each a list of account rows that is written back keyed by account.
        /// </summary>
        private BindingList<AccountGroupViewModel> _accountGroupModels = new BindingList<AccountGroupViewModel>();

        /// <summary>
        /// One BindingSource per grid. While no group is selected, each keeps only its row type;
        /// SetGridList points it at the selected group's list. dgvSymbolBuy and dgvSymbolSell use
        /// separate sources over the two lists of the same group.
        /// </summary>
        private BindingSource _dgvOrderGroupSource = new BindingSource();
        private BindingSource _dgvDefaultSettingSource = new BindingSource();
        private BindingSource _dgvStrikePriceSource = new BindingSource();
        private BindingSource _dgvSymbolBuySource = new BindingSource();
        private BindingSource _dgvSymbolSellSource = new BindingSource();
        private BindingSource _dgvAccountGroupSource = new BindingSource();

        /// <summary> 帳號欄位的選單 </summary>
        private ContextMenuStrip _cellMenu = new ContextMenuStrip();

        /// <summary>
        /// Backing fields for the four per-tab dirty flags. Set them only through the matching
        /// properties below, which also enable or disable that tab's save and cancel buttons.
        /// </summary>
        private bool _isOrderGroupSettingChanged;
        private bool _isStrikePriceSettingChanged;
        private bool _isSymbolGroupSettingChanged;
        private bool _isAccountGroupSettingChanged;
        /// <summary> 正在把所選的下單模組填入選項控制項 </summary>
        private bool _isReadingOrderGroup;
        #endregion

        #region 封裝
        /// <summary> 各頁的儲存與復原按鈕只在該頁有異動時可按 </summary>
        private bool _IsOrderGroupSettingChanged
        {
            get { return _isOrderGroupSettingChanged; }
            // One chained assignment keeps the field and both buttons in step. After a write or
            // load clears the flag, save and cancel stay greyed until the next edit.
            set { _isOrderGroupSettingChanged = btnOgSave.Enabled = btnOgCancel.Enabled = value; }
        }

        private bool _IsStrikePriceSettingChanged
        {
            get { return _isStrikePriceSettingChanged; }
            set { _isStrikePriceSettingChanged = btnSpSave.Enabled = btnSpCancel.Enabled = value; }
        }

        private bool _IsSymbolGroupSettingChanged
        {
            get { return _isSymbolGroupSettingChanged; }
            set { _isSymbolGroupSettingChanged = btnSySave.Enabled = btnSyCancel.Enabled = value; }
        }

        private bool _IsAccountGroupSettingChanged
        {
            get { return _isAccountGroupSettingChanged; }
            set { _isAccountGroupSettingChanged = btnOaSave.Enabled = btnOaCancel.Enabled = value; }
        }
        #endregion

        #region Common
        /// <summary>
        /// Keeps references to the four stored lists of setting, and the write methods clear and
        /// refill those same objects, so every holder of this FutureSetting sees the result.
        /// Controls exist only after InitializeComponent, so every binding follows it. No data is
        /// read here: the four load methods run from the Load handler.
        /// </summary>
        public OrderSettingForm(FutureSetting setting)
        {
            _setting = setting;

            // These fields must be filled before any load or write runs. The write and import code
            // calls Clear and Add on these objects rather than replacing them.
            _orderGroupList = _setting.OrderGroupList;
            _strikePriceModeList = _setting.StrikePriceModeGroup;
            _symbolGroupList = _setting.SymbolGroupList;
            _orderAccountGroupList = _setting.OrderAccountGroupList;

            InitializeComponent();

            // Each group combo box shows and keys groups by Name, which AddAccountGroupViewModel
            // relies on when it selects through SelectedValue.
            BindGroupComboBox(cbOrderSettingGroup, _orderGroupModels);
            BindGroupComboBox(cbStrikePriceGroup, _strikeGroupModels);
            BindGroupComboBox(cbSymbolGroup, _symbolGroupModels);
            BindGroupComboBox(cbAccountGroup, _accountGroupModels);

            // Only grids whose rows the user can add get an AddingNew handler. dgvDefaultSetting
            // passes null because CreateOrderGroupViewModel creates its single row.
            BindGrid<OrderSettingViewModel>(dgvOrderGroup, _dgvOrderGroupSource, OnOrderSettingAddingNew);
            BindGrid<OrderSettingViewModel>(dgvDefaultSetting, _dgvDefaultSettingSource, null);
            BindGrid<StructContent<double>>(dgvStrikePrice, _dgvStrikePriceSource, OnStrikePriceSourceAddingNew);
            BindGrid<SymbolSettingViewModel>(dgvSymbolBuy, _dgvSymbolBuySource, OnSymbolSettingAddingNew);
            BindGrid<SymbolSettingViewModel>(dgvSymbolSell, _dgvSymbolSellSource, OnSymbolSettingAddingNew);
            BindGrid<AccountSettingViewModel>(dgvAccountGroup, _dgvAccountGroupSource, OnAccountGroupAddingNew);

            // The market columns of the order, default, buy, sell and account grids all list
            // MarketType values. EnumItems is called again for each column, so no two columns
            // share one item list.
            BindEnumColumns<MarketType>(dgvColumn_oMarket, dgvDefaultColumn_oMarket, dgvColumn_BuyMarket, dgvColumn_SellMarket, dgvColumn_alMarket);
            BindEnumColumns<MarketOrderType>(dgvColumn_oMarketOrder, dgvDefaultColumn_oMarketOrder);
            BindEnumColumns<LimitOrderType>(dgvColumn_oLimitOrder, dgvDefaultColumn_oLimitOrder);
            BindEnumColumns<StopOrderType>(dgvColumn_oStopOrder, dgvDefaultColumn_oStopOrder);
            BindEnumColumns<StopLimitOrderType>(dgvColumn_oStopLimitOrder, dgvDefaultColumn_oStopLimitOrder);

            // 價格倍數繫結到模組清單，跟著下拉選單所選的模組（同一個 CurrencyManager）。
            nExchMultiple.DataBindings.Add(nameof(nExchMultiple.Value), _strikeGroupModels, nameof(StrikePriceGroupViewModel.Multiple), false, DataSourceUpdateMode.OnPropertyChanged);

            // DisplayMember and ValueMember are set before DataSource, so the combo box binds with
            // them already in place. SelectedValue then takes an EAutoMarketOrderMode value, as
            // ReadOrderGroupSetting assigns it.
            AutoMarketOrderMode_ComboBox.DisplayMember = "Display";
            AutoMarketOrderMode_ComboBox.ValueMember = "Value";
            AutoMarketOrderMode_ComboBox.DataSource = EnumItems<EAutoMarketOrderMode>();

            // 預設設定的兩個代號欄位不能改，顯示為灰色。
            EnableDefaultSettingDataGridView();
        }

        /// <summary>
        /// Both display and value are the group Name, which stays unique because IsModeNameUsed
        /// rejects a duplicate when a group is added.
        /// </summary>
        private static void BindGroupComboBox(ComboBox comboBox, IBindingList models)
        {
            comboBox.DisplayMember = "Name";
            comboBox.ValueMember = "Name";
            comboBox.DataSource = models;
        }

        /// <summary>
        /// 表格的資料來源一直帶著列的型別 T：Mono 的 DataGridView 在繫結與顯示時依它把欄位對應到屬性，
        /// 沒有型別時編輯不會寫回 View Model。
        /// </summary>
        private static void BindGrid<T>(DataGridView grid, BindingSource source, AddingNewEventHandler addingNew)
        {
            source.DataSource = typeof(T);
            // Columns come from the designer with AutoGenerateColumns off, so each bound column's
            // DataPropertyName must match a property of T.
            grid.AutoGenerateColumns = false;
            grid.DataSource = source;
            // The DataError handler is static and shared by all six grids; it acts only on commit
            // errors raised while a cell is still being edited.
            grid.DataError += OnGridDataError;
            // Mono 關閉對話盒（新增模組、訊息）後，點表格只把它設為作用中而不給它鍵盤焦點，表格看來可用，打字卻沒有作用。
            grid.MouseDown += (s, e) => { if (!grid.ContainsFocus) grid.Focus(); };
            // Mono 以 Delete 鍵刪列時只經由資料來源刪除，不發出 UserDeletedRow：資料來源刪除項目時補發。
            source.ListChanged += (s, e) => { if (e.ListChangedType == ListChangedType.ItemDeleted) Raise(grid, "OnUserDeletedRow", new DataGridViewRowEventArgs(new DataGridViewRow())); };
            // Each UserDeletedRow handler in this form only marks its tab dirty and ignores the
            // row, so the blank DataGridViewRow raised above is enough, and if the grid also
            // raises the event itself the second call changes nothing. The AddingNew handlers
            // create the row view model already subscribed to PropertyChanged and mark the tab
            // dirty as soon as the new row appears.
            if (addingNew != null)
                source.AddingNew += addingNew;
        }

        /// <summary>
        /// Mono 在 CellValidating 之前先把輸入轉成欄位的型別，轉不成（數字欄位輸入文字）時只發出 DataError：
        /// 以輸入的文字補發 CellValidating，表單的檢查顯示該欄的訊息。
        /// </summary>
        private static void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            var grid = (DataGridView)sender;
            // Only conversion errors at commit during an edit are replayed. Errors raised while
            // formatting for display or while binding rows are ignored here.
            if ((e.Context & DataGridViewDataErrorContexts.Commit) != 0 && grid.IsCurrentCellInEditMode)
            {
                // DataGridViewCellValidatingEventArgs has no public constructor, so it is built
                // through its non-public (column, row, formatted value) constructor with the
                // cell's EditedFormattedValue. Example: typing abc into an allowance cell replays
                // validation with abc, int.TryParse fails, and dgvOrderGroup_CellValidating shows
                // its message and restores the old value.
                Raise(grid, "OnCellValidating", (EventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs),
                    BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { e.ColumnIndex, e.RowIndex, grid.CurrentCell.EditedFormattedValue }, null));
            }
        }

        /// <summary> 呼叫表格的 On事件 方法，讓表單的處理常式收到 Mono 沒有發出的事件 </summary>
        private static void Raise(DataGridView grid, string method, EventArgs e)
        {
            // GetMethod looks up a non-public instance method by its exact name. A name with no
            // match returns null, and Invoke is then called on null and throws
            // NullReferenceException. An exception thrown by the handler itself arrives wrapped in
            // TargetInvocationException.
            typeof(DataGridView).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { e });
        }

        /// <summary>
        /// 表格換上所選模組的清單；沒有選模組時只留列的型別（見 BindGrid）。換的時候先收起新增列：
        /// Mono 的 DataGridView 在新增列還在時換清單，會把目前儲存格移到不存在的列而丟出例外。
        /// </summary>
        internal static void SetGridList<T>(DataGridView grid, BindingSource source, List<T> list)
        {
            // The add-row setting is restored afterwards, so callers keep whatever they had. The
            // grid's Enabled state is left to the callers. Example: with no group selected, list
            // is null and the source ends on typeof(T), an empty typed list.
            bool allowUserToAddRows = grid.AllowUserToAddRows;
            grid.AllowUserToAddRows = false;
            // 先換成空的型別清單：Mono 的 CurrencyManager 換清單時不修正位置，位置超過新清單的列數就丟出例外
            source.DataSource = typeof(T);
            // The object cast gives both operands of ?? a common type, so a List<T> and a Type can
            // be chosen between.
            source.DataSource = (object)list ?? typeof(T);
            grid.AllowUserToAddRows = allowUserToAddRows;
        }

        /// <summary> 列舉的每個值一個選項；同值的別名（如 MarketType 的 FUTURE 與 Future）只列一次 </summary>
        private static List<ComboBoxModelExt<T>> EnumItems<T>()
        {
            // Enum.GetValues returns one entry per name, so two names sharing a number would give
            // two entries; Distinct compares the values, so each value appears once. Every call
            // builds a new list.
            return Enum.GetValues(typeof(T)).Cast<T>().Distinct().Select(e => new ComboBoxModelExt<T>(e)).ToList();
        }

        private static void BindEnumColumns<T>(params DataGridViewComboBoxColumn[] columns)
        {
            foreach (var column in columns)
            {
                column.DisplayMember = "Display";
                column.ValueMember = "Value";
                column.DataSource = EnumItems<T>();
            }
        }

        /// <summary>
        /// The four tabs load independently, and each ends by clearing its own dirty flag, so the
        /// form opens with every save and cancel button disabled.
        /// </summary>
        private void OrderSettingForm_Load(object sender, EventArgs e)
        {
            // Data is loaded after all bindings have been set up.
            LoadOrderGroupSetting();
            LoadStrikePriceGroupSetting();
            LoadSymbolGroupSetting();
            LoadOrderAccountGroupSetting();
        }

        private void OrderSettingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 按下關閉時目前的儲存格可能還在編輯中：先結束編輯，讓異動包含它。
            foreach (var grid in new[] { dgvOrderGroup, dgvDefaultSetting, dgvStrikePrice, dgvSymbolBuy, dgvSymbolSell, dgvAccountGroup })
            {
                // EndEdit commits the pending cell through validation into the bound view model,
                // whose PropertyChanged marks its tab dirty before the check below.
                grid.EndEdit();
            }

            // Answering No in the prompt keeps the form open, with the edits still on screen.
            if (!CheckAndSaveSettingChanged())
            {
                e.Cancel = true;
            }
        }

        /// <summary> 記下編輯前的值，檢查失敗時還原 </summary>
        private void dgv_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The validators parse this value's text to restore a rejected cell. A null cell
            // becomes an empty string, which fails every TryParse and so selects that validator's
            // fallback of 0 or 1.
            editOldValue = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].Value ?? "";
        }

        /// <summary>
        /// Every save button, every import and CheckAndSaveSettingChanged end here, after the
        /// relevant write method has rebuilt the in-memory lists.
        /// </summary>
        private void SaveSetting()
        {
            // 重建的下單模組（儲存、匯入）以交易月份模組重新取得 %模組% 商品目前的下單商品，如同啟動時。
            _setting.UpdateCurrentOrderSettingSymbol();
            _setting.SaveRegistry();
        }

        /// <summary> 檢查頁面設定是否有異動，在匯出與離開前呼叫 </summary>
        /// <returns> true: 設定未異動或已儲存; false: 有異動而不儲存 </returns>
        private bool CheckAndSaveSettingChanged()
        {
            // With no tab dirty, callers go on without a prompt or a save.
            if (!_IsOrderGroupSettingChanged && !_IsStrikePriceSettingChanged && !_IsSymbolGroupSettingChanged && !_IsAccountGroupSettingChanged)
            {
                return true;
            }

            if (MessageBox.Show("您有尚未儲存的變更，儲存並繼續？", "資料遺失警告", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return false;
            }

            // Only dirty tabs are written. Each write clears its own flag, so a later call finds
            // nothing to ask about. SaveSetting runs once, after all the writes.
            if (_IsOrderGroupSettingChanged) WriteOrderGroupSetting();
            if (_IsStrikePriceSettingChanged) WriteStrikePriceGroupSetting();
            if (_IsSymbolGroupSettingChanged) WriteSymbolGroupSetting();
            if (_IsAccountGroupSettingChanged) WriteOrderAccountGroupSetting();
            SaveSetting();
            return true;
        }

        #region 與 SwitchMonthForm 共用的對話盒與選單
        private void AddMode(string title, Action<string> action)
        {
            // The dialog is shared with SwitchMonthForm: it gets this form and the action that
            // receives the entered name.
            SwitchMonthForm.AddMode(this, title, action);
        }

        private void DeleteMode(string modName, Action action)
        {
            SwitchMonthForm.DeleteMode(modName, action);
        }

        /// <summary> 如同 SwitchMonthForm：匯入到新的清單，成功時才取代 list 的模組；回傳是否匯入 </summary>
        private static bool ImportData<T>(string title, T list, string subName) where T : IDictionary, ISettingItemSerializable, new()
        {
            // The import goes into a fresh T, so a failed or cancelled import leaves list
            // untouched. On success, list keeps its identity: the entries are copied in after
            // Clear, so the FutureSetting and this form's field still point at the same object.
            T imported = new T();
            if (!SwitchMonthForm.ImportData(title, imported, subName))
            {
                return false;
            }

            list.Clear();
            foreach (DictionaryEntry entry in imported)
            {
                // IDictionary.Add throws on a duplicate key, but imported is itself a dictionary,
                // so its keys are already distinct.
                list.Add(entry.Key, entry.Value);
            }
            return true;
        }

        private void ExportData(string title, ISettingItemSerializable settings, string subName)
        {
            SwitchMonthForm.ExportData(title, settings, subName);
        }

        private void ShowAccountSelectMenu(DataGridView parent, int columnIdx, int rowIdx)
        {
            SwitchMonthForm.ShowAccountSelectMenu(_cellMenu, _accountList, parent, columnIdx, rowIdx);
        }

        /// <summary>
        /// 名稱已有模組時告知並回傳 true：不新增，因為儲存時重複的名稱會讓模組清單在重建中途失敗。
        /// </summary>
        private static bool IsModeNameUsed(IEnumerable<string> names, string modeName)
        {
            // Enumerable.Contains on strings is an exact, case-sensitive match, so A and a count
            // as different names.
            if (!names.Contains(modeName))
            {
                return false;
            }

            MessageBox.Show("模組名稱 : [" + modeName + "] 已經存在!");
            return true;
        }
        #endregion
        #endregion

        #region OrderGroup
        private void LoadOrderGroupSetting()
        {
            // Detach the old view models before clearing them, so a discarded model cannot mark
            // the tab dirty again.
            foreach (var group in _orderGroupModels)
            {
                foreach (var setting in group.Settings.Concat(group.DefaultSetting))
                {
                    setting.PropertyChanged -= OnOrderSettingViewModelChanged;
                }
            }

            _orderGroupModels.Clear();

            // One view model is rebuilt per stored group, in the dictionary's enumeration order,
            // which also becomes the combo box order.
            foreach (var group in _orderGroupList)
            {
                _orderGroupModels.Add(CreateOrderGroupViewModel(group.Key, group.Value));
            }

            // Index 0 picks the first group. With no groups, -1 leaves the grids and option
            // controls without a group.
            cbOrderSettingGroup.SelectedIndex = _orderGroupModels.Count > 0 ? 0 : -1;
            // Rebinding the grids can mark the tab dirty, so the flag is reset after this call.
            ReadOrderGroupSetting();
            ResetOrderSettingChanged();
        }

        /// <summary>
        /// Copies the group's options and both row lists into a new view model. Every row view
        /// model comes from CreateOrderSettingViewModel, so it is already wired to mark the tab
        /// dirty.
        /// </summary>
        private OrderGroupViewModel CreateOrderGroupViewModel(string name, OrderGroup group)
        {
            var model = new OrderGroupViewModel
            {
                Name = name,
                UseDefault = group.UseDefault,
                AutoMarketSeconds = group.AutoMarketSeconds,
                UseAutoMarket = group.UseAutoMarket,
                AutoMarketOrderMode = group.AutoMarketOrderMode,
                NoResponseSeconds = group.NoResponseSeconds,
                UseNoResponse = group.UseNoResponse
            };
            model.Settings.AddRange(group.Settings.Select(s => CreateOrderSettingViewModel(s)));
            model.DefaultSetting.AddRange(group.DefaultSetting.Select(s => CreateOrderSettingViewModel(s)));

            // 預設設定是固定的一列（表格不能新增或刪除列）：還沒有時給一列。
            if (model.DefaultSetting.Count == 0)
            {
                model.DefaultSetting.Add(CreateOrderSettingViewModel());
            }

            return model;
        }

        /// <summary>
        /// Without setting, it returns a blank row for a new grid line or for the default row; with
        /// it, each stored field is copied. A null SymbolMod gives a null OrderCode, which
        /// ToOrderSetting turns back into an empty SymbolMod. Example: start 845 and end 1345 show
        /// as 845-1345, while start 0 with end 1345 shows as 0-1345.
        /// </summary>
        private OrderSettingViewModel CreateOrderSettingViewModel(OrderSetting setting = null)
        {
            var model = new OrderSettingViewModel();
            if (setting != null)
            {
                model.MasterSymbol = setting.MasterSymbol;
                model.OrderCode = setting.SymbolMod?.Original;
                model.Market = setting.Market;
                model.MarketOrder = setting.MarketOrder;
                model.LimitOrder = setting.LimitOrder;
                model.StopOrder = setting.StopOrder;
                model.StopLimitOrder = setting.StopLimitOrder;
                // 洗價時間顯示為 "起-迄"；都是 0 時為沒有設定。
                model.WashTime = setting.WashStartTime == 0 && setting.WashEndTime == 0 ? "" : setting.WashStartTime + "-" + setting.WashEndTime;
                model.AllowancePoint = setting.AllowancePoint;
                model.PreDeal = setting.PreDeal;
                model.AutoSpliteOrder = setting.AutoSpliteOrder;
                model.DayTrade = setting.DayTrade;
                model.MultiplePrice = setting.MultiplePrice;
                model.StockMode = setting.StockMode;
            }

            // Subscribe only after the stored values are copied in.
            model.PropertyChanged += OnOrderSettingViewModelChanged;
            return model;
        }

        private static OrderSetting ToOrderSetting(OrderSettingViewModel model)
        {
            // 洗價時間不是 "起-迄" 兩個整數時，視為沒有設定；HH:mm 讀作同一個數（08:45 為 845）。
            string[] wash = (model.WashTime ?? "").Replace(":", "").Split('-');
            // Example: 08:45-13:45 becomes 0845-1345, splits into two parts and parses as 845 and
            // 1345. 9- splits into 9 and an empty part, which fails TryParse, so both become 0. A
            // text with two dashes has three parts and also becomes 0 and 0.
            int start = 0, end = 0;
            if (wash.Length != 2 || !int.TryParse(wash[0], out start) || !int.TryParse(wash[1], out end))
            {
                // TryParse may already have set start before the second parse failed, so both
                // values are reset together.
                start = end = 0;
            }

            // OrderCode is replaced by an empty string when null, so SymbolMod always receives a
            // string.
            return new OrderSetting
            {
                MasterSymbol = model.MasterSymbol,
                SymbolMod = new SymbolMod(model.OrderCode ?? ""),
                Market = model.Market,
                MarketOrder = model.MarketOrder,
                LimitOrder = model.LimitOrder,
                StopOrder = model.StopOrder,
                StopLimitOrder = model.StopLimitOrder,
                WashStartTime = start,
                WashEndTime = end,
                AllowancePoint = model.AllowancePoint,
                PreDeal = model.PreDeal,
                AutoSpliteOrder = model.AutoSpliteOrder,
                DayTrade = model.DayTrade,
                MultiplePrice = model.MultiplePrice,
                StockMode = model.StockMode
            };
        }

        private void WriteOrderGroupSetting()
        {
            // Clears and rebuilds the stored order groups from the view models.
            _orderGroupList.Clear();
            foreach (var model in _orderGroupModels)
            {
                var group = new OrderGroup
                {
                    GroupName = model.Name,
                    UseDefault = model.UseDefault,
                    AutoMarketSeconds = model.AutoMarketSeconds,
                    UseAutoMarket = model.UseAutoMarket,
                    AutoMarketOrderMode = model.AutoMarketOrderMode,
                    NoResponseSeconds = model.NoResponseSeconds,
                    UseNoResponse = model.UseNoResponse
                };
                // Default rows are stored as they are, blank or not. Only the ordinary rows below
                // are filtered.
                group.DefaultSetting.AddRange(model.DefaultSetting.Select(ToOrderSetting));
                // 主圖代號空白的列不存。
                group.Settings.AddRange(model.Settings.Where(s => !string.IsNullOrEmpty(s.MasterSymbol?.Trim())).Select(ToOrderSetting));
                // The group is stored under model.Name, the same string written into GroupName.
                _orderGroupList.Add(model.Name, group);
            }

            ResetOrderSettingChanged();
        }

        /// <summary>
        /// Shows whichever group the combo box holds. With none, both grids are disabled and empty,
        /// while the option controls keep the last values shown.
        /// </summary>
        private void ReadOrderGroupSetting()
        {
            var current = cbOrderSettingGroup.SelectedItem as OrderGroupViewModel;
            dgvOrderGroup.Enabled = current != null;
            dgvDefaultSetting.Enabled = current != null;
            SetGridList(dgvOrderGroup, _dgvOrderGroupSource, current?.Settings);
            SetGridList(dgvDefaultSetting, _dgvDefaultSettingSource, current?.DefaultSetting);

            // The option controls show the selected group. Their change handlers call
            // OrderSettingChanged, which copies them back unless they are being filled here.
            if (current != null)
            {
                _isReadingOrderGroup = true;
                AutoMarketOrder_CheckBox.Checked = current.UseAutoMarket;
                // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the
                // control's Minimum and Maximum, so stored seconds must fit the range set on these
                // controls.
                AutoMarketOrderTime_NumericUpDown.Value = current.AutoMarketSeconds;
                // When the index changes, setting SelectedValue raises the combo box's
                // SelectedIndexChanged. Its handler writes the same mode back into current; only
                // its call to OrderSettingChanged is held back by the flag.
                AutoMarketOrderMode_ComboBox.SelectedValue = current.AutoMarketOrderMode;
                NoResponse_CheckBox.Checked = current.UseNoResponse;
                NoResponse_NumericUpDown.Value = current.NoResponseSeconds;
                // The flag is cleared only after every control is filled, so no value is copied
                // back into the group before all of the controls show it.
                _isReadingOrderGroup = false;
            }
        }

        /// <summary>
        /// Runs when the grid's new-row line is entered, before anything is typed. The tab turns
        /// dirty even if the row is left blank, and a row with a blank symbol is dropped on write.
        /// </summary>
        private void OnOrderSettingAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = CreateOrderSettingViewModel();
            OrderSettingChanged();
        }

        private void OnOrderSettingViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            OrderSettingChanged();
        }

        private void dgvOrderGroup_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            OrderSettingChanged();
        }

        /// <summary> 下單模組頁異動：選項控制項的值寫回所選的模組（顯示模組時除外） </summary>
        private void OrderSettingChanged()
        {
            // True only inside ReadOrderGroupSetting, while the controls are being set from the
            // group itself.
            if (_isReadingOrderGroup)
            {
                return;
            }

            // Copies the four option controls back into the selected group on every change on this
            // tab, grid edits included. The mode is written by its own combo box handler instead.
            // Casting decimal to int truncates, so 12.9 becomes 12.
            if (cbOrderSettingGroup.SelectedItem is OrderGroupViewModel current)
            {
                current.UseAutoMarket = AutoMarketOrder_CheckBox.Checked;
                current.AutoMarketSeconds = (int)AutoMarketOrderTime_NumericUpDown.Value;
                current.UseNoResponse = NoResponse_CheckBox.Checked;
                current.NoResponseSeconds = (int)NoResponse_NumericUpDown.Value;
            }

            _IsOrderGroupSettingChanged = true;
        }

        private void ResetOrderSettingChanged()
        {
            _IsOrderGroupSettingChanged = false;
        }

        /// <summary>
        /// Called by AddMode with the entered name. The new group starts from a default OrderGroup,
        /// so CreateOrderGroupViewModel gives it one blank default row when that OrderGroup has
        /// none.
        /// </summary>
        private void AddOrderGroupViewModel(string modeName)
        {
            if (IsModeNameUsed(_orderGroupModels.Select(m => m.Name), modeName))
            {
                return;
            }

            var group = CreateOrderGroupViewModel(modeName, new OrderGroup());
            _orderGroupModels.Add(group);
            // Selecting the new group and then reading it directly rebinds the grids and controls
            // whether or not the combo box raises SelectedIndexChanged.
            cbOrderSettingGroup.SelectedItem = group;
            ReadOrderGroupSetting();
            // Copies the just-shown control values into the new group and marks the tab dirty. The
            // group exists only in the view models until a save, and cancel discards it.
            OrderSettingChanged();
        }

        /// <summary>
        /// After the removal the combo box moves to another group or to none, and
        /// ReadOrderGroupSetting shows whatever is now selected. Nothing leaves _orderGroupList
        /// until the tab is written.
        /// </summary>
        private void RemoveOrderGroupViewModel()
        {
            if (cbOrderSettingGroup.SelectedItem is OrderGroupViewModel current)
            {
                _orderGroupModels.Remove(current);
                ReadOrderGroupSetting();
                OrderSettingChanged();
            }
        }

        private void ogGroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadOrderGroupSetting();
        }

        /// <summary>
        /// Writing clears the dirty flag before SaveSetting runs. The grids keep their view models,
        /// which now match the stored groups.
        /// </summary>
        private void btnOgSave_Click(object sender, EventArgs e)
        {
            WriteOrderGroupSetting();
            this.SaveSetting();
        }

        /// <summary>
        /// Reloads from _orderGroupList, dropping every unsaved change on this tab, added and
        /// removed groups included.
        /// </summary>
        private void btnOgCancel_Click(object sender, EventArgs e)
        {
            LoadOrderGroupSetting();
        }

        /// <summary>
        /// A successful import replaces _orderGroupList at once and is saved straight away. The
        /// reload replaces this tab's view models, so unsaved edits on the tab are replaced too.
        /// </summary>
        private void btnOgModeInput_Click(object sender, EventArgs e)
        {
            if (!ImportData("下單模組", _orderGroupList, "ogMod"))
                return;
            LoadOrderGroupSetting();
            this.SaveSetting();
        }

        /// <summary>
        /// Export runs only when nothing is dirty or the user agreed to save, so the exported
        /// groups match the stored ones.
        /// </summary>
        private void btnOgModeOutput_Click(object sender, EventArgs e)
        {
            if (CheckAndSaveSettingChanged())
            {
                ExportData("下單模組", _orderGroupList, "ogMod");
            }
        }

        private void btnOgModeAdd_Click(object sender, EventArgs e)
        {
            AddMode("下單模組", AddOrderGroupViewModel);
        }

        private void btnOgModeDelete_Click(object sender, EventArgs e)
        {
            // The combo box text is the shown group name, while RemoveOrderGroupViewModel acts on
            // SelectedItem.
            DeleteMode(cbOrderSettingGroup.Text, RemoveOrderGroupViewModel);
        }
        #endregion

        private void DisableDefaultSettingDataGridView()
        {
            dgvDefaultSetting.Enabled = false;
            dgvDefaultSetting.ClearSelection();

            foreach (DataGridViewColumn column in this.dgvDefaultSetting.Columns)
            {
                column.DefaultCellStyle.BackColor = Color.LightGray;
                column.DefaultCellStyle.ForeColor = Color.Gray;

                var comboBoxColumn = column as DataGridViewComboBoxColumn;
                if (comboBoxColumn != null)
                {
                    comboBoxColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                }

                DataGridViewCheckBoxColumn checkBoxColumn = column as DataGridViewCheckBoxColumn;
                if (checkBoxColumn != null)
                {
                    checkBoxColumn.FlatStyle = FlatStyle.Flat;
                }
            }
        }

        /// <summary>
        /// Resets every default-grid column to white cells, combo drop-down buttons and standard
        /// check boxes. It greys the two symbol columns last, so their grey is not overwritten by
        /// the loop.
        /// </summary>
        private void EnableDefaultSettingDataGridView()
        {
            dgvDefaultSetting.Enabled = true;
            dgvDefaultSetting.ClearSelection();

            foreach (DataGridViewColumn column in this.dgvDefaultSetting.Columns)
            {
                column.DefaultCellStyle.BackColor = Color.White;
                column.DefaultCellStyle.ForeColor = Color.Black;

                var comboBoxColumn = column as DataGridViewComboBoxColumn;
                if (comboBoxColumn != null)
                {
                    comboBoxColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                }

                DataGridViewCheckBoxColumn checkBoxColumn = column as DataGridViewCheckBoxColumn;
                if (checkBoxColumn != null)
                {
                    checkBoxColumn.FlatStyle = FlatStyle.Standard;
                }
            }

            this.dgvDefaultColumn_oSymbol.DefaultCellStyle.BackColor = Color.LightGray;
            this.dgvDefaultColumn_oSymbol.DefaultCellStyle.ForeColor = Color.Gray;
            this.dgvDefaultColumn_oOrderSymbol.DefaultCellStyle.BackColor = Color.LightGray;
            this.dgvDefaultColumn_oOrderSymbol.DefaultCellStyle.ForeColor = Color.Gray;
        }

        /// <summary>
        /// Its checks name columns of both order grids. A rejected value shows a message, cancels
        /// validation so the cell stays in edit, and writes the value saved in dgv_CellBeginEdit
        /// back into the cell.
        /// </summary>
        private void dgvOrderGroup_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn column = ((DataGridView) sender).Columns[e.ColumnIndex];

            // The symbol must be unique across all other rows. The match is an exact,
            // case-sensitive string compare. On a duplicate the cell keeps the value it had before
            // the edit and stays in edit mode. Checking continues below, so a symbol column
            // matching none of the numeric columns stops here.
            if (column == dgvColumn_oSymbol && IsDuplicateSymbol(((DataGridView)sender).Rows[e.RowIndex], e.FormattedValue.ToString()))
            {
                MessageBox.Show("主圖代號 : [" + e.FormattedValue.ToString() + "] 已經存在!");
                (((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex]).Value = editOldValue;
                // The grid commits the typed text after this handler, so the edit is cancelled
                // to keep the symbol from being stored twice.
                e.Cancel = true;
            }

            if ((column == dgvColumn_oAollowance) || (column == dgvDefaultColumn_oAollowance))
            {
                // Any integer passes, including zero and negatives; only text that does not parse
                // is rejected. Example: 3.5 fails int.TryParse, and the cell goes back to its old
                // value, or to 0 if that was empty.
                int points = 0;
                if (!int.TryParse(e.FormattedValue.ToString(), out points))
                {
                    MessageBox.Show("讓價點數輸入格式錯誤，請輸入整數");
                    e.Cancel = true;
                    if (int.TryParse(editOldValue.ToString(), out points))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = points;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                    }
                }
            }
            else if ((column == dgvColumn_oAutoSpliteOrder) || (column == dgvDefaultColumn_oAutoSpliteOrder))
            {
                int splitQty = 0;
                // 0 passes; -2 parses but is rejected, and the cell returns to its old value or to
                // 0.
                if (!int.TryParse(e.FormattedValue.ToString(), out splitQty) || splitQty < 0)
                {
                    MessageBox.Show("自動拆單輸入格式錯誤，請輸入正整數");
                    e.Cancel = true;
                    if (int.TryParse(editOldValue.ToString(), out splitQty))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = splitQty;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                    }
                }
            }
            else if ((column == dgvColumn_oMultiplePrice) || (column == dgvDefaultColumn_oMultiplePrice))
            {
                double multiple = 0;
                // 0 passes; negatives and text that does not parse are rejected. The fallback here
                // is 1 rather than 0 when the old value does not parse.
                if (!double.TryParse(e.FormattedValue.ToString(), out multiple) || multiple < 0)
                {
                    MessageBox.Show("價格倍數輸入格式錯誤，請輸入正數");
                    e.Cancel = true;
                    if (double.TryParse(editOldValue.ToString(), out multiple))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = multiple;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Scans only dgvOrderGroup, so the default grid's symbol never counts. The row being
        /// edited is skipped so it can keep its own symbol, and cells holding null are passed over.
        /// </summary>
        private bool IsDuplicateSymbol(DataGridViewRow own, string symbol)
        {
            foreach (DataGridViewRow row in this.dgvOrderGroup.Rows)
            {
                if (own != row)
                {
                    object value = row.Cells[this.dgvColumn_oSymbol.Name].Value;
                    if ((value != null) && (value.ToString() == symbol))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void NoResponseTip_Button_Click(object sender, EventArgs e)
        {
            MessageBox.Show("同一交易模組(證券/期貨)之不同委託模組套用同一設定，\r\n此設定僅針對發生回報異常之該券商登入帳號進行斷線處理，\r\n不影響同時連線之其他券商交易帳號。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        /// <summary>
        /// Returns a new width by height bitmap holding sourceImage stretched to fill it exactly,
        /// without keeping the aspect ratio; the caller owns and disposes the result. A zero or
        /// negative size returns null instead of reaching the Bitmap constructor, which throws for
        /// such sizes.
        /// </summary>
        public static Bitmap GetHighQualityResizedImageInternal(Image sourceImage, int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            // Premultiplied 64-bit ARGB holds more precision per channel than 32-bit for the
            // blended pixels. The source's DPI is copied, so the result reports the same
            // resolution.
            var resultImage = new Bitmap(width, height, PixelFormat.Format64bppPArgb);

            resultImage.SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(resultImage))
            {
                graphics.Clear(Color.Transparent);

                graphics.CompositingMode = CompositingMode.SourceOver;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    // Tile wrap makes bicubic sampling at the borders read repeated source pixels
                    // instead of the transparent area outside the image, which otherwise leaves a
                    // faint halo along the edges.
                    wrapMode.SetWrapMode(WrapMode.Tile, Color.FromArgb(0, 0, 0, 0));
                    // The source rectangle is the whole image in pixels, so all of it maps into
                    // the destination rectangle.
                    graphics.DrawImage(sourceImage, new Rectangle(0, 0, width, height), 0, 0, sourceImage.Width, sourceImage.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return resultImage;
        }

        private void AutoMarketTip_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("＊應立即成交之讓價單種類如下：\n    [市價單] 轉 [委託-讓價] \n    [限價單] 轉 [洗價-讓價] \n    [停止單] 轉 [洗價-讓價] \n\n＊組合商品、帳號群組無法轉為市價單", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        /// <summary>
        /// Also runs during ReadOrderGroupSetting, so the dependent controls' Enabled state follows
        /// the shown group even when OrderSettingChanged returns early.
        /// </summary>
        private void AutoMarketOrder_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.AutoMarketOrderTime_NumericUpDown.Enabled = this.AutoMarketOrder_CheckBox.Checked;
            this.AutoMarketOrderMode_ComboBox.Enabled = this.AutoMarketOrder_CheckBox.Checked;
            this.OrderSettingChanged();
        }

        private void NoResponse_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.NoResponse_NumericUpDown.Enabled = this.NoResponse_CheckBox.Checked;
            this.OrderSettingChanged();
        }

        private void AutoMarketOrderTime_NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.OrderSettingChanged();
        }

        private void NoResponse_NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.OrderSettingChanged();
        }

        private void AutoMarketOrderMode_ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This can fire while DataSource is assigned in the constructor and while no group is
            // selected, hence the two null checks. The mode is written here directly, even while a
            // group is being read, because OrderSettingChanged does not copy it.
            if (this.cbOrderSettingGroup.SelectedItem != null && this.AutoMarketOrderMode_ComboBox.SelectedItem != null)
            {
                ((OrderGroupViewModel)this.cbOrderSettingGroup.SelectedItem).AutoMarketOrderMode = ((ComboBoxModelExt<EAutoMarketOrderMode>)this.AutoMarketOrderMode_ComboBox.SelectedItem).Value;
            }
            this.OrderSettingChanged();
        }

        #region StrikePrice

        private void WriteStrikePriceGroupSetting()
        {
            // Rebuilds the stored strike-price groups from the view models, dropping any group
            // that no longer has a view model. The strikes are stored ascending, as Find's binary
            // search needs. The dirty flag is cleared only once every group has been copied.
            _strikePriceModeList.Clear();
            foreach (var group in _strikeGroupModels)
            {
                _strikePriceModeList.Add(group.Name);
                // Add creates an empty mode under the name, and the indexer fetches it to fill.
                // Example: strikes 300, 0, 100, 200 are stored as 100, 200, 300.
                StrikePriceMode mode = _strikePriceModeList[group.Name];
                mode.Multiple = group.Multiple;
                // 進入新增列而沒有輸入的項目是 0（履約價為正數），不存。
                mode.AddRange(group.StrikePrices.Select(o => o.Value).Where(v => v != 0));
                mode.Sort();
            }

            ResetStrikePriceGroupModelChanged();
        }

        /// <summary>
        /// Unhooks the group models before clearing them, so a discarded group no longer marks the
        /// tab dirty. It then wraps each stored strike in a StructContent hooked to the same
        /// handler.
        /// </summary>
        private void LoadStrikePriceGroupSetting()
        {
            if (_strikeGroupModels.Count > 0)
            {
                foreach (var group in _strikeGroupModels)
                {
                    group.PropertyChanged -= OnStrikePriceModelPropertyChanged;
                }

                _strikeGroupModels.Clear();
            }

            foreach (var group in _strikePriceModeList)
            {
                var viewModels = new List<StructContent<double>>();

                foreach (var strike in group.Value)
                {
                    StructContent<double> value = new StructContent<double>();
                    value.Value = strike;
                    value.PropertyChanged += OnStrikePriceModelPropertyChanged;
                    viewModels.Add(value);
                }

                StrikePriceGroupViewModel model = new StrikePriceGroupViewModel
                {
                    Name = group.Key,
                    Multiple = group.Value.Multiple,
                    StrikePrices = viewModels
                };

                // The group's own PropertyChanged is what turns a price-multiple edit made through
                // nExchMultiple into a dirty tab.
                model.PropertyChanged += OnStrikePriceModelPropertyChanged;
                _strikeGroupModels.Add(model);
            }

            // Mono 的下拉選單在模組清單清空再加入後沒有選取（價格倍數也繫結在這個清單上）：選第一個模組，如同使用者選它。
            cbStrikePriceGroup.SelectedIndex = _strikeGroupModels.Count > 0 ? 0 : -1;
            ReadStrikePriceSetting();

            ResetStrikePriceGroupModelChanged();
        }

        private void ReadStrikePriceSetting()
        {
            var current = cbStrikePriceGroup.SelectedItem as StrikePriceGroupViewModel;
            dgvStrikePrice.Enabled = current != null;
            SetGridList(dgvStrikePrice, _dgvStrikePriceSource, current?.StrikePrices);
            // nExchMultiple follows the selected group through its binding to the group list (set
            // once in the constructor). Rebinding it here to each group would leave the old binding
            // writing into the previous group under Mono.
        }

        /// <summary>
        /// A new row starts at 0, which both the save and the test skip, so an abandoned new row
        /// never becomes a strike.
        /// </summary>
        private void OnStrikePriceSourceAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = CreateStructContent<double>(0);
            StrikePriceGroupModelChanged();
        }

        /// <summary>
        /// Every StructContent made here reports to the strike-price tab, whatever T is.
        /// </summary>
        private StructContent<T> CreateStructContent<T>(T value) where T : struct
        {
            StructContent<T> content = new StructContent<T>();
            content.Value = value;
            content.PropertyChanged += OnStrikePriceModelPropertyChanged;
            return content;
        }

        private void OnStrikePriceModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            StrikePriceGroupModelChanged();
        }

        private void dgvStrikePrice_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            StrikePriceGroupModelChanged();
        }

        private void StrikePriceGroupModelChanged()
        {
            _IsStrikePriceSettingChanged = true;
        }

        private void ResetStrikePriceGroupModelChanged()
        {
            _IsStrikePriceSettingChanged = false;
        }

        /// <summary>
        /// Tests against the strikes now in the grid, saved or not, and the multiple shown in
        /// nExchMultiple, using a throwaway StrikePriceMode that leaves the stored list alone.
        /// </summary>
        private void btnSpTest_Click(object sender, EventArgs e)
        {
            StrikePriceMode mode = new StrikePriceMode();
            // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves going to the
            // even one: 2.5 gives 2 and 3.5 gives 4.
            mode.Multiple = Convert.ToInt32(nExchMultiple.Value);

            foreach (StructContent<double> strike in _dgvStrikePriceSource)
            {
                // 新增列沒有輸入的 0 不是履約價（儲存時也不存）。
                if (strike.Value != 0)
                    mode.Add(strike.Value);
            }
            // BinarySearch below needs ascending data, so the strikes are sorted first.
            mode.Sort();

            double inPrice = 0;
            // The price is checked before the strike count, so bad text is reported even when the
            // list is empty.
            if (!double.TryParse(testPrice.Text, out inPrice))
            {
                testResult.Text = "測試履約觸發價格是錯誤。";
                return;
            }

            if (mode.Count == 0)
            {
                testResult.Text = "無法取得履約價，請填寫左邊的列表。";
                return;
            }

            int step = Convert.ToInt32(testStep.Value);

            // When the price is not found exactly, the complement of the search result (the first
            // strike above the price) is taken as the candidate index and capped at the last strike. The index then moves down one place
            // when the lower strike is at least as close. A tie therefore goes to the lower
            // strike: with 100 and 200 and an input of 150, 100 is chosen.
            int index = mode.BinarySearch(inPrice);
            if (index < 0)
            {
                // With strikes 100, 200, 300: 260 gives 2, and since 60 is more than 40 the index
                // stays on 300. 350 gives 3, which is capped to 2. 50 gives 0, which has no lower
                // neighbour, so 100 is used.
                index = ~index;
                if (index >= mode.Count) index = mode.Count - 1;
                if (index > 0 && inPrice - mode[index - 1] <= mode[index] - inPrice)
                {
                    --index;
                }
            }

            // The step moves that many strikes up or down and is clamped to the list. From 100 a
            // step of -1 stays at 100, and from 200 a step of +5 ends at 300.
            index += step;
            if (index < 0) index = 0;
            if (index >= mode.Count) index = mode.Count - 1;

            double price = mode[index];
            // The shown ID is the chosen strike in the exchange format that the order symbol uses
            // (StrikePriceMode.ToTwNormal), for example 175.5 × 100 = "17550".
            string digitPrice = mode.ToTwNormal(price);
            testResult.Text = string.Format("委託觸發價 = {0}\n+/-檔數 = {1}\n實際使用的履約價 = {2}\n交易所格式商品ID = {3}"
                , inPrice, step, price, digitPrice);
        }

        private void btnSpSave_Click(object sender, EventArgs e)
        {
            // Writing clears the tab's flag before SaveSetting runs.
            WriteStrikePriceGroupSetting();
            this.SaveSetting();
        }

        private void btnSpCancel_Click(object sender, EventArgs e)
        {
            // Reloads the stored modes, dropping every unsaved change on this tab.
            LoadStrikePriceGroupSetting();
        }

        private void spGroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadStrikePriceSetting();
        }

        private void btnSpgModeInput_Click(object sender, EventArgs e)
        {
            // A successful import replaces _strikePriceModeList and is saved at once, and the
            // reload replaces this tab's view models.
            if (!ImportData("履約價模組", _strikePriceModeList, "spgMod"))
                return;
            LoadStrikePriceGroupSetting();
            this.SaveSetting();
        }

        private void btnSpgModeOutput_Click(object sender, EventArgs e)
        {
            // Export runs only after the user saves pending changes, or when there are none.
            if (!CheckAndSaveSettingChanged())
            {
                return;
            }

            ExportData("履約價模組", _strikePriceModeList, "spgMod");
        }

        /// <summary>
        /// The new group is subscribed so a multiple change marks the tab dirty. It has no strikes
        /// until rows are added.
        /// </summary>
        private void AddStrikePriceGroupViewModel(string modeName)
        {
            if (IsModeNameUsed(_strikeGroupModels.Select(m => m.Name), modeName))
            {
                return;
            }

            StrikePriceGroupViewModel group = new StrikePriceGroupViewModel
            {
                Name = modeName
            };
            group.PropertyChanged += OnStrikePriceModelPropertyChanged;
            _strikeGroupModels.Add(group);
            cbStrikePriceGroup.SelectedItem = group;
            ReadStrikePriceSetting();
            StrikePriceGroupModelChanged();
        }

        private void RemoveStrikePriceGroupViewModel()
        {
            if (cbStrikePriceGroup.SelectedItem is StrikePriceGroupViewModel current)
            {
                _strikeGroupModels.Remove(current);
                // Under Mono removing the last group raises no SelectedIndexChanged, so the grid
                // is rebound here.
                ReadStrikePriceSetting();
                StrikePriceGroupModelChanged();
            }
        }

        private void btnSpgModeAdd_Click(object sender, EventArgs e)
        {
            AddMode("履約價模組", AddStrikePriceGroupViewModel);
        }

        private void btnSpgModeDelete_Click(object sender, EventArgs e)
        {
            DeleteMode(cbStrikePriceGroup.Text, RemoveStrikePriceGroupViewModel);
        }

        /// <summary>
        /// 0 passes here but is dropped on save. Negative or unparsable text is rejected, and the
        /// cell returns to its old value, or to 1 if that was empty.
        /// </summary>
        private void dgvStrikePrice_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn column = ((DataGridView) sender).Columns[e.ColumnIndex];
            if (column == dgvColumn_StrikePrice)
            {
                double strike = 0;
                if (!double.TryParse(e.FormattedValue.ToString(), out strike) || strike < 0)
                {
                    MessageBox.Show("履約價輸入格式錯誤，請輸入正數");
                    e.Cancel = true;
                    if (double.TryParse(editOldValue.ToString(), out strike))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = strike;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 1;
                    }
                }
            }

        }
        #endregion StrikePrice


        /// <summary>
        /// Unhooks the old row models and rebuilds one view model per stored group, with buy rows
        /// from BuySymbolGroup and sell rows from SellShortSymbolGroup. It then selects the first
        /// group and clears the dirty flag. The group models themselves are not hooked; only their
        /// rows mark the tab dirty.
        /// </summary>
        private void LoadSymbolGroupSetting()
        {
            if (_symbolGroupModels.Count > 0)
            {
                foreach (var group in _symbolGroupModels)
                {
                    if (group.BuySymbolGroup != null)
                    {
                        foreach (var setting in group.BuySymbolGroup)
                        {
                            setting.PropertyChanged -= OnSymbolGroupViewModelChanged;
                        }
                    }

                    if (group.SellSymbolGroup != null)
                    {

                        foreach (var setting in group.SellSymbolGroup)
                        {
                            setting.PropertyChanged -= OnSymbolGroupViewModelChanged;
                        }
                    }
                }

                _symbolGroupModels.Clear();
            }

            foreach (var group in _symbolGroupList)
            {
                var buySettings = new List<SymbolSettingViewModel>();
                foreach (var buySetting in group.Value.BuySymbolGroup)
                {
                    SymbolSettingViewModel buySettingViewModel = CreateSymbolSettingViewModel(buySetting);
                    buySettings.Add(buySettingViewModel);
                }

                var sellShortSettings = new List<SymbolSettingViewModel>();
                foreach (var sellShortSetting in group.Value.SellShortSymbolGroup)
                {
                    SymbolSettingViewModel sellShortSettingViewModel = CreateSymbolSettingViewModel(sellShortSetting);
                    sellShortSettings.Add(sellShortSettingViewModel);
                }

                SymbolGroupViewModel viewModel = new SymbolGroupViewModel
                {
                    Name = group.Key,
                    BuySymbolGroup = buySettings,
                    SellSymbolGroup = sellShortSettings
                };

                _symbolGroupModels.Add(viewModel);
            }

            cbSymbolGroup.SelectedIndex = _symbolGroupModels.Count > 0 ? 0 : -1;
            ReadSymbolSetting();

            ResetSymbolGroupSettingChanged();
        }

        /// <summary>
        /// Rebuilds the stored symbol groups, skipping rows whose symbol is blank after trimming;
        /// kept symbols are stored untrimmed. Buy rows go to BuySymbolGroup and sell rows to
        /// SellShortSymbolGroup, each in grid order.
        /// </summary>
        private void WriteSymbolGroupSetting()
        {
            _symbolGroupList.Clear();
            foreach (var group in _symbolGroupModels)
            {
                // Add creates an empty group under the name, and the indexer returns it to fill.
                _symbolGroupList.Add(group.Name);
                Core.Setting.SymbolGroup.SymbolGroup symbolGroup = _symbolGroupList[group.Name];

                foreach (var vm in group.BuySymbolGroup)
                {
                    if (!string.IsNullOrEmpty(vm.Symbol?.Trim()))
                    {
                        SymbolSetting setting = new SymbolSetting
                        {
                            SymbolMod = new SymbolMod(vm.Symbol, false),
                            Market = vm.Market,
                            MultiplePrice = vm.MultiplePrice,
                            OrderQuantity = vm.Quantity
                        };
                        symbolGroup.BuySymbolGroup.Add(setting);
                    }
                }

                foreach (var vm in group.SellSymbolGroup)
                {
                    if (!string.IsNullOrEmpty(vm.Symbol?.Trim()))
                    {
                        SymbolSetting setting = new SymbolSetting
                        {
                            SymbolMod = new SymbolMod(vm.Symbol, false),
                            Market = vm.Market,
                            MultiplePrice = vm.MultiplePrice,
                            OrderQuantity = vm.Quantity
                        };
                        symbolGroup.SellShortSymbolGroup.Add(setting);
                    }
                }
            }

            ResetSymbolGroupSettingChanged();
        }

        /// <summary>
        /// Both grids follow the one selected group; each is disabled and shows an empty typed list
        /// when none is selected.
        /// </summary>
        private void ReadSymbolSetting()
        {
            var current = cbSymbolGroup.SelectedItem as SymbolGroupViewModel;
            dgvSymbolBuy.Enabled = current != null;
            SetGridList(dgvSymbolBuy, _dgvSymbolBuySource, current?.BuySymbolGroup);
            dgvSymbolSell.Enabled = current != null;
            SetGridList(dgvSymbolSell, _dgvSymbolSellSource, current?.SellSymbolGroup);
        }

        /// <summary>
        /// Rows made here, whether from storage or from the grid's new line, are hooked to
        /// OnSymbolGroupViewModelChanged before being returned.
        /// </summary>
        private SymbolSettingViewModel CreateSymbolSettingViewModel(SymbolSetting setting = null)
        {
            SymbolSettingViewModel model = new SymbolSettingViewModel();
            if (setting != null)
            {
                model.Symbol = setting.SymbolMod.Original;
                model.Market = setting.Market;
                model.MultiplePrice = setting.MultiplePrice;
                model.Quantity = setting.OrderQuantity;
            }
            model.PropertyChanged += OnSymbolGroupViewModelChanged;
            return model;
        }

        private void OnSymbolGroupViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            SymbolGroupSettingChanged();
        }

        private void dgvSymbol_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            SymbolGroupSettingChanged();
        }

        private void SymbolGroupSettingChanged()
        {
            _IsSymbolGroupSettingChanged = true;
        }

        private void ResetSymbolGroupSettingChanged()
        {
            _IsSymbolGroupSettingChanged = false;
        }

        /// <summary>
        /// The new group's buy and sell lists are whatever SymbolGroupViewModel starts with. The
        /// grids read them through SetGridList, which shows an empty typed list for null.
        /// </summary>
        private void AddSymbolGroupViewModel(string modeName)
        {
            if (IsModeNameUsed(_symbolGroupModels.Select(m => m.Name), modeName))
            {
                return;
            }

            var group = new SymbolGroupViewModel
            {
                Name = modeName
            };
            _symbolGroupModels.Add(group);
            cbSymbolGroup.SelectedItem = group;
            ReadSymbolSetting();
            SymbolGroupSettingChanged();
        }

        private void RemoveSymbolGroupViewModel()
        {
            if (cbSymbolGroup.SelectedItem is SymbolGroupViewModel current)
            {
                _symbolGroupModels.Remove(current);
                ReadSymbolSetting();
                SymbolGroupSettingChanged();
            }
        }

        /// <summary>
        /// Shared by the buy and sell grids; both mark the same symbol tab dirty.
        /// </summary>
        private void OnSymbolSettingAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = CreateSymbolSettingViewModel();
            SymbolGroupSettingChanged();
        }

        private void btnSySave_Click(object sender, EventArgs e)
        {
            // Writing clears the tab's flag before SaveSetting runs.
            WriteSymbolGroupSetting();
            this.SaveSetting();
        }

        private void btnSyCancel_Click(object sender, EventArgs e)
        {
            // Reloads the stored groups, dropping every unsaved change on this tab.
            LoadSymbolGroupSetting();
        }

        private void syGroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadSymbolSetting();
        }

        private void btnSgModeInput_Click(object sender, EventArgs e)
        {
            // A successful import replaces _symbolGroupList and is saved at once, and the reload
            // replaces this tab's view models.
            if (!ImportData("商品模組", _symbolGroupList, "sgMod"))
                return;
            LoadSymbolGroupSetting();
            this.SaveSetting();
        }

        private void btnSgModeOutput_Click(object sender, EventArgs e)
        {
            if (!CheckAndSaveSettingChanged())
            {
                return;
            }

            ExportData("商品模組", _symbolGroupList, "sgMod");
        }

        private void btnSgModeAdd_Click(object sender, EventArgs e)
        {
            AddMode("商品模組", AddSymbolGroupViewModel);
        }

        private void btnSgModeDelete_Click(object sender, EventArgs e)
        {
            DeleteMode(cbSymbolGroup.Text, RemoveSymbolGroupViewModel);
        }

        /// <summary>
        /// The quantity on either side must parse as an integer, so negatives and 0 pass. A
        /// rejected value returns to the old value, or to 0.
        /// </summary>
        private void dgvSymbol_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn column = ((DataGridView)sender).Columns[e.ColumnIndex];
            if (column == dgvColumn_BuyCount || column == dgvColumn_SellCount)
            {
                int quantity = 0;
                if (!int.TryParse(e.FormattedValue.ToString(), out quantity))
                {
                    MessageBox.Show("下單數量輸入格式錯誤，請輸入整數");
                    e.Cancel = true;
                    if (int.TryParse(editOldValue.ToString(), out quantity))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = quantity;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Asks the setting to reload its accounts, then replaces the contents of _accountList with
        /// their AccKey values. _accountList is the list handed to the account selection menu.
        /// </summary>
        private void LoadAccountList()
        {
            _setting.LoadAccList();

            _accountList.Clear();
            foreach (AccRec rec in _setting.AccList)
            {
                _accountList.Add(rec.AccKey);
            }
        }

        private void OnAccountGroupAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = CreateAccountSettingViewModel();
            AccountSettingChanged();
        }

        /// <summary>
        /// Account, market and quantity multiple are copied from the stored entry, and the model is
        /// hooked to mark the account tab dirty.
        /// </summary>
        private AccountSettingViewModel CreateAccountSettingViewModel(OrderAccountInfo setting = null)
        {
            AccountSettingViewModel model = new AccountSettingViewModel();

            if (setting != null)
            {
                model.Account = setting.Key;
                model.Market = setting.Market;
                model.Multiple = setting.MultipleQty;
            }

            model.PropertyChanged += OnAccountSettingChanged;
            return model;
        }
        private void OnAccountSettingChanged(object sender, PropertyChangedEventArgs e)
        {
            AccountSettingChanged();
        }

        private void dgvAccountGroup_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            AccountSettingChanged();
        }

        private void AccountSettingChanged()
        {
            _IsAccountGroupSettingChanged = true;
        }

        private void ResetAccountSettingChanged()
        {
            _IsAccountGroupSettingChanged = false;
        }

        /// <summary>
        /// Reloads the account list first, so the selection menu offers current accounts, then
        /// rebuilds the group view models from _orderAccountGroupList. Rows come from each stored
        /// group's Values, in the dictionary's order. It ends by selecting the first group and
        /// clearing the dirty flag.
        /// </summary>
        private void LoadOrderAccountGroupSetting()
        {
            LoadAccountList();

            if (_accountGroupModels.Count > 0)
            {
                foreach (var group in _accountGroupModels)
                {
                    if (group.Settings != null)
                    {
                        foreach (var setting in group.Settings)
                        {
                            setting.PropertyChanged -= OnAccountSettingChanged;
                        }
                    }
                }

                _accountGroupModels.Clear();
            }

            foreach (var group in _orderAccountGroupList)
            {
                var models = new List<AccountSettingViewModel>();

                foreach (var setting in group.Value.Values)
                {
                    var model = CreateAccountSettingViewModel(setting);
                    models.Add(model);
                }

                _accountGroupModels.Add(new AccountGroupViewModel
                {
                    Name = group.Key,
                    Settings = models
                });
            }
            cbAccountGroup.SelectedIndex = _accountGroupModels.Count > 0 ? 0 : -1;
            ReadAccountSetting();


            ResetAccountSettingChanged();
        }
        /// <summary>
        /// Rebuilds every stored account group from the view models; Add creates an empty group and
        /// the indexer returns it.
        /// </summary>
        private void WriteOrderAccountGroupSetting()
        {
            _orderAccountGroupList.Clear();
            foreach (var group in _accountGroupModels)
            {
                _orderAccountGroupList.Add(group.Name);
                OrderAccountGroup newGroup = _orderAccountGroupList[group.Name];

                foreach (var setting in group.Settings)
                {
                    // Rows with a blank account are skipped. Each kept account is stored under its
                    // untrimmed key; an account picked twice is stored once.
                    if (!string.IsNullOrEmpty(setting.Account?.Trim()))
                    {
                        OrderAccountInfo newSetting = new OrderAccountInfo();
                        newSetting.Key = setting.Account;
                        newSetting.Market = setting.Market;
                        newSetting.MultipleQty = setting.Multiple;

                        // Indexer assignment replaces an existing entry, so the later row wins:
                        // account A with multiple 2 followed by A with 3 stores A once, with 3.
                        newGroup[newSetting.Key] = newSetting;
                    }
                }
            }

            ResetAccountSettingChanged();
        }

        /// <summary>
        /// The grid is disabled and shows an empty typed list when no group is selected.
        /// </summary>
        private void ReadAccountSetting()
        {
            var current = cbAccountGroup.SelectedItem as AccountGroupViewModel;
            dgvAccountGroup.Enabled = current != null;

            SetGridList(dgvAccountGroup, _dgvAccountGroupSource, current?.Settings);
        }

        private void AddAccountGroupViewModel(string modeName)
        {
            if (IsModeNameUsed(_accountGroupModels.Select(m => m.Name), modeName))
            {
                return;
            }

            // A new, empty Settings list gives the grid a real list to add rows to.
            var group = new AccountGroupViewModel
            {
                Name = modeName,
                Settings = new List<AccountSettingViewModel>()
            };
            _accountGroupModels.Add(group);
            // SelectedValue is matched against Name, the combo box's ValueMember, so the new,
            // uniquely named group is selected.
            cbAccountGroup.SelectedValue = group.Name;
            ReadAccountSetting();
            AccountSettingChanged();
        }

        private void RemoveAccountGroupViewModel()
        {
            // Removal only changes the view models; the stored group list changes on the next
            // write.
            if (cbAccountGroup.SelectedItem is AccountGroupViewModel current)
            {
                _accountGroupModels.Remove(current);
                ReadAccountSetting();
                AccountSettingChanged();
            }
        }

        public void MakeAllOrderAccountList(Dictionary<string, OrderAccountInfo> allList)
        {

        }

        private void btnOaSave_Click(object sender, EventArgs e)
        {
            // Writing clears the tab's flag before SaveSetting runs.
            WriteOrderAccountGroupSetting();
            this.SaveSetting();
        }

        private void btnOaCancel_Click(object sender, EventArgs e)
        {
            // Reloads the account list and stored groups, dropping every unsaved change on this
            // tab.
            LoadOrderAccountGroupSetting();
        }

        private void oaGroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadAccountSetting();
        }
    }
}
