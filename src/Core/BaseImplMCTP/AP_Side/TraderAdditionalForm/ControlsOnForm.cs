/*
 * Declares a contract for connecting and disconnecting, with IsConnected reporting the current
 * state, and the list of form layouts, with None as the last member.
 */
namespace Core.BaseImplMCTP.AP_Side.TraderAdditionalForm
{
    public interface IConnectForAccs
    {
        bool IsConnected { get; }

        void Connect();

        void Disconnect();
    }

    public enum LayoutType
    {
        CapitalOEM,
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
