/*
 * Inventory-switch progress states with Description labels: none, processing, opening new
 * positions, finished, or failed.
 */
using System.ComponentModel;

namespace Core.Setting.Inventory
{
    public enum EProcessState
    {
        [Description("")]
        None,
        [Description("轉倉中...")]
        Processing,
        [Description("轉倉:開倉中...")]
        ProcessingNew,
        [Description("轉倉:處理完畢!")]
        Processed,
        [Description("轉倉:處理失敗!")]
        ProcessedError
    }
}
