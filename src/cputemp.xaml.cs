/*
 * Shows a temperature gauge window and lets the user pick one of four color palettes for lighting
 * mode 3. Settings are kept through ModifyRegistry. The constructor enforces a single instance,
 * restores or centers the window position, records mode 5 as the current mode, and reads the Mode3
 * temperature and palette choice. It writes default palette values when the Mode3 key does not
 * exist. A 1.5-second timer asks ImportSvc to refresh the temperature, then redraws the reading
 * and rotates the pointer. The four bColor flags track the active palette button, and each button
 * click swaps the button images and writes a new palette. Switching modes through the combo box
 * saves the window position, stops the timer and opens the matching window.
 */
using System;
using System.Windows;
using System.IO.Ports;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Media.Imaging;
using System.Security;
using System.Management;
using System.Windows.Data;
using System.Globalization;

namespace WpfApplication1

{
    public partial class CpuTemp : Window
    {
        private static decimal _currentTemperature;
        private static decimal _criticalTripPoint;
        private static decimal _thermalStamp;

        /// <summary>
        /// The reading is divided by 10, then 273.15 is subtracted (27315 / 100m is computed as a
        /// decimal). For example, "3032" gives 303.2 - 273.15 = 30.05.
        /// </summary>
        internal static decimal ConvertToCelsius(string reading)
        {
            return decimal.Parse(reading) / 10 - 27315 / 100m;
        }

        RegistryKey rMode;
        string hex;
        int iTemp;

        private DispatcherTimer timer1 = new DispatcherTimer();

        private ModifyRegistry myRegistry = new ModifyRegistry();

        /// <summary>
        /// These flags mark which palette button shows its active image. The constructor sets at
        /// most one of them, and each click handler clears one and sets its own, so at most one is
        /// true.
        /// </summary>
        bool bColor1, bColor2, bColor3, bColor4;

        Microsoft.Win32.RegistryKey baseRegistryKey = Microsoft.Win32.Registry.CurrentUser;
        public CpuTemp()
        {
            // If another process with this executable's name is already running, the window closes
            // before any initialization or timer start.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                Close();
                return;
            }

            // Hebrew and Arabic UI cultures get a right-to-left layout.
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "he" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar")
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }

            this.InitializeComponent();
            // The window can be dragged by pressing the left mouse button on the top bar.
            TopBar.MouseLeftButtonDown += delegate {DragMove(); };
            timer1.Tick += new EventHandler(timer1_Tick);
            timer1.Interval = TimeSpan.FromSeconds(1.5);
            timer1.Start();

            // With no stored Top value, the window is centered on the primary screen and that
            // position is saved at once. Otherwise the stored Top and Left values are restored.
            myRegistry.Read("Top", "CurrentMode");
            if (myRegistry.RawValue == null)
            {
                double ScreenWidth = SystemParameters.PrimaryScreenWidth;
                double ScreenHeight = SystemParameters.PrimaryScreenHeight;
                double windowWidth = this.Width;
                double windowHeight = this.Height;
                this.Left = ScreenWidth / 2 - windowWidth / 2;
                this.Top = ScreenHeight / 2 - windowHeight / 2;

                WriteWinPos();
            }
            else
            {
                myRegistry.Read("Top", "CurrentMode");
                Top = myRegistry.Dword;
                myRegistry.RawValue = null;
                myRegistry.Read("Left", "CurrentMode");
                Left = myRegistry.Dword;
                myRegistry.RawValue = null;
            }

            string keyRCstr = @"SOFTWARE\IXVEVO\HPLighting\CurrentMode";

            // CreateSubKey opens the key or creates it if missing, and then the current mode is
            // recorded as the DWORD 5.
            rMode = baseRegistryKey.CreateSubKey(keyRCstr);
            rMode.SetValue("Mode", 5, RegistryValueKind.DWord);
            rMode.Close();

