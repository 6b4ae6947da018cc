/*
 * Matches broker replies to orders by their keys and hands them, in arrival order, to the broker's
 * DispatchReply on one background thread. Plugins register keys through the On… methods and queue
 * replies through SendWork. Each registration updates the order's state and its keys under one
 * lock. Replies whose keys are not yet known wait in _waiting, and any newly registered key puts
 * them back at the front of the queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Core.BaseBroker
{
    /// <summary>
    /// 委託池：記下每張委託單的鍵（送單鍵、確認鍵、序號、書號、刪單鍵），
    /// 把 SendWork 收到的回報依序交給鍵相符的委託單，由券商插件的 Process…Reply 處理。
    /// 在委託單登記之前先到的回報會等著，等到有新的鍵登記時再試。
    /// </summary>
    public class BaseOrderPool
    {
        private readonly BaseBroker _broker;
        private readonly object _lock = new object();
        /// <summary>
        /// Several keys can point to the same order; a key registered for a different order is
        /// moved to the newer one.
        /// </summary>
        private readonly Dictionary<string, Order> _orders = new Dictionary<string, Order>();
        /// <summary>待處理的回報，依到達順序</summary>
        private readonly List<ReplyWork> _pending = new List<ReplyWork>();
        /// <summary>還找不到委託單的回報，依到達順序</summary>
        private readonly List<ReplyWork> _waiting = new List<ReplyWork>();
        /// <summary>
        /// Set whenever a new key is joined; the worker clears it when it moves _waiting back into
        /// _pending.
        /// </summary>
        private bool _retry;
        private bool _stopped;

        internal BaseOrderPool(BaseBroker broker)
        {
            _broker = broker;
            // A background thread, so it does not keep the process alive; it runs until Stop.
            new Thread(Work) { IsBackground = true, Name = "BaseOrderPool" }.Start();
        }

        public void SendWork(ReplyWork reply)
        {
            lock (_lock)
            {
                _pending.Add(reply);
                // Wakes the worker if it is blocked in Monitor.Wait on an empty queue.
                Monitor.PulseAll(_lock);
            }
        }

        public void OnOrderSend(string sendKey, Order order)
        {
            // Registers the key the plugin used to send; the SendOK reply will search by it.
            Update(order, o => o.State = OrderState.Sending, sendKey);
        }

        /// <summary>只登記刪單鍵：刪單回報可能比這個呼叫先到，狀態由 OnCancelOk/OnCancelFailed 更新。</summary>
        public void OnOrderCancel(string cancelKey, Order order)
        {
            Update(order, o => { }, cancelKey);
        }

        public void OnSendOk(ReplyWork reply, Order order)
        {
            // The ack key is joined so later Order replies can search by it.
            Update(order, o => o.State = OrderState.SendOK, reply.AckKey);
        }

        public void OnSendFailed(ReplyWork reply, Order order)
        {
            // Only the state changes here and no key is joined.
            Update(order, o => o.State = OrderState.SendFailed);
        }

        public void OnOrderOk(ReplyWork reply, Order order)
        {
            Update(order, o => o.State = OrderState.OrderOK, reply.SeqNo, reply.OrderNo);
        }

        public void OnOrderFailed(ReplyWork reply, Order order)
        {
            Update(order, o => o.State = OrderState.OrderFailed);
        }

        /// <summary>未成交、也沒有留下的數量都算已刪。</summary>
        public void OnCancelOk(ReplyWork reply, Order order)
        {
            Update(order, o =>
            {
                // The remainder is the quantity neither filled nor left working. For example, 5
                // ordered, 2 filled and 0 remaining gives 3 canceled; if 1 remains, 2 are
                // canceled. Math.Max keeps the result from going below 0.
                o.CanceledQuantity = Math.Max(0, o.O_Quantity - o.FilledQuantity - reply.RemainQty);
                o.State = OrderState.Canceled;
            });
        }

        public void OnCancelFailed(ReplyWork reply, Order order)
        {
            Update(order, o => o.State = OrderState.CancelFailed);
        }

        public void OnDeal(DealReplyData deal, ReplyWork reply, Order order)
        {
            Update(order, o =>
            {
                // Fills add up across deals. For 2 ordered, a 1-lot deal gives ParFilled and the
                // next gives AllFilled; anything at or above O_Quantity counts as all filled.
                o.FilledQuantity += deal.Quantity;
                o.State = o.FilledQuantity >= o.O_Quantity ? OrderState.AllFilled : OrderState.ParFilled;
            });
        }

        internal void Stop()
        {
            lock (_lock)
            {
                // The worker checks this only while it is looking for the next reply, so a
                // dispatch already in progress finishes. Replies still queued or waiting are
                // dropped.
                _stopped = true;
                Monitor.PulseAll(_lock);
            }
        }

        private void Update(Order order, Action<Order> change, params string[] keys)
        {
            lock (_lock)
            {
                // The state change and the key registration happen under the same lock, so the
                // worker never matches a reply to a key while the order is half updated.
                change(order);
                Join(order, keys);
            }
        }

        /// <summary>把鍵登記到委託單；有新的鍵時，等著的回報重新排到最前面再試。</summary>
        private void Join(Order order, IEnumerable<string> keys)
        {
            foreach (string key in keys)
            {
                Order known;
                // Empty keys and keys already pointing to this order are skipped, so
                // re-registering the same key does not trigger a retry.
                if (string.IsNullOrEmpty(key) || (_orders.TryGetValue(key, out known) && known == order))
                    continue;
                _orders[key] = order;
                _retry = true;
            }
            if (_retry)
                Monitor.PulseAll(_lock);
        }

        private Order Find(ReplyWork reply)
        {
            foreach (string key in reply.SearchKeys)
            {
                Order order;
                if (key != null && _orders.TryGetValue(key, out order))
                    return order;
            }
            return null;
        }

        private void Work()
        {
            while (true)
            {
                ReplyWork reply = null;
                Order order = null;
                lock (_lock)
                {
                    while (order == null)
                    {
                        if (_stopped)
                            return;
                        // Waiting replies go back in front of newer ones, keeping their original
                        // order. So a deal that arrived before its order was registered is still
                        // handled before any reply that came after it.
                        if (_retry)
                        {
                            _retry = false;
                            _pending.InsertRange(0, _waiting);
                            _waiting.Clear();
                        }
                        if (_pending.Count == 0)
                        {
                            Monitor.Wait(_lock);
                            continue;
                        }
                        reply = _pending[0];
                        _pending.RemoveAt(0);
                        // Replies are taken first-in first-out; an unmatched one moves to _waiting
                        // and the loop tries the next reply.
                        order = Find(reply);
                        if (order == null)
                            _waiting.Add(reply);
                        else
                            Join(order, new List<string>(reply.SearchKeys) { reply.AckKey, reply.SeqNo, reply.OrderNo });
                    }
                }
                // Dispatched outside the lock so SendWork and Update on other threads are not
                // blocked while the plugin handles the reply.
                _broker.DispatchReply(reply, order);
            }
        }
    }
}
