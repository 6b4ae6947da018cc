/*
 * Holds one set of option pricing inputs, a mode name, a risk-free rate and buy and sell
 * volatilities, and turns it into and out of a comma-separated list of key=value pairs. ToString
 * and ToSerialize give the same text, and the string constructor passes its text to FromString, so
 * the output of one reads back through the other.
 */
using System;
using System.Globalization;

namespace Core.Setting.Future.OptionPriceMath
{
    public class OptionPriceParam : ISettingItemSerializable
    {
        public string ModeName;
        public double RiskFreeRate;
        public double BuyVolatility;
        public double SellVolatility;

        public OptionPriceParam()
        { }

        public OptionPriceParam(string txt)
        {
            FromString(txt);
        }

        public override string ToString()
        {
            return ToSerialize();
        }

        public void FromString(string txt)
        {
            string[] pieces = txt.Split(',');
            foreach (string each in pieces)
            {
                string[] value = each.Split('=');
                // Pieces without exactly one '=' are dropped whole, such as the empty piece of an
                // empty input or "ModeName=a=b", which splits into three.
                if (value.Length != 2)
                    continue;

                // Keys match case-sensitively and unknown keys are ignored, so a field whose key
                // is absent keeps whatever value it held before the call.
                switch (value[0])
                {
                    case "ModeName": ModeName = value[1]; break;
                    // On a failed parse TryParse writes 0 into the field, so a present but
                    // unreadable number resets it instead of keeping the old value.
                    case "RiskFreeRate": double.TryParse(value[1], NumberStyles.Float, CultureInfo.InvariantCulture, out RiskFreeRate); break;
                    case "BuyVolatility": double.TryParse(value[1], NumberStyles.Float, CultureInfo.InvariantCulture, out BuyVolatility); break;
                    case "SellVolatility": double.TryParse(value[1], NumberStyles.Float, CultureInfo.InvariantCulture, out SellVolatility); break;
                }
            }
        }

        /// <summary>
        /// Doubles are written and read in the invariant culture, so a decimal comma never splits a
        /// field. ModeName must not contain ',' or '='.
        /// </summary>
        public string ToSerialize()
        {
            return
                "ModeName=" + ModeName + "," +
                "RiskFreeRate=" + RiskFreeRate.ToString(CultureInfo.InvariantCulture) + "," +
                "BuyVolatility=" + BuyVolatility.ToString(CultureInfo.InvariantCulture) + "," +
                "SellVolatility=" + SellVolatility.ToString(CultureInfo.InvariantCulture);
        }
        
    }
}
