using Core.GlobalData;
using ATPluginInterface;

namespace Core.BaseImplMCTP.Tools
{
    /// <summary>
    /// Zero-based sides: the plugin action minus one gives Buy 0 and Sell 1. Add one to convert
    /// back.
    /// </summary>
    public enum OrderSide { Buy = (int)MTPA_OrdrActn.eMTPA_OA_Buy - 1, Sell = (int)MTPA_OrdrActn.eMTPA_OA_Sell - 1 };
}
