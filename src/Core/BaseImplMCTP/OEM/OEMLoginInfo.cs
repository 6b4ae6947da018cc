namespace Core.BaseImplMCTP.OEM
{
    /// <summary>
    /// OEM 登入資訊；IBrokerLogin 只傳遞它，沒有讀取任何成員。
    /// </summary>
    public class OEMLoginInfo
    {
    }
}
