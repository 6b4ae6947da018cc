namespace CapitalBroker
{
    public enum CaptialSymbolMonthFormat
    {
        YYMM,
        MM,
        Unknow
    }

    public class CaptialSymbolConvertInfo
    {
        public string FenviviaID { get; set; }
        public string CapitalID { get; set; }
        public string ContractType { get; set; }

        public CaptialSymbolMonthFormat MonthFormat
        {
            // Any ContractType other than exactly "MM", including null, is treated as YYMM.
            get
            {
                if (ContractType == "MM")
                {
                    return CaptialSymbolMonthFormat.MM;
                }
                else
                {
                    return CaptialSymbolMonthFormat.YYMM;
                }
            }
        }
    }
}
