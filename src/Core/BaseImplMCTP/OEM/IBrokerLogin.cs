/*
 * Declares the broker login contract. It builds OEMLoginInfo from an account and password, then
 * passes that info on to look up a strategy and to save data-feed login data. It also stores
 * broker connection settings, plus enums for components, component flags and update policies.
 */
using System.ComponentModel;

namespace Core.BaseImplMCTP.OEM
{
    public interface IBrokerLogin
    {
        OEMLoginInfo GetOEMLoginInformation(string acct, string pwd, object param = null);

        string GetOEMStrategy(OEMLoginInfo info);

        void SaveFutureBrokerConnectParam(string bkAcct, string bkPwd, string host, string param1 = "", string param2 = "");

        void SaveStockBrokerConnectParam(string bkAcct, string bkPwd, string host, string param1 = "", string param2 = "");

        void SaveLoginInfoForDF(OEMLoginInfo info);

        void SaveStrategyForMC(string strategy);
    }

    public enum OEMComponent
    {
        /// <summary>
        /// The Description texts are Chinese display labels for an unknown component, the main
        /// program, the order component and the market-data component.
        /// </summary>
        [Description("未知組件")]
        Unknown = -1,
        [Description("主程式")]
        MC = 0,
        [Description("下單元件")]
        BK = 1,
        [Description("行情元件")]
        DF = 2
    }

    public enum OEMComponentFlag
    {
        Undefined = -1,
        Suggest = 0,
        NeedNew = 1,
        NeedOld = 2
    }

    public enum OEMUpdatePolicy
    {
        NoNeed = 0,
        Upgrade = 1,
        Downgrade = 2,
        Suggest = 3
    }
}
