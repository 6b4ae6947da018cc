/*
 * Keeps one AccRec object per "branch-account-sub" key in a static, locked dictionary, so accounts
 * can be compared by reference. AccRecs is the per-broker list of tradable accounts. It drops
 * repeated adds and returns snapshot copies for enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace Core.BaseBroker
{
    /// <summary>
    /// 交易帳號。同一個帳號在整個程式只有一個物件（FetchAccRec 取得或建立），
    /// 所以設定、下拉選單與委託都能以物件相等比較。
    /// </summary>
    public class AccRec
    {
        /// <summary>
        /// Static and never cleared, so an account object lives for the whole process and is reused
        /// across reconnects.
        /// </summary>
        private static readonly Dictionary<string, AccRec> _ALL_ACCRECS = new Dictionary<string, AccRec>();

        public string BranchNo { get; private set; }
        public string AccNo { get; private set; }
        public string SubNo { get; private set; }
        public AccMarket AccMarket { get; set; }
        /// <summary>登入這個帳號所用的 ID</summary>
        public string ID { get; set; }

        /// <summary>"分公司-帳號-子帳號"，與 OrderAccountInfo.Key 相同。</summary>
        public string AccKey
        {
            get { return BranchNo + "-" + AccNo + "-" + SubNo; }
        }

        private AccRec(string branchNo, string accNo, string subNo)
        {
            BranchNo = branchNo;
            AccNo = accNo;
            // A null sub-account becomes empty, so ("01", "123", null) gets the key "01-123-", the
            // same key as an empty sub-account.
            SubNo = subNo ?? "";
        }

        /// <summary>
        /// 取得或建立帳號；沒有分公司或帳號時回傳 null。新建的帳號帶著 mkt，已有的帳號不變
        /// （呼叫端自行以 |= 加上市場）。
        /// </summary>
        public static AccRec FetchAccRec(AccMarket mkt, string branchNo, string accNo, string subNo, string name)
        {
            if (string.IsNullOrEmpty(branchNo) || string.IsNullOrEmpty(accNo))
                return null;
            // A temporary object is built only to compute the key; it is discarded if the key
            // already exists.
            AccRec acc = new AccRec(branchNo, accNo, subNo);
            lock (_ALL_ACCRECS)
            {
                AccRec found;
                if (_ALL_ACCRECS.TryGetValue(acc.AccKey, out found))
                    return found;
                // mkt is set only on a new account. An existing one keeps its markets, which is
                // why callers add markets with |=.
                acc.AccMarket = mkt;
                _ALL_ACCRECS.Add(acc.AccKey, acc);
                return acc;
            }
        }

        /// <summary>以 AccKey 取得已建立的帳號；沒有時回傳 null。</summary>
        public static AccRec FetchAccRec(string key)
        {
            lock (_ALL_ACCRECS)
            {
                AccRec found;
                // A null key returns null without touching the dictionary, since Dictionary throws
                // on a null key.
                return key != null && _ALL_ACCRECS.TryGetValue(key, out found) ? found : null;
            }
        }

        /// <summary>清除帳號的市場，重新登入時由帳號回報再加上。</summary>
        public void CleanAccMarket()
        {
            AccMarket = AccMarket.NONE;
        }

        public override string ToString()
        {
            return AccKey;
        }
    }

    /// <summary>
    /// 券商登入後可交易的帳號清單；同一帳號只列一次，可在任何執行緒列舉（列舉的是當下的複本）。
    /// </summary>
    public class AccRecs : IEnumerable<AccRec>
    {
        private readonly List<AccRec> _list = new List<AccRec>();

        public int Count
        {
            get { lock (_list) return _list.Count; }
        }

        public void Add(AccRec acc)
        {
            lock (_list)
            {
                // Contains uses reference equality here. Because FetchAccRec returns one object
                // per key, this also stops the same key from being listed twice.
                if (!_list.Contains(acc))
                    _list.Add(acc);
            }
        }

        public AccRec[] ToArray()
        {
            lock (_list) return _list.ToArray();
        }

        public IEnumerator<AccRec> GetEnumerator()
        {
            // Enumerates a copy taken under the lock, so a foreach on another thread never sees
            // the list change mid-loop.
            return ((IEnumerable<AccRec>)ToArray()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
