/*
 * Turns an exception and its chain of inner exceptions into short text. Each exception gets a
 * header line, followed by those of its stack lines that do not start with the framework
 * namespaces.
 */
using System;
using System.Linq;
using System.Text;

namespace FenviviaExceptionLib
{
    public static class ExceptionExtension
    {
        /// <summary>
        /// 例外的類型與訊息，加上堆疊中屬於本程式的呼叫位置（略過 System. 與 Microsoft. 開頭的框架呼叫），
        /// 內部例外接在後面。
        /// </summary>
        public static string GetSimplifiedStackTrace(this Exception e)
        {
            StringBuilder sb = new StringBuilder();
            for (Exception ex = e; ex != null; ex = ex.InnerException)
            {
                sb.AppendLine(ex.GetType().Name + ": " + ex.Message);
                // An exception that was never thrown has a null StackTrace and gets only its
                // header. Trimming first lets the prefix test match the indented lines.
                foreach (string line in (ex.StackTrace ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(l => l.Trim())
                    .Where(l => !l.StartsWith("at System.") && !l.StartsWith("at Microsoft.")))
                    sb.AppendLine("  " + line);
            }
            return sb.ToString();
        }
    }
}
