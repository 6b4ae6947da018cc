using System.ComponentModel;

namespace Core.BaseImplMCTP.OEM
{
    /// <summary>
    /// Unknown is -1 so that 0 is a real component. Each Description holds the display text for its
    /// member.
    /// </summary>
    public enum OEMComponent {
        [Description("未知組件")]
        Unknown = -1,
        [Description("主程式")]
        MC = 0,
        [Description("下單元件")]
        BK = 1,
        [Description("行情元件")]
        DF = 2
    };

    /// <summary>
    /// Login contract for partner brokerages. Connection parameters are saved separately for
    /// futures and for stock brokers.
    /// </summary>
    public interface IBrokerLogin
    {
        OEMLoginInfo GetOEMLoginInformation(string acct, string pwd, object param = null);
        string GetOEMStrategy(OEMLoginInfo info);
        void SaveFutureBrokerConnectParam(string bkAcct, string bkPwd, string host,  string param1 = "", string param2 = "");
        void SaveStockBrokerConnectParam(string bkAcct, string bkPwd, string host, string param1 = "", string param2 = "");
        void SaveLoginInfoForDF(OEMLoginInfo info);
        void SaveStrategyForMC(string strategy);
    }
}
