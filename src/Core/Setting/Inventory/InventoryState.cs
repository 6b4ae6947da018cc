/*
 * One position row of the inventory window, together with its roll-over status. The constructor
 * and the Account and Symbol setters call ReloadSwitchMod. That method asks the setting for the
 * applicable switch rule, then the month group the rule names, then the month row for the symbol's
 * YYYYMM. UpdateStatus then derives the status from those, the signed quantity and today's date.
 * Status is recomputed only when these members run, not when the day changes. Internal callers set
 * the process state during a roll and EndSwitchInventory clears it. Message and CanSwitch combine
 * the process state with the status to drive the action button.
 */
using System;
using System.Globalization;
using Core.BaseBroker;
using Core.BaseImplMCTP.Tools;
using Core.Setting.Future.SwitchMonth;
using ExtLib.Enum;

namespace Core.Setting.Inventory
{
    /// <summary>
    /// 一個庫存部位，以帳號、商品與種類為鍵。數量有正負：正為買、負為賣。
    /// 屬性變更以庫存視窗同名欄位的名稱通知，可能在任何執行緒引發。
    /// 期貨部位的轉倉狀態由帳號與商品的轉倉設定及其月份模組算出。
    /// </summary>
    public class InventoryState : AViewModelBase
    {
        /// <summary>
        /// The source of switch rules and month groups. It is assigned once and never replaced.
        /// </summary>
        private readonly BaseSetting _setting;
        private AccRec _account;
        private Symbol _symbol;
        private InventoryKind _kind;
        private int _quantity;
        private int _bookingQuantity;
        private EInventoryStatus _status;
        /// <summary>
        /// Records whether the rule's month group exists. It is kept separately because SwitchMonth
        /// can also be null when the group has no row for the symbol's month.
        /// </summary>
        private bool _hasModule;
        private EProcessState _processState;
        private string _processMessage = "";

        /// <summary>適用的轉倉設定與舊約所在的月份列（其下一列），ReloadSwitchMod 時取得。</summary>
        internal Future.SwitchInventory.SwitchInventory SwitchRule { get; private set; }
        internal SwitchMonth SwitchMonth { get; private set; }

        /// <summary>轉倉中等待成交的委託，以及它成交後要送出的新倉委託。</summary>
        internal Order SwitchOrder;
        internal Order SwitchNextOrder;

        public InventoryState(BaseSetting setting, AccRec account, Symbol symbol, InventoryKind kind)
        {
            _setting = setting;
            _account = account;
            _symbol = symbol;
            _kind = kind;
            ReloadSwitchMod();
        }

        public static string MakeInventoryKey(string account, string symbol, InventoryKind kind)
        {
            // Example: account "A1", code "X" and kind Normal give "A1,X,Normal".
            return account + "," + symbol + "," + kind;
        }

        public static string MakeFutureInventoryKey(string account, string symbolRoot)
        {
            // The fixed suffix "Futures" takes the place of the kind, so this key is the same for
            // every kind of one account and symbol root.
            return account + "," + symbolRoot + ",Futures";
        }

        public string Key
        {
            // Key uses the symbol's M_Code, while FutureKey uses its SymbolID.
            get { return MakeInventoryKey(Account.AccKey, Symbol.M_Code, Kind); }
        }

        public string FutureKey
        {
            get { return MakeFutureInventoryKey(Account.AccKey, Symbol.SymbolID); }
        }

        public AccRec Account
        {
            get { return _account; }
            // After this notification, ReloadSwitchMod raises further changes for MonthModel,
            // SwitchTime, StateText and Message.
            set { _account = value; OnPropertyChanged("Account"); ReloadSwitchMod(); }
        }

        public Symbol Symbol
        {
            get { return _symbol; }
            // Raises "SymbolCode", the name of the displayed column, not "Symbol".
            set { _symbol = value; OnPropertyChanged("SymbolCode"); ReloadSwitchMod(); }
        }

        public InventoryKind Kind
        {
            get { return _kind; }
            set { _kind = value; OnPropertyChanged("KindText"); }
        }

        public string SymbolCode
        {
            get { return _symbol.M_Code; }
        }

        public string KindText
        {
            get { return EnumExtension.GetEnumDescription(_kind); }
        }

        public OrderSide Side
        {
            // A zero quantity reports Buy here, but SideText for zero is empty.
            get { return _quantity < 0 ? OrderSide.Sell : OrderSide.Buy; }
        }

        public string SideText
        {
            get { return _quantity > 0 ? "買" : _quantity < 0 ? "賣" : ""; }
        }

        /// <summary>
        /// 讀出的是口數（不帶正負，買賣見 Side）；寫入時負數為賣。
        /// </summary>
        public int Quantity
        {
            // Example: a stored -3 reads as 3, with Side Sell and SideText "賣".
            get { return Math.Abs(_quantity); }
            set
            {
                // Stores the signed value as given. Setting 0 makes the status Qty0 whenever a
                // rule exists, and that makes CanSwitch false.
                _quantity = value;
                OnPropertyChanged("Quantity");
                OnPropertyChanged("SideText");
                UpdateStatus();
            }
        }

        /// <summary>帶正負的數量：正為買、負為賣。</summary>
        public int RealQuantity
        {
            get { return _quantity; }
        }

