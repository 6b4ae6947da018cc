/*
 * Declares a COM-visible IDispatch login interface with a fixed GUID, plus login types where
 * Unknow = -1 means no type.
 */
using Core.BaseImplMCTP.OEM;
using System;
using System.Runtime.InteropServices;

namespace NorriBex
{
    public enum CapitalLoginType
    {
        Unknow = -1,
        SKCom = 0,
        SpeedyInternet = 1,
        SpeedyDMA = 2
    }

    [Guid("88023079-C78B-4eed-9A9C-742B5FB7F37A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface IFenviviaLogin : IFenviviaLoginBase
    {
        /// <summary>
        /// Late-bound COM clients call members by these DispId numbers, so the numbers must not
        /// change.
        /// </summary>
        [DispId(1)]
        bool ShowLoginDialog(out string mcUser, out string mcLicence);

        [DispId(2)]
        int getmonth();
    }
}
