/*
 * Drives a lighting color from overall CPU load and shows the load as a percentage. The
 * constructor kills running processes with the named executable, shows the last stored usage,
 * primes a processor-time counter and starts a 1.5-second timer. Each tick stores the rounded load
 * in iCpu, writes it to the registry under Mode4 as "Usage", blends a color from four RGB stops by
 * where the load falls, and writes that color as "Color". getCurrentCpuUsage must run before
 * ApplyColor on each tick, because both ApplyColor and CalcCurrColor read the shared iCpu field.
 * Exiting stops the timer and either relaunches the helper executable or opens another window.
 */
using System;
using System.Windows;
using System.IO.Ports;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Security;
using System.Management;
using System.Diagnostics;

namespace WpfApplication1

{
    public partial class CpuUsage : Window
    {
        private static decimal _currentTemperature;
        private static decimal _criticalTripPoint;
        private static decimal _thermalStamp;

        /// <summary>
        /// iCpu holds the latest rounded load and is shared state for ApplyColor and CalcCurrColor.
        /// tempColor keeps its value between calls, which matters when no interpolation branch
        /// runs.
        /// </summary>
        int iCpu, iCurrColor;
        double tempColor;
        uint dwCpu, iAdv;
        private DispatcherTimer timer1 = new DispatcherTimer();
        private PerformanceCounter cpu;
        
        /// <summary>
        /// The RGB stops sit at 0, 33, 67 and 100 percent load. ApplyColor blends between the two
        /// stops around the current load.
        /// </summary>
        double R1_0, G1_0, B1_0;
        double R1_33, G1_33, B1_33;
        double R1_67, G1_67, B1_67;
        double R1_100, G1_100, B1_100;
        int iCurrR, iCurrG, iCurrB;

        public CpuUsage()
        {
            {
                ModifyRegistry tempRegistry;
                // Every process with this name is killed before the window starts writing values.
                // ExitOnly starts that executable again when the window closes.
                Process[] hpcpu_processes = Process.GetProcessesByName("HPCpuUsage");
                foreach (Process hpCpu in hpcpu_processes)
                {
                    hpCpu.Kill();
                }
                //define Color endpoints
                R1_0 = 0; G1_0 = 0; B1_0 = 250;
                R1_33 = 0; G1_33 = 250; B1_33 = 0;
                R1_67 = 250; G1_67 = 250; B1_67 = 0;
                R1_100 = 255; G1_100 = 0; B1_100 = 0;

                this.InitializeComponent();

                 tempRegistry = new ModifyRegistry();
                 // The stored percentage is shown only when the Mode4 key exists and its Usage
                 // value was read. Otherwise the label keeps its default until the first tick.
                 using (RegistryKey mode4 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\IXVEVO\\HPLighting\\Mode4"))
                 if (mode4 != null)
                 {
                     tempRegistry.Read("Usage", "Mode4");
                     if (tempRegistry.RawValue != null)
                     {
                   
                         int usage = Convert.ToInt32(tempRegistry.Dword);
                         textBlock2.Text = usage + "%";
                     }
                 }
               
            }

            // The first reading primes the counter; each tick then reads the usage since the tick before
            cpu = new PerformanceCounter();
            cpu.CategoryName = "Processor";
            cpu.CounterName = "% Processor Time";
            cpu.InstanceName = "_Total";
            cpu.NextValue();

            //DispatcherTimer setup
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Interval = TimeSpan.FromSeconds(1.5);
            timer1.Start();
            


        }

        /// <summary>
        /// Reading the counter first is required, because ApplyColor and CalcCurrColor use the iCpu
        /// value it sets.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {

            getCurrentCpuUsage();
            //apply color
            ApplyColor();

        }
        private void ApplyColor()
        {
            //write DWORD with ModifyRegistry to "HKEY_Current_User\Software\IXVEVO\HPLighting\Mode4", "Usage"
            dwCpu = (uint)iCpu;
            ModifyRegistry tempRegistry = new ModifyRegistry();
            tempRegistry.Write("Mode4", "Usage", dwCpu);

            // Worked example for iCpu = 50: the middle branch runs. Red gives (50-33)*(250-0)/34+0
            // = 125. Green has equal stops and stays 250, and blue stays 0. The result is hex
            // "7DFA00".
            if (iCpu <= 33)
            {
                iCurrR = CalcCurrColor(R1_33, R1_0);
                iCurrG = CalcCurrColor(G1_33, G1_0);
                iCurrB = CalcCurrColor(B1_33, B1_0);
            }
            else if ((iCpu > 33) && (iCpu <= 67))
            {
                iCurrR = CalcCurrColor(R1_67, R1_33);
                iCurrG = CalcCurrColor(G1_67, G1_33);
                iCurrB = CalcCurrColor(B1_67, B1_33);

            }
            else if ((iCpu > 67) && (iCpu <= 100))
            {
                iCurrR = CalcCurrColor(R1_100, R1_67);
                iCurrG = CalcCurrColor(G1_100, G1_67);
                iCurrB = CalcCurrColor(B1_100, B1_67);
            }

            //Define Color Format
            string hexValue = String.Format("{0:X2}{1:X2}{2:X2}", iCurrR, iCurrG, iCurrB);
            iAdv = Convert.ToUInt32(hexValue, 16);      

            //Write to Registry
            tempRegistry.Write("Mode4", "Color", iAdv);

        }

