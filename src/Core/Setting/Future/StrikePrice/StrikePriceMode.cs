/*
 * Keeps a list of strike prices and a Multiple, snaps a price to a listed strike, and turns a
 * strike into a five-digit code. Find relies on BinarySearch, so the list must be in ascending
 * order; FromString adds values in text order and does not sort them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace Core.Setting.Future.StrikePrice
{
    public class StrikePriceMode : List<double>
    {
        public int Multiple;

        public StrikePriceMode()
        { }

        public StrikePriceMode(string txt)
        {
            FromString(txt);
        }

        public string ToTwNormal(double strikePrice)
        {
            if (Multiple > 1) strikePrice = strikePrice * Multiple;
            // The cast truncates: 105.5 with Multiple 10 becomes 1055 and is written as "01055"; a
            // Multiple of 0 or 1 leaves the price unscaled.
            return ((int)strikePrice).ToString("D5");
        }

        /// <summary>
        /// Returns false only for an empty list, leaving strikePrice unchanged; otherwise it
        /// replaces strikePrice with a listed strike.
        /// </summary>
        public bool Find(ref double strikePrice, int step)
        {
            if (this.Count <= 0)
                return false;

            int front = BinarySearch(strikePrice);
            if (front < 0)
            {
                // The complement is the index of the first larger strike. Past the end it falls
                // back to the last strike; otherwise it takes the nearer neighbour, and ties go to
                // the lower one. With 100, 105 and 110, a price of 103 gives 105 and 102.5 gives
                // 100.
                front = ~front;
                if (front >= Count)
                    front = Count - 1;
                else if (front > 0 && strikePrice - this[front - 1] <= this[front] - strikePrice)
                    front -= 1;
            }
            // step then moves that many strikes, clamped to the ends: from 105 with step 5 the
            // result is 110.
            front += step;
            if (front < 0)
                front = 0;
            else if (front >= Count)
                front = Count - 1;

            strikePrice = this[front];
            return true;
        }

        public override string ToString()
        {
            // The multiple comes first, then each value, each followed by ','. The trailing empty
            // piece fails TryParse and is dropped on reading.
            string ret = string.Format("Multiple={0},", Multiple);
            foreach (double each in this)
                ret += string.Format(CultureInfo.InvariantCulture, "{0},", each);
            return ret;
        }

        public void FromString(string txt)
        {
            Clear();
            string[] pieces = txt.Split(',');

            double value = 0;
            // int.TryParse writes 0 into Multiple on failure; with no Multiple piece at all it
            // keeps its earlier value, since Clear only empties the list.
            foreach (string each in pieces)
            {
                // Formatting and parsing both use the invariant culture, so a decimal comma never
                // splits a value. Unparsable pieces are dropped.
                if (each.StartsWith("Multiple="))
                    int.TryParse(each.Substring("Multiple=".Length), out Multiple);
                else if (double.TryParse(each, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    Add(value);
            }
        }
    }
}
