/*
 * Represents one order. Its fixed terms are set once at construction, and BaseOrderPool changes
 * its State and its filled and canceled quantities as replies come in. The plugin fills in the
 * reply fields (AmendOrderKey, OrderNo, TTime, LastTime) through public setters.
 */
using System;
using System.Threading;
using Core.BaseImplMCTP.Tools;

namespace Core.BaseBroker
{
    /// <summary>
    /// 委託單。數量的正負決定買賣：正數買進、負數賣出，O_Quantity 為其絕對值。
    /// 狀態、已刪與已成交數量由委託池依回報更新。
    /// </summary>
    public class Order
    {
        /// <summary>
        /// Shared counter for OrderID. Interlocked.Increment keeps IDs unique across threads, and
        /// the first order gets 1.
        /// </summary>
        private static int _LAST_ORDER_ID = 0;

        /// <summary>程式內的流水號，只用於 Log</summary>
        public int OrderID { get; private set; }
        public AccRec AccRec { get; private set; }
        public Symbol Symbol { get; private set; }
        public OrderPType O_PType { get; private set; }
        public OrderEType O_EType { get; private set; }
        public TimeInForce O_TIF { get; private set; }
        public OrderSide O_Side { get; private set; }
        public double O_Price { get; private set; }
        /// <summary>停損與觸價單的觸發價，與委託價相同</summary>
        public double O_TriggerPrice { get; private set; }
        public int O_Quantity { get; private set; }
        internal string LogText { get; private set; }

        /// <summary>刪改單用的委託鍵</summary>
        public string AmendOrderKey { get; set; }
        /// <summary>委託書號</summary>
        public string OrderNo { get; set; }
        /// <summary>委託回報的時間</summary>
        public string TTime { get; set; }
        /// <summary>最後一次成交回報的時間</summary>
        public DateTime LastTime { get; set; }

        /// <summary>
        /// Internal setters leave BaseOrderPool.Update as the only writer outside this assembly's
        /// plugins; it writes under the pool lock.
        /// </summary>
        public OrderState State { get; internal set; }
        public int CanceledQuantity { get; internal set; }
        public int FilledQuantity { get; internal set; }

        /// <summary>
        /// A parameterless construction still takes a fresh OrderID, and the full constructor
        /// chains here so every order gets one.
        /// </summary>
        public Order()
        {
            OrderID = Interlocked.Increment(ref _LAST_ORDER_ID);
        }

        public Order(AccRec acc, Symbol symb, double pri, int qty, OrderPType ptype, OrderEType etype, TimeInForce tif, string logtxt)
            : this()
        {
            AccRec = acc;
            Symbol = symb;
            O_Price = pri;
            // The trigger price always equals the limit price, so stop and trigger orders cannot
            // carry a separate limit.
            O_TriggerPrice = pri;
            // The sign sets the side. For qty -3 the side is Sell and O_Quantity is 3; qty 0 gives
            // Buy with quantity 0.
            O_Quantity = Math.Abs(qty);
            O_Side = qty < 0 ? OrderSide.Sell : OrderSide.Buy;
            O_PType = ptype;
            O_EType = etype;
            O_TIF = tif;
            LogText = logtxt;
        }
    }
}
