namespace NorriBex
{
    /// <summary>
    /// IFenviviaLogin 的基底介面；其成員都宣告在 IFenviviaLogin。
    /// </summary>
    public interface IFenviviaLoginBase
    {
    }
}
