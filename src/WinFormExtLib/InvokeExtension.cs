using System;
using System.Windows.Forms;

namespace WinFormExtLib
{
    public static class InvokeExtension
    {
        /// <summary>
        /// 在控制項的 UI 執行緒上執行 action：需要時以 Invoke 轉送，否則直接執行。
        /// </summary>
        public static void InvokeExt(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
