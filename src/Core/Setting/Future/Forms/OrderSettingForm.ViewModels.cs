/*
 * Nested view models hold what the order-setting form edits: per-symbol order settings, order
 * groups with their timing options, strike-price groups, buy and sell symbol groups, and account
 * groups with multiples. Most settable properties store the value and then call OnPropertyChanged
 * with the property's name, so bound controls can follow edits. Group objects hold plain lists of
 * the per-row models, created empty so they are never null by default. A nested comparer orders
 * mixed cell values, ranking characters by class before code.
 */
using Core.BaseBroker;
using Core.GlobalData;
using Core.Setting.OrderGroupList;
using ExtLib.DataObject;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Core.Setting.Future.Forms
{
    public partial class OrderSettingForm : Form
    {
        /// <summary>
        /// One order-setting row; a new instance starts on the Future market, WashMarket stop
        /// order, WashAllowance stop-limit order, an empty wash time and a price multiple of 1,
        /// while the other fields take their type defaults.
        /// </summary>
        class OrderSettingViewModel : AViewModelBase
        {
            string _masterSymbol;
            string _orderCode;
            MarketType _market = MarketType.Future;
            MarketOrderType _marketOrder;
            LimitOrderType _limitOrder;
            StopOrderType _stopOrder = StopOrderType.WashMarket;
            StopLimitOrderType _stopLimitOrder = StopLimitOrderType.WashAllowance;
            string _washTime = "";
            int _allowancePoint;
            double _multiplePrice = 1;
            bool _preDeal;
            int _autoSpliteOrder;
            bool _dayTrade;

            public string MasterSymbol
            {
                get { return _masterSymbol; }
                set { _masterSymbol = value; OnPropertyChanged("MasterSymbol"); }
            }
            public string OrderCode
            {
                get { return _orderCode; }
                set { _orderCode = value; OnPropertyChanged("OrderCode"); }
            }
            public MarketType Market
            {
                get { return _market; }
                set { _market = value; OnPropertyChanged("Market"); }
            }
            /// <summary>
            /// The TypeConverter attribute makes component-model consumers convert this enum
            /// through EnumDescriptionConverter instead of the default enum converter; the same
            /// applies to the three order-type properties below.
            /// </summary>
            [TypeConverter(typeof(EnumDescriptionConverter))]
            public MarketOrderType MarketOrder
            {
                get { return _marketOrder; }
                set { _marketOrder = value; OnPropertyChanged("MarketOrder"); }
            }
            [TypeConverter(typeof(EnumDescriptionConverter))]
            public LimitOrderType LimitOrder
            {
                get { return _limitOrder; }
                set { _limitOrder = value; OnPropertyChanged("LimitOrder"); }
            }
            [TypeConverter(typeof(EnumDescriptionConverter))]
            public StopOrderType StopOrder
            {
                get { return _stopOrder; }
                set { _stopOrder = value; OnPropertyChanged("StopOrder"); }
            }
            [TypeConverter(typeof(EnumDescriptionConverter))]
            public StopLimitOrderType StopLimitOrder
            {
                get { return _stopLimitOrder; }
                set { _stopLimitOrder = value; OnPropertyChanged("StopLimitOrder"); }
            }
            public string WashTime
            {
                get { return _washTime; }
                set { _washTime = value; OnPropertyChanged("WashTime"); }
            }
            public int AllowancePoint
            {
                get { return _allowancePoint; }
                set { _allowancePoint = value; OnPropertyChanged("AllowancePoint"); }
            }
            public bool PreDeal
            {
                get { return _preDeal; }
                set { _preDeal = value; OnPropertyChanged("PreDeal"); }
            }
            public int AutoSpliteOrder
            {
                get { return _autoSpliteOrder; }
                set { _autoSpliteOrder = value; OnPropertyChanged("AutoSpliteOrder"); }
            }
            public bool DayTrade
            {
                get { return _dayTrade; }
                set { _dayTrade = value; OnPropertyChanged("DayTrade"); }
            }

            /// <summary>
            /// Unlike Multiple on the strike-price group, this setter raises notification even when
            /// the new value equals the old one.
            /// </summary>
            public double MultiplePrice
            {
                get { return _multiplePrice; }
                set { _multiplePrice = value;OnPropertyChanged("MultiplePrice"); }
            }
            /// <summary> 沒有欄位，只把存著的值帶回儲存 </summary>
            public StockInOutMode StockMode { get; set; }
        }
        /// <summary>
        /// Groups a list of order settings with a separate default list and the auto-market and
        /// no-response options, each defaulting to 3 seconds and enabled.
        /// </summary>
        class OrderGroupViewModel : AViewModelBase
        {
            /// <summary>
            /// UseDefault is a public field, so data binding, which works on properties, does not
            /// see it, and changing it raises no notification.
            /// </summary>
            public bool UseDefault;
            public string Name { get; set; }
            /// <summary>
            /// These lists are plain List instances: adding or removing rows raises no change
            /// event, and only replacing a whole list is seen by anyone.
            /// </summary>
            public List<OrderSettingViewModel> Settings { get; set; } = new List<OrderSettingViewModel>();
            public List<OrderSettingViewModel> DefaultSetting { get; set; } = new List<OrderSettingViewModel>();
            /// <summary>
            /// The backing fields here are public, so code that writes them directly skips
            /// OnPropertyChanged and bound controls keep showing the old value.
            /// </summary>
            public int _autoMarketSeconds = 3;
            public int AutoMarketSeconds
            {
                get { return _autoMarketSeconds; }
                set { _autoMarketSeconds = value; OnPropertyChanged("AutoMarketSeconds"); }
            }
            public bool _useAutoMarket = true;
            public bool UseAutoMarket
            {
                get { return _useAutoMarket; }
                set { _useAutoMarket = value;OnPropertyChanged("UseAutoMarket"); }
            }
            public int _noResponseSeconds = 3;
            public int NoResponseSeconds
            {
                get { return _noResponseSeconds; }
                set { _noResponseSeconds = value; OnPropertyChanged("NoResponseSeconds"); }
            }
            public bool _useNoResponse = true;
            public bool UseNoResponse
            {
                get { return _useNoResponse; }
                set { _useNoResponse = value; OnPropertyChanged("UseNoResponse"); }
            }
            public EAutoMarketOrderMode _autoMarketOrderMode;
            public EAutoMarketOrderMode AutoMarketOrderMode
            {
                get { return _autoMarketOrderMode; }
                set { _autoMarketOrderMode = value; OnPropertyChanged("AutoMarketOrderMode"); }
            }
        }
        /// <summary>
        /// A named strike-price list with an integer multiple that starts at 1.
        /// </summary>
        class StrikePriceGroupViewModel : AViewModelBase
        {
            int _multiple = 1;
            List<StructContent<double>> _strikePrices = new List<StructContent<double>>();
            public string Name { get; set; }
            public int Multiple
            {
                get { return _multiple; }
                // 價格倍數的繫結在每次換模組時把顯示的值寫回：值沒變時不是異動。
                set { if (_multiple == value) return; _multiple = value; OnPropertyChanged("Multiple"); }
            }
            /// <summary>
            /// The setter raises notification even when the same list reference is assigned again.
            /// </summary>
            public List<StructContent<double>> StrikePrices
            {
                get { return _strikePrices; }
                set { _strikePrices = value; OnPropertyChanged("StrikePrices"); }
            }
        }
        /// <summary>
        /// Not derived from AViewModelBase, so renaming a group raises no notification; the buy and
        /// sell lists start empty.
        /// </summary>
        class SymbolGroupViewModel
        {
            public string Name { get; set; }
            public List<SymbolSettingViewModel> BuySymbolGroup { get; set; } = new List<SymbolSettingViewModel>();
            public List<SymbolSettingViewModel> SellSymbolGroup { get; set; } = new List<SymbolSettingViewModel>();
        }
        /// <summary>
        /// A symbol row with its market, price multiple (default 1) and quantity (default 0).
        /// </summary>
        class SymbolSettingViewModel : AViewModelBase
        {
            string _symbol;
            MarketType _market = MarketType.Future;
            double _multiplePrice = 1;
            int _quantity;
            public string Symbol
            {
                get { return _symbol; }
                set { _symbol = value;OnPropertyChanged("Symbol"); }
            }
            public MarketType Market
            {
                get { return _market; }
                set { _market = value; OnPropertyChanged("Market"); }
            }
            public double MultiplePrice
            {
                get { return _multiplePrice; }
                set { _multiplePrice = value; OnPropertyChanged("MultiplePrice"); }
            }
            public int Quantity
            {
                get { return _quantity; }
                set { _quantity = value; OnPropertyChanged("Quantity"); }
            }
        }
        /// <summary>
        /// Like the symbol group, a plain holder with no change notification.
        /// </summary>
        class AccountGroupViewModel
        {
            public string Name { get; set; }
            public List<AccountSettingViewModel> Settings { get; set; } = new List<AccountSettingViewModel>();
        }
        /// <summary>
        /// An account row whose multiple is a double starting at 1, unlike the integer Multiple of
        /// strike-price groups.
        /// </summary>
        class AccountSettingViewModel : AViewModelBase
        {
            string _account;
            MarketType _market = MarketType.Future;
            double _multiple = 1;
            public string Account
            {
                get { return _account; }
                set { _account = value; OnPropertyChanged("Account"); }
            }
            public MarketType Market
            {
                get { return _market; }
                set { _market = value; OnPropertyChanged("Market"); }
            }
            public double Multiple
            {
                get { return _multiple; }
                set { _multiple = value; OnPropertyChanged("Multiple"); }
            }
        }
        /// <summary>
        /// Orders arbitrary cell values: identical references tie, null sorts first, two strings
        /// use the character-class rule, two values of one IComparable type use their own
        /// CompareTo, and anything else is compared through ToString.
        /// </summary>
        sealed class OrderSettingSortComparer : IComparer<object>
        {
            public int Compare(object x, object y)
            {
                // This is reference equality, so two separately boxed ints holding 5 pass it and
                // reach CompareTo, which returns 0.
                if (x == y) return 0;
                if (x == null) return -1;
                if (y == null) return 1;

                // 如果两个都是字符串，进行特殊比较
                if (x is string xStr && y is string yStr)
                {
                    return CompareSpecialString(xStr, yStr);
                }

                // 其他类型做通用比较
                if (x is IComparable xComparable && y is IComparable yComparable
                    && x.GetType() == y.GetType())
                {
                    // The exact-type check keeps an int from meeting a double here, since
                    // CompareTo would throw on the other type.
                    return xComparable.CompareTo(yComparable);
                }

                // Mixed types fall back to text: int 5 against string "A" compares "5" with "A", a
                // digit against an uppercase letter, so 5 sorts after "A".
                return CompareSpecialString(x.ToString(), y.ToString());
            }

            /// <summary>
            /// Null and empty strings tie with each other and sort before any non-empty string.
            /// </summary>
            private static int CompareSpecialString(string x, string y)
            {
                if (string.IsNullOrEmpty(x) && string.IsNullOrEmpty(y)) return 0;
                if (string.IsNullOrEmpty(x)) return -1;
                if (string.IsNullOrEmpty(y)) return 1;

                // Only the common prefix is walked; whatever follows it is settled by length.
                int minLength = Math.Min(x.Length, y.Length);

                for (int i = 0; i < minLength; i++)
                {
                    int xCategory = GetCharCategory(x[i]);
                    int yCategory = GetCharCategory(y[i]);

                    // A differing class decides at once: for "a1" against "B2", 'a' is class 1 and
                    // 'B' is class 0, so "B2" comes first without comparing codes.
                    if (xCategory != yCategory)
                    {
                        return xCategory.CompareTo(yCategory);
                    }

                    // Inside one class the raw char codes decide, so digits are not read as
                    // numbers: "10" sorts before "9" because '1' is below '9'.
                    int charCompare = x[i].CompareTo(y[i]);
                    if (charCompare != 0) return charCompare;
                }

                // With an equal prefix the shorter string comes first, so "AB" precedes "ABC".
                return x.Length.CompareTo(y.Length);
            }

            /// <summary>
            /// Only ASCII ranges are checked: uppercase letters rank first, then lowercase, then
            /// digits.
            /// </summary>
            private static int GetCharCategory(char c)
            {
                if (c >= 'A' && c <= 'Z') return 0;     // 大写字母
                if (c >= 'a' && c <= 'z') return 1;     // 小写字母
                if (c >= '0' && c <= '9') return 2;     // 数字
                // Everything else, including punctuation, spaces, accented letters and CJK
                // characters, shares the last class and is ordered by char code.
                return 3;
            }
        }
    }
}
