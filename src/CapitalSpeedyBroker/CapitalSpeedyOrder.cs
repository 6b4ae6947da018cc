/*
 * An order type whose two constructors each set the symbol's month format to MonthFormat.YM after
 * base construction, so every instance starts with that format.
 */
using Core.BaseBroker;

namespace CapitalSpeedyBroker {
    public class CapitalSpeedyOrder : Order {
        public CapitalSpeedyOrder() {
            this.Symbol.SetOMonthFormat(MonthFormat.YM);
        }

        public CapitalSpeedyOrder(AccRec acc, Symbol symb, double pri, int qty, OrderPType ptype, OrderEType etype, TimeInForce tif, string log)
            : base(acc, symb, pri, qty, ptype, etype, tif, log) {
            this.Symbol.SetOMonthFormat(MonthFormat.YM);
        }
    }
}
