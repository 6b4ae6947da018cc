namespace Core.BaseImplMCTP.AP_Side.TraderAdditionalForm
{
    /// <summary>
    /// Values are implicit from 0 in declaration order, with None last at 9.
    /// </summary>
    public enum LayoutType
    {
        JalvoLin,
        ObberaOEM,
        RenraRexOEM,
        LansaBexOEM,
        ConcordOEM,
        TallaLioOEM,
        PSOEM,
        Cubic,
        CTA,
        None
    }
}
