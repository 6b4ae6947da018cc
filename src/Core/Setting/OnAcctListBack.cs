/*
 * Internal callback type that is handed an array of AccRec values.
 */
using Core.BaseBroker;

namespace Core.Setting
{
    internal delegate void OnAcctListBack(AccRec[] accs);
}
