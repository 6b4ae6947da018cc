/*
 * Stock entry and exit modes, named in Chinese: cash or margin, each as swing trade or day trade.
 */
namespace Core.Setting.OrderGroupList
{
    public enum StockInOutMode
    {
        現股波段,
        資券波段,
        現股當沖,
        資券當沖
    }
}
