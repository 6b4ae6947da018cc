/*
 * Defines shared enums. In MessageLevel several names share a value (16, 32, 34), so turning such
 * a value back into a name may give either alias.
 */
namespace Core.BaseImplMCTP.Tools
{
    public enum MessageLevel
    {
        Information = 0,
        Warning = 1,
        Error = 34,
        ConnectMessage = 16,
        ConnectReady = 16,
        ConnectBroken = 17,
        ConnectFail = 18,
        ConnectRetrying = 19,
        ApMessage = 32,
        ApInformation = 32,
        ApWarning = 33,
        ApError = 34
    }

    public enum OrderEntryType
    {
        Entry = 1,
        Exit = 2
    }

    public enum OrderSide
    {
        Buy = 0,
        Sell = 1
    }

    public enum RFSymbolMonth
    {
        /// <summary>
        /// Futures month codes in calendar order, from F = 1 (January) to Z = 12 (December).
        /// </summary>
        F = 1,
        G = 2,
        H = 3,
        J = 4,
        K = 5,
        M = 6,
        N = 7,
        Q = 8,
        U = 9,
        V = 10,
        X = 11,
        Z = 12
    }
}
