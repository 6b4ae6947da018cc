/*
 * Edits three groups of futures settings on three tabs: month-switch modules, per-account position
 * roll rules, and the inventory update mode. Each tab has its own Save and Cancel buttons. The
 * constructor takes the shared setting objects from FutureSetting and sets up bindings, and Load
 * copies the stored settings into view models. Edits raise PropertyChanged or ListChanged, which
 * set a per-tab flag that also enables that tab's buttons. Saving copies the view models back into
 * the shared objects and persists them through SaveSetting. Changing tabs, exporting and closing
 * all go through CheckAndSaveSettingChanged, which either saves every changed page or stops the
 * action.
 */
using Core.BaseBroker;
using Core.Setting.Future.SwitchInventory;
using Core.Setting.Future.SwitchMonth;
using Core.Setting.Inventory;
using FenviviaCryptography;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Core.Setting.Future.Forms
{
    public partial class SwitchMonthForm : Form
    {
        #region 變數與類別宣告
        /// <summary>
        /// Starting SwitchTime for new module and roll-rule view models, and the value
        /// WriteSwitchMonthSetting puts in place of a module time that fails its HH:mm check.
        /// </summary>
        private static string _DEFAULT_SWITCH_TIME = "13:26"; // 國內期貨夜盤 - 下午13:26

        /// <summary> UI - 換月Model </summary>
        private class SwitchMonthViewModel : AViewModelBase
        {
            /// <summary>
            /// Grid value for the new-contract start date; WriteSwitchMonthSetting copies it to
            /// NewStartDate_View and saves it even when it is the NULLVIEW marker.
            /// </summary>
            public string NewStartDate
            {
                get { return _newStartDate; }
                set
                {
                    // The pattern checks only the digit layout, four digits, two and two separated
                    // by slashes, so a value with a one-digit month or day does not match.
                    Regex regex = new Regex("^[0-9]{4}/[0-9]{2}/[0-9]{2}$");

                    // Null, empty and non-matching text all collapse to NULLVIEW, so after any set
                    // the field holds either a matching date or that marker, never an empty
                    // string.
                    if (string.IsNullOrEmpty(value) || (!regex.IsMatch(value) && value != SwitchMonth.SwitchMonth.NULLVIEW))
                    {
                        _newStartDate = SwitchMonth.SwitchMonth.NULLVIEW;
                    }
                    else
                    {
                        _newStartDate = value;
                    }

                    OnPropertyChanged("NewStartDate");
                }
            }
            /// <summary>
            /// Stays empty only until the first set, since the setter never stores an empty string.
            /// </summary>
            private string _newStartDate = "";
            /// <summary>
            /// Roll-over date. Unlike NewStartDate, null and empty are kept as they are and only
            /// non-empty text that fails the pattern becomes empty; an empty value makes
            /// WriteSwitchMonthSetting drop the row.
            /// </summary>
            public string RollOverDate
            {
                get { return _rollOverDate; }
                set
                {
                    Regex regex = new Regex("^[0-9]{4}/[0-9]{2}/[0-9]{2}$");

                    if (!string.IsNullOrEmpty(value) && !regex.IsMatch(value))
                    {
                        _rollOverDate = "";
                    }
                    else
                    {
                        _rollOverDate = value;
                    }

                    OnPropertyChanged("RollOverDate");
                }
            }
            private string _rollOverDate = "";
            /// <summary>
            /// Year and month of the new contract, checked the same way as RollOverDate but against
            /// a yyyy/MM pattern, so a full date fails the check and becomes empty; an empty value
            /// also drops the row on write.
            /// </summary>
            public string NewMonth
            {
                get { return _newMonth; }
                set
                {
                    Regex regex = new Regex("^[0-9]{4}/[0-9]{2}$");
                    if (!string.IsNullOrEmpty(value) && !regex.IsMatch(value))
                    {
                        _newMonth = "";
                    }
                    else
                    {
                        _newMonth = value;
                    }

                    OnPropertyChanged("NewMonth");
                }
            }
            private string _newMonth = "";
        }

        /// <summary> UI - 換月群組Model </summary>
        private class SwitchMonthGroupViewModel : AViewModelBase
        {
            /// <summary>
            /// Plain property with no change notification; it is the key passed to
            /// _switchMonthList.Add on write and the text shown in the module combo box.
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Stores any text without checking it, because tbSwitchTime writes into it on every
            /// keystroke; WriteSwitchMonthSetting normalises it or puts the default in its place.
            /// </summary>
            public string SwitchTime
            {
                get { return _switchTime; }
                set
                {
                    _switchTime = value;
                    OnPropertyChanged("SwitchTime");
                }
            }
            private string _switchTime = _DEFAULT_SWITCH_TIME;
            /// <summary>
            /// The module's rows; ReadSwitchMonthSetting hands this list to the grid source, so
            /// grid edits change it directly.
            /// </summary>
            public List<SwitchMonthViewModel> Settings { get; set; } = new List<SwitchMonthViewModel>();
        }

        /// <summary> UI - 轉倉設定 </summary>
        private class SwitchInventoryViewModel : AViewModelBase
        {
            private string _account;
            private string _symbol;
            private string _switchMonthName;
            private SiSwitchMode _siSwitchMode;
            private SiMarket _siMarket;
            /// <summary>
            /// Each new row starts with the default switch time; CreateSwitchInventoryViewModel
            /// overwrites it when the row is built from a stored setting.
            /// </summary>
            private string _switchTime = _DEFAULT_SWITCH_TIME;

            public string Account
            {
                get { return _account; }
                set
                {
                    _account = value;
                    OnPropertyChanged("Account");
                }
            }

            public string Symbol
            {
                get { return _symbol; }
                set
                {
                    _symbol = value;
                    OnPropertyChanged("Symbol");
                }
            }
            /// <summary> 轉換月份模組名稱 </summary>
            public string SwitchMonthName
            {
                get { return _switchMonthName; }
                set
                {
                    _switchMonthName = value;
                    OnPropertyChanged("SwitchMonthName");
                }
            }

            /// <summary>
            /// The grid's combo column stores the enum itself, taken from the Value member of the
            /// _siSwitchModes options, into this property.
            /// </summary>
            [TypeConverter(typeof(EnumDescriptionConverter))]
            public SiSwitchMode SwitchMode
            {
                get { return _siSwitchMode; }
                set
                {
                    _siSwitchMode = value;
                    OnPropertyChanged("SwitchMode");
                }
            }

            [TypeConverter(typeof(EnumDescriptionConverter))]
            public SiMarket SiMarket
            {
                get { return _siMarket; }
                set
                {
                    _siMarket = value;
                    OnPropertyChanged("SiMarket");
                }
            }

            /// <summary>
            /// Normalises to zero-padded hours and minutes. For example "9:5" parses as 9 hours 5
            /// minutes and is stored as "09:05", "09:05:30" drops the seconds, and a bare "9"
            /// parses as nine days and is stored as "00:00". Text that does not parse becomes
            /// empty.
            /// </summary>
            public string SwitchTime
            {
                get { return _switchTime; }
                set
                {
                    TimeSpan hm;

                    if (TimeSpan.TryParse(value, out hm))
                    {
                        _switchTime = string.Format("{0:00}:{1:00}", hm.Hours, hm.Minutes);
                    }
                    else
                    {
                        _switchTime = "";
                    }

                    OnPropertyChanged("SwitchTime");
                }
            }

        }

        /// <summary> UI - 庫存共同設定 </summary>
        private class InventoryCommonViewModel : AViewModelBase
        {
            /// <summary>
            /// Bound to the two radio buttons through AddRadioCheckedBinding; each set raises
            /// PropertyChanged, which marks the third tab changed.
            /// </summary>
            private InventoryUpdate _updateMode;

            /// <summary> 庫存更新方式 </summary>
            public InventoryUpdate UpdateMode
            {
                get { return _updateMode; }
                set
                {
                    _updateMode = value;
                    OnPropertyChanged("UpdateMode");
                }
            }
        }

        /// <summary> 轉倉設定 Option </summary>
        private List<ComboBoxModelExt<SiSwitchMode>> _siSwitchModes = new List<ComboBoxModelExt<SiSwitchMode>>();
        /// <summary> 換倉市場設定 Option </summary>
        private List<ComboBoxModelExt<SiMarket>> _siMarkets = new List<ComboBoxModelExt<SiMarket>>();
        /// <summary> 帳號列表 </summary>
        private BindingList<string> _accountList = new BindingList<string>();
        /// <summary> 換月模組Model </summary>
        private BindingList<SwitchMonthGroupViewModel> _switchMonthGroupModels = new BindingList<SwitchMonthGroupViewModel>();
        /// <summary> 轉倉設定Model </summary>
        private BindingList<SwitchInventoryViewModel> _switchInventoryModels = new BindingList<SwitchInventoryViewModel>();
        /// <summary> 庫存更新設定 </summary>
        private InventoryCommonViewModel _inventoryModel = new InventoryCommonViewModel();

        /// <summary> 換月 - DataGridView BindingSource </summary>
        private BindingSource _dgvSwitchMonthGroupSource = new BindingSource();
        /// <summary> 轉倉 - DataGridView BindingSource </summary>
        private BindingSource _dgvSwitchInventorySource = new BindingSource();

        /// <summary> 換月頁面設定 </summary>
        private FutureSetting _setting;
        /// <summary> 換月轉倉設定 </summary>
        private SwitchMonthGroupList _switchMonthList;
        /// <summary> 轉倉庫存設定 </summary>
        private SwitchInventoryGroup _inventoryGroup;
        /// <summary> 庫存更新設定 </summary>
        private InventoryCommonSetting _commonSetting;
        /// <summary> 換月表格右鍵選單 </summary>
        private ContextMenuStrip _cellMenu = new ContextMenuStrip();

        /// <summary> 換月頁面設定是否有異動 </summary>
        private bool _isSwitchMonthChanged = false;
        /// <summary> 轉倉說明是否有異動 </summary>
        private bool _isSwitchInventoryChanged = false;
        /// <summary> 庫存更新設定是否有異動 </summary>
        private bool _isInventoryCommonChanged = false;

        /// <summary> 復原時，紀錄復原前的Seletect Index </summary>
        private int _restoreIndex = -1;
        #endregion

        #region 封裝
        /// <summary> 換月頁面異動 </summary>
        private bool _IsSwitchMonthChanged
        {
            get { return _isSwitchMonthChanged; }
            set
            {
                _isSwitchMonthChanged = value;
                // The flag and the Save and Cancel buttons change together, so any path that sets
                // or resets the flag also enables or disables them; the designer starts both
                // buttons disabled.
                btnSmSave.Enabled = value;
                btnSmCancel.Enabled = value;
            }
        }

        /// <summary> 轉倉頁面異動 </summary>
        private bool _IsSwitchInventoryChanged
        {
            get { return _isSwitchInventoryChanged; }
            set
            {
                _isSwitchInventoryChanged = value;
                // Same coupling for the roll-rule tab's buttons.
                btnSiSave.Enabled = value;
                btnSiCancel.Enabled = value;
            }
        }

        /// <summary> 庫存更新設定異動 </summary>
        private bool _IsInventoryCommonChanged
        {
            get { return _isInventoryCommonChanged; }
            set
            {
                _isInventoryCommonChanged = value;
                // Same coupling for the inventory-update tab's buttons.
                btnCsSave.Enabled = value;
                btnCsCancel.Enabled = value;
            }
        }
        #endregion

        #region 實作

        #region Common
        /// <summary>
        /// The order here matters. The setting references are taken first, InitializeComponent must
        /// create the controls before the Initialize methods touch them, and the option lists must
        /// be filled before InitializeSwitchInventoryForm makes them the combo columns' data
        /// sources. Stored data is only read later, in the Load handler.
        /// </summary>
        public SwitchMonthForm(FutureSetting setting)
        {
            _setting = setting;

            _switchMonthList = _setting.SwitchMonthGroupList;
            _inventoryGroup = _setting.SwitchInventoryGroup;
            _commonSetting = _setting.InventoryCommonSetting;


            InitializeComponent();

            InitializeComboBoxContent();

            InitializeSwitchForm();
            InitializeSwitchInventoryForm();
            InitializeInventoryCommonSettingForm();

            // Mono：關閉對話盒（新增的模組名稱、訊息盒）後表單中沒有控制項持有焦點，點表格也不給它，輸入的字就不見了
            foreach (DataGridView grid in new[] { dgvSwitchMonth, dgvSwitchInventory })
                grid.MouseDown += (s, e) => { if (!grid.ContainsFocus) grid.Focus(); };
        }

        /// <summary> 初始化 ComboBoxModelExt Item </summary>
        private void InitializeComboBoxContent()
        {
            // Clearing first lets this run again without duplicating options; each value from
            // Enum.GetValues becomes one ComboBoxModelExt entry.
            _siSwitchModes.Clear();
            var siSwitchModes = Enum.GetValues(typeof(SiSwitchMode)).Cast<SiSwitchMode>().Select(e =>
            {
                return new ComboBoxModelExt<SiSwitchMode>(e);
            });
            _siSwitchModes.AddRange(siSwitchModes);

            _siMarkets.Clear();
            var siMarkets = Enum.GetValues(typeof(SiMarket)).Cast<SiMarket>().Select(e =>
            {
                return new ComboBoxModelExt<SiMarket>(e);
            });
            _siMarkets.AddRange(siMarkets);
        }

        /// <summary>
        /// Each loader ends by resetting its own page flag, so filling the pages at startup does
        /// not count as an unsaved change.
        /// </summary>
        private void SwitchMonthForm_Load(object sender, EventArgs e)
        {
            LoadSwitchMonthSetting();
            LoadSwitchInventorySetting();
            LoadInventoryCommonSetting();
        }

        #endregion

        #region Switch Month
        /// <summary> 初始化 换月表格 </summary>
        private void InitializeSwitchForm()
        {
            // The combo box lists modules by Name straight from the BindingList, so adding or
            // removing a module updates its items and raises smGroupSelect_SelectedIndexChanged.
            cbSwitchMonthGroup.DisplayMember = nameof(SwitchMonthGroupViewModel.Name);
            cbSwitchMonthGroup.ValueMember = nameof(SwitchMonthGroupViewModel.Name);
            cbSwitchMonthGroup.DataSource = _switchMonthGroupModels;

            // Without automatic columns the grid shows only the three designer columns, matched to
            // properties through the DataPropertyName values set below.
            dgvSwitchMonth.AutoGenerateColumns = false;
            // 模組繫結前先給項目型別：Mono 的表格只在繫結與建立時對應欄位
            _dgvSwitchMonthGroupSource.DataSource = typeof(SwitchMonthViewModel);
            dgvSwitchMonth.DataSource = _dgvSwitchMonthGroupSource;

            // Every new grid row is created through CreateSwitchMonthViewModel, so the row has its
            // PropertyChanged handler attached; a row built any other way would not mark the page
            // changed when edited.
            _dgvSwitchMonthGroupSource.AddingNew += OnSwitchMonthGroupSourceAddingNew;
            // Any change to the module rows marks the month page as changed; choosing another module
            // keeps the flag (smGroupSelect_SelectedIndexChanged).
            _dgvSwitchMonthGroupSource.ListChanged += OnSwitchMonthGroupSourceListChanged;


            dgvColumn_smBeginDate.DataPropertyName = nameof(SwitchMonthViewModel.NewStartDate);
            dgvColumn_smBeforeMonthSwitchDate.DataPropertyName = nameof(SwitchMonthViewModel.RollOverDate);
            dgvColumn_smNewSymbolYearMonth.DataPropertyName = nameof(SwitchMonthViewModel.NewMonth);
        }

        /// <summary>
        /// The page counts as changed as soon as the grid starts a new row, before any cell is
        /// typed.
        /// </summary>
        private void OnSwitchMonthGroupSourceAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = CreateSwitchMonthViewModel();
            SwitchMonthChanged();
        }

        /// <summary> 換月表格列表異動，更新換月轉倉程序 </summary>
        private void OnSwitchMonthGroupSourceListChanged(object sender, ListChangedEventArgs e)
        {
            // This also fires when ReadSwitchMonthSetting swaps a module's list into the source,
            // which is why LoadSwitchMonthSetting resets the flag after the swap.
            SwitchMonthChanged();
        }

        /// <summary> 初始化 轉倉設定表格 </summary>
        private void InitializeSwitchInventoryForm()
        {
            // Unlike the month grid, this source always points at the one _switchInventoryModels
            // list; loading refills that list instead of swapping in another.
            dgvSwitchInventory.AutoGenerateColumns = false;
            dgvSwitchInventory.DataSource = _dgvSwitchInventorySource;

            _dgvSwitchInventorySource.DataSource = _switchInventoryModels;
            _dgvSwitchInventorySource.AddingNew += OnSwitchInventorySourceAddingNew;
            _dgvSwitchInventorySource.ListChanged += OnSwitchInventorySourceListChanged;

            dgvColumn_siAccount.DataPropertyName = nameof(SwitchInventoryViewModel.Account);
            dgvColumn_siSymbol.DataPropertyName = nameof(SwitchInventoryViewModel.Symbol);
            dgvColumn_siMonthMode.DataPropertyName = nameof(SwitchInventoryViewModel.SwitchMonthName);

            // Display and Value are members of ComboBoxModelExt; the cell stores Value, the enum,
            // which matches the type of the bound property.
            dgvColumn_siSwtichMethod.DisplayMember = "Display";
            dgvColumn_siSwtichMethod.ValueMember = "Value";
            dgvColumn_siSwtichMethod.DataSource = _siSwitchModes;
            dgvColumn_siSwtichMethod.DataPropertyName = nameof(SwitchInventoryViewModel.SwitchMode);

            dgvColumn_siMarket.DisplayMember = "Display";
            dgvColumn_siMarket.ValueMember = "Value";
            dgvColumn_siMarket.DataSource = _siMarkets;
            dgvColumn_siMarket.DataPropertyName = nameof(SwitchInventoryViewModel.SiMarket);

            dgvColumn_siSwitchTime.DataPropertyName = nameof(SwitchInventoryViewModel.SwitchTime);
        }

        /// <summary>
        /// Same pattern as the month grid: new rows come from the factory so their edits mark the
        /// page changed.
        /// </summary>
        private void OnSwitchInventorySourceAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = CreateSwitchInventoryViewModel();
            SwitchInventoryChanged();
        }

        private void OnSwitchInventorySourceListChanged(object sender, ListChangedEventArgs e)
        {
            SwitchInventoryChanged();
        }

        /// <summary> 獨立單一換月UI建立函式 </summary>
        private SwitchMonthViewModel CreateSwitchMonthViewModel(SwitchMonth.SwitchMonth setting = null)
        {
            // With no setting the row starts blank. Given a setting, the values pass through the
            // validating setters, so stored text that fails a pattern loads as NULLVIEW or empty.
            var model = new SwitchMonthViewModel();
            if (setting != null)
            {
                model.NewStartDate = setting.NewStartDate_View;
                model.RollOverDate = setting.RollOverDate;
                model.NewMonth = setting.NewMonth;
            }

            // The handler is attached only after the values are copied, so building a row from
            // stored data does not flag the page.
            model.PropertyChanged += OnSwitchMonthViewModelChanged;
            return model;
        }
        #region 設定變更事件處理
        private void OnSwitchMonthViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            SwitchMonthChanged();
        }

        private void SwitchMonthChanged()
        {
            _IsSwitchMonthChanged = true;
        }

        private void ResetSwitchMonthChanged()
        {
            _IsSwitchMonthChanged = false;
        }
        #endregion

        /// <summary> 讀取換月轉倉設定 </summary>
        private void LoadSwitchMonthSetting()
        {
            // 釋放資源
            if (_switchMonthGroupModels.Count > 0)
            {
                // Detaches the old view models before dropping them, so objects that are no longer
                // shown cannot mark the page changed.
                foreach (var m in _switchMonthGroupModels)
                {
                    m.PropertyChanged -= OnSwitchMonthViewModelChanged;

                    if (m.Settings != null)
                    {
                        foreach (var s in m.Settings)
                        {
                            s.PropertyChanged -= OnSwitchMonthViewModelChanged;
                        }
                    }
                }

                _switchMonthGroupModels.Clear();
            }

            // One view model group per stored module: entry.Value yields that module's month rows
            // and carries its SwitchTime.
            foreach (var entry in _switchMonthList)
            {
                List<SwitchMonthViewModel> settings = new List<SwitchMonthViewModel>();

                foreach (var s in entry.Value)
                {
                    var setting = CreateSwitchMonthViewModel(s);
                    settings.Add(setting);
                }

                // SwitchTime is set in the initializer, before the handler is attached at the next
                // step, so loading does not flag the page.
                var group = new SwitchMonthGroupViewModel()
                {
                    Name = entry.Key,
                    SwitchTime = entry.Value.SwitchTime,
                    Settings = settings
                };
                group.PropertyChanged += OnSwitchMonthViewModelChanged;
                _switchMonthGroupModels.Add(group);
            }

            // Rebinding the grid here raises ListChanged and sets the flag; the reset that follows
            // leaves a freshly loaded page unchanged.
            ReadSwitchMonthSetting();
            ResetSwitchMonthChanged();
        }

        /// <summary> 寫換月轉倉設定 </summary>
        private void WriteSwitchMonthSetting()
        {
            // Rebuilds the shared list from nothing in combo-box order, so the saved result holds
            // exactly the modules shown on the page.
            _switchMonthList.Clear();

            foreach (var group in _switchMonthGroupModels)
            {
                SwitchMonthGroup smGroup = new SwitchMonthGroup();

                foreach (var s in group.Settings)
                {
                    // Rows missing a roll-over date or a new month are left out without a message.
                    if (!string.IsNullOrEmpty(s.RollOverDate) && !string.IsNullOrEmpty(s.NewMonth))
                    {
                        SwitchMonth.SwitchMonth month = new SwitchMonth.SwitchMonth();

                        month.NewStartDate_View = s.NewStartDate;
                        month.RollOverDate = s.RollOverDate;
                        month.NewMonth = s.NewMonth;

                        smGroup.Add(month);
                    }
                }

                // A time must be exactly two digits, a colon and two digits, and must also parse.
                // For example "08:05" is kept, while "9:30" fails the pattern and becomes the
                // default. The value is written back to the view model, and the text box shows it.
                string time = group.SwitchTime ?? "";
                Regex timeRegex = new Regex(@"^[0-9]{2}:[0-9]{2}$");
                TimeSpan hm;

                if (timeRegex.IsMatch(time) && TimeSpan.TryParse(time, out hm))
                {
                    group.SwitchTime = string.Format("{0:00}:{1:00}", hm.Hours, hm.Minutes);
                }
                else
                {
                    group.SwitchTime = _DEFAULT_SWITCH_TIME;
                }
                // The written-back group.SwitchTime raises PropertyChanged and sets the flag,
                // which the reset at the end of this method clears.
                smGroup.SwitchTime = group.SwitchTime;

                _switchMonthList.Add(group.Name, smGroup);
            }

            // Called only after the list is rebuilt, so it sees the new modules.
            _setting.UpdateCurrentOrderSettingSymbol();
            ResetSwitchMonthChanged();
        }

        private void ReadSwitchMonthSetting()
        {
            // The restore path used by btnSmCancel_Click: after a reload the same position is
            // reselected if the possibly shorter list still has it; otherwise the first module is
            // picked when nothing is selected.
            if (_restoreIndex != -1 && _restoreIndex < cbSwitchMonthGroup.Items.Count)
            {
                cbSwitchMonthGroup.SelectedIndex = _restoreIndex;
            }
            else if (cbSwitchMonthGroup.SelectedItem == null)
            {
                if (cbSwitchMonthGroup.Items.Count > 0)
                {
                    cbSwitchMonthGroup.SelectedIndex = 0;
                }
                else
                {
                    // 沒有模組：表格與時間欄不再繫結到已刪除的模組
                    dgvSwitchMonth.Enabled = false;
                    dgvSwitchMonth.DataSource = null;
                    ClearSwitchTimeBinding();
                    tbSwitchTime.Text = "";
                    return;
                }
            }

            // The grid is enabled only while a module is selected, and the source is handed that
            // module's own Settings list.
            var selectedGroup = cbSwitchMonthGroup.SelectedItem as SwitchMonthGroupViewModel;
            dgvSwitchMonth.Enabled = selectedGroup != null;
            OrderSettingForm.SetGridList(dgvSwitchMonth, _dgvSwitchMonthGroupSource, selectedGroup?.Settings);
            // Assigned again because the branch for no modules sets the grid's DataSource to null.
            dgvSwitchMonth.DataSource = _dgvSwitchMonthGroupSource;

            // Formatting is off and the update mode is OnPropertyChanged, so each keystroke writes
            // into the selected module's SwitchTime and flags the page. The old binding is removed
            // first so the box follows only one module.
            var bind = new System.Windows.Forms.Binding(nameof(TextBox.Text), selectedGroup, nameof(SwitchMonthGroupViewModel.SwitchTime), false, DataSourceUpdateMode.OnPropertyChanged);
            ClearSwitchTimeBinding();
            tbSwitchTime.DataBindings.Add(bind);
        }

        /// <summary> 解除時間欄的繫結：Mono 移除的繫結仍會在文字與原模組之間互相寫入，所以先停止兩個方向 </summary>
        private void ClearSwitchTimeBinding()
        {
            // Each old binding is set to Never in both directions, and only then are the bindings
            // cleared.
            foreach (System.Windows.Forms.Binding old in tbSwitchTime.DataBindings)
            {
                old.DataSourceUpdateMode = DataSourceUpdateMode.Never;
                old.ControlUpdateMode = ControlUpdateMode.Never;
            }
            tbSwitchTime.DataBindings.Clear();
        }

        /// <summary> 新增換月模組 </summary>
        private void AddSwitchMonthGroupViewModel(string name)
        {
            // 名稱重複時寫入會在清空設定後失敗，所以先拒絕
            if (_switchMonthGroupModels.Any(g => g.Name == name))
            {
                MessageBox.Show("模組名稱 \"" + name + "\" 已存在", "新增");
                return;
            }
            // 設定以 [ ] 分隔模組（SwitchMonthGroupList.FromString），名稱含有它們就讀不回來
            if (name.IndexOfAny(new[] { '[', ']' }) >= 0)
            {
                MessageBox.Show("模組名稱 \"" + name + "\" 不能含有 [ 或 ]", "新增");
                return;
            }

            // A new module starts with one blank row. It is selected and then read so the grid and
            // time box move to it right away.
            var model = CreateSwitchMonthViewModel();
            var group = new SwitchMonthGroupViewModel();

            group.Name = name;
            group.PropertyChanged += OnSwitchMonthViewModelChanged;
            group.Settings.Add(model);

            _switchMonthGroupModels.Add(group);
            cbSwitchMonthGroup.SelectedItem = group;
            ReadSwitchMonthSetting();
            SwitchMonthChanged();
        }

        /// <summary> 移除換月模組 </summary>
        private void RemoveSwitchMonthGroupViewModel()
        {
            // With nothing selected this does nothing. After removal, ReadSwitchMonthSetting
            // either picks the first module left or disables the grid when none remain.
            var selectedGroup = cbSwitchMonthGroup.SelectedItem as SwitchMonthGroupViewModel;
            if (selectedGroup != null)
            {
                _switchMonthGroupModels.Remove(selectedGroup);
                ReadSwitchMonthSetting();
                SwitchMonthChanged();
            }
        }

        /// <summary> 新增換月模組 Click </summary>
        private void btnSmAdd_Click(object sender, EventArgs e)
        {
            // AddMode gets the prompt title and AddSwitchMonthGroupViewModel as the callback for
            // the name it collects.
            AddMode(this, "交易月份模組", AddSwitchMonthGroupViewModel);
        }
        /// <summary> 刪除換月模組 Click </summary>
        private void btnSmDelete_Click(object sender, EventArgs e)
        {
            // DeleteMode gets the selected module's displayed name and the removal callback.
            DeleteMode(cbSwitchMonthGroup.Text, RemoveSwitchMonthGroupViewModel);
        }
        private void btnSmImport_Click(object sender, EventArgs e)
        {
            // 匯入到新的清單，成功時才取代設定，並如同儲存一樣檢查時間、更新下單商品後存檔；
            // 頁面上未儲存的變更由匯入的模組取代。
            var imported = new SwitchMonthGroupList();
            // The order matters: LoadSwitchMonthSetting must rebuild the view models first,
            // because WriteSwitchMonthSetting reads the view models and not the stored list.
            if (ImportData("交易月份模組", imported, "smcfg"))
            {
                _switchMonthList.Clear();
                foreach (var group in imported)
                    _switchMonthList.Add(group.Key, group.Value);

                LoadSwitchMonthSetting();
                WriteSwitchMonthSetting();
                SaveSetting();
            }
        }
        private void btnSmExport_Click(object sender, EventArgs e)
        {
            // The export reads the stored list, not the page, so unsaved edits on any tab must be
            // saved first; if the user declines, nothing is exported.
            if (CheckAndSaveSettingChanged())
            {
                ExportData("交易月份模組", _switchMonthList, "smcfg");
            }
        }
        /// <summary> 換月資料儲存 Click </summary>
        private void btnSmSave_Click(object sender, EventArgs e)
        {
            // Copies the page into the shared list, then persists the whole FutureSetting.
            WriteSwitchMonthSetting();
            SaveSetting();
        }
        private void btnSmCancel_Click(object sender, EventArgs e)
        {
            // The current position is kept only for the duration of the reload; it is put back to
            // -1 so later reads use the normal selection rules.
            _restoreIndex = cbSwitchMonthGroup.SelectedIndex;
            LoadSwitchMonthSetting();
            _restoreIndex = -1;
        }
        private void smGroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 只是看另一個模組不算異動：重新繫結表格與時間欄引發的事件不改變異動旗標
            bool changed = _IsSwitchMonthChanged;
            ReadSwitchMonthSetting();
            _IsSwitchMonthChanged = changed;
        }
        #endregion

        #region Switch Inventory
        private void LoadAccountList()
        {
            // The account list is refreshed from the setting, and only AccKey values of accounts
            // that pass IsOwnAccount are kept for the account menu.
            _setting.LoadAccList();

            _accountList.Clear();
            foreach (AccRec rec in _setting.AccList.Where(_setting.IsOwnAccount))
            {
                _accountList.Add(rec.AccKey);
            }
        }

        private SwitchInventoryViewModel CreateSwitchInventoryViewModel(SwitchInventory.SwitchInventory setting = null)
        {
            // Same factory pattern as the month rows; the handler is attached after the copy so
            // loading does not flag the page.
            var model = new SwitchInventoryViewModel();
            if (setting != null)
            {
                model.Account = setting.Account;
                model.Symbol = setting.Symbol;
                model.SwitchMonthName = setting.MonthMode;
                model.SwitchMode = setting.SwitchMode;
                model.SiMarket = setting.Market;
                model.SwitchTime = setting.SwitchTime;
            }

            model.PropertyChanged += OnSwitchInventoryModelChanged;
            return model;
        }

        #region 轉倉設定異動事件處理
        private void OnSwitchInventoryModelChanged(object sender, PropertyChangedEventArgs e)
        {
            SwitchInventoryChanged();
        }

        private void SwitchInventoryChanged()
        {
            _IsSwitchInventoryChanged = true;
        }

        private void ResetSwitchInventoryChanged()
        {
            _IsSwitchInventoryChanged = false;
        }
        #endregion

        /// <summary> 讀取轉倉設定 </summary>
        private void LoadSwitchInventorySetting()
        {
            // The account list is reloaded every time, so Cancel on this tab also refreshes the
            // account choices.
            LoadAccountList();

            // 填好清單才繫結回表格：Mono 的表格在空清單加入第一列時會當成使用者新增列而出錯；
            // 解除繫結前先收起新增列（SetGridList）：目前列是由新增列加入的列時，Mono 會把目前儲存格移到不存在的列而丟出例外
            OrderSettingForm.SetGridList<SwitchInventoryViewModel>(dgvSwitchInventory, _dgvSwitchInventorySource, null);

            // 釋放資源
            if (_switchInventoryModels.Count > 0)
            {
                // Detaches the old rows before clearing, so objects that are no longer shown
                // cannot flag the page.
                foreach (var m in _switchInventoryModels)
                {
                    m.PropertyChanged -= OnSwitchInventoryModelChanged;
                }
                _switchInventoryModels.Clear();
            }

            foreach (var inventory in _inventoryGroup)
            {
                var setting = CreateSwitchInventoryViewModel(inventory);
                _switchInventoryModels.Add(setting);
            }
            // The data source is assigned again only after the list is filled; this raises
            // ListChanged, so the flag is reset after it.
            _dgvSwitchInventorySource.DataSource = _switchInventoryModels;
            ResetSwitchInventoryChanged();
        }

        /// <summary> 寫轉倉設定 </summary>
        private void WriteSwitchInventorySetting()
        {
            // The stored group is rebuilt in grid order. Nothing is persisted here; the save
            // button and CheckAndSaveSettingChanged call SaveSetting afterwards.
            _inventoryGroup.Clear();

            foreach (var model in _switchInventoryModels)
            {
                // 只要 "帳號"、"商品" 以及 "月份" 有一項空著，此設定就不生效
                if (!string.IsNullOrEmpty(model.Account) && !string.IsNullOrEmpty(model.Symbol) && !string.IsNullOrEmpty(model.SwitchMonthName))
                {
                    SwitchInventory.SwitchInventory setting = new SwitchInventory.SwitchInventory();
                    setting.Account = model.Account;
                    setting.Symbol = model.Symbol;
                    setting.MonthMode = model.SwitchMonthName;
                    setting.SwitchMode = model.SwitchMode;
                    setting.Market = model.SiMarket;
                    setting.SwitchTime = model.SwitchTime;

                    _inventoryGroup.Add(setting);
                }
            }

            ResetSwitchInventoryChanged();
        }

        /// <summary> 轉倉設定儲存 Click </summary>
        private void btnSiSave_Click(object sender, EventArgs e)
        {
            // Copies the page into the stored group, then persists the whole FutureSetting.
            WriteSwitchInventorySetting();
            SaveSetting();
        }

        /// <summary> 轉倉設定重設 Click </summary>
        private void btnSiCancel_Click(object sender, EventArgs e)
        {
            // Discards page edits by rebuilding the rows from the stored group.
            LoadSwitchInventorySetting();
        }

        /// <summary> 弹出 換月模組下拉式選單 </summary>
        private void ShowSwitchMonthGroupSelectMenu(DataGridView parent, int columnIdx, int rowIdx)
        {
            // Nothing opens when there are no modules. Otherwise the menu lists every module, with
            // the cell's current value checked.
            var cell = parent[columnIdx, rowIdx];

            if (_switchMonthGroupModels.Count > 0)
            {
                // The same _cellMenu also serves the account column, so its items are rebuilt on
                // every open.
                _cellMenu.Items.Clear();
                foreach (var model in _switchMonthGroupModels)
                {
                    var menu = new ToolStripMenuItem(model.Name);
                    // Compares the module name with the cell's current value; a module with no
                    // name is never checked.
                    if (model.Name != null && model.Name.Equals(cell.Value))
                    {
                        menu.Checked = true;
                    }

                    menu.Click += (s, ex) =>
                    {
                        // Writes the chosen name straight into the cell the menu was opened for,
                        // then reports the current cell dirty to the grid.
                        cell.Value = model.Name;

                        parent.NotifyCurrentCellDirty(true);
                        parent.NotifyCurrentCellDirty(false);
                    };
                    _cellMenu.Items.Add(menu);
                }

                // GetMenuOpenLocation works out where the menu opens from the grid and the cell
                // position.
                var openPos = GetMenuOpenLocation(parent, columnIdx, rowIdx);
                _cellMenu.Show(openPos);
            }
        }

        #endregion

        #region Other

        #region InventoryCommonSetting
        /// <summary> 庫存更新方式異動 </summary>
        private void InventoryCommonModelChanged()
        {
            _IsInventoryCommonChanged = true;
        }
        private void ResetInventoryCommonModelChanged()
        {
            _IsInventoryCommonChanged = false;
        }

        /// <summary> 讀取庫存更新方式設定 </summary>
        private void LoadInventoryCommonSetting()
        {
            // Assigning the value updates the radio bindings and raises PropertyChanged, which
            // sets the flag; the reset that follows leaves the loaded page unchanged.
            _inventoryModel.UpdateMode = _commonSetting.UpdateMode;
            ResetInventoryCommonModelChanged();
        }

        /// <summary> 初始化庫存更新方式UI </summary>
        private void InitializeInventoryCommonSettingForm()
        {
            // The handler is attached before the bindings are added, so choices made through the
            // radios flag the tab.
            _inventoryModel.PropertyChanged += OnInventoryCommonModelChanged;

            // Both radios bind to the same property, each with the enum value it stands for.
            AddRadioCheckedBinding(rbInventoryUpdateAuto, _inventoryModel, nameof(InventoryCommonViewModel.UpdateMode), InventoryUpdate.Auto);
            AddRadioCheckedBinding(rbInventoryUpdateHalfAuto, _inventoryModel, nameof(InventoryCommonViewModel.UpdateMode), InventoryUpdate.HalfAuto);
        }

        private void OnInventoryCommonModelChanged(object sender, PropertyChangedEventArgs e)
        {
            InventoryCommonModelChanged();
        }

        #region 庫存更新方式讀寫
        private void WriteInventoryCommonSetting()
        {
            _commonSetting.UpdateMode = _inventoryModel.UpdateMode;
            ResetInventoryCommonModelChanged();
        }
        #endregion
        #endregion

        /// <summary>
        /// Links a radio's Checked state to the model. When the radio is checked, Parse turns true
        /// into trueValue; an unchecked radio's false is left unconverted, so unchecking never
        /// writes to the model. Format checks the radio only when the model equals trueValue. For
        /// example, with UpdateMode set to HalfAuto, the Auto radio shows unchecked and the
        /// HalfAuto radio checked.
        /// </summary>
        private void AddRadioCheckedBinding<T>(RadioButton radio, object dataSource, string dataMember, T trueValue)
        {
            Binding bind = new Binding(nameof(RadioButton.Checked), dataSource, dataMember, true, DataSourceUpdateMode.OnPropertyChanged);

            // Mono 的建構子不設定 FormattingEnabled；沒有它時取消勾選的 bool 轉換失敗會丟出例外，而不是略過
            bind.FormattingEnabled = true;

            bind.Parse += (s, a) =>
            {
                if ((bool)a.Value)
                    a.Value = trueValue;
            };
            bind.Format += (s, a) =>
            {
                a.Value = ((T)a.Value).Equals(trueValue);
            };

            radio.DataBindings.Add(bind);
        }

        private void btnCsSave_Click(object sender, EventArgs e)
        {
            // Copies the radio choice into the common setting, then persists the whole
            // FutureSetting.
            WriteInventoryCommonSetting();
            SaveSetting();
        }

        private void btnCsCancel_Click(object sender, EventArgs e)
        {
            // Discards the radio change by reading the stored mode again.
            LoadInventoryCommonSetting();
        }

        #region 設定檔處理
        /// <summary>
        /// The single place where settings are persisted: the three save buttons, import and
        /// CheckAndSaveSettingChanged all end here, and each call writes the whole FutureSetting.
        /// </summary>
        private void SaveSetting()
        {
            _setting.SaveRegistry();
        }

        /// <summary> 檢查頁面設定是否有異動，在離開頁面時呼叫此函式 </summary>
        /// <returns> 返回 true: 設定檔未異動 or 儲存設定; false: 如果設定檔有異動且取消儲存 </returns>
        private bool CheckAndSaveSettingChanged()
        {
            // One prompt covers all three tabs, even when the pending change is on a tab that is
            // not shown. Yes writes each changed page and then saves once; No returns false and
            // keeps the edits on the page.
            if (_IsSwitchMonthChanged || _IsSwitchInventoryChanged || _IsInventoryCommonChanged)
            {
                var result = MessageBox.Show("您有尚未儲存的變更，儲存並繼續？", "資料遺失警告", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    if (_IsSwitchMonthChanged)
                    {
                        WriteSwitchMonthSetting();
                    }

                    if (_IsSwitchInventoryChanged)
                    {
                        WriteSwitchInventorySetting();
                    }

                    if (_IsInventoryCommonChanged)
                    {
                        WriteInventoryCommonSetting();
                    }

                    SaveSetting();
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }


        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Declining the prompt keeps the user on the current tab.
            if (!CheckAndSaveSettingChanged())
            {
                e.Cancel = true;
            }
        }

        private void SwitchMonthForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 點擊小紅X的時候，Current Cell還在編輯狀態
            // DataGridView.EndEdit()的"行為"寫在OnValidated()
            // DataGridView的OnValidated()依賴於IsCurrentCellInEditMode屬性
            // IsCurrentCellInEditMode不能設定且會隨著Current Cell而改變
            try
            {
                // Commits open cell edits first, so an edit still being typed counts toward the
                // flags before the check below.
                dgvSwitchMonth.EndEdit();
                dgvSwitchInventory.EndEdit();
            }
            catch
            {
                // If a commit throws, the form stays open and no prompt is shown.
                e.Cancel = true;
                return;
            }

            // Declining the save prompt also keeps the form open.
            if (!CheckAndSaveSettingChanged())
            {
                e.Cancel = true;
            }
        }

        private void dgvSwitchInventory_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var dgv = sender as DataGridView;
            // A header click has row index -1 and is ignored.
            if (dgv == null || e.RowIndex < 0)
            {
                return;
            }

            // The module and account columns are button columns; clicks on them open the shared
            // _cellMenu with the matching choices.
            if (e.ColumnIndex == dgvColumn_siMonthMode.Index)
            {
                ShowSwitchMonthGroupSelectMenu(dgv, e.ColumnIndex, e.RowIndex);
            }

            if (e.ColumnIndex == dgvColumn_siAccount.Index)
            {
                ShowAccountSelectMenu(_cellMenu, _accountList, dgv, e.ColumnIndex, e.RowIndex);
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
