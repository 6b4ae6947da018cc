/*
 * Parses a commodity code into a root and up to two contract months, and rebuilds two spellings
 * from them. M_Code is the inventory key with six-digit months, and O_SymbolCode is the order code
 * whose month format SetOMonthFormat selects. Both constructors end in ParseCode, which fills
 * SymbolID, YYYYMM and YYYYMM2. A code without a dot keeps both months at 0, so both properties
 * return the root unchanged.
 */
using System;

namespace Core.BaseBroker
{
    /// <summary>
    /// 商品。代碼寫成 "商品根.年月[/第二隻腳年月]"（例 "CL.202409"、"TXO.202409/202410"；年月也可寫成 YYMM，例 "TXF.2412"）時拆出根與月份，
    /// 其他代碼（例現股 "2330"）原樣保留、沒有月份。
    /// </summary>
    public class Symbol
    {
        /// <summary>
        /// Affects only O_SymbolCode; M_Code always uses the six-digit month.
        /// </summary>
        private MonthFormat _oMonthFormat = MonthFormat.YYMM;

        /// <summary>建立時給的代碼</summary>
        public string O_Code { get; private set; }
        /// <summary>商品根，沒有月份時即代碼</summary>
        public string SymbolID { get; private set; }
        public string M_Exchange { get; private set; }
        public MarketType Market { get; private set; }
        public CommodityCategory Cate { get; private set; }
        /// <summary>合約年月，沒有時為 0</summary>
        public int YYYYMM { get; private set; }
        /// <summary>價差第二隻腳的年月，沒有時為 0</summary>
        public int YYYYMM2 { get; private set; }

        /// <summary>不含交易所的商品代碼，作為庫存的索引（例 "CL.202409"、"2330"）。</summary>
        public string M_Code
        {
            get
            {
                if (YYYYMM <= 0)
                    return SymbolID;
                // Months are already normalised to six digits, so "TXF.2412" comes back as
                // "TXF.202412".
                return SymbolID + "." + YYYYMM + (YYYYMM2 > 0 ? "/" + YYYYMM2 : "");
            }
        }

        /// <summary>
        /// 下單用的商品代碼：商品根接月份（預設 YYMM，例 "CL2409"；價差為 "TXO2409/2410"），沒有月份時即代碼。
        /// </summary>
        public string O_SymbolCode
        {
            get
            {
                if (YYYYMM <= 0)
                    return SymbolID;
                return SymbolID + OrderMonth(YYYYMM) + (YYYYMM2 > 0 ? "/" + OrderMonth(YYYYMM2) : "");
            }
        }

        public Symbol(string code, string exchange, MarketType market, CommodityCategory cate)
        {
            O_Code = code;
            M_Exchange = exchange;
            Market = market;
            Cate = cate;
            ParseCode(code);
        }

        /// <summary>
        /// 解析 "商品根.年月.交易所"（例 "CL.202409.NYMEX"），交易所可省略。
        /// 年月不是數字時丟出 ArgumentException。
        /// </summary>
        public Symbol(string full)
        {
            if (string.IsNullOrEmpty(full))
                throw new ArgumentException("商品代碼是空的");
            O_Code = full;
            // For "CL.202409.NYMEX" the parts are "CL", "202409" and "NYMEX". The third part
            // becomes the exchange, and the first two are rejoined for ParseCode. Any parts after
            // the third are ignored.
            string[] parts = full.Split('.');
            if (parts.Length > 2)
                M_Exchange = parts[2];
            ParseCode(parts.Length > 1 ? parts[0] + "." + parts[1] : parts[0]);
        }

        public void SetOMonthFormat(MonthFormat format)
        {
            _oMonthFormat = format;
        }

        private void ParseCode(string code)
        {
            // A null code is treated as having no dot, which leaves SymbolID null and both months
            // at 0.
            int dot = code == null ? -1 : code.IndexOf('.');
            if (dot < 0)
            {
                SymbolID = code;
                return;
            }
            SymbolID = code.Substring(0, dot);
            // Only the first two '/'-separated months are read, so "TXO.202409/202410" gives
            // 202409 and 202410.
            string[] months = code.Substring(dot + 1).Split('/');
            YYYYMM = ParseMonth(months[0], code);
            if (months.Length > 1)
                YYYYMM2 = ParseMonth(months[1], code);
        }

        private static int ParseMonth(string text, string code)
        {
            int month;
            if ((text.Length != 6 && text.Length != 4) || !int.TryParse(text, out month))
                throw new ArgumentException("無法解析商品年月: " + code);
            // A four-digit month is taken as 20YYMM: "2412" gives 200000 + 2412 = 202412.
            return text.Length == 4 ? 200000 + month : month;
        }

        private string OrderMonth(int yyyymm)
        {
            string text = yyyymm.ToString();
            // With the default format the first two digits are dropped, so 202409 becomes "2409";
            // MonthFormat.YM keeps all six digits.
            return _oMonthFormat == MonthFormat.YM ? text : text.Substring(2);
        }
    }
}
