/*
 * Holds the settings for one connection: login type, host, port, credentials and account fields.
 * Assigning AccRec is the only way to set SpeedyAccount, SpeedySubAccount and SpeedyBrokerID, and
 * SpeedyAppName reads SpeedyAccount, so AccRec should be assigned before the name is used.
 */
using Core.BaseBroker;
using System;

namespace CapitalSpeedyBroker {
    enum ELoginType {
        Proxy,
        DMA_Self,
        DMA
    }

    class CapitalSpeedyConnectParam {
        AccRec _accRec;

        public ELoginType LoginType { get; set; }

        public string ConnKey { get; set; }

        public string SpeedyHost { get; set; }

        public int SpeedyPort { get; set; }

        public string SpeedyLoginID { get; set; }

        public string SpeedyLoginPwd { get; set; }

        public string SpeedyAppName {
            // With SpeedyLoginID "u1" and SpeedyAccount "123" this yields "MC_u1_123"; before
            // AccRec is set, the account part is empty.
            get { return "MC_" + SpeedyLoginID + "_" + SpeedyAccount; }
        }

        public AccRec AccRec {
            get { return _accRec; }
            set {
                _accRec = value;
                // A null record resets the three derived fields to empty strings instead of
                // keeping the previous account's values.
                if (_accRec == null) {
                    SpeedyAccount = "";
                    SpeedySubAccount = "";
                    SpeedyBrokerID = "";
                    return;
                }

                // AccNo must contain a '.'; the part after the first dot becomes the account, and
                // with no dot parts[1] throws IndexOutOfRangeException.
                var parts = _accRec.AccNo.Split('.');
                SpeedyAccount = parts[1];
                SpeedySubAccount = _accRec.SubNo;
                // Every "TF" in the branch is replaced, so "TF01" becomes "F01".
                SpeedyBrokerID = _accRec.BranchNo.Replace("TF", "F");
            }
        }

        public string SpeedyAccount { get; private set; }
        public string SpeedySubAccount { get; private set; }
        public string SpeedyBrokerID { get; private set; }

        public string SKLibLoginID { get; set; }
        public string SKLibLoginPwd { get; set; }
    }
}
