/*
 * Switch-inventory modes, each labelled by a Description: cross-month spread order, one exit plus
 * one entry, or same-day exit.
 */
using System.ComponentModel;

namespace Core.Setting.Future.SwitchInventory
{
    public enum SiSwitchMode
    {
        [Description("跨月價差委託")]
        OverMonth,
        [Description("一平倉一新倉")]
        OneExitOneEntry,
        [Description("當日平倉")]
        ThisDayExit
    }
}
