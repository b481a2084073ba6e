using System;
using System.Diagnostics;
using System.Management;
using System.Threading;

namespace WpfApplication1
{
    // Hands the saved settings to the lighting service, and reads the CPU temperature for it
    public static class ImportSvc
    {
        // Starts CallSvc.exe on a background thread with the mode saved in CurrentMode\Mode
        public static void CallThread()
        {
            ModifyRegistry myRegistry = new ModifyRegistry();
            myRegistry.Read("Mode", "CurrentMode");
            // Dword is 0 when Mode is absent, so CallSvc then gets "0". The argument is decimal,
            // not the hex that Read returns: mode 6 passes as "6".
            string sKey = myRegistry.Dword.ToString();

            // The mode is read on this thread before the new one starts, so the thread only gets
            // the string.
            Thread callThread = new Thread(() => CallSVC(sKey));
            // A background thread does not keep the application alive after its last window
            // closes.
            callThread.IsBackground = true;
            callThread.Start();
        }

        private static void CallSVC(string sKey)
        {
            var proc1 = new ProcessStartInfo();
            proc1.UseShellExecute = false;
            proc1.FileName = "CallSvc.exe";
            proc1.CreateNoWindow = true;
            proc1.Arguments = sKey;
            // The Process is disposed at once, so nothing waits for CallSvc to finish.
            using (Process.Start(proc1))
            {
            }
        }

        // Saves the CPU temperature in whole degrees Celsius as Mode3\Temp; without a reading Temp stays as it was
        public static void GetSetTempThread()
        {
            // Only ManagementException is caught. A query that finds no zone leaves the loop
            // without writing anything.
            try
            {
                using (var searcher = new ManagementObjectSearcher(@"root\WMI", "SELECT CurrentTemperature FROM MSAcpi_ThermalZoneTemperature"))
                {
                    foreach (ManagementObject zone in searcher.Get())
                    {
                        decimal celsius = CpuTemp.ConvertToCelsius(zone["CurrentTemperature"].ToString());
                        // Only the first zone is used. Math.Round on a decimal rounds halves to
                        // even, so 36.5 gives 36.
                        new ModifyRegistry().Write("Mode3", "Temp", (uint)Math.Round(celsius));
                        return;
                    }
                }
            }
            catch (ManagementException)
            {
                // this PC gives no reading
            }
        }
    }
}
