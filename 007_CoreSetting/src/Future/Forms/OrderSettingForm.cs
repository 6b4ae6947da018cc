using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Core.ActionReturn;
using Core.BaseBroker;
using Core.BusinessLogic.OrderSplit;
using Core.DataSource;
using Core.GlobalData;
using Core.Log;
using Core.Setting.OrderAccount;
using Core.Utilities.Crypto;
using WinForm.ExtLib;
using Core.DataSource.Future;
using Core.DataSource.Market;
using Core.DataSource.Message;
using Core.DataSource.Order;
using Core.DataSource.Stock;
using Core.Model.FixServer;
using Core.Model.WF.Contract.VO;
using Core.Setting.FutureSetting;
using Core.Setting.FutureSetting.ConditionStopOuting;
using Core.Setting.OrderGroupList;
using Core.Setting.SymbolGroup;
using DataTable = System.Data.DataTable;
using Core.Setting.Future.StrikePrice;

namespace Core.Setting.Future.Forms
{
    public partial class OrderSettingForm : Form
    {
        /// <summary>
        /// Greys out the whole default-setting grid. Combo columns hide their drop-down arrow and
        /// check boxes draw flat, so the grid reads as read-only.
        /// </summary>
        private void DisableDefaultSettingDataGridView()
        {
            dgvDefaultSetting.Enabled = false;
            dgvDefaultSetting.ClearSelection();

            foreach (DataGridViewColumn column in this.dgvDefaultSetting.Columns)
            {
                column.DefaultCellStyle.BackColor = Color.LightGray;
                column.DefaultCellStyle.ForeColor = Color.Gray;

                var item = column as DataGridViewComboBoxColumn;
                if (item != null)
                {
                    item.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                }

                DataGridViewCheckBoxColumn item2 = column as DataGridViewCheckBoxColumn;
                if (item2 != null)
                {
                    item2.FlatStyle = FlatStyle.Flat;
                }
            }
        }

        /// <summary>
        /// Restores the editable look. Afterwards the two symbol columns are greyed again, so they
        /// stay marked as not editable while the rest of the grid is active.
        /// </summary>
        private void EnableDefaultSettingDataGridView()
        {
            dgvDefaultSetting.Enabled = true;
            dgvDefaultSetting.ClearSelection();

            foreach (DataGridViewColumn column in this.dgvDefaultSetting.Columns)
            {
                column.DefaultCellStyle.BackColor = Color.White;
                column.DefaultCellStyle.ForeColor = Color.Black;

                var item = column as DataGridViewComboBoxColumn;
                if (item != null)
                {
                    item.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
                }

                DataGridViewCheckBoxColumn item2 = column as DataGridViewCheckBoxColumn;
                if (item2 != null)
                {
                    item2.FlatStyle = FlatStyle.Standard;
                }
            }

            this.dgvDefaultColumn_oSymbol.DefaultCellStyle.BackColor = Color.LightGray;
            this.dgvDefaultColumn_oSymbol.DefaultCellStyle.ForeColor = Color.Gray;
            this.dgvDefaultColumn_oOrderSymbol.DefaultCellStyle.BackColor = Color.LightGray;
            this.dgvDefaultColumn_oOrderSymbol.DefaultCellStyle.ForeColor = Color.Gray;
        }

        private void dgvOrderGroup_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn column = ((DataGridView) sender).Columns[e.ColumnIndex];

