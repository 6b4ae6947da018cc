/*
 * Holds the login data that BaseBroker.Connect keeps for the session. BaseBroker.ConnectID reads
 * the ID back from whichever implementation was passed in.
 */
namespace Core.BaseBroker
{
    /// <summary>
    /// 連線參數：登入 ID、密碼、主機與兩個券商自訂參數。
    /// </summary>
    public interface IBrokerConnectParam
    {
        string ConnectID { get; }
        string ConnectPwd { get; }
        string ConnectHost { get; }
        string ConnectParam_1 { get; }
        string ConnectParam_2 { get; }
    }

    /// <summary>
    /// This is the settable implementation the example builds inline. Host and the two custom
    /// parameters may be empty strings.
    /// </summary>
    public class BrokerConnectParam : IBrokerConnectParam
    {
        public string ConnectID { get; set; }
        public string ConnectPwd { get; set; }
        public string ConnectHost { get; set; }
        public string ConnectParam_1 { get; set; }
        public string ConnectParam_2 { get; set; }
    }
}
