/*
 * Abstract base for alarm settings. Derived classes supply the enable flag, order, quantity and
 * refusal counts with their limits, the last trace date and a midnight-clear flag. They also
 * convert themselves to and from text through FromString and ToSerialize.
 */
using System;

namespace Core.Setting.Alarm
{
    /// <summary>
    /// 警示設定的基底：上限與當日累計，以文字形式存檔。
    /// </summary>
    public abstract class AAlarmInfo : AViewModelBase, ISettingItemSerializable
    {
        public abstract DateTime LastTraceDate { get; set; }
        public abstract bool Enable { get; set; }
        public abstract uint OrderCount { get; set; }
        public abstract uint OrderLimit { get; set; }
        public abstract uint QtyCount { get; set; }
        public abstract uint QtyLimit { get; set; }
        public abstract uint RefuseCount { get; set; }
        public abstract uint RefuseLimit { get; set; }
        public abstract bool MidnightClear { get; set; }

        public abstract void FromString(string txt);
        public abstract string ToSerialize();
    }
}
