/*
 * Keeps connections in order and stores them as one text, where each connection's serialized line
 * is followed by '|'. FromString replaces the whole list and skips empty fragments, such as the
 * one after the final '|'.
 */
using System.Collections.Generic;
using System.Linq;

namespace Core.Setting.BrokerConnect
{
    /// <summary>
    /// 券商連線清單，順序即設定視窗中的順序。文字形式為每個連線後接 '|'。
    /// </summary>
    public class BrokerConnectInformationList : List<BrokerConnectInformation>, ISettingItemSerializable
    {
        public override string ToString()
        {
            return ToSerialize();
        }

        /// <summary>
        /// 先清空，再由每個非空的 '|' 片段建立一個連線。
        /// </summary>
        public void FromString(string txt)
        {
            Clear();
            foreach (string each in txt.Split('|'))
            {
                if (each != "")
                    Add(new BrokerConnectInformation(each));
            }
        }

        public string ToSerialize()
        {
            return string.Concat(this.Select(each => each.ToSerialize() + "|"));
        }
    }
}