        /// <summary>
        /// Linearly interpolates one color component from tmpDown at the segment's lower bound to
        /// tmpUp at its upper bound. Segment widths are 33, 34 and 33, so a load of exactly 33, 67
        /// or 100 lands on tmpUp.
        /// </summary>
        private int CalcCurrColor(double tmpUp, double tmpDown)
        {
            // When the two stops are equal, no interpolation is needed and the stop value is
            // returned directly.
            if (tmpUp - tmpDown == 0)
            { 
            iCurrColor = (int)Math.Round( tmpDown, 0);
            }
            else
            {
                // If iCpu is above 100, none of these branches runs, and tempColor keeps the value
                // from the previous call.
                if (iCpu <= 33)
                { 
                tempColor = iCpu * (tmpUp - tmpDown) / 33 + tmpDown;
                }
                else if ((iCpu > 33) && (iCpu <= 67))
                {
                tempColor = (iCpu - 33) * (tmpUp - tmpDown) / 34 + tmpDown;
                }
                else if ((iCpu > 67) && (iCpu <= 100))
                {
                tempColor = (iCpu - 67) * (tmpUp - tmpDown) / 33 + tmpDown;
                }

            // A negative result is shifted up by 255 before rounding.
            if (tempColor < 0) {
                iCurrColor = (int)Math.Round(tempColor + 255, 0);
            }
            else
            {
                iCurrColor = (int)Math.Round(tempColor , 0);
            }
            }
           
            return iCurrColor;
        }
        public void getCurrentCpuUsage()
        {
            float cpuCounter = cpu.NextValue();

            // Math.Round rounds halves to even here. For example, 12.5 becomes 12 and 13.5 becomes
            // 14.
            iCpu = (int)Math.Round(cpuCounter);

            Console.WriteLine("INT = " + iCpu);
            textBlock2.Text = iCpu + "%";
        }

        //Show Colors
        private void btnColor1(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Color1 selected.");
        }

        private void btnColor2(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Color2 selected.");
        }

        private void btnColor3(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Color3 selected.");
        }
        //Buttons
        private void ExitOnly(object sender, RoutedEventArgs e)
        {

            // The timer is stopped before the counter is disposed, so no tick can read a disposed
            // counter.
            timer1.Stop();
            cpu.Dispose();
            CallCpuUsage();
            Close();
        }
        private void KillExit(object sender, RoutedEventArgs e)
        {
            timer1.Stop();
            cpu.Dispose();
            var form1 = new ColorShowAdv();
            form1.Show();
            Close();
        }
        private void CallCpuUsage()
        {
            var proc1 = new ProcessStartInfo();
            proc1.UseShellExecute = false;
            proc1.FileName = "HPCpuUsage.exe";
            proc1.CreateNoWindow = true;
            Process.Start(proc1);
        }
    }
}
