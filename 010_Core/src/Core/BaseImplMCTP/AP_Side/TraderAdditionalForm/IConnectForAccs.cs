namespace Core.BaseImplMCTP.AP_Side.TraderAdditionalForm
{
    /// <summary>
    /// IsConnected has no setter, so state changes only through Connect and Disconnect.
    /// </summary>
    public interface IConnectForAccs
    {
        bool IsConnected
        {
            get;
        }
        void Connect();
        void Disconnect();
    }
}
