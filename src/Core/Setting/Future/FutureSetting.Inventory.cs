/*
 * Rolls futures positions into a new contract month. A position's account and symbol root select
 * its switch entry, and month module groups are looked up by name. SendSwitchInventory builds
 * market IOC orders through the account's broker and sends them. The fill and failure callbacks
 * find the position by its tracked order, chain the second order of a close-then-open switch, and
 * record the final process state.
 */
using System;
using System.Linq;
using Core.BaseBroker;
using Core.Setting.Future.SwitchInventory;
using Core.Setting.Future.SwitchMonth;
using Core.Setting.Inventory;

namespace Core.Setting.Future
{
    /// <summary>
    /// 期貨部位的轉倉：部位的帳號與商品根（設定的商品 "商品.YYMM" 中 '.' 之前）找到轉倉設定，
    /// 依它的月份模組算出轉倉狀態，並依轉倉方式經由帳號的連線送出市價委託，直到成交或失敗。
    /// </summary>
    public partial class FutureSetting
    {
        protected override AccMarket AccMarkets
        {
            // This setting is limited to the two futures account flags combined here.
            get { return AccMarket.TW_FUTURE_Account | AccMarket.TO_FUTURE_Account; }
        }

        internal override SwitchInventory.SwitchInventory FindSwitchInventory(InventoryState state)
        {
            // Entries are stored as root.month, so an entry for "TX.202406" matches a position
            // whose SymbolID is "TX". The first entry with the same account key wins.
            return SwitchInventoryGroup.FirstOrDefault(r => r.Account == state.Account.AccKey && r.Symbol.Split('.')[0] == state.Symbol.SymbolID);
        }

        internal override SwitchMonthGroup FindSwitchMonthGroup(string monthMode)
        {
            SwitchMonthGroup module;
            // A null or unknown mode returns null rather than throwing.
            return monthMode != null && SwitchMonthGroupList.TryGetValue(monthMode, out module) ? module : null;
        }

        /// <summary>
        /// 跨月價差委託：一筆價差單（買進價差即賣近月、買遠月）；一平倉一新倉：舊約平倉成交後新約開倉；
        /// 當日平倉：只平舊約。舊約的平倉（含價差單）用 InventoryCommonSetting.ExitType。
        /// </summary>
        public void SendSwitchInventory(InventoryState state)
        {
            BaseBroker.BaseBroker broker;
            Order order;
            // The state checks and order setup run under _lock, but the send itself happens after
            // the lock is released.
            lock (_lock)
            {
                if (!state.CanSwitch)
                    return;
                broker = FindBroker(state.Account);
                int newMonth;
                // Slashes are stripped before parsing the new month, so "2024/07" parses to
                // 202407. A missing month, non-numeric text or no logged-in broker marks the
                // position as failed without sending anything.
                if (broker == null || !int.TryParse((state.SwitchMonth.NewMonth ?? "").Replace("/", ""), out newMonth))
                {
                    state.SetProcessState(EProcessState.ProcessedError, broker == null ? "帳號沒有已登入的連線" : "新約月份錯誤");
                    return;
                }
                Symbol old = state.Symbol;
                MarketType market = state.SwitchRule.Market == SiMarket.FrFut ? MarketType.FR_FUTURE : MarketType.FUTURE;
                Func<string, Symbol> symbol = month => new Symbol(old.SymbolID + "." + month, old.M_Exchange, market, CommodityCategory.FUTURE);
                Func<string, int, OrderEType, Order> create = (month, qty, etype) =>
                    broker.CreateOrder(state.Account, symbol(month), 0, qty, OrderPType.Market, etype, TimeInForce.IOC, "轉倉 " + state.Key);
                // Example with held = 3: spread mode sends one order for 3 on the old/new pair;
                // close-then-open sends -3 on the old month and keeps +3 queued as
                // SwitchNextOrder; the default mode only sends -3. In every case BookingQuantity
                // becomes 3.
                int held = state.RealQuantity;
                switch (state.SwitchRule.SwitchMode)
                {
                    case SiSwitchMode.OverMonth:
                        order = create(old.YYYYMM + "/" + newMonth, held, InventoryCommonSetting.ExitType);
                        break;
                    case SiSwitchMode.OneExitOneEntry:
                        order = create(old.YYYYMM.ToString(), -held, InventoryCommonSetting.ExitType);
                        state.SwitchNextOrder = create(newMonth.ToString(), held, OrderEType.New);
                        break;
                    default:
                        order = create(old.YYYYMM.ToString(), -held, InventoryCommonSetting.ExitType);
                        break;
                }
                // The callbacks find this position again through SwitchOrder, so it is set before
                // the order is sent.
                state.SwitchOrder = order;
                state.BookingQuantity = Math.Abs(held);
                state.SetProcessState(EProcessState.Processing);
            }
            Send(broker, order);
        }

        private void Send(BaseBroker.BaseBroker broker, Order order)
        {
            // A send that returns false is handled like a failed order, under the lock, so the
            // position does not stay in Processing.
            if (!broker.SendOrder(order))
                lock (_lock)
                    OnOrderFailed(order, "送單失敗");
        }

        protected override void OnOrderFilled(Order order)
        {
            InventoryState state = SwitchingState(order);
            if (state == null)
                return;
            // The booking is cleared and the queued new-month order, if any, becomes the tracked
            // order. If nothing is queued, the switch is finished.
            state.BookingQuantity = 0;
            Order next = state.SwitchNextOrder;
            state.SwitchOrder = next;
            state.SwitchNextOrder = null;
            if (next == null)
            {
                state.SetProcessState(EProcessState.Processed);
                return;
            }
            state.SetProcessState(EProcessState.ProcessingNew);
            BaseBroker.BaseBroker broker = FindBroker(state.Account);
            if (broker == null)
                OnOrderFailed(next, "帳號沒有已登入的連線");
            else
                System.Threading.Tasks.Task.Run(() => Send(broker, next));
        }

        protected override void OnOrderFailed(Order order, string message)
        {
            InventoryState state = SwitchingState(order);
            if (state == null)
                return;
            // A failure of either leg clears both orders and the booking and records the message.
            state.BookingQuantity = 0;
            state.SwitchOrder = null;
            state.SwitchNextOrder = null;
            state.SetProcessState(EProcessState.ProcessedError, message);
        }

        private InventoryState SwitchingState(Order order)
        {
            // Orders that are not a position's current SwitchOrder yield null, so both callbacks
            // ignore them. A queued second order matches only after it has been moved into
            // SwitchOrder.
            return order == null ? null : InventoryGroup.InventoryList.FirstOrDefault(s => s.SwitchOrder == order);
        }
    }
}
