namespace Core.FenviviaPlusWeb.APPJson
{
    /// <summary>
    /// 策略狀態變更的一筆紀錄（PELRATOR 的佇列保存它）；內容不在這份程式碼中，只有宣告。
    /// </summary>
    public class StrategyLog_ForAPP
    {
    }
}