            if (Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\IXVEVO\\HPLighting\\Mode3") != null)
            {
                ImportSvc.CallThread();

                hex = myRegistry.Read("Temp", "Mode3");
                // If no Temp value exists yet, GetSetTempThread is called, but the string returned
                // by this Read is still what gets parsed below.
                if (myRegistry.RawValue == null)
                {
                    ImportSvc.GetSetTempThread();
                }
                ImportSvc.CallThread();
               
                // Characters 6 and 7 of the stored string are parsed as a hex byte. For example,
                // "2D" gives 45 degrees, and the pointer turns 2.3*45-10 = 93.5 degrees about the
                // point (62, 2).
                iTemp = Convert.ToInt32(hex.Substring(6, 2), 16);
                _55_.Text = iTemp.ToString() + "°";
                _55_.TextAlignment = System.Windows.TextAlignment.Center;
                _55_.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                double dAngle = 2.3 * iTemp - 10;
                PointerCanvas.RenderTransform = new RotateTransform(dAngle, 62, 2);

            }
            else
            {
                
                // When the Mode3 key is absent, four default colors and palette 1 are written. In
                // that case the temperature text and pointer stay unset until the first tick.
                myRegistry.Write("Mode3", "Color1", 255);
                myRegistry.Write("Mode3", "Color2", 65280);
                myRegistry.Write("Mode3", "Color3", 16776960);
                myRegistry.Write("Mode3", "Color4", 16711680);
                myRegistry.Write("Mode3", "Ga", 1);
                ImportSvc.CallThread();
               

            }
            // The first of "01" to "04" found in the stored string decides the active button and
            // gauge image. If none is found, no button is marked active.
            hex = myRegistry.Read("Ga", "Mode3");
            if (hex.IndexOf("01") != -1)
            {
                DrawBitmapOntoBtn(Color1Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color1_Act.png");
                bColor1 = true;
                string uriString = "pack://application:,,,/VIKI_UI_Mode-3_4Color/Gague1.png";
                Gague.Source = new ImageSourceConverter().ConvertFromString(uriString) as ImageSource;
            }
            else if (hex.IndexOf("02") != -1)
            {
                DrawBitmapOntoBtn(Color2Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color2_Act.png");
                bColor2 = true;
                string uriString = "pack://application:,,,/VIKI_UI_Mode-3_4Color/Gague2.png";
                Gague.Source = new ImageSourceConverter().ConvertFromString(uriString) as ImageSource;
            }
            else if (hex.IndexOf("03") != -1)
            {
                DrawBitmapOntoBtn(Color3Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color3_Act.png");
                bColor3 = true;
                string uriString = "pack://application:,,,/VIKI_UI_Mode-3_4Color/Gague3.png";
                Gague.Source = new ImageSourceConverter().ConvertFromString(uriString) as ImageSource;
            }
            else if (hex.IndexOf("04") != -1)
            {
                DrawBitmapOntoBtn(Color4Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color4_Act.png");
                bColor4 = true;
                string uriString = "pack://application:,,,/VIKI_UI_Mode-3_4Color/Gague4.png";
                Gague.Source = new ImageSourceConverter().ConvertFromString(uriString) as ImageSource;
            }
        }
        private void CallSVC(String sKey)
        {
            var proc1 = new ProcessStartInfo();
            proc1.UseShellExecute = false;
            proc1.FileName = "CallSvc.exe";
            proc1.CreateNoWindow = true;
            proc1.Arguments = sKey;
            Process.Start(proc1);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
            }
        }
        private  void btnClose(object sender, RoutedEventArgs e)
        {
            timer1.Stop();
            WriteWinPos();
            Close();
        }

        private  void btnMinimize(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void Color1Btn_Click(object sender, RoutedEventArgs e)
        {
            // Only the first set flag in this chain is cleared, which is enough because at most
            // one flag is ever true. Clicking the already active button skips every branch and
            // just redraws it.
            if (bColor2)
            {
                bColor2 = false;
                DrawBitmapOntoBtn(Color2Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color2.png");
            }
            else if (bColor3)
            {
                bColor3 = false;
                DrawBitmapOntoBtn(Color3Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color3.png");
            }
            else if (bColor4)
            {
                bColor4 = false;
                DrawBitmapOntoBtn(Color4Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color4.png");
            }

            DrawBitmapOntoBtn(Color1Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color1_Act.png");
            bColor1 = true;
            string uriString = "pack://application:,,,/VIKI_UI_Mode-3_4Color/Gague1.png";
            Gague.Source = new ImageSourceConverter().ConvertFromString(uriString) as ImageSource;

            // After the four colors and the palette number 1 are stored, ImportSvc.CallThread is
            // called to apply them.
            myRegistry.Write("Mode3", "Color1", 0xC9FF);
            myRegistry.Write("Mode3", "Color2", 0xFFA0);
            myRegistry.Write("Mode3", "Color3", 0xFFFF00);
            myRegistry.Write("Mode3", "Color4", 0xFF3200);
            myRegistry.Write("Mode3", "Ga", 1);
            ImportSvc.CallThread();

        }

        private void Color2Btn_Click(object sender, RoutedEventArgs e)
        {
            if (bColor1)
            {
                bColor1 = false;
                DrawBitmapOntoBtn(Color1Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color1.png");
            }
            else if (bColor3)
            {
                bColor3 = false;
                DrawBitmapOntoBtn(Color3Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color3.png");
            }
            else if (bColor4)
            {
                bColor4 = false;
                DrawBitmapOntoBtn(Color4Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color4.png");
            }
            DrawBitmapOntoBtn(Color2Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color2_Act.png");
            string uriString = "pack://application:,,,/VIKI_UI_Mode-3_4Color/Gague2.png";
            Gague.Source = new ImageSourceConverter().ConvertFromString(uriString) as ImageSource;
            bColor2 = true;

            // Same sequence as Color1Btn_Click, with this palette's colors and palette number 2.
            myRegistry.Write("Mode3", "Color1", 0xFF00);
            myRegistry.Write("Mode3", "Color2", 0xFFFF00);
            myRegistry.Write("Mode3", "Color3", 0xFF3200);
            myRegistry.Write("Mode3", "Color4", 0xFF0000);
            myRegistry.Write("Mode3", "Ga", 2);
            ImportSvc.CallThread();
        }

        private void Color3Btn_Click(object sender, RoutedEventArgs e)
        {
            if (bColor1)
            {
                bColor1 = false;
                DrawBitmapOntoBtn(Color1Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color1.png");
            }
            else if (bColor2)
            {
                bColor2 = false;
                DrawBitmapOntoBtn(Color2Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color2.png");
            }
            else if (bColor4)
            {
                bColor4 = false;
                DrawBitmapOntoBtn(Color4Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color4.png");
            }
            DrawBitmapOntoBtn(Color3Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color3_Act.png");
            bColor3 = true;
            string uriString = "pack://application:,,,/VIKI_UI_Mode-3_4Color/Gague3.png";
            Gague.Source = new ImageSourceConverter().ConvertFromString(uriString) as ImageSource;

            // Same sequence again, storing palette number 3.
            myRegistry.Write("Mode3", "Color1", 0xFF);
            myRegistry.Write("Mode3", "Color2", 0xFF00);
            myRegistry.Write("Mode3", "Color3", 0xFFFF00);
            myRegistry.Write("Mode3", "Color4", 0xFF0000);
            myRegistry.Write("Mode3", "Ga", 3);
            ImportSvc.CallThread();
        }

        private void Color4Btn_Click(object sender, RoutedEventArgs e)
        {
            if (bColor1)
            {
                bColor1 = false;
                DrawBitmapOntoBtn(Color1Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color1.png");
            }
            else if (bColor3)
            {
                bColor3 = false;
                DrawBitmapOntoBtn(Color3Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color3.png");
            }
            else if (bColor2)
            {
                bColor2 = false;
                DrawBitmapOntoBtn(Color2Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color2.png");
            }
            DrawBitmapOntoBtn(Color4Btn, "pack://application:,,,/VIKI_UI_Mode-3_4Color/Color4_Act.png");
            bColor4 = true;
            string uriString = "pack://application:,,,/VIKI_UI_Mode-3_4Color/Gague4.png";
            Gague.Source = new ImageSourceConverter().ConvertFromString(uriString) as ImageSource;

            // Same sequence again, storing palette number 4.
            myRegistry.Write("Mode3", "Color1", 20);
            myRegistry.Write("Mode3", "Color2", 255);
            myRegistry.Write("Mode3", "Color3", 0xFF00);
            myRegistry.Write("Mode3", "Color4", 0xFFFF00);
            myRegistry.Write("Mode3", "Ga", 4);
            ImportSvc.CallThread();
        }
        /// <summary>
        /// Negative coordinates, such as a window dragged partly off the left or top edge, are
        /// clamped to 0. Convert.ToUInt32 throws OverflowException for values that round below
        /// zero. Positive values are rounded to the nearest whole number before storing.
        /// </summary>
        private void WriteWinPos()
        {
            double d1 = this.Left;
            double d2 = this.Top;

            if (d1 < 0)
                d1 = 0;
            if (d2 < 0)
                d2 = 0;

            myRegistry.Write("CurrentMode", "Top", Convert.ToUInt32(d2));
            myRegistry.Write("CurrentMode", "Left", Convert.ToUInt32(d1));
        }

        private  void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0, 1, 3 or 4 saves the position, stops the timer and replaces this window with
            // another mode window. Any other index, including 2, leaves this window open.
            int index = ComboBox.SelectedIndex;

            if (index == 1)
            {
                WriteWinPos();
                var form1 = new ColorShowSimpleV3();
                form1.Show();
                timer1.Stop();
                Close();
              
            }
            else if (index == 0)
            {
                WriteWinPos();
                var form1 = new SingleSimpleV3();
                form1.Show();
                timer1.Stop();
                Close();
            }
            else if (index == 3)
            {
                WriteWinPos();
                timer1.Stop();
                var form1 = new CpuUsage();
                form1.Show();
                Close();
            }
            else if (index == 4) //Off
            {
                WriteWinPos();
                timer1.Stop();
                var form1 = new OffMode();
                form1.Show();
                Close();
                
            }
        }

        private void DrawBitmapOntoBtn(System.Windows.Controls.Button Btn, string BiName)
        {
            // The BitmapImage properties must be set between BeginInit and EndInit. The pack URI
            // loads an image embedded in the application, and the new Image becomes the button's
            // only content.
            Image imageControl = new Image();
            BitmapImage src = new BitmapImage();
            src.BeginInit();
            src.UriSource = new Uri(BiName);
            src.EndInit();
            imageControl.Source = src;
            Btn.Content = imageControl;
            imageControl = null;
            src = null;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The temperature refresh is requested first, then the stored Temp value is read back.
            // It is shown only if the Mode3 key exists, using the same parse and angle formula as
            // the constructor.
            ImportSvc.GetSetTempThread();

            using (RegistryKey mode3 = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\IXVEVO\\HPLighting\\Mode3"))
            if (mode3 != null)
            {
            hex = myRegistry.Read("Temp", "Mode3");

            iTemp = Convert.ToInt32(hex.Substring(6, 2), 16);
           
            _55_.Text = iTemp.ToString() + "°";
            _55_.TextAlignment = System.Windows.TextAlignment.Center;
            _55_.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            double dAngle = 2.3 * iTemp - 10;
            PointerCanvas.RenderTransform = new RotateTransform(dAngle, 62, 2);        
            }
        }
    }

    /// <summary>
    /// Turns a time into a clock hour-hand angle of 30 degrees per hour plus half a degree per
    /// minute.
    /// </summary>
    public class CpuTempConverter : IValueConverter
    {
        //for clock
        #region IValueConverter Members

        public object Convert(object value, System.Type targetType,
            object parameter, CultureInfo culture)
        {
            // For example, 3:30 gives 3*30 + 30*30/60 = 90 + 15 = 105 degrees. Hours after noon
            // give angles above 360, such as 690 at 23:00.
            DateTime date = System.Convert.ToDateTime(value);
            return date.Hour * 30
                + (double)(30 * date.Minute) / 60;
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, CultureInfo culture)
        {
            // Only one-way conversion is supported, and converting back always yields null.
            return null;
        }

        #endregion

    }

}