            // The symbol must be unique across all other rows. The match is an exact,
            // case-sensitive string compare. On a duplicate the cell goes back to the value it had
            // before the edit. Checking continues below, so a symbol column matching none of the
            // numeric columns stops here.
            if (column == dgvColumn_oSymbol && IsDuplicateSymbol(((DataGridView)sender).Rows[e.RowIndex], e.FormattedValue.ToString()))
            {
                MessageBox.Show("主圖代號 : [" + e.FormattedValue.ToString() + "] 已經存在!");
                (((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex]).Value = editOldValue;
            }

            // Allowance points accept any integer, including negatives. Each branch below restores
            // the pre-edit value on bad input and falls back to a default when that old value does
            // not parse either.
            if ((column == dgvColumn_oAollowance) || (column == dgvDefaultColumn_oAollowance))
            {
                int iOut = 0;
                if (!int.TryParse(e.FormattedValue.ToString(), out iOut))
                {
                    MessageBox.Show("讓價點數輸入格式錯誤，請輸入整數");
                    if (int.TryParse(editOldValue.ToString(), out iOut))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = iOut;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                    }
                }
            }
            else if ((column == dgvColumn_oAutoSpliteOrder) || (column == dgvDefaultColumn_oAutoSpliteOrder))
            {
                int iOut = 0;
                // Auto-split rejects negatives but accepts 0. The fallback is 0.
                if (!int.TryParse(e.FormattedValue.ToString(), out iOut) || iOut < 0)
                {
                    MessageBox.Show("自動拆單輸入格式錯誤，請輸入正整數");
                    if (int.TryParse(editOldValue.ToString(), out iOut))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = iOut;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                    }
                }
            }
            else if ((column == dgvColumn_oMultiplePrice) || (column == dgvDefaultColumn_oMultiplePrice))
            {
                double iOut = 0;
                // The price multiple accepts 0 and any positive decimal. The fallback is 1, not 0,
                // so a bad entry never zeroes prices.
                if (!double.TryParse(e.FormattedValue.ToString(), out iOut) || iOut < 0)
                {
                    MessageBox.Show("價格倍數輸入格式錯誤，請輸入正數");
                    if (double.TryParse(editOldValue.ToString(), out iOut))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = iOut;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if any row other than own already holds symbol in the symbol column. Rows
        /// with an empty symbol cell are skipped.
        /// </summary>
        private bool IsDuplicateSymbol(DataGridViewRow own, string symbol)
        {
            foreach (DataGridViewRow row in this.dgvOrderGroup.Rows)
            {
                if (own != row)
                {
                    object obj = row.Cells[this.dgvColumn_oSymbol.Name].Value;
                    if ((obj != null) && (obj.ToString() == symbol))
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
        /// Returns null when either size is zero or negative. Otherwise it returns a new bitmap
        /// that the caller must dispose. The source DPI is copied so the result keeps the same
        /// physical size.
        /// </summary>
        public static Bitmap GetHighQualityResizedImageInternal(Image sourceImage, int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                return null;
            }

            var resultImage = new Bitmap(width, height, PixelFormat.Format64bppPArgb);

            resultImage.SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);

            using (Graphics graphics = Graphics.FromImage(resultImage))
            {
                // Starts from fully transparent pixels so that source-over blending keeps the
                // source's alpha.
                graphics.Clear(Color.Transparent);

                graphics.CompositingMode = CompositingMode.SourceOver;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    // Tile wrapping stops bicubic sampling from pulling in transparent pixels past
                    // the source edge, which would otherwise leave a faint border.
                    wrapMode.SetWrapMode(WrapMode.Tile, Color.FromArgb(0, 0, 0, 0));
                    graphics.DrawImage(sourceImage, new Rectangle(0, 0, width, height), 0, 0, sourceImage.Width, sourceImage.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return resultImage;
        }

        private void AutoMarketTip_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("＊應立即成交之讓價單種類如下：\n    [市價單] 轉 [委託-讓價] \n    [限價單] 轉 [洗價-讓價] \n    [停止單] 轉 [洗價-讓價] \n\n＊組合商品、帳號群組無法轉為市價單", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        private void AutoMarketOrder_CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The time and mode controls are only usable while auto-market is checked.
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
            // This handler also fires while the combos are being filled or cleared, so both
            // selections can be null. Only a real selection writes the mode into the chosen order
            // group.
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
            // that no longer has a view model. The dirty flag is cleared only once every group has
            // been copied.
            _strikePriceModeList.Clear();
            foreach (var group in _strikeGroupModels)
            {
                _strikePriceModeList.Add(group.Name);
                StrikePriceMode i = _strikePriceModeList[group.Name];
                i.Multiple = group.Multiple;
                i.AddRange(group.StrikePrices.Select(o => o.Value));
            }

            ResetStrikePriceGroupModelChanged();
        }

        private void LoadStrikePriceGroupSetting()
        {
            // Detach the old view models before clearing them, so a stray property change on a
            // discarded model cannot mark the tab dirty again.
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

                foreach (var i in group.Value)
                {
                    StructContent<double> value = new StructContent<double>();
                    value.Value = i;
                    value.PropertyChanged += OnStrikePriceModelPropertyChanged;
                    viewModels.Add(value);
                }

                StrikePriceGroupViewModel model = new StrikePriceGroupViewModel
                {
                    Name = group.Key,
                    Multiple = group.Value.Multiple,
                    StrikePrices = viewModels
                };

                model.PropertyChanged += OnStrikePriceModelPropertyChanged;
                _strikeGroupModels.Add(model);
            }

            // Rebinding the grid and the multiple box can raise property changes on the new
            // models, so the dirty flag is reset after this call and not before.
            ReadStrikePriceSetting();

            ResetStrikePriceGroupModelChanged();
        }

        private void ReadStrikePriceSetting()
        {
            var current = cbStrikePriceGroup.SelectedItem as StrikePriceGroupViewModel;
            dgvStrikePrice.Enabled = current != null;
            // With no group selected, the grid is disabled and unbound, so rows cannot be added to
            // nothing.
            _dgvStrikePriceSource.DataSource = current?.StrikePrices;
            // A control property can hold only one binding at a time, so the old binding must be
            // removed before the selected group's Multiple is bound.
            nExchMultiple.DataBindings.Clear();
            if (current != null)
                nExchMultiple.DataBindings.Add(nameof(nExchMultiple.Value), current, nameof(StrikePriceGroupViewModel.Multiple), false, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void OnStrikePriceSourceAddingNew(object sender, AddingNewEventArgs e)
        {
            // New grid rows get a 0 strike that is already wired to the change handler, so editing
            // a new row marks the tab dirty.
            e.NewObject = CreateStructContent<double>(0);
            StrikePriceGroupModelChanged();
        }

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

        private void btnSpTest_Click(object sender, EventArgs e)
        {
            // Builds a scratch mode from the grid's current rows and the multiple box, so unsaved
            // edits can be tested without touching the stored groups.
            StrikePriceMode mode = new StrikePriceMode();
            mode.Multiple = Convert.ToInt32(nExchMultiple.Value);

            foreach (var stri in _dgvStrikePriceSource)
            {
                mode.Add(stri.Value);
            }

            double inPrice = 0;
            // The price is checked before the list, so a bad price is reported even when the
            // strike list is empty.
            if (!double.TryParse(testPrice.Text, out inPrice))
            {
                testResult.Text = "測試履約觸發價格是錯誤。";
                return;
            }

            if (dgvStrikePrice.Rows.Count == 0)
            {
                testResult.Text = "無法取得履約價，請填寫左邊的列表。";
                return;
            }

            int step = Convert.ToInt32(testStep.Value);

            // When the price is not found exactly, the negated search result is taken as the
            // candidate index and capped at the last strike. The index then moves down one place
            // when the lower strike is at least as close. A tie therefore goes to the lower
            // strike: with 100 and 200 and an input of 150, 100 is chosen.
            int index = mode.BinarySearch(inPrice);
            if (index < 0)
            {
                index = -index;
                if (index >= mode.Count) index = mode.Count - 1;
                if (index > 0 && inPrice - mode[index - 1] <= mode[index] - inPrice)
                {
                    --index;
                }
            }

            // The step moves that many strikes up or down and is then held inside the list. A step
            // of +5 from the second-to-last strike gives the last strike.
            index += step;
            if (index < 0) index = 0;
            if (index >= mode.Count) index = mode.Count - 1;

            double price = mode[index];
            // The shown ID value is the input price times the multiple, for example 175.5 × 100 =
            // 17550.
            double digitPrice = inPrice * mode.Multiple;
            testResult.Text = string.Format("委託觸發價 = {0}\n+/-檔數 = {1}\n實際使用的履約價 = {2}\n交易所格式商品ID = {3}"
                , inPrice, step, price, digitPrice);
        }

        private void btnSpSave_Click(object sender, EventArgs e)
        {
            WriteStrikePriceGroupSetting();
            this.SaveSetting();
        }

        private void btnSpCancel_Click(object sender, EventArgs e)
        {
            LoadStrikePriceGroupSetting();
        }

        private void spGroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadStrikePriceSetting();
        }

        private void btnSpgModeInput_Click(object sender, EventArgs e)
        {
            // Importing replaces the stored groups. The view models are then rebuilt from them,
            // dropping any unsaved edits on this tab, and the result is saved at once.
            ImportData("履約價模組", _strikePriceModeList, "spgMod");
            LoadStrikePriceGroupSetting();
            this.SaveSetting();
        }

        private void btnSpgModeOutput_Click(object sender, EventArgs e)
        {
            // Pending edits must be saved first so the export matches what is on screen. If that
            // is refused, nothing is exported.
            if (false == CheckAndSaveSettingChanged())
            {
                return;
            }

            ExportData("履約價模組", _strikePriceModeList, "spgMod");
        }

        /// <summary>
        /// The new group is selected and shown right away. It starts with no strikes, and the tab
        /// counts as changed until it is saved.
        /// </summary>
        private void AddStrikePriceGroupViewModel(string modeName)
        {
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
            // Does nothing when no group is selected.
            if (cbStrikePriceGroup.SelectedItem is StrikePriceGroupViewModel current)
            {
                _strikeGroupModels.Remove(current);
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

        private void dgvStrikePrice_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn column = ((DataGridView) sender).Columns[e.ColumnIndex];
            if (column == dgvColumn_StrikePrice)
            {
                double iOut = 0;
                // Negative strikes are rejected. An unparsable old value falls back to 1.
                if (!double.TryParse(e.FormattedValue.ToString(), out iOut) || iOut < 0)
                {
                    MessageBox.Show("價格倍數輸入格式錯誤，請輸入正數");
                    if (double.TryParse(editOldValue.ToString(), out iOut))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = iOut;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 1;
                    }
                }
            }

        }
        #endregion StrikePrice


        private void LoadSymbolGroupSetting()
        {
            // Both sides may be null on a group, so each list is checked before its handlers are
            // detached.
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
                var whenBuy = new List<SymbolSettingViewModel>();
                foreach (var buySetting in group.Value.BuySymbolGroup)
                {
                    SymbolSettingViewModel buySettingViewModel = CreateSymbolSettingViewModel(buySetting);
                    whenBuy.Add(buySettingViewModel);
                }

                var whenSellShort = new List<SymbolSettingViewModel>();
                // Stored sell-short entries are shown as the view model's sell list. Writing maps
                // them back the same way.
                foreach (var sellShortSetting in group.Value.SellShortSymbolGroup)
                {
                    SymbolSettingViewModel sellShortSettingViewModel = CreateSymbolSettingViewModel(sellShortSetting);
                    whenSellShort.Add(sellShortSettingViewModel);
                }

                SymbolGroupViewModel viewModel = new SymbolGroupViewModel
                {
                    Name = group.Key,
                    BuySymbolGroup = whenBuy,
                    SellSymbolGroup = whenSellShort
                };

                _symbolGroupModels.Add(viewModel);
            }

            ReadSymbolSetting();

            ResetSymbolGroupSettingChanged();
        }

        private void WriteSymbolGroupSetting()
        {
            // Clears and rebuilds the stored symbol groups, so a group deleted from the view
            // models disappears from the store.
            _symbolGroupList.Clear();
            foreach (var group in _symbolGroupModels)
            {
                _symbolGroupList.Add(group.Name);
                Core.Setting.SymbolGroup.SymbolGroup sg = _symbolGroupList[group.Name];

                foreach (var vm in group.BuySymbolGroup)
                {
                    // Rows whose symbol is empty or only spaces are not saved. Any other symbol is
                    // stored as typed, untrimmed.
                    if (!string.IsNullOrEmpty(vm.Symbol?.Trim()))
                    {
                        SymbolSetting setting = new SymbolSetting
                        {
                            SymbolMod = new SymbolMod(vm.Symbol, false),
                            Market = vm.Market,
                            MultiplePrice = vm.MultiplePrice,
                            OrderQuantity = vm.Quantity
                        };
                        sg.BuySymbolGroup.Add(setting);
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
                        sg.SellShortSymbolGroup.Add(setting);
                    }
                }
            }

            ResetSymbolGroupSettingChanged();
        }

        private void ReadSymbolSetting()
        {
            var current = cbSymbolGroup.SelectedItem as SymbolGroupViewModel;
            dgvSymbolBuy.Enabled = current != null;
            // With no group selected, both grids are disabled and unbound.
            _dgvSymbolBuySource.DataSource = current?.BuySymbolGroup;
            dgvSymbolSell.Enabled = current != null;
            _dgvSymbolSellSource.DataSource = current?.SellSymbolGroup;
        }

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

        private void AddSymbolGroupViewModel(string modeName)
        {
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
                SymbolGroupSettingChanged();
            }
        }

        /// <summary>
        /// New rows come from the factory, so they already carry the change handler.
        /// </summary>
        private void OnSymbolSettingAddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = CreateSymbolSettingViewModel();
            SymbolGroupSettingChanged();
        }

        private void btnSySave_Click(object sender, EventArgs e)
        {
            WriteSymbolGroupSetting();
            this.SaveSetting();
        }

        private void btnSyCancel_Click(object sender, EventArgs e)
        {
            LoadSymbolGroupSetting();
        }

        private void syGroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadSymbolSetting();
        }

        private void btnSgModeInput_Click(object sender, EventArgs e)
        {
            // Importing replaces the stored groups, discards unsaved edits here, and saves at
            // once.
            ImportData("商品模組", _symbolGroupList, "sgMod");
            LoadSymbolGroupSetting();
            this.SaveSetting();
        }

        private void btnSgModeOutput_Click(object sender, EventArgs e)
        {
            // Pending edits must be saved first so the export matches the screen. If that is
            // refused, nothing is exported.
            if (false == CheckAndSaveSettingChanged())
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

        private void dgvSymbol_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewColumn column = ((DataGridView)sender).Columns[e.ColumnIndex];
            if (column == dgvColumn_BuyCount || column == dgvColumn_SellCount)
            {
                int iOut = 0;
                // Any integer is accepted, including 0 and negatives. The fallback is 0.
                if (!int.TryParse(e.FormattedValue.ToString(), out iOut))
                {
                    MessageBox.Show("下單數量輸入格式錯誤，請輸入整數");
                    if (int.TryParse(editOldValue.ToString(), out iOut))
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = iOut;
                    }
                    else
                    {
                        ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                    }
                }
            }
        }

