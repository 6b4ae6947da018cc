/*
 * Checks the text forms of single setting models without opening any form: parsing, serializing
 * back, and the values read from them. It covers strike lookup, strike symbol templates, the
 * fallback for unreadable multipliers, and the alarm record.
 */
using System;
using Core.BaseBroker;
using Core.Setting.Alarm;
using Core.Setting.Future.StrikePrice;
using Core.Setting.OrderAccount;
using Core.Setting.OrderGroupList;
using Core.Setting.PriceMultiple;
using Xunit;

namespace Core.Tests.Setting
{
    /// <summary>
    /// 下單設定各模組的文字形式：存進登錄與匯出檔的就是它們。
    /// </summary>
    public class OrderSettingModelTests
    {
        [Fact]
        public void StrikeModesKeepTheirMultiple()
        {
            // The TXO text carries Multiple=10 before its strikes, and MXO has none.
            StrikePriceModeGroup group = new StrikePriceModeGroup("TXO:Multiple=10,95.5,100,|MXO:100,105,|");
            Assert.Equal(10, group["TXO"].Multiple);
            Assert.Equal(new[] { 95.5, 100 }, group["TXO"]);
            // 沒有倍數的舊文字：0，與 1 一樣不放大。
            Assert.Equal(0, group["MXO"].Multiple);
            Assert.Equal(2, group["MXO"].Count);
            // Serializing, parsing and serializing again gives the same text.
            Assert.Equal(group.ToSerialize(), new StrikePriceModeGroup(group.ToSerialize()).ToSerialize());
        }

        [Fact]
        public void StrikeSymbolIsBuiltFromTheSnappedStrike()
        {
            StrikePriceModeGroup group = new StrikePriceModeGroup("TXO:Multiple=10,95.5,100,105,|");
            SymbolMod symbol = new SymbolMod("TXO.$TXO+1$C");
            // With the +1 step, 96.2 snaps to the nearest strike 95.5 and moves one up to 100.
            // Times Multiple 10, that gives the 01000 in the symbol.
            Assert.True(symbol.TryUpdateSymbolName(group, 96.2));
            Assert.Equal("TXO.01000C", symbol.Symbol);
            // A template naming a module the group lacks fails to update.
            Assert.False(new SymbolMod("TXO.$MXO$C").TryUpdateSymbolName(group, 96.2));
            // 沒有標記的代號就是商品本身。
            Assert.Equal("TXF", new SymbolMod("TXF").Symbol);
        }

        [Fact]
        public void SettingCopiedOntoAnotherSymbolKeepsItsMarketOrder()
        {
            OrderSetting b = new OrderSetting("MasterSymbol=TXF,MarketOrder=" + (int)MarketOrderType.OrderAllowance);
            OrderSetting copy = new OrderSetting(b, new SymbolMod("MXF"), MarketType.Future);
            bool wash, allowance;
            // Only allowance is checked: MarketOrder=OrderAllowance, copied from b, makes it true.
            copy.GetOrderType(OrderPType.Market, out wash, out allowance);
            Assert.True(allowance);
        }

        [Fact]
        public void UnreadableMultipliersKeepOne()
        {
            // "x" cannot be read, so the multiple stays 1; 2.5 reads as given, and an empty
            // Multiple also leaves 1.
            Assert.Equal(1, new OrderAccountInfo("Account=F000-1234567-,Market=0,OrderMultiple=x").MultipleQty);
            Assert.Equal(2.5, new OrderAccountInfo("Account=F000-1234567-,Market=0,OrderMultiple=2.5").MultipleQty);
            Assert.Equal(1, new PriceMultiple("Symbol=TX,Multiple=").Multiple);
        }

        [Fact]
        public void OrderAlarmTextRoundTrips()
        {
            OrderAlarmInfo info = new OrderAlarmInfo
            {
                LastTraceDate = new DateTime(2031, 1, 2),
                Enable = true,
                OrderGroupName = "期貨",
                OrderLimit = 100,
                QtyCount = 3,
                RefuseLimit = 5
            };
            // Comparing the serialized texts covers every field, and the asserts below spot-check
            // the date, the flag and the unsigned limit.
            OrderAlarmInfo back = new OrderAlarmInfo(info.ToSerialize());
            Assert.Equal(info.ToSerialize(), back.ToSerialize());
            Assert.Equal(new DateTime(2031, 1, 2), back.LastTraceDate);
            Assert.True(back.Enable);
            Assert.Equal(100u, back.OrderLimit);
        }
    }
}
