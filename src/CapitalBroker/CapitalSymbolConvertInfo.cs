/*
 * Holds one row of a symbol conversion table, pairing a FenviviaID with a CapitalID. MonthFormat
 * reads ContractType to decide how the contract month is written.
 */
namespace CapitalBroker
{
    public enum CapitalSymbolMonthFormat
    {
        YYMM,
        MM,
        Unknow
    }

    public class CapitalSymbolConvertInfo
    {
        public string FenviviaID { get; set; }
        public string CapitalID { get; set; }
        public string ContractType { get; set; }

        public CapitalSymbolMonthFormat MonthFormat
        {
            // Any ContractType other than exactly "MM", including null, is treated as YYMM.
            get
            {
                if (ContractType == "MM")
                {
                    // Only the exact, case-sensitive text "MM" gives MM; "mm" or a padded value
                    // falls through to YYMM.
                    return CapitalSymbolMonthFormat.MM;
                }
                else
                {
                    return CapitalSymbolMonthFormat.YYMM;
                }
            }
        }
    }
}
