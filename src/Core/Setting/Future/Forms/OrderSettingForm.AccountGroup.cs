/*
 * Handles the account-group page of the order settings form: importing, exporting, adding and
 * deleting account-group modes through shared helpers, opening an account menu from grid button
 * clicks, and checking the quantity-multiple column. An import is followed by a reload of the view
 * and then a save. An export runs only after CheckAndSaveSettingChanged returns true.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Core.Setting.Future;
using Core.Setting.OrderAccount;

namespace Core.Setting.Future.Forms
{
    public partial class OrderSettingForm : Form
    {
		private OrderAccountGroupList _orderAccountGroupList;

		private IContainer components;

		private ComboBox cbAccountGroup;

		private DataGridViewButtonColumn dgvColumn_alAccount;

		private DataGridViewTextBoxColumn dgvColumn_alQtyMultiple;

		/// <summary>
		/// The cell value from before the edit, which CellValidating restores when the new input is
		/// rejected.
		/// </summary>
		private object editOldValue;

		private void btnAgModeInput_Click(object sender, EventArgs e)
		{
			// If the import does not succeed, the view is not reloaded and nothing is saved.
			if (!ImportData("帳號模組", this._orderAccountGroupList, "agMod"))
				return;
			this.LoadOrderAccountGroupSetting();
			this.SaveSetting();
		}

		private void btnAgModeOutput_Click(object sender, EventArgs e)
		{
			if (this.CheckAndSaveSettingChanged())
			{
				ExportData("帳號模組", this._orderAccountGroupList, "agMod");
			}
		}

		private void btnAgModeAdd_Click(object sender, EventArgs e)
		{
			AddMode("帳號模組", this.AddAccountGroupViewModel);
		}

		private void btnAgModeDelete_Click(object sender, EventArgs e)
		{
			this.DeleteMode(this.cbAccountGroup.Text, this.RemoveAccountGroupViewModel);
		}

		private void dgvAccountGroup_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			DataGridView dataGridView = sender as DataGridView;
			// RowIndex is -1 for header clicks, so those are ignored.
			if (dataGridView != null && e.RowIndex >= 0)
			{
				if (e.ColumnIndex == this.dgvColumn_alAccount.Index)
				{
					this.ShowAccountSelectMenu(dataGridView, e.ColumnIndex, e.RowIndex);
				}
			}
		}

		private void dgvAccountGroup_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (((DataGridView)sender).Columns[e.ColumnIndex] == this.dgvColumn_alQtyMultiple)
			{
				double multiple = 0.0;
				// Text that fails to parse is rejected, as is any value of zero or below. For
				// example, "abc" and "0" fail, while "2.5" passes.
				if (!double.TryParse(e.FormattedValue.ToString(), out multiple) || multiple <= 0.0)
				{
					MessageBox.Show("數量倍數輸入格式錯誤，請輸入大於0的數");
					// Cancelling keeps the cell in edit mode.
					e.Cancel = true;
					// Reverts to the value held before the edit when it parses as a number;
					// otherwise the cell falls back to 1.
					if (double.TryParse(this.editOldValue.ToString(), out multiple))
					{
						((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = multiple;
						return;
					}
					((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 1;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The container exists only when components were created, so it is disposed only on an
			// explicit dispose.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
    }
}
