/*
 * Keeps per-account inventory positions in InventoryGroup and updates them from broker callbacks,
 * always under _lock. HookInventory attaches each connection's query, deal and order replies.
 * Query replies set Normal positions outright, deals add signed quantities through ApplyDeal and
 * AddInventory, and fills or failures go to the OnOrderFilled and OnOrderFailed hooks.
 * QueryInventory zeroes an account's Normal positions before requesting them, so each reply
 * replaces the old values. SaveInventoryState and LoadInventoryState turn the positions into one
 * registry text and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.BaseBroker;
using Core.BaseImplMCTP.Tools;
using Core.Setting.Future.SwitchMonth;
using Core.Setting.Inventory;
using Microsoft.Win32;

namespace Core.Setting
{
    /// <summary>
    /// 庫存部位：全自動時連線登入後查詢各帳號的庫存作為起始庫存，兩種方式都在成交後更新庫存。
    /// 人工修改的庫存以 SaveInventoryState 存於登錄值 InventoryState，建立時讀回。
    /// </summary>
    public abstract partial class BaseSetting
    {
        public InventoryGroup InventoryGroup { get; } = new InventoryGroup();
        public InventoryCommonSetting InventoryCommonSetting { get; } = new InventoryCommonSetting();

        public InventoryState GetInventoryState(string account, string symbolCode, InventoryKind kind)
        {
            lock (_lock)
                return InventoryGroup.GetInventoryState(account, symbolCode, kind);
        }

        public int ChangeInventoryKey(InventoryState state, AccRec account, Symbol symbol, InventoryKind kind)
        {
            lock (_lock)
                return InventoryGroup.ChangeInventoryKey(state, account, symbol, kind);
        }

        /// <summary>
        /// 設定部位的數量（負數為賣），沒有這個部位時新增。
        /// </summary>
        public void SetInventory(AccRec account, Symbol symbol, InventoryKind kind, int qty)
        {
            lock (_lock)
            {
                // Positions are keyed by account key, M_Code and kind, so "TXF.2412" and
                // "TXF.202412" map to the same position.
                InventoryState state = InventoryGroup.GetInventoryState(account.AccKey, symbol.M_Code, kind);
                if (state == null)
                {
                    state = new InventoryState(this, account, symbol, kind);
                    InventoryGroup.AddInventory(state);
                }
                // An existing position is overwritten, not added to; AddInventory is what adds a
                // deal to the old value.
                state.Quantity = qty;
            }
        }

        /// <summary>清除數量與預扣數量都是 0 的部位。</summary>
        public void ClearEmptyInventory()
        {
            lock (_lock)
                InventoryGroup.ClearQty0();
        }

        /// <summary>
        /// 部位一個一行，以 '|' 分隔：Account=分公司-帳號-子帳號,Symbol=..,Exchange=..,Market=&lt;int&gt;,Cate=&lt;int&gt;,Kind=&lt;int&gt;,Quantity=&lt;帶正負&gt;
        /// </summary>
        public void SaveInventoryState()
        {
            string text;
            // The text is built under _lock but written to the registry only after the lock is
            // released.
            lock (_lock)
                text = string.Join("|", InventoryGroup.InventoryList.Select(s =>
                    "Account=" + s.Account.AccKey + ",Symbol=" + s.Symbol.M_Code + ",Exchange=" + s.Symbol.M_Exchange +
                    ",Market=" + (int)s.Symbol.Market + ",Cate=" + (int)s.Symbol.Cate + ",Kind=" + (int)s.Kind + ",Quantity=" + s.RealQuantity));
            using (RegistryKey key = OpenKey())
                key.SetValue("InventoryState", text);
        }

        private void LoadInventoryState(string text)
        {
            // An empty registry value yields one empty line, which has no Account and is therefore
            // skipped.
            foreach (string line in text.Split('|'))
            {
                AccRec acc = null;
                string code = null, exchange = null;
                int market = 0, cate = 0, kind = 0, qty = 0;
                foreach (string each in line.Split(','))
                {
                    // A pair without exactly one '=' is ignored, and so is any unknown name.
                    string[] value = each.Split('=');
                    if (value.Length != 2)
                        continue;
                    switch (value[0])
                    {
                        case "Account": acc = FetchAccRec(value[1]); break;
                        case "Symbol": code = value[1]; break;
                        case "Exchange": exchange = value[1]; break;
                        // A number that fails to parse leaves its field at 0, so Market, Cate and
                        // Kind fall back to enum value 0.
                        case "Market": int.TryParse(value[1], out market); break;
                        case "Cate": int.TryParse(value[1], out cate); break;
                        case "Kind": int.TryParse(value[1], out kind); break;
                        case "Quantity": int.TryParse(value[1], out qty); break;
                    }
                }
                // Lines without a well-formed Account (three '-'-separated parts) or without a
                // Symbol are dropped; Exchange may stay null. The Symbol constructor throws
                // ArgumentException on a bad month.
                if (acc != null && !string.IsNullOrEmpty(code))
                    SetInventory(acc, new Symbol(code, exchange, (MarketType)market, (CommodityCategory)cate), (InventoryKind)kind, qty);
            }
        }

        /// <summary>部位適用的轉倉設定；只有期貨設定有。</summary>
        internal virtual Future.SwitchInventory.SwitchInventory FindSwitchInventory(InventoryState state)
        {
            return null;
        }

        internal virtual SwitchMonthGroup FindSwitchMonthGroup(string monthMode)
        {
            return null;
        }

        #region 券商的庫存與成交

        /// <summary>這個設定的帳號市場：期貨設定是國內與海外期貨，證券設定是證券。</summary>
        protected abstract AccMarket AccMarkets { get; }

        /// <summary>帳號的市場是這個設定的；券商還沒回報市場的帳號（NONE）也算。</summary>
        internal bool IsOwnAccount(AccRec account)
        {
            // AccMarket is tested as a set of flags: an account whose market shares any bit with
            // AccMarkets belongs to this setting.
            return account.AccMarket == AccMarket.NONE || (account.AccMarket & AccMarkets) != AccMarket.NONE;
        }

        /// <summary>連線的帳號可能屬於各個市場：只取這個設定的帳號的庫存與成交。</summary>
        private void HookInventory(Connection conn)
        {
            // Replies from a stopped connection are ignored. A sold position of 5 is stored as -5.
            conn.Broker.OnQueryInventoryReply += invs =>
            {
                if (!conn.Stopped)
                    foreach (RpInventory inv in invs.Where(i => IsOwnAccount(i.Account)))
                        SetInventory(inv.Account, inv.Symbol, InventoryKind.Normal, inv.BuySell == BuySell.Sell ? -inv.Quantity : inv.Quantity);
            };
            conn.Broker.OnDealReply += (flag, order, deal, msg) =>
            {
                // The account and side come from the order; the deal supplies only the quantity,
                // which is negated for a sell.
                if (conn.Stopped || !IsOwnAccount(order.AccRec))
                    return;
                // ApplyDeal and the fill hook run in one _lock section. SetInventory takes _lock
                // again, which works because Monitor locks are re-entrant.
                lock (_lock)
                {
                    ApplyDeal(order, order.O_Side == OrderSide.Sell ? -deal.Quantity : deal.Quantity);
                    if (flag == DealReplyFlag.AllFilled)
                        OnOrderFilled(order);
                }
            };
            conn.Broker.OnOrderReply += (flag, order, msg, qty) =>
            {
                // A failed send, a failed order and a successful cancel all reach OnOrderFailed.
                if (!conn.Stopped && (flag == OrderReplyFlag.SendFailed || flag == OrderReplyFlag.OrderFailed || flag == OrderReplyFlag.CancelOK))
                    lock (_lock)
                        OnOrderFailed(order, msg);
            };
        }

        /// <summary>
        /// 全自動：連線登入後依序查詢它這個設定的每個帳號的庫存，查詢前把該帳號的一般部位歸零。
        /// 查詢可能等待券商的查詢間隔，所以不在券商的執行緒上進行。
        /// </summary>
        private void QueryInventory(Connection conn)
        {
            if (InventoryCommonSetting.UpdateMode != InventoryUpdate.Auto)
                return;
            // The loop runs on a thread-pool task and stops between accounts once the connection
            // is stopped.
            Task.Run(() =>
            {
                foreach (AccRec acc in conn.Broker.AccRecs.Where(IsOwnAccount))
                {
                    if (conn.Stopped)
                        return;
                    // Zeroing first means a contract missing from the reply ends at 0 instead of
                    // keeping its old quantity.
                    lock (_lock)
                        foreach (InventoryState state in InventoryGroup.InventoryList.Where(s => s.Account == acc && s.Kind == InventoryKind.Normal))
                            state.Quantity = 0;
                    conn.Broker.QueryInventory(acc);
                }
            });
        }

        /// <summary>成交加到一般部位；價差單（例 "TX.202412/202501"）買進為賣出近月、買進遠月。</summary>
        private void ApplyDeal(Order order, int qty)
        {
            Symbol s = order.Symbol;
            // Buying 2 of "TX.202412/202501" gives -2 on TX.202412 and +2 on TX.202501; selling
            // negates both.
            if (s.YYYYMM2 > 0)
            {
                AddInventory(order.AccRec, new Symbol(s.SymbolID + "." + s.YYYYMM, s.M_Exchange, s.Market, s.Cate), -qty);
                AddInventory(order.AccRec, new Symbol(s.SymbolID + "." + s.YYYYMM2, s.M_Exchange, s.Market, s.Cate), qty);
            }
            else
                AddInventory(order.AccRec, s, qty);
        }

        private void AddInventory(AccRec account, Symbol symbol, int qty)
        {
            // The method reads RealQuantity and writes back the sum. A position of 3 with a sold
            // deal of 1 becomes 2, and a missing position starts from 0.
            InventoryState state = InventoryGroup.GetInventoryState(account.AccKey, symbol.M_Code, InventoryKind.Normal);
            SetInventory(account, symbol, InventoryKind.Normal, (state == null ? 0 : state.RealQuantity) + qty);
        }

        /// <summary>委託全部成交（在 _lock 內呼叫）。</summary>
        protected virtual void OnOrderFilled(Order order)
        {
        }

        /// <summary>委託失敗或被刪除（在 _lock 內呼叫）。</summary>
        protected virtual void OnOrderFailed(Order order, string message)
        {
        }

        /// <summary>已登入而且可交易這個帳號的連線的下單元件；沒有時為 null。</summary>
        protected BaseBroker.BaseBroker FindBroker(AccRec account)
        {
            // When several connections trade the same account, the broker of the first match in
            // dictionary order is returned.
            lock (_connections)
                return _connections.Values.Where(c => !c.Stopped && c.State.IsLive && c.Broker != null && c.Broker.AccRecs.Contains(account))
                    .Select(c => c.Broker).FirstOrDefault();
        }

        #endregion
    }
}
