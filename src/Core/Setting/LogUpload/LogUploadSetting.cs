/*
 * Reads the log-upload and problem-report settings once, in the constructor, from a subkey under
 * HKCU. CreateSubKey opens the subkey or creates it. Any missing value is written back with its
 * default, so afterwards the registry lists every setting for editing. Properties are read-only,
 * so registry edits take effect only when a new instance is built.
 */
using Microsoft.Win32;

namespace Core.Setting.LogUpload
{
    /// <summary>
    /// Log上傳(FTP)與問題回報(SMTP)的設定，存於 HKCU\{ApplicationRegPath}\LogUpload。
    /// 建立時讀取；缺少的值以預設值寫回登錄。
    /// </summary>
    public class LogUploadSetting
    {
        /// <summary> 上傳資料夾的FTP網址，以 / 結尾 </summary>
        public string FtpUrl { get; }
        public string FtpUser { get; }
        public string FtpPassword { get; }
        public string SmtpHost { get; }
        public int SmtpPort { get; }
        /// <summary> 問題回報的寄件者 </summary>
        public string MailFrom { get; }
        /// <summary> 問題回報的收件者 </summary>
        public string MailTo { get; }

        public LogUploadSetting()
        {
            string path = Core.GlobalData.GlobalData.GetInstance().ApplicationRegPath + "\\LogUpload";
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(path))
            {
                FtpUrl = Read(key, "FtpUrl", "ftp://logs.example/array1/AppLogs/");
                FtpUser = Read(key, "FtpUser", "<FTP_USER>");
                FtpPassword = Read(key, "FtpPassword", "<FTP_PASSWORD>");
                SmtpHost = Read(key, "SmtpHost", "mail.example");
                int port;
                // A stored port that is not an integer falls back to 25, and the stored text is
                // left unchanged.
                SmtpPort = int.TryParse(Read(key, "SmtpPort", "25"), out port) ? port : 25;
                MailFrom = Read(key, "MailFrom", "report@mail.example");
                MailTo = Read(key, "MailTo", "service@mail.example");
            }
        }

        private static string Read(RegistryKey key, string name, string defaultValue)
        {
            // Only a value that is absent counts as missing. A stored value of any registry type
            // is returned through ToString.
            object value = key.GetValue(name);
            if (value == null)
                key.SetValue(name, value = defaultValue);
            return value.ToString();
        }
    }
}
