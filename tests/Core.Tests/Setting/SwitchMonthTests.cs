/*
 * Covers month rollover lookups in SwitchMonthGroupList and strike snapping in StrikePriceMode. It
 * also checks that serialized setting numbers read back correctly under a comma decimal culture.
 * Dates are built relative to today with Day, so the rows fall before, on or after the day the
 * tests run.
 */
using System;
using System.Globalization;
using Core.Setting.Future.OptionPriceMath;
using Core.Setting.Future.StrikePrice;
using Core.Setting.Future.SwitchMonth;
using Core.Setting.OrderAccount;
using Core.Setting.OrderGroupList;
using Core.Setting.PriceMultiple;
using Core.Setting.SymbolGroup;
using Xunit;

namespace Core.Tests.Setting
{
    public class SwitchMonthTests
    {
        /// <summary>
        /// Offset in days from today, written in yyyy/MM/dd form for the list text.
        /// </summary>
        static string Day(int offset) { return DateTime.Today.AddDays(offset).ToString("yyyy/MM/dd"); }

        // 兩個月份列：上月的列早已開始，今天是下一列的強迫轉倉日。
        static SwitchMonthGroupList MakeList(string switchTime)
        {
            // The switch time prefixes the rows. The third row starts in 10 days and rolls over in
            // 20.
            return new SwitchMonthGroupList("TX[" + switchTime + "-" +
                "NewStartDate=,RollOverDate=" + Day(-30) + ",NewMonth=2031/01|" +
                "NewStartDate=,RollOverDate=" + Day(0) + ",NewMonth=2031/02|" +
                "NewStartDate=" + Day(10) + ",RollOverDate=" + Day(20) + ",NewMonth=2031/03|]");
        }

        [Fact]
        public void FrontMonthChangesAtTheModuleSwitchTime()
        {
            // At 24:00, today's rollover has not yet taken effect, so the front month is still
            // 2031/01. At 00:00 it already has, giving 2031/02. A symbol with no list returns
            // null.
            Assert.Equal("2031/01", MakeList("24:00").FindNowSwitchMonth("TX").NewMonth);
            Assert.Equal("2031/02", MakeList("00:00").FindNowSwitchMonth("TX").NewMonth);
            Assert.Null(MakeList("00:00").FindNowSwitchMonth("MTX"));
        }

        [Fact]
        public void NextContractMonthIsTheRowAfterTheHeldMonth()
        {
            SwitchMonthGroupList list = MakeList("13:26");
            // Holding 203101 finds the next row, whose rollover is today, rather than the held
            // month's own row.
            Assert.Equal(Day(0), list.FindSymbolSwitchMonth("TX", 203101).RollOverDate);
            // TXF is switched to the 2031/02 row, which is written as 3102.
            Assert.Equal("TXF.3102", list.SwitchSymbol("TXF", 203101, "TX"));
            // 2031/03 is the last row, so there is no next month and the result is empty.
            Assert.Equal("", list.SwitchSymbol("TXF", 203103, "TX"));
        }

        [Fact]
        public void StrikeSnapsToNearestThenStepsWithinTheEnds()
        {
            StrikePriceMode mode = new StrikePriceMode("100,105,110,");
            double price = 103;
            // 103 is 2 from 105 and 3 from 100, so it snaps to 105.
            Assert.True(mode.Find(ref price, 0));
            Assert.Equal(105, price);
            price = 102.5;
            // 102.5 is equally far from 100 and 105; getting 105 after one step up shows the tie
            // went to 100.
            mode.Find(ref price, 1);
            Assert.Equal(105, price);
            price = 101;
            // 101 snaps to 100, and one step down stays at the lowest strike.
            mode.Find(ref price, -1);
            Assert.Equal(100, price);
            price = 120;
            // 120 snaps to 110, and steps past the top stay there.
            mode.Find(ref price, 2);
            Assert.Equal(110, price);
            price = 1;
            // An empty mode has nothing to snap to and returns false.
            Assert.False(new StrikePriceMode().Find(ref price, 0));
        }

        [Fact]
        public void FractionsAreReadBackUnderADecimalCommaCulture()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formatting writes decimals with a comma, so this checks that each text form
            // reads its fractions back under that culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                OptionPriceParam param = new OptionPriceParam(new OptionPriceParam { ModeName = "TXO", RiskFreeRate = 0.015, BuyVolatility = 0.25, SellVolatility = 0.3 }.ToSerialize());
                Assert.Equal(new[] { 0.015, 0.25, 0.3 }, new[] { param.RiskFreeRate, param.BuyVolatility, param.SellVolatility });
                Assert.Equal(2.5, new OrderAccountInfo(new OrderAccountInfo { Key = "F000-1234567-", MultipleQty = 2.5 }.ToString()).MultipleQty);
                Assert.Equal(2.5, new OrderSetting(new OrderSetting { MultiplePrice = 2.5 }.ToSerialize()).MultiplePrice);
                Assert.Equal(2.5, new SymbolSetting(new SymbolSetting { MultiplePrice = 2.5 }.ToSerialize()).MultiplePrice);
                Assert.Equal(2.5, new PriceMultiple(new PriceMultiple { Multiple = 2.5 }.ToSerialize()).Multiple);
                Assert.Equal(new[] { 95.5, 96.5 }, new StrikePriceMode(new StrikePriceMode { 95.5, 96.5 }.ToString()));
            }
            finally
            {
                // Restored in finally so that a failure does not leave the changed culture for
                // later tests on this thread.
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
