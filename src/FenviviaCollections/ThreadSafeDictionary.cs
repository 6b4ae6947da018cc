using System.Collections.Concurrent;

namespace FenviviaCollections
{
    /// <summary>
    /// 可由多個執行緒同時讀寫的字典。
    /// </summary>
    public class ThreadSafeDictionary<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
    {
    }
}
