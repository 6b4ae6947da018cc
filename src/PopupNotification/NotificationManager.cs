/*
 * Shows small topmost popups stacked upward from the bottom-right of the primary screen's working
 * area. Every form is created and closed on one background STA thread, which UiThread starts on
 * first use. Show waits through Invoke, so the form comes back already shown. CloseNotification
 * queues the close with BeginInvoke and returns at once. _shown is touched only on that thread.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace PopupNotification
{
    /// <summary>
    /// 右下角的小提示視窗，可從任何執行緒呼叫：視窗都在一條自己的 UI 執行緒上建立與關閉。
    /// durationMs 毫秒後自動關閉，-1 則留著直到 CloseNotification 或使用者關閉。
    /// </summary>
    public static class NotificationManager
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// A hidden control whose handle belongs to the popup thread, so Invoke and BeginInvoke on
        /// it run work there.
        /// </summary>
        private static Control _uiThread;
        private static readonly List<NotificationForm> _shown = new List<NotificationForm>();

        public static NotificationForm Warning(string msg, int durationMs)
        {
            return Warning(msg, null, durationMs);
        }

        public static NotificationForm Warning(string msg, string title, int durationMs)
        {
            return Show(title ?? "警告", msg, Color.LightYellow, durationMs);
        }

        public static NotificationForm Information(string msg, string title, int durationMs)
        {
            return Show(title ?? "訊息", msg, Color.AliceBlue, durationMs);
        }

        public static void CloseNotification(NotificationForm form)
        {
            if (form != null)
                UiThread().BeginInvoke(new MethodInvoker(form.Close));
        }

        private static NotificationForm Show(string title, string msg, Color back, int durationMs)
        {
            NotificationForm form = null;
            UiThread().Invoke(new MethodInvoker(() =>
            {
                form = new NotificationForm(title, msg, back, durationMs);
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                // Each open popup pushes the new one a slot higher. With the 120-pixel form, the
                // first popup's top is at Bottom - 128 and the second's at Bottom - 256.
                form.Location = new Point(area.Right - form.Width - 8, area.Bottom - (form.Height + 8) * (_shown.Count + 1));
                form.FormClosed += (s, e) => _shown.Remove(form);
                _shown.Add(form);
                form.Show();
            }));
            return form;
        }

        private static Control UiThread()
        {
            lock (_lock)
            {
                if (_uiThread == null)
                {
                    // The caller waits until the handle exists, since Invoke needs one. The lock
                    // stops a second caller from starting another thread.
                    ManualResetEvent ready = new ManualResetEvent(false);
                    Thread thread = new Thread(() =>
                    {
                        _uiThread = new Control();
                        _uiThread.CreateControl();
                        ready.Set();
                        // With no main form, the message loop runs for the life of the process;
                        // IsBackground lets the process exit regardless.
                        Application.Run();
                    });
                    thread.IsBackground = true;
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    ready.WaitOne();
                }
                return _uiThread;
            }
        }
    }

    /// <summary>
    /// 一個提示視窗：標題與內文，不搶焦點，durationMs 毫秒後自動關閉（-1 不關）。
    /// </summary>
    public class NotificationForm : Form
    {
        public NotificationForm(string title, string msg, Color back, int durationMs)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = back;
            Size = new Size(320, 120);
            Text = title;
            Controls.Add(new Label { Text = msg, Dock = DockStyle.Fill, Padding = new Padding(8) });
            // Any negative duration keeps the form open. Interval must be positive, so 0 becomes 1
            // ms. Counting starts at Shown, Stop prevents a second Close, and the timer is
            // disposed when the form closes.
            if (durationMs >= 0)
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = durationMs > 0 ? durationMs : 1 };
                timer.Tick += (s, e) => { timer.Stop(); Close(); };
                Shown += (s, e) => timer.Start();
                FormClosed += (s, e) => timer.Dispose();
            }
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }
    }
}
