/*
 * Carries one broker reply from the plugin to BaseOrderPool. The plugin builds it with one of the
 * Build… factories and queues it with SendWork. The pool looks up the order by SearchKeys, then
 * adds AckKey, SeqNo and OrderNo to that order's keys, so later replies can find it by those. Kind
 * picks the Process…Reply method that BaseBroker.DispatchReply calls.
 */
namespace Core.BaseBroker
{
    /// <summary>
    /// 一筆券商回報，交給委託池（SendWork）依 SearchKeys 找到對應的委託單再處理。
    /// 回報帶來的鍵（確認鍵、序號、書號）會加入那張委託單的鍵。
    /// </summary>
    public class ReplyWork
    {
        /// <summary>
        /// Internal, so plugins can set the kind only through the factories; each kind maps to one
        /// Process…Reply in DispatchReply.
        /// </summary>
        internal enum EKind { Send, Order, Cancel, Deal }

        internal EKind Kind { get; private set; }
        /// <summary>
        /// Tried in order by BaseOrderPool.Find, and the first key already registered wins. A reply
        /// whose keys are never registered stays in the waiting list.
        /// </summary>
        public string[] SearchKeys { get; private set; }
        public object OriginalData { get; private set; }
        public bool RequestSuccess { get; private set; }
        public string Message { get; private set; }
        public double DealPrice { get; private set; }
        public int DealQty { get; private set; }
        /// <summary>送單確認鍵</summary>
        internal string AckKey { get; private set; }
        /// <summary>
        /// SeqNo and OrderNo are set only by the Order replies. Null or empty values are skipped
        /// when keys are joined, so a Failed reply without them adds no key.
        /// </summary>
        internal string SeqNo { get; private set; }
        internal string OrderNo { get; private set; }
        /// <summary>刪單後剩下的數量</summary>
        internal int RemainQty { get; private set; }

        private ReplyWork(EKind kind, string[] searchKeys, bool success, string message, object originalData)
        {
            Kind = kind;
            // A null key array becomes empty, so Find returns null for it and the reply keeps
            // waiting.
            SearchKeys = searchKeys ?? new string[0];
            RequestSuccess = success;
            Message = message;
            OriginalData = originalData;
        }

        /// <summary>
        /// For example, after OnOrderSend registered "S1", a reply built with searchKey "S1" and
        /// ackKey "A1" finds that order. "A1" is then joined, so a later Order reply searching by
        /// "A1" matches as well.
        /// </summary>
        public static ReplyWork BuildSendOKReply(string searchKey, string ackKey, string message, object originalData)
        {
            return BuildSendOKReply(new[] { searchKey }, ackKey, message, originalData);
        }

        public static ReplyWork BuildSendOKReply(string[] searchKeys, string ackKey, string message, object originalData)
        {
            // AckKey is set with an object initializer because the private constructor does not
            // take it.
            return new ReplyWork(EKind.Send, searchKeys, true, message, originalData) { AckKey = ackKey };
        }

        public static ReplyWork BuildSendFailedReply(string searchKey, string ackKey, string message, object originalData)
        {
            return new ReplyWork(EKind.Send, new[] { searchKey }, false, message, originalData) { AckKey = ackKey };
        }

        public static ReplyWork BuildOrderOKReply(string[] searchKeys, string seqNo, string orderNo, string message, object originalData)
        {
            return new ReplyWork(EKind.Order, searchKeys, true, message, originalData) { SeqNo = seqNo, OrderNo = orderNo };
        }

        public static ReplyWork BuildOrderFailedReply(string[] searchKeys, string seqNo, string orderNo, string message, object originalData)
        {
            return new ReplyWork(EKind.Order, searchKeys, false, message, originalData) { SeqNo = seqNo, OrderNo = orderNo };
        }

        /// <param name="qty">刪單後剩下的數量（全刪為 0）</param>
        public static ReplyWork BuildCancelOKReply(string[] searchKeys, int qty, double price, string message, object originalData)
        {
            // Only the remaining quantity is stored; the price argument is not kept on the reply.
            return new ReplyWork(EKind.Cancel, searchKeys, true, message, originalData) { RemainQty = qty };
        }

        public static ReplyWork BuildCancelFailedReply(string[] searchKeys, string message, object originalData)
        {
            return new ReplyWork(EKind.Cancel, searchKeys, false, message, originalData);
        }

        public static ReplyWork BuildDealReply(string searchKey, int qty, double price, string tradeDate, string message, object originalData)
        {
            // A deal reply is always marked successful and has exactly one search key; DealQty and
            // DealPrice carry the fill.
            return new ReplyWork(EKind.Deal, new[] { searchKey }, true, message, originalData)
            {
                DealQty = qty,
                DealPrice = price
            };
        }
    }

    /// <summary>
    /// 一筆成交：時間、價格與數量。
    /// </summary>
    public class DealReplyData
    {
        public string Time { get; private set; }
        public double Price { get; private set; }
        public int Quantity { get; private set; }

        /// <summary>
        /// Builds the fill record handed to BaseOrderPool.OnDeal and to OnDealReply listeners.
        /// </summary>
        public static DealReplyData BuildDealbySingle(string time, double price, int qty)
        {
            return new DealReplyData { Time = time, Price = price, Quantity = qty };
        }
    }

    /// <summary>
    /// 一筆庫存回報。欄位（不是屬性）是因為券商插件直接以 out 填入價格與數量。
    /// </summary>
    public class RpInventory
    {
        public AccRec Account;
        public MarketType Market;
        public CommodityCategory Cate;
        public Symbol Symbol;
        public string Exchange;
        public BuySell BuySell;
        public double Price;
        public int Quantity;
    }
}
