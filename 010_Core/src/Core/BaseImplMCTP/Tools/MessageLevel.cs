namespace Core.BaseImplMCTP.Tools
{
    public enum MessageLevel
    {
        Information = 0x00,     // 正常，一般訊息
        Warning = 0x01,         // 警告
        /// <summary>
        /// 0x22 is 34, the same value as ApError. The two share one number once stored.
        /// </summary>
        Error = 0x22,           // 錯誤

        /// <summary>
        /// Connection levels run from 16 to 19. ConnectReady aliases the base value 16, as
        /// ApInformation does 32.
        /// </summary>
        ConnectMessage = 16,    // 連線
        ConnectReady = ConnectMessage,    // 連線正常(開始或連線完成)
        ConnectBroken = ConnectMessage + 1,     // 連線中斷
        ConnectFail = ConnectMessage + 2,       // 連線失敗(自動重連中)
        ConnectRetrying = ConnectMessage + 3,   // 自動重連中

        ApMessage = 32,         // CTP中轉站訊息(統一寫在Message2)
        ApInformation = ApMessage,        // 正常，一般訊息
        ApWarning = ApMessage + 1,        // 警告
        ApError = ApMessage + 2,       // 錯
    }
}
