using Microsoft.Win32;

namespace WpfApplication1
{
    // Reads and writes the lighting settings, DWORDs under HKEY_CURRENT_USER\Software\IXVEVO\HPLighting\<subKey>
    public class ModifyRegistry
    {
        private const string BaseKey = @"Software\IXVEVO\HPLighting\";

        public object RawValue;  // the value last read, null where it is absent
        public uint Dword;       // its number

        // Returns the DWORD as eight upper-case hex digits, "00000000" where it is absent
        public string Read(string keyName, string subKey)
        {
            // OpenSubKey opens the key read-only and gives null when the subkey is absent.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(BaseKey + subKey))
            {
                RawValue = key == null ? null : key.GetValue(keyName);
            }
            // GetValue returns a DWORD as an int, and the cast keeps its bits: -1 reads as
            // 0xFFFFFFFF. A value of another kind throws InvalidCastException.
            Dword = RawValue == null ? 0 : unchecked((uint)(int)RawValue);
            return Dword.ToString("X8");
        }

        public void Write(string subKey, string keyName, uint value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(BaseKey + subKey))
            {
                // SetValue needs an int for a DWORD. Unchecked keeps values above int.MaxValue:
                // 0xFFFFFFFF is stored as -1.
                key.SetValue(keyName, unchecked((int)value), RegistryValueKind.DWord);
            }
        }

        public void DeleteKey(string keyName, string subKey)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(BaseKey + subKey, true))
            {
                if (key != null)
                {
                    // With false, an absent value is no error.
                    key.DeleteValue(keyName, false);
                }
            }
        }
    }
}
