/*
 * Converts futures symbols between two forms: a dotted form (root, a dot, the month, and an
 * optional /month spread leg) and a broker form (the root followed directly by the month).
 * InitializeOrderSymbolConverter fills two dictionaries from the XML child nodes, one keyed by
 * FenviviaID and one by CapitalID, and both share each CapitalSymbolConvertInfo.
 * GetSymbolString_FenviviaToCapital reads the first map. GetSymbolString_CapitalToFenvivia splits
 * the text with SplitCapitalSymbol, renames the root through the second map and widens two-digit
 * months. Unmapped roots pass through unchanged.
 */
using Core.BaseBroker;
using System;
using System.Collections.Generic;
using System.Xml;

namespace CapitalBroker
{
    public class CapitalSymbolConverter : ASymbolConverter
    {
        public Dictionary<string, CapitalSymbolConvertInfo> FenviviaToCapital = new Dictionary<string, CapitalSymbolConvertInfo>();
        public Dictionary<string, CapitalSymbolConvertInfo> CapitalToFenvivia = new Dictionary<string, CapitalSymbolConvertInfo>();

        public CapitalSymbolConverter(string xmlPath):base(xmlPath)
        {

        }

        /// <summary>
        /// A mapped root keeps the last 4 or 2 digits of each month, chosen by MonthFormat. For
        /// example, TXF mapped to TX with two-digit months turns 202412 and 202501 into TX12/01. An
        /// unmapped root keeps the whole strings, so ABC with 202412 gives ABC202412. A month
        /// shorter than the digits kept makes Substring throw.
        /// </summary>
        public string GetSymbolString_FenviviaToCapital(string symbolRoot, string yymm1, string yymm2 = "")
        {
            bool isSP = !string.IsNullOrEmpty(yymm2);

            string ret = string.Empty;

            if (FenviviaToCapital.ContainsKey(symbolRoot))
            {
                CapitalSymbolConvertInfo capSyb = FenviviaToCapital[symbolRoot];

                int yymmLen = capSyb.MonthFormat == CapitalSymbolMonthFormat.YYMM ? 4 : 2;
                symbolRoot = capSyb.CapitalID;

                ret = symbolRoot + yymm1.Substring(yymm1.Length - yymmLen, yymmLen);

                if (isSP)
                {
                    ret += "/" + yymm2.Substring(yymm2.Length - yymmLen, yymmLen);
                }
            }
            else
            {
                ret = symbolRoot + yymm1;

                if (isSP)
                {
                    ret += "/" + yymm2;
                }
            }

            return ret;
        }

        public string[] SplitCapitalSymbol(string capitalSymbol)
        {
            string[] parts = new string[] { "", "", "" }; //第0段為商品代號，1為第一個月份，2為第二個月份

            string rootID = string.Empty;
            string yymm1 = string.Empty;
            string yymm2 = string.Empty;

            // For a spread such as TX12/01, the text after the slash becomes the second leg and
            // the text before it is parsed below. That leg must be digits only and 2 or 4
            // characters long, else ArgumentException.
            for (int i = capitalSymbol.Length - 1; i >= 0; --i)
            {
                if (capitalSymbol[i] == '/') //月份分隔符號
                {
                    parts[2] = capitalSymbol.Split('/')[1];
                    capitalSymbol = capitalSymbol.Split('/')[0];

                    int yymmTemp = -1;
                    if (int.TryParse(parts[2], out yymmTemp))
                    {
                        if (parts[2].Length == 2 || parts[2].Length == 4)
                        {
                            yymm2 = parts[2];
                            continue;
                        }
                    }

                    throw new ArgumentException("無法解析商品第二隻腳錯誤:" + parts[2], "");
                }
            }

            //因為小於十月份的第一隻腳會變兩碼，所以設定不固定長度
            try
            {
                // A numeric four-character tail is always read as YYMM, so TX2412 gives root TX
                // and month 2412. For MTX12 the tail TX12 is not numeric, and a symbol under 4
                // characters makes Substring throw, so both fall to the two-digit branch.
                string yymm = capitalSymbol.Substring(capitalSymbol.Length - 4, 4);
                int yymmTemp = -1;
                if (!int.TryParse(yymm, out yymmTemp)) //且解析出來的月份一定要是數字才是我想要的。
                {
                    throw new Exception();
                }
                rootID = capitalSymbol.Substring(0, capitalSymbol.Length - 4);
                yymm1 = yymm;
            }
            catch
            {
                // MTX12 gives root MTX and month 12. A non-numeric tail throws ArgumentException.
                // A symbol under 2 characters throws from Substring here, outside the try.
                string mm = capitalSymbol.Substring(capitalSymbol.Length - 2, 2); //如果支援的是mm格式的話
                int yymmTemp = -1;
                if (!int.TryParse(mm, out yymmTemp)) //月份有錯誤，無法轉換
                {
                    throw new ArgumentException("無法解析商品，找不到正確月份格式" + capitalSymbol, "");
                }
                rootID = capitalSymbol.Substring(0, capitalSymbol.Length - 2);
                yymm1 = mm;
            }
            parts[0] = rootID;
            parts[1] = yymm1;
            parts[2] = yymm2;

            return parts;
        }

