/*
 * Holds one broker connection's settings and turns them into a single text line and back.
 * ToSerialize writes every field as key=value joined by ',', escaping each value. FromString
 * splits that text, unescapes each value and assigns the keys it knows, so the two round-trip.
 * TimeJobs is nested as its own ';'-separated text and escaped like any other value. BrokerKey and
 * CloneConnectParam derive the connection identity and the login parameters from these same
 * fields.
 */
using System;
using Core.BaseBroker;

namespace Core.Setting.BrokerConnect
{
    /// <summary>
    /// 一個券商連線的設定。文字形式為以 ',' 分隔的 key=value；值中的 ',' '=' '|' '%' 以 %XX 編碼，
    /// 所以密碼或參數中的這些字元不會切斷欄位。
    /// </summary>
    public class BrokerConnectInformation : ISettingItemSerializable
    {
        public bool Enable;
        /// <summary>下單元件的類別名稱，BrokerManager 以此建立實體。</summary>
        public string Broker = "";
        /// <summary>下單元件的顯示名稱。</summary>
        public string BrokerName = "";
        public string ID = "";
        public string Password = "";
        public string Host = "";
        public string Param1 = "";
        public string Param2 = "";
        public BrokerConnectTimeJobs TimeJobs = new BrokerConnectTimeJobs("");

        /// <summary>同一個下單元件以同一個代號登入即為同一個連線。</summary>
        public string BrokerKey
        {
            // Host and the Param fields are not part of the key, so two entries with the same
            // Broker and ID share one key. For example, Broker "A" with ID "7" gives "A-7".
            get { return Broker + "-" + ID; }
        }

        public BrokerConnectInformation()
        { }

        public BrokerConnectInformation(string txt)
        {
            FromString(txt);
        }

        public IBrokerConnectParam CloneConnectParam()
        {
            return new BrokerConnectParam { ConnectID = ID, ConnectPwd = Password, ConnectHost = Host, ConnectParam_1 = Param1, ConnectParam_2 = Param2 };
        }

        public override string ToString()
        {
            return ToSerialize();
        }

        /// <summary>
        /// 文字中沒有的 key 保留原值；Enable 只有 True 為啟用。
        /// </summary>
        public void FromString(string txt)
        {
            foreach (string each in txt.Split(','))
            {
                // Only the first '=' splits key from value, because Escape encodes any '=' inside
                // a value. Fragments without '=' are skipped, and unknown keys fall through the
                // switch.
                int sep = each.IndexOf('=');
                if (sep < 0)
                    continue;
                string value = Uri.UnescapeDataString(each.Substring(sep + 1));
                switch (each.Substring(0, sep))
                {
                    // This matches what bool.ToString writes. Any other text, including "true",
                    // leaves the connection disabled.
                    case "Enable": Enable = value == "True"; break;
                    case "Broker": Broker = value; break;
                    case "BrokerName": BrokerName = value; break;
                    case "ID": ID = value; break;
                    case "Password": Password = value; break;
                    case "Host": Host = value; break;
                    case "Param1": Param1 = value; break;
                    case "Param2": Param2 = value; break;
                    case "TimeJobs": TimeJobs = new BrokerConnectTimeJobs(value); break;
                }
            }
        }

        /// <summary>
        /// 只編碼分隔字元與 '%'，其他文字（如中文名稱）照原樣存。
        /// </summary>
        private static string Escape(string value)
        {
            // '%' is replaced first so that the '%' of an inserted code is not escaped again. For
            // example, "a%2Cb,c" becomes "a%252Cb%2Cc", which unescapes back to the original.
            return (value ?? "").Replace("%", "%25").Replace(",", "%2C").Replace("=", "%3D").Replace("|", "%7C");
        }

        public string ToSerialize()
        {
            return
                "Enable=" + Enable + "," +
                "Broker=" + Escape(Broker) + "," +
                "BrokerName=" + Escape(BrokerName) + "," +
                "ID=" + Escape(ID) + "," +
                "Password=" + Escape(Password) + "," +
                "Host=" + Escape(Host) + "," +
                "Param1=" + Escape(Param1) + "," +
                "Param2=" + Escape(Param2) + "," +
                "TimeJobs=" + Escape(TimeJobs.ToString());
        }
    }
}
