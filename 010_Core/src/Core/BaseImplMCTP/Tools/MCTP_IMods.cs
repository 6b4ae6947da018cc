using Microsoft.Win32;

namespace Core.BaseImplMCTP.Tools
{
    public interface IMod
    {
        string PersistentString
        {
            get; set;
        }
    }

    public interface IMods
    {
        void Clear();
        void Add(string modName, string modPersistentString);
        /// <summary>
        /// Results come back only through the ref arguments, so callers must assign both strings
        /// before the call.
        /// </summary>
        bool GetPersistentString(int idx, ref string modName, ref string modPersistentString);
        void SaveModsParams(RegistryKey rk);
        void LoadModsParams(RegistryKey rk);
    }
}