        /// <summary>
        /// A month below the current month counts as next year. When the current month is 11, 03
        /// takes next year's last two digits, while 11 or 12 take this year's. An empty or null
        /// input is returned as is, and a non-numeric one makes int.Parse throw.
        /// </summary>
        public string CapitalMMToFenviviaYYMM(string mm)
        {
            if (string.IsNullOrEmpty(mm))
            {
                return mm;
            }
            System.DateTime now = System.DateTime.Now;

            if (now.Month > int.Parse(mm))
            {
                now = System.DateTime.Now.AddYears(1);
            }

            string yystr = now.Year.ToString();

            return yystr.Substring(yystr.Length - 2, 2) + mm;
        }

        /// <summary>
        /// With TX mapped to TXF, TX12/01 becomes TXF.yy12/yy01, where each yy comes from
        /// CapitalMMToFenviviaYYMM. A four-digit month is kept, so TX2412 gives TXF.2412. An
        /// all-digit symbol has an empty root and is returned unchanged. Any parsing exception
        /// surfaces as ArgumentException.
        /// </summary>
        public string GetSymbolString_CapitalToFenvivia(string capitalSymbol)
        {
            try
            {
                string[] parts = SplitCapitalSymbol(capitalSymbol);
                string symbol = string.Empty;

                if (string.IsNullOrEmpty(parts[0])) //root is empty
                {
                    return capitalSymbol;
                }

                CapitalSymbolConvertInfo capSybInfo = null;
                if (CapitalToFenvivia.ContainsKey(parts[0]))
                {
                    capSybInfo = CapitalToFenvivia[parts[0]];
                }

                if (capSybInfo != null)
                {
                    parts[0] = capSybInfo.FenviviaID;
                }

                if (parts[1].Length == 2)
                {
                    parts[1] = CapitalMMToFenviviaYYMM(parts[1]);
                }
                if (parts[2].Length == 2)
                {
                    parts[2] = CapitalMMToFenviviaYYMM(parts[2]);
                }

                symbol = parts[0] + "." + parts[1];

                if (!string.IsNullOrEmpty(parts[2]))
                {
                    symbol += "/" + parts[2];
                }

                return symbol;
            }
            catch
            {
                throw new ArgumentException("無法解析商品" + capitalSymbol, "");
            }
        }

        protected override void InitializeOrderSymbolConverter(XmlDocument data)
        {
            // Each child of the root element becomes one entry. Only FenviviaID, CapitalID and
            // ContractType children are read, and each needs a text node because FirstChild.Value
            // is read directly.
            foreach (XmlNode node in data.DocumentElement.ChildNodes)
            {
                CapitalSymbolConvertInfo info = new CapitalSymbolConvertInfo();

                foreach (XmlNode subnode in node.ChildNodes)
                {
                    switch (subnode.Name)
                    {
                        case "FenviviaID":
                            info.FenviviaID = subnode.FirstChild.Value;
                            break;
                        case "CapitalID":
                            info.CapitalID = subnode.FirstChild.Value;
                            break;
                        case "ContractType":
                            info.ContractType = subnode.FirstChild.Value;
                            break;
                    }
                }

                // Duplicate FenviviaID or CapitalID values make Add throw, so IDs must be unique
                // in both directions.
                FenviviaToCapital.Add(info.FenviviaID, info);
                CapitalToFenvivia.Add(info.CapitalID, info);
            }
        }


        /// <summary>
        /// Both single-ID conversions throw NotSupportedException, so callers must use the
        /// GetSymbolString methods.
        /// </summary>
        [Obsolete("請使用GetSymbolString_FenviviaToCapital")]
        public override string GetConvertedSymbolID_KWToBK(string original)
        {
            throw new NotSupportedException();
        }


        [Obsolete("請使用GetSymbolString_CapitalToFenvivia")]
        public override string GetConvertedSymbolID_BKToKW(string original)
        {
            throw new NotSupportedException();
        }
    }
}
