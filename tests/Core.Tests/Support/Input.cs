/*
 * Simulates user input in setting forms. It types into a grid cell, or enters a module name in an
 * InputBox and then answers the messages that follow through Dialogs steps.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Core.Setting;

namespace Core.Tests.Support
{
    /// <summary>如同使用者在設定視窗中輸入：儲存格的文字、新增模組的名稱。</summary>
    public static class Input
    {
        /// <summary> 如同使用者在儲存格輸入文字：開始編輯、輸入、結束編輯（經過表單的檢查） </summary>
        public static void Type(DataGridViewCell cell, string text)
        {
            DataGridView grid = cell.DataGridView;
            grid.CurrentCell = cell;
            // BeginEdit(true) selects the cell's text and creates the editing control that
            // receives the new text.
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            // Marking the cell dirty makes EndEdit commit the typed value through the grid's
            // validation events.
            grid.NotifyCurrentCellDirty(true);
            grid.EndEdit();
        }

        /// <summary> 在名稱對話盒輸入 name 並按確定；確定在步驟之後才按，讓它開出的訊息盒由下一個步驟回答 </summary>
        public static Func<Form, bool> ModuleName(string name)
        {
            return Dialogs.Form<InputBox>(box =>
            {
                box.Controls.OfType<TextBox>().Single().Text = name;
                // BeginInvoke queues the click on the box's message loop, so it runs after this
                // step has returned and been dequeued.
                box.BeginInvoke((Action)box.AcceptButton.PerformClick);
            });
        }

        /// <summary> 按 button 新增名為 name 的模組，回答之後的訊息盒；回傳訊息盒的文字 </summary>
        public static string[] AddModule(Form form, string button, string name, params Func<Form, bool>[] then)
        {
            // The name step always comes first. PerformClick blocks while the modal box runs, so
            // Messages holds every message answered before it returns.
            using (Dialogs d = new Dialogs(new[] { ModuleName(name) }.Concat(then).ToArray()))
            {
                ((Button)form.Controls.Find(button, true).Single()).PerformClick();
                return d.Messages.ToArray();
            }
        }
    }
}
