// Stand-in for CallSvc.exe, HP's program that hands the saved lighting settings to its lighting service,
// which drives the lights (a device). This one prints the mode it is given and every setting saved under
// HKCU\Software\IXVEVO\HPLighting: the settings that the lights would show.
using System;
using Microsoft.Win32;

namespace CallSvc
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            Console.WriteLine("Mode " + (args.Length > 0 ? args[0] : "(none)"));
            using (RegistryKey lighting = Registry.CurrentUser.OpenSubKey(@"Software\IXVEVO\HPLighting"))
            {
                if (lighting == null)
                {
                    return;
                }
                foreach (string subKey in lighting.GetSubKeyNames())
                {
                    using (RegistryKey key = lighting.OpenSubKey(subKey))
                    {
                        foreach (string name in key.GetValueNames())
                        {
                            Console.WriteLine("{0}\\{1} = {2:X8}", subKey, name, key.GetValue(name));
                        }
                    }
                }
            }
        }
    }
}
