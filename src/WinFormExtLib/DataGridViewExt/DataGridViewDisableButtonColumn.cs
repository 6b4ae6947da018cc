/*
 * Adds a button column whose cells can be drawn as disabled. The column installs the cell subclass
 * as its template, and the grid makes each new cell by cloning that template, so Clone must copy
 * Enabled. Only Paint reads Enabled here, and setting it does not repaint the cell, so the cell
 * must be invalidated after a change.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WinFormExtLib.DataGridViewExt
{
    /// <summary>
    /// 按鈕欄，其儲存格可以停用（灰色、不可按）。
    /// </summary>
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }

    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        public bool Enabled { get; set; } = true;

        public override object Clone()
        {
            // The cast relies on base.Clone creating an object of this subclass.
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = this.Enabled;
            return cell;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (Enabled)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue,
                    errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }

            // 停用時畫成灰色的按鈕
            if ((paintParts & DataGridViewPaintParts.Background) == DataGridViewPaintParts.Background)
            {
                using (SolidBrush back = new SolidBrush(cellStyle.BackColor))
                    graphics.FillRectangle(back, cellBounds);
            }
            if ((paintParts & DataGridViewPaintParts.Border) == DataGridViewPaintParts.Border)
                PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

            Rectangle buttonArea = cellBounds;
            // BorderWidths holds the left, top, right and bottom border widths in X, Y, Width and
            // Height, which shrink the button area.
            Rectangle adjustment = BorderWidths(advancedBorderStyle);
            buttonArea.X += adjustment.X;
            buttonArea.Y += adjustment.Y;
            buttonArea.Height -= adjustment.Height;
            buttonArea.Width -= adjustment.Width;
            ButtonRenderer.DrawButton(graphics, buttonArea, System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

            // Only a non-empty string value is drawn, in the system gray text color.
            string text = formattedValue as string;
            if (!string.IsNullOrEmpty(text))
                TextRenderer.DrawText(graphics, text, cellStyle.Font, buttonArea, SystemColors.GrayText);
        }
    }
}
