/*
 * Answers modal windows from a WinForms timer that fires whenever a modal loop or PumpUntil
 * processes messages. On each tick Step scans Application.OpenForms for visible forms it has not
 * seen and offers each one to the step at the head of the queue. A step that returns true is
 * dequeued and its form marked as seen; otherwise the form is offered again on the next tick.
 * Message, File and Form build steps, MessageText reads a message box's text, and Dispose stops
 * the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Core.Tests.Support
{
    /// <summary>
    /// 回答一個步驟開出的強制回應視窗：每個步驟處理一個新開的視窗，依序進行。
    /// 用法：using (var d = new Dialogs(Dialogs.Message(DialogResult.Yes))) { form.按鈕.PerformClick(); }
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Queue<Func<Form, bool>> _steps;
        /// <summary>
        /// Forms already open at construction are added here, so only forms opened afterwards get
        /// answered.
        /// </summary>
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so Step only runs while messages are being
        /// pumped.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 50 };

        /// <summary>回答過的訊息盒文字，依出現順序。</summary>
        public List<string> Messages { get; } = new List<string>();

        /// <summary>
        /// True once every step has handled a form.
        /// </summary>
        public bool Done { get { return _steps.Count == 0; } }

        static Dialogs()
        {
            // Mono 的開檔、存檔對話盒先開在桌面資料夾；它不存在時會先跳出一個錯誤訊息盒。
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
        }

        public Dialogs(params Func<Form, bool>[] steps)
        {
            _steps = new Queue<Func<Form, bool>>(steps);
            foreach (Form f in Application.OpenForms.Cast<Form>())
                _seen.Add(f);
            _timer.Tick += (s, e) => Step();
            _timer.Start();
        }

        private void Step()
        {
            // ToList copies the collection because a step may close a form and change OpenForms
            // during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                // Several new forms may be handled in one tick, one step each, in the order
                // OpenForms lists them.
                if (_steps.Count == 0 || _seen.Contains(f) || !f.Visible)
                    continue;
                // The text is read before the step acts on the form.
                string text = MessageText(f);
                if (_steps.Peek()(f))
                {
                    _seen.Add(f);
                    _steps.Dequeue();
                    if (text != null)
                        Messages.Add(text);
                }
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }

        /// <summary>訊息盒的內文；不是訊息盒時為 null。</summary>
        public static string MessageText(Form f)
        {
            // Mono's message box keeps its text in this private field. Other forms lack the field,
            // which is how message boxes are told apart.
            FieldInfo field = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? null : (string)field.GetValue(f);
        }

        /// <summary>以 answer 關閉下一個訊息盒。</summary>
        public static Func<Form, bool> Message(DialogResult answer)
        {
            return f =>
            {
                if (MessageText(f) == null)
                    return false;
                f.DialogResult = answer;
                return true;
            };
        }

        /// <summary>在下一個開檔或存檔對話盒填入 path 並確認。</summary>
        public static Func<Form, bool> File(string path)
        {
            return f =>
            {
                // The file dialog is recognised by its type name, an Open or Save button, and a
                // combo box with empty text taken as the file name box.
                Button confirm = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open" || b.Text == "Save");
                ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Text == "");
                if (f.GetType().Name != "DialogForm" || confirm == null || name == null)
                    return false;
                name.Text = path;
                confirm.PerformClick();
                return true;
            };
        }

        /// <summary>對下一個型別為 T 的視窗執行 act（例如填入文字再按確定）。</summary>
        public static Func<Form, bool> Form<T>(Action<T> act) where T : Form
        {
            return f =>
            {
                // Uses as, so a form derived from T also matches.
                T form = f as T;
                if (form == null)
                    return false;
                act(form);
                return true;
            };
        }

        /// <summary>處理視窗訊息直到 condition 成立；逾時則回傳 false。</summary>
        public static bool PumpUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            // The condition is checked first, so an already true condition returns at once without
            // pumping.
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                // DoEvents lets the Dialogs timer and other UI work run on this thread; the 10 ms
                // sleep keeps the wait from spinning.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }
    }
}
