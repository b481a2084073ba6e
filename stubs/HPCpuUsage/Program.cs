// Stand-in for HPCpuUsage.exe, HP's program that goes on following CPU usage after the CPU Usage window closes.
// Until it is ended, it measures CPU usage every 1.5 s and saves it as the DWORD Mode4\Usage under
// HKCU\Software\IXVEVO\HPLighting, as the CPU Usage window does.
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32;

namespace HPCpuUsage
{
    internal static class Program
    {
        private static void Main()
        {
            PerformanceCounter cpu = new PerformanceCounter("Processor", "% Processor Time", "_Total");
            cpu.NextValue();
            while (true)
            {
                Thread.Sleep(1500);
                int usage = (int)Math.Round(cpu.NextValue());
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\IXVEVO\HPLighting\Mode4"))
                {
                    key.SetValue("Usage", usage, RegistryValueKind.DWord);
                }
            }
        }
    }
}
