/*
 * Parses one semicolon-separated product line into properties. It reads fields 0, 2, 4, 5, 6, 7
 * and 8 and skips fields 1 and 3, so a line with fewer than nine fields makes indexing throw.
 * SpecialTradeType is always 0.
 */
using System;

namespace CapitalBroker
{
    public class SOfComProduct 
    {
        public string Exchange { get; set; }
        public string ProductNo{ get; set; }
        public string YearMonth { get; set; }
        public UInt16 SpecialTradeType { get; set; }
        public double MinJump{ get; set; }
        public UInt16 Denominator{ get; set; }
        public string TradeType{ get; set; }
        public string DayTrade{ get; set; }

        public SOfComProduct(string txt)
        {
            string[] data = txt.Split(';');
            this.Exchange = data[0];
            this.ProductNo = data[2];
            this.YearMonth = data[4];
            this.SpecialTradeType = 0;
            double minjump;
            // An unparsable MinJump or Denominator field leaves the value 0 instead of throwing.
            double.TryParse(data[5],out minjump);
            this.MinJump = minjump;
            UInt16 denominator;
            UInt16.TryParse(data[6], out denominator);
            this.Denominator = denominator;
            this.TradeType = data[7];
            this.DayTrade = data[8];
        }
    }
}
