/*
 * Describes a collection of named mods, each holding a persistent string, that can be filled, read
 * back by index, and saved to or loaded from a registry key.
 */
using Microsoft.Win32;

namespace Core.BaseImplMCTP.Tools
{
    public interface IMod
    {
        string PersistentString { get; set; }
    }

    public interface IMods
    {
        void Clear();

        void Add(string modName, string modPersistentString);

        bool GetPersistentString(int idx, ref string modName, ref string modPersistentString);

        void SaveModsParams(RegistryKey rk);

        void LoadModsParams(RegistryKey rk);
    }
}
