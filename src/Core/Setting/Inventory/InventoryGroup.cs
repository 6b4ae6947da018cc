/*
 * Keeps inventory states in a sorted list keyed by each state's Key, plus a second index that
 * groups futures states by FutureKey and then by YYYYMM month. Adding, removing, re-keying and
 * clearing update both indexes together and raise OnInventoryCollectionChanged with arrays of
 * added and removed states, so listeners can mirror the collection. A state's Key and FutureKey
 * are read at the moment it is stored, which is why ChangeInventoryKey removes a state before
 * changing its Account, Symbol or Kind and then stores it again. FutureInventoryMonthGroup is the
 * inner month-to-state map of the futures index.
 */
using System.Collections.Generic;
using System.Linq;
using Core.BaseBroker;

namespace Core.Setting.Inventory
{
    public class InventoryGroup
    {
        /// <summary>
        /// Neither array is ever null when raised from this class; each raise fills one array and
        /// leaves the other empty, so a re-key arrives as a remove followed by an add.
        /// </summary>
        public delegate void InventoryCollectionChanged(InventoryState[] adds, InventoryState[] removes);
        public event InventoryCollectionChanged OnInventoryCollectionChanged;

        /// <summary>
        /// Each read wraps the sorted list's live Values view, in key order, so the wrapper
        /// reflects later adds and removes rather than being a snapshot.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<InventoryState> InventoryList
        {
            get { return new System.Collections.ObjectModel.ReadOnlyCollection<InventoryState>(_inventoryList.Values); }
        }

        /// <summary>
        /// The int returned by AddInventory and ChangeInventoryKey is a position in this sorted
        /// order; it shifts whenever a key sorting earlier is added or removed.
        /// </summary>
        System.Collections.Generic.SortedList<string, InventoryState> _inventoryList = new SortedList<string, InventoryState>();

        // Key => "7004,TX,Futures"
        System.Collections.Generic.SortedList<string, FutureInventoryMonthGroup> _futureInventoryList = new SortedList<string, FutureInventoryMonthGroup>();

        public InventoryGroup()
        {

        }

        /// <summary>
        /// When the key is already present, this returns the existing position without replacing
        /// the stored state or raising the event; the passed state is then not stored. The event
        /// fires before the futures index is updated, so a handler calling GetFutureInventory does
        /// not yet see the new state.
        /// </summary>
        internal int AddInventory(InventoryState state)
        {
            string key = state.Key;
            int idx = _inventoryList.IndexOfKey(key);
            if (idx >= 0) return idx;
            _inventoryList.Add(key, state);
            OnInventoryCollectionChanged?.Invoke(new InventoryState[] { state }, new InventoryState[0]);

            AddFutureInventory(state);

            // The key is looked up again because the index found earlier was negative, and Add may
            // insert anywhere in the sorted order.
            return _inventoryList.IndexOfKey(key);
        }

        /// <summary>
        /// The futures month index holds the first state per account, root and month.
        /// </summary>
        private void AddFutureInventory(InventoryState state)
        {
            InventoryState foundInventory;
            // Only futures-category states enter the month index; other states live only in
            // _inventoryList.
            if (state.Symbol.Cate == CommodityCategory.Futures)
            {
                var futureKey = state.FutureKey;
                FutureInventoryMonthGroup months = null;
                if (!_futureInventoryList.TryGetValue(futureKey, out months))
                {
                    // A month group is created on first use and is never dropped when its months
                    // are removed, so it can later be empty.
                    months = new FutureInventoryMonthGroup();
                    _futureInventoryList.Add(futureKey, months);
                }
                if(!months.TryGetValue(state.Symbol.YYYYMM, out foundInventory))
                    months.Add(state.Symbol.YYYYMM, state);
            }
        }

        /// <summary>
        /// Removes the month entry only when it holds this same state, so removing a second state
        /// for an already occupied month leaves the first state's entry in place. FutureKey and
        /// YYYYMM are read from the state as it is now, so this must run before the state's Account
        /// or Symbol change.
        /// </summary>
        private void RemoveFutureInventory(InventoryState state)
        {
            FutureInventoryMonthGroup months;
            InventoryState foundInventory;
            if (_futureInventoryList.TryGetValue(state.FutureKey, out months) && months.TryGetValue(state.Symbol.YYYYMM, out foundInventory) && foundInventory == state)
                months.Remove(state.Symbol.YYYYMM);
        }

