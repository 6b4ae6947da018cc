/*
 * A modal dialog that asks for one line of text. OK raises OnOK with the typed text and closes the
 * dialog. Cancel or Esc closes it without raising the event, so a caller can detect a cancel
 * because OnOK never fired.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Core.Setting
{
    /// <summary>
    /// 輸入一行文字的對話盒：按「確定」時以輸入的文字引發 OnOK 並關閉。
    /// </summary>
    public class InputBox : Form
    {
        public event Action<string> OnOK;

        private readonly TextBox _input = new TextBox();

        public InputBox(string title, string prompt, string text = "")
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new Size(300, 100);

            Label label = new Label { Text = prompt, Location = new Point(12, 12), AutoSize = true };
            _input.Location = new Point(12, 35);
            _input.Width = 276;
            _input.Text = text;
            Button ok = new Button { Text = "確定", Location = new Point(132, 65), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "取消", Location = new Point(213, 65), DialogResult = DialogResult.Cancel };
            // The handler is registered on the OK button, so Enter triggers it too through
            // AcceptButton. The text is delivered before the dialog result closes the form.
            ok.Click += (s, e) => OnOK?.Invoke(_input.Text);

            this.Controls.AddRange(new Control[] { label, _input, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }
    }
}