        /// <summary>已送出而尚未成交的轉倉平倉委託預扣的數量。</summary>
        public int BookingQuantity
        {
            get { return _bookingQuantity; }
            internal set { _bookingQuantity = value; OnPropertyChanged("BookingQuantity"); }
        }

        public string MonthModel
        {
            get { return SwitchRule == null ? "" : SwitchRule.MonthMode; }
        }

        /// <summary>轉倉設定的時間，沒有設定時為月份模組的時間。</summary>
        public string SwitchTime
        {
            get
            {
                if (SwitchRule == null)
                    return "";
                if (!string.IsNullOrEmpty(SwitchRule.SwitchTime))
                    return SwitchRule.SwitchTime;
                // Falls back to the month group's time. The result is empty when the rule names a
                // group that does not exist.
                SwitchMonthGroup module = _setting.FindSwitchMonthGroup(SwitchRule.MonthMode);
                return module == null ? "" : module.SwitchTime;
            }
        }

        public string StateText
        {
            get { return EnumExtension.GetEnumDescription(_status); }
        }

        public EProcessState ProcessState
        {
            get { return _processState; }
        }

        /// <summary>作業/訊息 按鈕的文字：轉倉的進度（失敗時加上原因），可轉倉時為「轉倉」。</summary>
        public string Message
        {
            get
            {
                // The description and message are trimmed together, so an empty message leaves no
                // trailing space.
                if (_processState != EProcessState.None)
                    return (EnumExtension.GetEnumDescription(_processState) + " " + _processMessage).Trim();
                return CanSwitch ? "轉倉" : "";
            }
        }

        /// <summary>今天是舊約的轉倉日或已超過，且沒有進行中或待確認的轉倉。</summary>
        public bool CanSwitch
        {
            get
            {
                // SwitchDay and OverSwitchDay are reached only after a rule, a month group, a
                // month row and a parsable roll-over date were all found, so this check covers
                // those conditions as well.
                return _processState == EProcessState.None && _quantity != 0 &&
                    (_status == EInventoryStatus.SwitchDay || _status == EInventoryStatus.OverSwitchDay);
            }
        }

        internal void SetProcessState(EProcessState state, string message = "")
        {
            _processState = state;
            // A null message is stored as an empty string, so Message never concatenates null.
            _processMessage = message ?? "";
            OnPropertyChanged("Message");
        }

        /// <summary>確認已結束（完成或失敗）的轉倉，按鈕回到一般狀態。</summary>
        public void EndSwitchInventory()
        {
            // Only a finished roll is cleared. A roll still in progress keeps its state, so the
            // button cannot start a second roll.
            if (_processState == EProcessState.Processed || _processState == EProcessState.ProcessedError)
                SetProcessState(EProcessState.None);
        }

        /// <summary>轉倉設定或月份模組變更後，重新取得適用的設定並重算狀態。</summary>
        public void ReloadSwitchMod()
        {
            // The rule has to be looked up first, because the month group is found by the rule's
            // MonthMode.
            SwitchRule = _setting.FindSwitchInventory(this);
            SwitchMonthGroup module = SwitchRule == null ? null : _setting.FindSwitchMonthGroup(SwitchRule.MonthMode);
            _hasModule = module != null;
            // A symbol without a positive YYYYMM gets no month row.
            SwitchMonth = module == null || _symbol.YYYYMM <= 0 ? null : module.FindSymbolSwitchMonth(_symbol.YYYYMM);
            OnPropertyChanged("MonthModel");
            OnPropertyChanged("SwitchTime");
            UpdateStatus();
        }

        private void UpdateStatus()
        {
            DateTime today = DateTime.Today, rollOver, newStart;
            // The first matching check wins. For example, with a rule, a quantity of 5, a positive
            // YYYYMM, a YYYYMM2 of zero, an existing group, and a roll-over day R: today equal to
            // R gives SwitchDay and today after R gives OverSwitchDay. Before R, today equal to
            // NewStartDate gives NewStart, and otherwise the status is Normal.
            if (SwitchRule == null)
                _status = EInventoryStatus.Idle;
            else if (_quantity == 0)
                _status = EInventoryStatus.Qty0;
            else if (_symbol.YYYYMM <= 0 || _symbol.YYYYMM2 > 0)
                _status = EInventoryStatus.NotSupport;
            else if (!_hasModule)
                _status = EInventoryStatus.NoModule;
            else if (SwitchMonth == null || !TryParseDate(SwitchMonth.RollOverDate, out rollOver))
                _status = EInventoryStatus.NoDeliveryMonth;
            else if (today == rollOver)
                _status = EInventoryStatus.SwitchDay;
            else if (today > rollOver)
                _status = EInventoryStatus.OverSwitchDay;
            else if (TryParseDate(SwitchMonth.NewStartDate, out newStart) && today == newStart)
                _status = EInventoryStatus.NewStart;
            else
                _status = EInventoryStatus.Normal;
            // Both are raised because Message and CanSwitch depend on the status.
            OnPropertyChanged("StateText");
            OnPropertyChanged("Message");
        }

        private static bool TryParseDate(string text, out DateTime date)
        {
            // Only the exact "yyyy/MM/dd" form is accepted. Any other form fails, which makes the
            // status NoDeliveryMonth for the roll-over date or skips the NewStart check.
            return DateTime.TryParseExact(text, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }
    }
}
