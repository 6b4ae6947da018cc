namespace Core.BaseImplMCTP.OEM
{
    public enum OEMUpdatePolicy { NoNeed, Upgrade, Downgrade, Suggest };
    /// <summary>
    /// Undefined is -1, so Suggest is 0, NeedNew 1 and NeedOld 2.
    /// </summary>
    public enum OEMComponentFlag { Undefined = -1, Suggest, NeedNew,  NeedOld };
}
