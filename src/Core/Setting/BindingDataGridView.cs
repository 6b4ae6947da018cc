using System.Windows.Forms;

namespace Core.Setting
{
    /// <summary>
    /// 繫結到 BindingSource 的表格：目前儲存格進入新增列 (*) 時，由資料來源加入一個項目並移到它上面，新增列留在下面。
    /// Mono 的 DataGridView 在這裡先移除新增列再 AddNew，位置變動又被當成進入新增列而再加一次，目前儲存格與新增列錯開：
    /// 輸入落到別列或遺失、離開時出現 "The specified cell does not belong to this DataGridView"，
    /// 表格記著「新增列編輯中」，換了清單後不再有新增列。
    /// </summary>
    public class BindingDataGridView : DataGridView
    {
        protected override void OnUserAddedRow(DataGridViewRowEventArgs e)
        {
            var source = DataSource as BindingSource;
            if (source == null) { base.OnUserAddedRow(e); return; }
            int column = CurrentCell.ColumnIndex;
            source.AddNew();      // 引發表單的 AddingNew
            source.EndEdit();     // 不留待定：之後的 CancelCurrentEdit 不會把它移除
            CurrentCell = this[column, NewRowIndex - 1];
        }
    }
}
