using System;
using Core.GlobalData;
using FenviviaCollectionsLib;
using FenviviaExceptionLib;
using BelrivexLib;
using ExtLib;
using IniTool;
using Core.BaseImplMCTP.AP_Side;
using Core.BaseImplMCTP.AP_Side.BrokerageForm;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Core.BaseImplMCTP.FutureIO;
using Core.BaseImplMCTP.OEM;

namespace NorriBex
{
    /// <summary>
    /// Unknow is -1, so the three login routes take 0, 1 and 2 in declaration order.
    /// </summary>
    public enum CapitalLoginType { Unknow = -1, SKCom, SpeedyInternet, SpeedyDMA };

    /// <summary>
    /// The Guid and DispId values form the COM contract used by late-bound callers, so changing
    /// them breaks those callers.
    /// </summary>
    [ComVisible(true)]
    [Guid("88023079-C78B-4eed-9A9C-742B5FB7F37A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFenviviaLogin : IFenviviaLoginBase
    {
        #region FenviviaLogin(SKCom / Speedy)
        [DispId(1)]
        bool ShowLoginDialog(out string mcUser, out string mcLicence);
        [DispId(2)]
        int getmonth();
        #endregion
    }
}
