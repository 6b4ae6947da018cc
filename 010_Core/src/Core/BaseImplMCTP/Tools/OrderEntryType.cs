using Core.GlobalData;
using ATPluginInterface;

namespace Core.BaseImplMCTP.Tools
{
    /// <summary>
    /// Values equal MTPA_OrdrType, so a cast keeps its meaning: Entry is 1 and Exit is 2.
    /// </summary>
    public enum OrderEntryType
    {
        Entry = (int)MTPA_OrdrType.eMTPA_OT_Entry,
        Exit = (int)MTPA_OrdrType.eMTPA_OT_Exit
    }
}
