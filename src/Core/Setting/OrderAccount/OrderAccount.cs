/*
 * Holds named groups of order accounts and converts them to and from a bracketed settings text.
 * Each OrderAccountInfo is written as comma-separated Name=Value pairs, OrderAccountGroup joins
 * those with '|', and OrderAccountGroupList writes each group as name[...]. Broker is not part of
 * the text, so loaded entries keep a null Broker until MakeAllList matches their keys against a
 * broker's account records.
 */
using Core.BaseBroker;
using System.Collections.Generic;
using System.Globalization;

namespace Core.Setting.OrderAccount
{
    // 同一個 OrderAccount 群內, 可以包含相同 broker 下的不同帳號
    public class OrderAccountGroup : Dictionary<string, OrderAccountInfo>
    {
        public string GroupName;

        public OrderAccountGroup() { }
        public OrderAccountGroup(string txt)
        {
            FromString(txt);
        }

        /// <summary>
        /// Every entry, including the last, is followed by '|', for example "A|B|"; FromString
        /// skips the resulting empty piece.
        /// </summary>
        public override string ToString()
        {
            string txt = "";
            foreach (KeyValuePair<string, OrderAccountInfo> pair in this)
            {
                txt += pair.Value.ToString() + "|";
            }
            return txt;
        }
        /// <summary>
        /// Adds to the current contents without clearing them, keyed by Branch-Acc-Sub. A key that
        /// is already present, or repeated within the text, makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        public void FromString(string txt)
        {
            string[] entries = txt.Split('|');
            foreach (string entry in entries)
            {
                if (entry != "")
                {
                    OrderAccountInfo info = new OrderAccountInfo(entry);
                    Add(info.Key, info);
                }
            }
        }
    }

    public class OrderAccountGroupList : Dictionary<string, OrderAccountGroup>, IMode, ISettingItemSerializable
    {
        /// <summary>
        /// Keyed by AccRec.AccKey and filled by MakeAllList for each broker; the lock covers only
        /// the lookup and insertion.
        /// </summary>
        public Dictionary<string, OrderAccountInfo> AllList = new Dictionary<string, OrderAccountInfo>();
        private object _accListLock = new object();

        public OrderAccountGroupList()
        {
        }

        /// <summary>
        /// Splitting "G1[a|]G2[b|]" on ']' gives "G1[a|", "G2[b|" and a trailing "", and only
        /// pieces with exactly one '[' are kept. A name or body containing '[' or ']' is therefore
        /// skipped. A repeated name throws from Add.
        /// </summary>
        public void FromString(string txt)
        {
            Clear();
            string[] entries = txt.Split(']');
            foreach (string entry in entries)
            {
                string[] parts = entry.Split('[');
                if (parts.Length == 2)
                {
                    Add(parts[0], new OrderAccountGroup(parts[1]));
                }
            }
        }
        public string ToSerialize()
        {
            string txt = "";
            foreach (KeyValuePair<string, OrderAccountGroup> pair in this)
                txt += $"{pair.Key}[{pair.Value.ToString()}]";

            return txt;
        }

        /// <summary>
        /// Adding an existing name does nothing, and Delete ignores a name that is not present.
        /// </summary>
        public void Add(string modeName)
        {
            if (!ContainsKey(modeName)) Add(modeName, new OrderAccountGroup());
        }
        public void Delete(string modeName) { Remove(modeName); }

        /// <summary>
        /// Creates or reuses one AllList entry per account record, so objects already handed out
        /// see the refreshed fields. It then gives every group entry whose Branch-Acc-Sub key
        /// matches this broker, scanning all groups for each record.
        /// </summary>
        public void MakeAllList(BaseBroker.BaseBroker broker)
        {
            foreach (AccRec rec in broker.AccRecs)
            {
                OrderAccountInfo info;
                // The lookup is inside the lock too: a Dictionary read during another broker's Add
                // can miss entries or fail.
                lock (_accListLock)
                {
                    if (!AllList.TryGetValue(rec.AccKey, out info))
                    {
                        info = new OrderAccountInfo();
                        AllList.Add(rec.AccKey, info);
                    }
                }
                // These fields are overwritten on every call, so a record seen again under another
                // broker takes that broker.
                info.BranchNo = rec.BranchNo;
                info.AccNo = rec.AccNo;
                info.SubNo = rec.SubNo;
                info.Broker = broker;
                // 註: Setting 裡面的種子物件, 因為 OrderManager 也會有這個物件
                // 聯絡資訊要讓兩邊保持同步
                foreach (KeyValuePair<string, OrderAccountGroup> groupInfo in this)
                    foreach (KeyValuePair<string, OrderAccountInfo> singleAccountInfo in groupInfo.Value)
                        if (singleAccountInfo.Key == info.Key)
                            singleAccountInfo.Value.Broker = broker;
            }
        }

        public override string ToString()
        {
            return this.ToSerialize();
        }
    }

    public class OrderAccountInfo
    {
        public string BranchNo;
        public string AccNo;
        public string SubNo;

        public MarketType Market;
        public BaseBroker.BaseBroker Broker;
        /// <summary>
        /// Fetched again on every read from the current Key rather than stored.
        /// </summary>
        public AccRec AccRec => AccRec.FetchAccRec(Key);

        /// <summary>
        /// Stays 1 when the text has no OrderMultiple, or when its value fails to parse.
        /// </summary>
        public double MultipleQty = 1;

        public OrderAccountInfo()
        {
        }
        public OrderAccountInfo(string txt)
        {
            FromString(txt);
        }
        /// <summary>
        /// The getter joins with '-', and null parts become empty, giving "--". The setter ignores
        /// any value that does not split into exactly three parts, for example "A-B", and then
        /// leaves all three fields as they were.
        /// </summary>
        public string Key
        {
            get
            {
                return BranchNo + "-" + AccNo + "-" + SubNo;
            }
            set
            {
                var parts = value.Split('-');
                if (parts.Length == 3)
                {
                    BranchNo = parts[0];
                    AccNo = parts[1];
                    SubNo = parts[2];
                }
            }
        }
        public override string ToString()
        {
            // Market is written as its int value and MultipleQty in invariant culture, so the
            // decimal separator is '.' whatever the locale.
            return $"Account={Key},Market={(int)Market},OrderMultiple={MultipleQty.ToString(CultureInfo.InvariantCulture)}";
        }
        /// <summary>
        /// Unknown names are ignored, pieces without exactly one '=' are skipped, and fields
        /// missing from the text keep their current values. A failed Market parse leaves Market
        /// unchanged. An int that parses is cast without checking that it is a defined MarketType.
        /// </summary>
        public void FromString(string txt)
        {
            string[] prms = txt.Split(',');
            foreach (string prm in prms)
            {
                string[] vals = prm.Split('=');
                if (vals.Length == 2)
                {
                    switch (vals[0])
                    {
                        case "Account": Key = vals[1]; break;
                        case "Market":
                            int marketType = -1;
                            if (int.TryParse(vals[1], out marketType))
                                Market = (MarketType)marketType;
                            break;
                        case "OrderMultiple":
                            // A failed parse keeps the default of 1.
                            double multiple;
                            if (double.TryParse(vals[1], NumberStyles.Float, CultureInfo.InvariantCulture, out multiple))
                                MultipleQty = multiple;
                            break;
                    }
                }
            }
        }
    }
}
