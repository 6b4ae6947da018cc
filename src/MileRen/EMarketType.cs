namespace MileRen
{
      /// <summary>
      /// The numeric values are set explicitly, so changing them alters any stored or exchanged
      /// number.
      /// </summary>
      public enum EMarketType
    {
       /// <summary>
       /// 國內期貨
       /// </summary>
       Twf=0,
       /// <summary>
       /// 國內證券
       /// </summary>
       Tws=1,
       /// <summary>
       /// 海外期貨
       /// </summary>
       Frf=2
    }
}
