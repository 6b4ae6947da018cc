/*
 * Holds four concurrent queues of log entries: two of MCLogger.LogInfo and two of
 * StrategyLog_ForAPP, each pair guarded by its own lock object. Dispose sets every queue to null
 * under the matching lock, so code that takes the same lock afterwards sees null rather than a
 * queue. The empty MasterOrder, MasterOrderState and BrokerWrapper types are declared in the same
 * namespace.
 */
using System.Collections.Concurrent;
using Core.FenviviaPlusWeb.APPJson;
using Logger;

namespace Core.PELRATOR
{
    //----------------------------------------------------------------------------------------------
    // PELRATOR：另一部分的欄位。下單路由的程式碼不在這份程式碼中。
    public partial class PELRATOR
    {
        /// <summary>
        /// 每個佇列最多保留的筆數
        /// </summary>
        private const int LOGINFOS_APP_MAX = 1000;

        /// <summary>
        /// Dispose takes this lock around nulling _logInfos and _logInfosForAPP;
        /// _strategyLogInfosForAPPLocker plays the same role for the two strategy queues.
        /// </summary>
        private readonly object _logInfosForAPPLocker = new object();
        private readonly object _strategyLogInfosForAPPLocker = new object();

        private ConcurrentQueue<MCLogger.LogInfo> _logInfos = new ConcurrentQueue<MCLogger.LogInfo>();
        private ConcurrentQueue<MCLogger.LogInfo> _logInfosForAPP = new ConcurrentQueue<MCLogger.LogInfo>();
        private ConcurrentQueue<StrategyLog_ForAPP> _strategyLogs = new ConcurrentQueue<StrategyLog_ForAPP>();
        private ConcurrentQueue<StrategyLog_ForAPP> _strategyLogsForAPP = new ConcurrentQueue<StrategyLog_ForAPP>();

        /// <summary>
        /// 清掉佇列；之後的紀錄不再保留。
        /// </summary>
        public void Dispose()
        {
            lock (_logInfosForAPPLocker)
            {
                _logInfos = null;
                _logInfosForAPP = null;
            }
            lock (_strategyLogInfosForAPPLocker)
            {
                _strategyLogs = null;
                _strategyLogsForAPP = null;
            }
        }
    }

    /// <summary>
    /// 母單；內容不在這份程式碼中，只有宣告。
    /// </summary>
    public class MasterOrder
    {
    }

    /// <summary>
    /// 母單的狀態；內容不在這份程式碼中，只有宣告。
    /// </summary>
    public enum MasterOrderState
    {
    }

    /// <summary>
    /// 包裝一個券商連線；內容不在這份程式碼中，只有宣告。
    /// </summary>
    public class BrokerWrapper
    {
    }
}
