/*
 * Parses, orders and prints a connection's daily reconnect times, and NextTime turns them into the
 * next moment that is due.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Setting.BrokerConnect
{
    /// <summary>
    /// 持續連線狀態的定時作業：每天在這些時間把連線中的連線斷線後重新連線。
    /// 文字形式為以 ';' 分隔的 HH:mm:ss。
    /// </summary>
    public class BrokerConnectTimeJobs
    {
        public List<TimeSpan> Times { get; } = new List<TimeSpan>();

        /// <summary>
        /// 無法解析或不在一天之內的時間略過；重複的時間只留一個，依時間排序。
        /// </summary>
        public BrokerConnectTimeJobs(string text)
        {
            foreach (string each in (text ?? "").Split(';'))
            {
                TimeSpan time;
                // Each entry is trimmed first. For example, " 15:00 ;bad;8:45;15:00" keeps only
                // 08:45 and 15:00.
                if (TimeSpan.TryParse(each.Trim(), out time) && time >= TimeSpan.Zero && time < TimeSpan.FromDays(1) && !Times.Contains(time))
                    Times.Add(time);
            }
            Times.Sort();
        }

        /// <summary>
        /// now 之後最近的一個作業時間；沒有作業時為 null。
        /// </summary>
        public DateTime? NextTime(DateTime now)
        {
            if (Times.Count == 0)
                return null;
            TimeSpan later = Times.FirstOrDefault(t => t > now.TimeOfDay);
            // FirstOrDefault yields TimeSpan.Zero when no time is left today, because any match
            // exceeds now.TimeOfDay and so is positive. In that case tomorrow's earliest time is
            // used. With 08:45 and 15:00, a time of 09:00 gives today at 15:00.
            return later > TimeSpan.Zero ? now.Date + later : now.Date.AddDays(1) + Times[0];
        }

        public override string ToString()
        {
            return string.Join(";", Times.Select(t => t.ToString(@"hh\:mm\:ss")));
        }
    }
}