        /// <summary>
        /// Looks up by the state's current Key and reports the object stored under that key, which
        /// need not be the passed instance. An absent key changes nothing and raises no event.
        /// </summary>
        internal void RemoveInventory(InventoryState state)
        {
            var key = state.Key;

            InventoryState removed;
            if (_inventoryList.TryGetValue(key, out removed))
            {
                _inventoryList.Remove(key);
                RemoveFutureInventory(removed);
                OnInventoryCollectionChanged?.Invoke(new InventoryState[0], new InventoryState[] { removed });
            }
        }

        /// <summary>
        /// Re-keys the stored state by removing it, changing its fields, and adding it again,
        /// raising a remove event and then an add event. If the old key is absent nothing changes
        /// and the result is the old key's index, -1. If the new key already exists, SortedList.Add
        /// throws after the state has already been removed and changed.
        /// </summary>
        internal int ChangeInventoryKey(InventoryState state, AccRec accrec, Symbol symbol, InventoryKind kind)
        {
            string key = state.Key;
            InventoryState foundState;
            if (_inventoryList.TryGetValue(key, out foundState))
            {
                _inventoryList.Remove(key);
                RemoveFutureInventory(foundState);
                OnInventoryCollectionChanged?.Invoke(new InventoryState[0], new InventoryState[]{foundState});
                // The fields change only after RemoveFutureInventory, so removal still sees the
                // old FutureKey and month.
                foundState.Account = accrec;
                foundState.Symbol = symbol;
                foundState.Kind = kind;
                key = foundState.Key;
                _inventoryList.Add(key, foundState);
                AddFutureInventory(foundState);
                OnInventoryCollectionChanged?.Invoke(new InventoryState[] {foundState}, new InventoryState[0]);
            }

            return _inventoryList.IndexOfKey(key);
        }


        /// <summary>
        /// Returns null when no state is stored under the key built from these values.
        /// </summary>
        internal InventoryState GetInventoryState(string account, string symbol, InventoryKind kind)
        {
            var key = InventoryState.MakeInventoryKey(account, symbol, kind);
            InventoryState state = null;
            _inventoryList.TryGetValue(key, out state);
            return state;
        }


        /// <summary>
        /// Returns null when no futures state for this account and root has ever been added; a
        /// returned group can be empty after removals.
        /// </summary>
        internal FutureInventoryMonthGroup GetFutureInventory(string account, string symbolRoot)
        {
            var key = InventoryState.MakeFutureInventoryKey(account, symbolRoot);
            FutureInventoryMonthGroup items = null;
            _futureInventoryList.TryGetValue(key, out items);
            return items;
        }

        /// <summary>
        /// Drops states whose Quantity and BookingQuantity are both zero. The matches are copied
        /// with ToArray first, because removing from the SortedList while enumerating the lazy
        /// Where would throw. The event is raised even when nothing matched, with an empty removes
        /// array.
        /// </summary>
        internal void ClearQty0()
        {
            var removedItems = _inventoryList.Where(o => o.Value.Quantity == 0 && o.Value.BookingQuantity == 0).ToArray();
            foreach (var entry in removedItems)
            {
                _inventoryList.Remove(entry.Key);
                RemoveFutureInventory(entry.Value);
            }
            OnInventoryCollectionChanged?.Invoke(new InventoryState[0],
                removedItems.Select(o => o.Value).ToArray()
            );

        }

        internal void Clear()
        {
            // The snapshot must be taken before clearing, since it is the only record of what was
            // removed.
            var removedInventory = _inventoryList.Select(o => o.Value).ToArray();
            // Listeners get every removed state in one call.
            _inventoryList.Clear();
            _futureInventoryList.Clear();
            OnInventoryCollectionChanged?.Invoke(new InventoryState[0], removedInventory);
        }
    }

    /// <summary>
    /// Keyed by the int YYYYMM month, so iteration runs in month order, for example 202403 before
    /// 202406.
    /// </summary>
    public class FutureInventoryMonthGroup : SortedList<int, InventoryState>
    {
        public FutureInventoryMonthGroup()
        {
        }
    }
}