        private void LoadAccountList()
        {
            // Reloads the account list from the setting before the key list is rebuilt, so the
            // list reflects the latest stored accounts.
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

        private void LoadOrderAccountGroupSetting()
        {
            // The account key list is refreshed before the groups are rebuilt.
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

                // Each stored account becomes a view model wired to the change handler, so edits
                // mark the tab dirty.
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
            ReadAccountSetting();


            // Reset after ReadAccountSetting so that rebinding the grid does not leave the tab
            // flagged as changed.
            ResetAccountSettingChanged();
        }
        private void WriteOrderAccountGroupSetting()
        {
            // Clears and rebuilds the stored account groups from the view models.
            _orderAccountGroupList.Clear();
            foreach (var group in _accountGroupModels)
            {
                _orderAccountGroupList.Add(group.Name);
                OrderAccountGroup newGroup = _orderAccountGroupList[group.Name];

                foreach (var setting in group.Settings)
                {
                    // Rows with a blank account are skipped. Each kept account is stored under its
                    // untrimmed key.
                    if (!string.IsNullOrEmpty(setting.Account?.Trim()))
                    {
                        OrderAccountInfo newSetting = new OrderAccountInfo();
                        newSetting.Key = setting.Account;
                        newSetting.Market = setting.Market;
                        newSetting.MultipleQty = setting.Multiple;

                        newGroup.Add(newSetting.Key, newSetting);
                    }
                }
            }

            ResetAccountSettingChanged();
        }

        private void ReadAccountSetting()
        {
            var current = cbAccountGroup.SelectedItem as AccountGroupViewModel;
            dgvAccountGroup.Enabled = current != null;

            // With no group selected, the grid is disabled and unbound.
            _dgvAccountGroupSource.DataSource = current?.Settings;
        }

        private void AddAccountGroupViewModel(string modeName)
        {
            var group = new AccountGroupViewModel
            {
                Name = modeName,
                Settings = new List<AccountSettingViewModel>()
            };
            _accountGroupModels.Add(group);
            // Unlike the other tabs, the new group is selected by name through SelectedValue
            // rather than by item.
            cbAccountGroup.SelectedValue = group.Name;
            ReadAccountSetting();
            AccountSettingChanged();
        }

        private void RemoveAccountGroupViewModel()
        {
            // Does nothing when no group is selected.
            if (cbAccountGroup.SelectedItem is AccountGroupViewModel current)
            {
                _accountGroupModels.Remove(current);
                AccountSettingChanged();
            }
        }

        public void MakeAllOrderAccountList(Dictionary<string, OrderAccountInfo> allList)
        {

        }

        private void btnOaSave_Click(object sender, EventArgs e)
        {
            WriteOrderAccountGroupSetting();
            this.SaveSetting();
        }

        private void btnOaCancel_Click(object sender, EventArgs e)
        {
            LoadOrderAccountGroupSetting();
        }

        private void oaGroupSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            ReadAccountSetting();
        }
    }
}
