using System;
using Core.Setting.BrokerConnect;
using Xunit;

namespace Core.Tests.Setting
{
    public class BrokerConnectTimeJobsTests
    {
        [Fact]
        public void TextKeepsValidDailyTimesSorted()
        {
            // 無法解析、超過一天（"8" 是 8 天）與重複的時間略過。
            BrokerConnectTimeJobs jobs = new BrokerConnectTimeJobs("15:00; 08:30:00;bad;25:00;8;08:30;");
            Assert.Equal("08:30:00;15:00:00", jobs.ToString());
            Assert.Equal("08:30:00;15:00:00", new BrokerConnectTimeJobs(jobs.ToString()).ToString());
            Assert.Equal("", new BrokerConnectTimeJobs("").ToString());
        }

        [Fact]
        public void NextTimeIsTheNextDailyTimeAfterNow()
        {
            BrokerConnectTimeJobs jobs = new BrokerConnectTimeJobs("08:30:00;15:00:00");
            DateTime day = new DateTime(2031, 1, 2);
            Assert.Equal(day.AddHours(8.5), jobs.NextTime(day));
            Assert.Equal(day.AddHours(15), jobs.NextTime(day.AddHours(8.5)));
            Assert.Equal(day.AddDays(1).AddHours(8.5), jobs.NextTime(day.AddHours(16)));
            Assert.Equal(day.AddDays(1), new BrokerConnectTimeJobs("00:00:00").NextTime(day));
            Assert.Null(new BrokerConnectTimeJobs("").NextTime(day));
        }
    }
}
