/*
 * Names the editions the program targets. SIM is the first value (0) and the others follow in
 * declaration order.
 */
namespace Core.BaseBroker
{
    /// <summary>
    /// MultiCharts 的版本：SIM 為模擬環境，其他為各券商的實盤版本。
    /// </summary>
    public enum MCKind
    {
        SIM,
        FenviviaBrok,
        CONCORD,
        YUANTA,
        HUANAN,
        PRESIDENT,
        CAPITAL,
        KGI,
        MASTERLINK
    }
}
