/*
 * Holds one order group's alarm settings: an enable flag, count and limit pairs for orders,
 * quantity and refusals, a midnight-clear flag and the last trace date. Each setter stores its
 * value and then calls OnPropertyChanged with the property's own name. FromString and ToSerialize
 * convert the object to and from comma-separated key=value text that reads back into the same
 * values. Parsing only overwrites keys that are present and valid, so any other field keeps its
 * current value.
 */
namespace Core.Setting.Alarm
{
    using System;
    using System.Globalization;

    public class OrderAlarmInfo : AAlarmInfo
    {
        /// <summary>
        /// Only year, month and day are written by ToSerialize, so any time of day is lost after a
        /// round trip.
        /// </summary>
        private DateTime _lastTraceDate;
        private bool _enable;
        private uint _orderCount;
        private uint _orderLimit;
        private uint _qtyCount;
        private uint _qtyLimit;
        private uint _refuseCount;
        private uint _refuseLimit;
        private bool _midnightClear;
        /// <summary>
        /// Starts as an empty string rather than null, so the getter returns "" before anything is
        /// assigned.
        /// </summary>
        private string _orderGroupName = "";

        public OrderAlarmInfo()
        {
        }

        /// <summary>
        /// Fields not named in txt keep their defaults: zero counts, false flags, DateTime.MinValue
        /// and an empty group name.
        /// </summary>
        public OrderAlarmInfo(string txt)
        {
            this.FromString(txt);
        }

        /// <summary>
        /// The setter raises the notification even when the new value equals the old one; every
        /// property below follows the same pattern.
        /// </summary>
        public override DateTime LastTraceDate
        {
            get
            {
                return this._lastTraceDate;
            }
            set
            {
                this._lastTraceDate = value;
                this.OnPropertyChanged("LastTraceDate");
            }
        }

        public override bool Enable
        {
            get
            {
                return this._enable;
            }
            set
            {
                this._enable = value;
                this.OnPropertyChanged("Enable");
            }
        }

        /// <summary>
        /// Unlike the other properties, this one is declared here instead of overriding a base
        /// member.
        /// </summary>
        public string OrderGroupName
        {
            get
            {
                return this._orderGroupName;
            }
            set
            {
                this._orderGroupName = value;
                this.OnPropertyChanged("OrderGroupName");
            }
        }

        public override uint OrderCount
        {
            get
            {
                return this._orderCount;
            }
            set
            {
                this._orderCount = value;
                this.OnPropertyChanged("OrderCount");
            }
        }

        public override uint OrderLimit
        {
            get
            {
                return this._orderLimit;
            }
            set
            {
                this._orderLimit = value;
                this.OnPropertyChanged("OrderLimit");
            }
        }

        public override uint QtyCount
        {
            get
            {
                return this._qtyCount;
            }
            set
            {
                this._qtyCount = value;
                this.OnPropertyChanged("QtyCount");
            }
        }

        public override uint QtyLimit
        {
            get
            {
                return this._qtyLimit;
            }
            set
            {
                this._qtyLimit = value;
                this.OnPropertyChanged("QtyLimit");
            }
        }

        public override uint RefuseCount
        {
            get
            {
                return this._refuseCount;
            }
            set
            {
                this._refuseCount = value;
                this.OnPropertyChanged("RefuseCount");
            }
        }

        public override uint RefuseLimit
        {
            get
            {
                return this._refuseLimit;
            }
            set
            {
                this._refuseLimit = value;
                this.OnPropertyChanged("RefuseLimit");
            }
        }

        public override bool MidnightClear
        {
            get
            {
                return this._midnightClear;
            }
            set
            {
                this._midnightClear = value;
                this.OnPropertyChanged("MidnightClear");
            }
        }

        public override void FromString(string txt)
        {
            // txt must not be null. ToSerialize ends with a comma, which leaves an empty last
            // piece; the length check below skips it. A group name containing ',' or '=' is split
            // apart and cannot be read back.
            foreach (string pair in txt.Split(','))
            {
                string[] parts = pair.Split('=');
                if (parts.Length != 2)
                {
                    continue;
                }

                string key = parts[0];
                string value = parts[1];
                DateTime date;
                uint number;

                // Keys are matched exactly and case-sensitively, and an unknown key is ignored.
                switch (key)
                {
                    case "LastTraceDate":
                        // The value must be exactly eight digits in year-month-day order. If
                        // parsing fails, the previous LastTraceDate stays.
                        if (DateTime.TryParseExact(value, "yyyyMMdd", null, DateTimeStyles.None, out date))
                        {
                            this.LastTraceDate = date;
                        }
                        break;
                    case "Enable":
                        // Only the exact text "True" gives true, which is what bool.ToString
                        // writes. "true" or "1" gives false.
                        this.Enable = value == "True";
                        break;
                    case "OrderGroupName":
                        // "OrderGroupName=" splits into two parts, so an empty name written by
                        // ToSerialize reads back as "".
                        this.OrderGroupName = value;
                        break;
                    case "OrderCount":
                        // uint.TryParse rejects negative or too-large text, so "-1" leaves
                        // OrderCount unchanged; the limit, quantity and refusal cases behave the
                        // same way.
                        if (uint.TryParse(value, out number))
                        {
                            this.OrderCount = number;
                        }
                        break;
                    case "OrderLimit":
                        if (uint.TryParse(value, out number))
                        {
                            this.OrderLimit = number;
                        }
                        break;
                    case "QtyCount":
                        if (uint.TryParse(value, out number))
                        {
                            this.QtyCount = number;
                        }
                        break;
                    case "QtyLimit":
                        if (uint.TryParse(value, out number))
                        {
                            this.QtyLimit = number;
                        }
                        break;
                    case "RefuseCount":
                        if (uint.TryParse(value, out number))
                        {
                            this.RefuseCount = number;
                        }
                        break;
                    case "RefuseLimit":
                        if (uint.TryParse(value, out number))
                        {
                            this.RefuseLimit = number;
                        }
                        break;
                    case "MidnightClear":
                        this.MidnightClear = value == "True";
                        break;
                }
            }
        }

        public override string ToSerialize()
        {
            // Writes all ten keys in a fixed order, each followed by a comma. For example,
            // OrderCount 5 and Enable true produce "OrderCount=5," and "Enable=True,", which
            // FromString parses back into the same values.
            return "LastTraceDate=" + this.LastTraceDate.ToString("yyyyMMdd") + ","
                + string.Format("{0}={1}", "Enable", this.Enable) + ","
                + "OrderGroupName=" + this.OrderGroupName + ","
                + string.Format("{0}={1}", "OrderCount", this.OrderCount) + ","
                + string.Format("{0}={1}", "OrderLimit", this.OrderLimit) + ","
                + string.Format("{0}={1}", "QtyCount", this.QtyCount) + ","
                + string.Format("{0}={1}", "QtyLimit", this.QtyLimit) + ","
                + string.Format("{0}={1}", "RefuseCount", this.RefuseCount) + ","
                + string.Format("{0}={1}", "RefuseLimit", this.RefuseLimit) + ","
                + string.Format("{0}={1}", "MidnightClear", this.MidnightClear) + ",";
        }
    }
}
