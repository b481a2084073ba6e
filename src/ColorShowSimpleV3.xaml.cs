/*
 * Runs the simple multi-colour mode window. The user fills up to four ordered colour slots from
 * twelve swatches and sets a speed with a slider. Every choice is written at once under the Mode2S
 * registry key and followed by ImportSvc.CallThread. The constructor restores speed, window
 * position and saved slots from the registry, replaying each saved colour through ChkRegColor and
 * DrawBrush4Slot with one bSlot flag raised at a time. The bSlot flags are the shared state that
 * tells DrawBrush4Slot which slot a swatch click fills, and the X buttons close gaps by shifting
 * later slots down in both the registry and the UI.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using System.Management;
using System.Windows.Media.Imaging;

namespace WpfApplication1
{
    public partial class ColorShowSimpleV3 : Window
    {
        /// <summary>
        /// Read by DrawBitmapOntoBtn to choose the white swatch's check image; btnWhite raises it
        /// only around that call.
        /// </summary>
        private bool bWhite = false;
        /// <summary>
        /// Target-slot flags: DrawBrush4Slot fills the first slot whose flag is true, testing slot
        /// 1 first, so only one should be raised when a swatch is clicked. Add buttons set them,
        /// and the restore code and X-button handlers raise one at a time and lower them
        /// afterwards.
        /// </summary>
        private bool bSlot1;
        private bool bSlot2;
        private bool bSlot3;
        private bool bSlot4;
        /// <summary>
        /// Brush shown in each slot, null when the slot is empty; the X-button handlers test these
        /// for null to decide how far to shift slots down.
        /// </summary>
        private Brush brush1; //for the slot1
        private Brush brush2; //for the slot2
        private Brush brush3; //for the slot3
        private Brush brush4; //for the slot4
        /// <summary>
        /// Swatch brushes are created once in the constructor. ChkBtnColor matches them by
        /// reference, so another Brush instance of the same colour is not recognised.
        /// </summary>
        private Brush Redbrush;
        private Brush Orangebrush;
        private Brush Yellowbrush;
        private Brush Pinkbrush; 
        private Brush Tiffanybrush;
        private Brush LightBlue;
        private Brush Greenbrush;
        private Brush Purplebrush;
        private Brush Bluebrush;
        private Brush Whitebrush;
        private Brush MidGreybrush;
        private Brush DarkGreybrush;
        //Color of each bubble
        private string strRed = "FF0000";
        private string strOrg = "FF3200";
        /// <summary>
        /// Mixed case is fine here: ChkRegColor upper-cases the saved value, and Convert.ToUInt32
        /// with base 16 accepts either case.
        /// </summary>
        private string strYel = "FFbb00";
        private string strGreenbrush = "00FF00";
        private string strTiffany = "00FFA0";
        private string strLightBlue = "00C9FF";
        private string strPink = "FF0044";
        private string strPurple = "660099";
        private string strBluebrush = "0000FF";
        private string strWhitebrush = "ffffff";
        private string strMidGreybrush = "333333";
        private string strDarkGreybrush = "0C0C0C";
        /// <summary>
        /// Hex string of the colour in each slot, kept in step with brush1..brush4 and moved with
        /// them when a slot is removed.
        /// </summary>
        private string strColor1;
        private string strColor2;
        private string strColor3;
        private string strColor4;
        /// <summary>
        /// Scratch value reused by many methods to hold the parsed speed or colour just before a
        /// registry write; it carries no meaning between calls.
        /// </summary>
        private uint iAdv;
        /// <summary>
        /// Shared registry helper: after each Read the code treats a non-null RawValue as "value
        /// found" and takes the number from Dword, then sets RawValue back to null.
        /// </summary>
        private ModifyRegistry myRegistry = new ModifyRegistry();
        /// <summary>
        /// Set by SpeedValuechanged and consumed by SecSlider_Mouseup, so the service call happens
        /// once per release and only when the value moved.
        /// </summary>
        public Boolean IntervalValueChanged { get; set; }
        /// <summary>
        /// Handle to the CurrentMode key, opened and closed in the constructor to record the mode
        /// number.
        /// </summary>
        private RegistryKey rMode;
        private RegistryKey baseRegistryKey = Registry.CurrentUser;

        public ColorShowSimpleV3()
        {
            // Single-instance guard: if another process with the same name is running, this window
            // closes and returns before InitializeComponent, so none of the rest of construction
            // runs.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                {
                    Close();
                    return;
                }
            // Hebrew and Arabic UI cultures mirror the layout right to left.
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "he" || CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar")
            {
                FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
            // Opened only to test whether the Mode2S key exists; it gates the speed backup below
            // and the slot and speed restore at the end, where it is closed.
            RegistryKey OurKey = Registry.CurrentUser.OpenSubKey("Software\\IXVEVO\\HPLighting\\Mode2S");
            string strVal;
            if (OurKey != null)
            {
                // Speed is copied to LastSpeed before InitializeComponent. After the controls
                // exist, LastSpeed is written back to Speed, so any Speed value written while the
                // XAML loads is replaced by the saved one.
                strVal = myRegistry.Read("Speed", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    myRegistry.Write("Mode2S", "LastSpeed", myRegistry.Dword);
                    strVal = null;
                    // RawValue is cleared after each use so the next RawValue check reflects only
                    // the next Read.
                    myRegistry.RawValue = null;
                }
            }
            InitializeComponent();
            IntervalValueChanged = false;

            // The tunnelling Preview event is raised before the bubbling MouseUp, so the release
            // reaches SecSlider_Mouseup before the slider's own handling of it.
            SecSlider.PreviewMouseUp += new MouseButtonEventHandler(SecSlider_Mouseup);
            strVal = myRegistry.Read("LastSpeed", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                myRegistry.Write("Mode2S", "Speed", myRegistry.Dword);
                SecSlider.Value = myRegistry.Dword;
                strVal = null;
                myRegistry.RawValue = null;
            }

            // Dragging the top bar moves the window.
            this.TopBar.MouseLeftButtonDown += delegate { DragMove(); };
            // No saved Top means no saved position, so the window is centred on the primary screen
            // and that position is stored. For a 1920x1080 screen and a 400x300 window, Left = 960
            // - 200 = 760 and Top = 540 - 150 = 390.
            strVal = myRegistry.Read("Top", "CurrentMode");
            if (myRegistry.RawValue == null)
            {
                double sw = SystemParameters.PrimaryScreenWidth;
                double sh = SystemParameters.PrimaryScreenHeight;
                double windowWidth = this.Width;
                double windowHeight = this.Height;
                this.Left = sw / 2 - windowWidth / 2;
                this.Top = sh / 2 - windowHeight / 2;
                WriteWinPos();
            }
            else
            {
                // Restore the saved position; Left is read only when a Top value was found.
                strVal = myRegistry.Read("Top", "CurrentMode");
                Top = myRegistry.Dword;
                strVal = null;
                myRegistry.RawValue = null;
                strVal = myRegistry.Read("Left", "CurrentMode");
                Left = myRegistry.Dword;
                strVal = null;
                myRegistry.RawValue = null;
            }
            BrushConverter mybc = new System.Windows.Media.BrushConverter();
            // CreateSubKey opens the key or creates it if it is absent, so recording mode 3 as a
            // DWORD works on a first run too; this happens on every open, before
            // ImportSvc.CallThread.
            string subKey = @"SOFTWARE\IXVEVO\HPLighting\CurrentMode";

            rMode = baseRegistryKey.CreateSubKey(subKey);
            rMode.SetValue("Mode", 3, RegistryValueKind.DWord);
            rMode.Close();
            ImportSvc.CallThread();


            //Color bubbles
            this.Orangebrush = (Brush)mybc.ConvertFrom("#FFFF6C00");
            // Display brushes in ARGB hex. Several differ from the hex strings saved to the
            // registry: orange shows as #FFFF6C00 but is saved as FF3200. The brush is what the
            // user sees, the string is what is stored, and only ChkRegColor ties a saved string
            // back to a brush.
            this.Redbrush = (Brush)mybc.ConvertFrom("#FFE91503");
            this.Yellowbrush = (Brush)mybc.ConvertFrom("#FFFFFF00");
            this.Greenbrush = (Brush)mybc.ConvertFrom("#FF00F255");
            this.Tiffanybrush = (Brush)mybc.ConvertFrom("#FF00FFD7");

            this.LightBlue = (Brush)mybc.ConvertFrom("#FF00C9FF");
            this.Bluebrush = (Brush)mybc.ConvertFrom("#FF0000FF");
            this.Purplebrush = (Brush)mybc.ConvertFrom("#FF9c28FF");
            this.Pinkbrush = (Brush)mybc.ConvertFrom("#FFFF00a6");
            // A six-digit value is read as RGB with full opacity.
            this.Whitebrush = (Brush)mybc.ConvertFrom("#FFFFFF");
            this.MidGreybrush = (Brush)mybc.ConvertFrom("#FF787896");
            this.DarkGreybrush = (Brush)mybc.ConvertFrom("#FF333342");

            // Replay each saved slot colour: raise that slot's flag, let ChkRegColor pick the
            // brush and DrawBrush4Slot draw it, then lower the flag so the next slot can be
            // targeted. Each replay also rewrites ColorN and calls ImportSvc.CallThread. A colour
            // that matches no swatch leaves its slot empty, while later slots are still drawn.
            if (OurKey != null)
            {
                strVal = myRegistry.Read("Color1", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    bSlot1 = true;
                    this.ChkRegColor(strVal);
                    bSlot1 = false;
                    myRegistry.RawValue = null;
                    strVal = null;
                }
                strVal = myRegistry.Read("Color2", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    bSlot2 = true;
                    this.ChkRegColor(strVal);
                    bSlot2 = false;
                    myRegistry.RawValue = null;
                    strVal = null;
                }
                strVal = myRegistry.Read("Color3", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    bSlot3 = true;
                    this.ChkRegColor(strVal);
                    bSlot3 = false;
                    myRegistry.RawValue = null;
                    strVal = null;
                }
                strVal = myRegistry.Read("Color4", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    bSlot4 = true;
                    this.ChkRegColor(strVal);
                    bSlot4 = false;
                    myRegistry.RawValue = null;
                    strVal = null;
                }

                // Speed from Mode2S is applied to the slider again, after the earlier LastSpeed
                // restore.
                strVal = myRegistry.Read("Speed", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    SecSlider.Value = myRegistry.Dword;
                    myRegistry.RawValue = null;
                    strVal = null;
                }
                OurKey.Close();
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                // Set the Window state to Normal, because Windows 8 desn't allow to resize a window that is Maximized.
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// Saves the window position as DWORDs under CurrentMode. Negative coordinates, such as a
        /// window dragged partly off the left screen edge, are clamped to 0 because
        /// Convert.ToUInt32 throws OverflowException below zero. Fractions are rounded to the
        /// nearest integer, with halves going to even, so 760.5 becomes 760.
        /// </summary>
        private void WriteWinPos()
        {
            double nTop = Top;
            double nLeft = Left;
            if (nLeft < 0)
            {
                nLeft = 0;
            }
            if (nTop < 0)
            {
                nTop = 0;
            }
            myRegistry.Write("CurrentMode", "Top", Convert.ToUInt32(nTop));
            myRegistry.Write("CurrentMode", "Left", Convert.ToUInt32(nLeft));

        }

        /// <summary>
        /// Lets the user drag the window from any element that raises this event.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            // The position is saved while Top and Left still hold the window's last place.
            WriteWinPos();
            Close();
        }
        // Switch to Mode2-Adv
        private void btnAdv(object sender, RoutedEventArgs e)
        {
            // Switches to the advanced view: the position is saved, the new window is shown, and
            // then this one is closed.
            WriteWinPos();
            ColorShowAdv win = new ColorShowAdv();
            win.Show();
            Close();
        }

        private void btnMinimize(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
        // Mode choose combobox
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 1 has no branch, so choosing it keeps this window, and indexes above 4 do
            // nothing. Each handled index saves the position, opens that mode's window and closes
            // this one.
            int index = ComboBox.SelectedIndex;
            if (index == 0)
            {
                WriteWinPos();
                SingleSimpleV3 win = new SingleSimpleV3();
                win.Show();
                this.Close();
            }
            else if (index == 2)
            {
                WriteWinPos();
                CpuTemp win = new CpuTemp();
                win.Show();
                this.Close();
            }

            else if (index == 3)
            {
                WriteWinPos();
                CpuUsage win = new CpuUsage();
                win.Show();
                this.Close();
            }

            else if (index == 4)
            {
                WriteWinPos();
                OffMode win = new OffMode();
                win.Show();
                this.Close();
            }
        }

        #region "Slot1"
        /// <summary>
        /// Makes slot 1 the target for the next swatch click. The other flags are not cleared here,
        /// but slot 1 wins anyway because DrawBrush4Slot tests it first.
        /// </summary>
        private void Slot1Add_Click(object sender, RoutedEventArgs e)
        {
            bSlot1 = true;
        }
        #endregion

        /// <summary>
        /// Runs on slider release. If SpeedValuechanged has flagged a change, it re-reads the
        /// value, clamps 0 to 1, writes Speed and calls ImportSvc.CallThread once. A click that
        /// does not move the slider leaves the flag false and does nothing.
        /// </summary>
        private void SecSlider_Mouseup(object sender, MouseButtonEventArgs e)
        {
            if (IntervalValueChanged == true)
            {
                IntervalValueChanged = false;
                e.Handled = true;
                iAdv = Convert.ToUInt32(SecSlider.Value);
                if (iAdv == 0)
                {
                    this.SecSlider.Value = 1;
                    myRegistry.Write("Mode2S", "Speed", 1);
                    ImportSvc.CallThread();
                }
                else
                {
                    myRegistry.Write("Mode2S", "Speed", iAdv);
                    ImportSvc.CallThread();
                }

                e.Handled = false;
            }
        }

        /// <summary>
        /// Called for each value change while dragging. It records that the value moved and writes
        /// Speed to the registry at once, but leaves the ImportSvc call to the mouse-up handler.
        /// The value's text is parsed in base 10, so 5 writes 5, while 0 forces the slider to 1 and
        /// saves 1.
        /// </summary>
        private void SpeedValuechanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            IntervalValueChanged = true;
            string s = (sender as System.Windows.Controls.Slider).Value.ToString();
            iAdv = Convert.ToUInt32(s, 10);
            if (iAdv == 0)
            {
                this.SecSlider.Value = 1;
                myRegistry.Write("Mode2S", "Speed", 1);
            }
            else
            {
                myRegistry.Write("Mode2S", "Speed", iAdv);
            }

        }

        #region "Slot2"
        /// <summary>
        /// Targets slot 2. Check marks are cleared and bSlot1 is lowered; without that,
        /// DrawBrush4Slot would fill slot 1 first.
        /// </summary>
        private void Slot2Add_Click(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            bSlot1 = false;
            bSlot2 = true;
        }
        #endregion

        #region "Slot3"
        /// <summary>
        /// Targets slot 3, lowering bSlot2 for the same reason; bSlot1 is not touched here.
        /// </summary>
        private void Slot3Add_Click(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            bSlot2 = false;
            bSlot3 = true;

        }
        #endregion

        #region "Slot4"
        /// <summary>
        /// Targets slot 4, lowering bSlot3.
        /// </summary>
        private void Slot4Add_Click(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            bSlot3 = false;
            bSlot4 = true;

        }
        #endregion

        /// <summary>
        /// Starts CallSvc.exe with argument 3 directly, without the shell and without a console
        /// window. The process is not waited on and its exit code is not read.
        /// </summary>
        private void CallSVC()
        {

            Process callSvc = new Process();
            callSvc.StartInfo.UseShellExecute = false;
            callSvc.StartInfo.FileName = "CallSvc.exe";
            callSvc.StartInfo.CreateNoWindow = true;
            callSvc.StartInfo.Arguments = "3"; //CallSvcc in mode3
            callSvc.Start();
        }
        /// <summary>
        /// Maps a saved colour string back to a swatch. The value is upper-cased and searched for
        /// each colour pattern in turn, and the first pattern found anywhere in it wins, so the
        /// order of these tests matters where patterns could overlap. The matching brush and its
        /// hex string go to DrawBrush4Slot, which fills whichever slot flag is raised. A string
        /// that matches no pattern draws nothing.
        /// </summary>
        private void ChkRegColor(string cKey)
        {
            if (cKey.ToUpper().IndexOf("FF3200", 0) != -1)
            {
                DrawBrush4Slot(Orangebrush, strOrg);
            }
            else if (cKey.ToUpper().IndexOf("FF0000", 0) != -1)
            {
                DrawBrush4Slot(Redbrush, strRed);
            }
            else if (cKey.ToUpper().IndexOf("FFBB00", 0) != -1)
            {
                DrawBrush4Slot(Yellowbrush, strYel);
            }
            else if (cKey.ToUpper().IndexOf("0000FF00", 0) != -1)
            {
                DrawBrush4Slot(Greenbrush, strGreenbrush);
            }
            else if (cKey.ToUpper().IndexOf("00FFA0", 0) != -1)
            {
                DrawBrush4Slot(Tiffanybrush, strTiffany);
            }
            else if (cKey.ToUpper().IndexOf("00C9FF", 0) != -1)
            {
                DrawBrush4Slot(LightBlue, strLightBlue);
            }
            else if (cKey.ToUpper().IndexOf("00FF0044", 0) != -1)
            {
                DrawBrush4Slot(Pinkbrush, strPink);
            }
            else if (cKey.ToUpper().IndexOf("660099", 0) != -1)
            {
                DrawBrush4Slot(Purplebrush, strPurple);
            }
            else if (cKey.ToUpper().IndexOf("0000FF", 0) != -1)
            {
                DrawBrush4Slot(Bluebrush, strBluebrush);
            }
            else if (cKey.ToUpper().IndexOf("FFFFFF", 0) != -1)
            {
                bWhite = true;
                DrawBrush4Slot(Whitebrush, strWhitebrush);
                bWhite = false;
            }
            else if (cKey.ToUpper().IndexOf("333333", 0) != -1)
            {
                DrawBrush4Slot(MidGreybrush, strMidGreybrush);
            }
            else if (cKey.ToUpper().IndexOf("0C0C0C", 0) != -1)
            {
                DrawBrush4Slot(DarkGreybrush, strDarkGreybrush);
            }
        }
        /// <summary>
        /// Removes the check image from all twelve swatch buttons, so only one swatch appears
        /// selected once a caller draws a new check.
        /// </summary>
        private void ClearCheck()
        {
            RedBtn.Content = null;
            OrangeBtn.Content = null;
            YellowBtn.Content = null;
            PinkBtn.Content = null;
            PurpleBtn.Content = null;
            BlueBtn.Content = null;
            GreenBtn.Content = null;
            TiffanyBtn.Content = null;
            LightBlueBtn.Content = null;
            WhiteBtn.Content = null;
            MidGreyBtn.Content = null;
            DarkGreyBtn.Content = null;
        }
        /// <summary>
        /// Replaces a swatch button's content with a 22x22 check image loaded from the
        /// application's resources by pack URI. bWhite selects the alternative image used for the
        /// white swatch.
        /// </summary>
        private void DrawBitmapOntoBtn(System.Windows.Controls.Button Btn)
        {
            System.Windows.Controls.Image myImage = new System.Windows.Controls.Image();
            myImage.Width = 22;
            myImage.Height = 22;
            if (bWhite == true)
            {
                myImage.Source = new BitmapImage(new Uri(@"pack://application:,,,/VIKI_UI_Mode-1_simple_v2_Images/Active state for swatches.png"));
            }
            else
            {
                myImage.Source = new BitmapImage(new Uri(@"pack://application:,,,/VIKI_UI_Mode-1_simple_v2_Images/Vector Smart Object1.png"));
            }
            Btn.Content = myImage;
            myImage = null;
        }
        /// <summary>
        /// Gives a button a 10x10 image as its content.
        /// </summary>
        private void DrawXBbtn(System.Windows.Controls.Button btn)
        {
            System.Windows.Controls.Image myImage = new System.Windows.Controls.Image();
            myImage.Height = 10;
            myImage.Width = 10;
            myImage.Source = new BitmapImage(new Uri(@"pack://application:,,,/VIKI_UI_Mode-2_simple_v2_Images/Vector Smart Object copy 3.png"));
            btn.Content = myImage;
            myImage = null;
        }
        /// <summary>
        /// Shows the 51x51 active add image on a slot's add button and enables it;
        /// DrawInActiveOntoBtn gives the disabled counterpart.
        /// </summary>
        private void DrawActiveOntoBtn(System.Windows.Controls.Button Btn)
        {
            System.Windows.Controls.Image myImage = new System.Windows.Controls.Image();
            myImage.Height = 51;
            myImage.Width = 51;
            myImage.Source = new BitmapImage(new Uri(@"pack://application:,,,/VIKI_UI_Mode-2_simple_v2_Images/AddActive.png"));
            Btn.Content = myImage;
            myImage = null;
            Btn.IsEnabled = true;
        }
        /// <summary>
        /// Disabled add-button state, used when the slot before it is empty so that slots fill in
        /// order.
        /// </summary>
        private void DrawInActiveOntoBtn(System.Windows.Controls.Button Btn)
        {
            System.Windows.Controls.Image myImage = new System.Windows.Controls.Image();
            myImage.Height = 51;
            myImage.Width = 51;
            myImage.Source = new BitmapImage(new Uri(@"pack://application:,,,/VIKI_UI_Mode-2_simple_v2_Images/AddInActive.png"));
            Btn.Content = myImage;
            myImage = null;
            Btn.IsEnabled = false;
        }
        /// <summary>
        /// Moves the check mark to the swatch whose brush is passed. The comparison is by reference
        /// against the constructor's brush objects, so null or any other brush changes nothing, not
        /// even the existing marks.
        /// </summary>
        private void ChkBtnColor(System.Windows.Media.Brush brush)
        {
            if (brush == Redbrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(RedBtn);

            }
            else if (brush == Orangebrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(OrangeBtn);
            }
            else if (brush == Yellowbrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(YellowBtn);
            }
            else if (brush == Pinkbrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(PinkBtn);
            }
            else if (brush == Purplebrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(PurpleBtn);
            }
            else if (brush == Bluebrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(BlueBtn);
            }
            else if (brush == Whitebrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(WhiteBtn);
            }
            else if (brush == MidGreybrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(MidGreyBtn);
            }
            else if (brush == DarkGreybrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(DarkGreyBtn);
            }
            else if (brush == Greenbrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(GreenBtn);
            }
            else if (brush == Tiffanybrush)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(TiffanyBtn);
            }
            else if (brush == LightBlue)
            {
                this.ClearCheck();
                DrawBitmapOntoBtn(LightBlueBtn);
            }
        }
        /// <summary>
        /// Re-enables add buttons after a slot shift, based on the flag the shift left raised. With
        /// bSlot2 raised, slot 3's add button is enabled and slot 4's disabled; with bSlot3 raised,
        /// slot 4's is enabled. With bSlot1 raised nothing changes.
        /// </summary>
        private void ActiveBtnContrl()
        {
            if (bSlot1 == false)
            {
                if (bSlot2 == true)
                {
                    DrawActiveOntoBtn(Slot3Add);
                    DrawInActiveOntoBtn(Slot4Add);
                }
                else if (bSlot3 == true)
                {
                    DrawActiveOntoBtn(Slot4Add);

                }
            }


        }

        /// <summary>
        /// Empties a slot in the UI: the colour block loses its brush and is hidden, and the slot's
        /// add button is shown in its place.
        /// </summary>
        private void CloseBtnControl(System.Windows.Controls.Button btn, System.Windows.Controls.TextBlock block)
        {
            block.Background = null;
            block.Visibility = Visibility.Hidden;
            btn.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Fills the targeted slot with a colour. It hides the add button, shows the X button and
        /// colour block, stores the brush and hex string, writes ColorN, enables the next slot's
        /// add button and calls ImportSvc.CallThread. The string is parsed in base 16, so "FF3200"
        /// is stored as 0xFF3200 = 16,724,480. Only the first raised flag is used, and with none
        /// raised nothing happens. Slot 4 has no next slot.
        /// </summary>
        private void DrawBrush4Slot(Brush brush, String Color)
        {
            if (this.bSlot1 == true)
            {
                Slot1Add.Visibility = Visibility.Hidden;
                Slot1Xbtn.Visibility = Visibility.Visible;
                brush1 = brush;
                strColor1 = Color;
                iAdv = Convert.ToUInt32(strColor1, 16);
                myRegistry.Write("Mode2S", "Color1", iAdv);
                Slot1Color.Background = brush;
                Slot1Color.Visibility = Visibility.Visible;
                Slot2Add.IsEnabled = true;
                DrawActiveOntoBtn(Slot2Add);
                ImportSvc.CallThread();
            }
            else if (this.bSlot2 == true)
            {
                Slot2Add.Visibility = Visibility.Hidden;
                Slot2Xbtn.Visibility = Visibility.Visible;
                Slot2Xbtn.IsEnabled = true;
                Slot2Color.Background = brush;
                brush2 = brush; //Store slot2 brush color
                strColor2 = Color;
                iAdv = Convert.ToUInt32(strColor2, 16);
                myRegistry.Write("Mode2S", "Color2", iAdv);
                Slot2Color.Visibility = Visibility.Visible;
                Slot3Add.IsEnabled = true;
                DrawActiveOntoBtn(Slot3Add);
                ImportSvc.CallThread();

            }
            else if (this.bSlot3 == true)
            {
                Slot3Add.Visibility = Visibility.Hidden;
                Slot3Xbtn.Visibility = Visibility.Visible;
                Slot3Color.Background = brush;
                brush3 = brush; //Store slot3 brush color 
                strColor3 = Color;
                iAdv = Convert.ToUInt32(strColor3, 16);
                myRegistry.Write("Mode2S", "Color3", iAdv);
                Slot3Color.Visibility = Visibility.Visible;
                Slot4Add.IsEnabled = true;
                DrawActiveOntoBtn(Slot4Add);
                ImportSvc.CallThread();
            }
            else if (this.bSlot4 == true)
            {
                Slot4Add.Visibility = Visibility.Hidden;
                Slot4Xbtn.Visibility = Visibility.Visible;
                Slot4Color.Background = brush;
                brush4 = brush; //Store slot4 brush color
                strColor4 = Color;
                iAdv = Convert.ToUInt32(strColor4, 16);
                myRegistry.Write("Mode2S", "Color4", iAdv);
                Slot4Color.Visibility = Visibility.Visible;
                Slot4Add.IsEnabled = true;
                ImportSvc.CallThread();
            }
        }

        #region "Slot1 X btn control"
        /// <summary>
        /// Removes slot 1 and closes the gap: later slots move down one place in the registry and
        /// then in the UI, and the last filled slot becomes empty.
        /// </summary>
        private void Slot1Xbtn_click(object sender, RoutedEventArgs e)
        {

            #region "To delete Registry and restore layered."
            // The registry shift goes upward from Color2 to Color4: each source is read, written
            // one index lower, then deleted. Moving Color2 before Color3 keeps Color2 from being
            // overwritten before it has moved. Only the last six characters of each stored string
            // are parsed as hex, so each stored string needs at least six characters; a value
            // ending in FF3200 becomes 16,724,480.
            myRegistry.DeleteKey("Color1", "Mode2S");
            string strVal;
            strVal = myRegistry.Read("Color2", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                strVal = strVal.Substring(strVal.Length - 6);
                iAdv = Convert.ToUInt32(strVal, 16);
                myRegistry.Write("Mode2S", "Color1", iAdv);
                strVal = null;
                myRegistry.DeleteKey("Color2", "Mode2S");
                myRegistry.RawValue = null;
            }
            strVal = myRegistry.Read("Color3", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                strVal = strVal.Substring(strVal.Length - 6);
                iAdv = Convert.ToUInt32(strVal, 16);
                myRegistry.Write("Mode2S", "Color2", iAdv);
                strVal = null;
                myRegistry.DeleteKey("Color3", "Mode2S");
                myRegistry.RawValue = null;
            }
            strVal = myRegistry.Read("Color4", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                strVal = strVal.Substring(strVal.Length - 6);
                iAdv = Convert.ToUInt32(strVal, 16);
                myRegistry.Write("Mode2S", "Color3", iAdv);
                strVal = null;
                myRegistry.DeleteKey("Color4", "Mode2S");
                myRegistry.RawValue = null;
            }
            #endregion
            Slot1Xbtn.Focusable = false;

            // UI shift: slot 2's colour is redrawn into slot 1 with bSlot1 raised, and
            // DrawBrush4Slot rewrites Color1 with the value already moved above. Slot 2 is then
            // emptied, and the same move repeats for slot 3 and slot 4 if they are filled.
            if (brush2 != null)
            {
                bSlot2 = false;
                bSlot1 = true;
                brush1 = brush2;
                brush2 = null;
                strColor1 = strColor2;
                DrawBrush4Slot(brush1, strColor1);
                CloseBtnControl(Slot2Add, Slot2Color);
                ChkBtnColor(brush1); //Focus onto current brush.
                Slot2Xbtn.Visibility = Visibility.Hidden;

                // Slot 3 moves into slot 2. Whether slot 4 also moves decides which flag is left
                // raised, and ActiveBtnContrl sets the add buttons from that flag.
                if (brush3 != null)
                {

                    bSlot1 = false;
                    bSlot2 = true;
                    brush2 = brush3;
                    strColor2 = strColor3;
                    brush3 = null;
                    DrawBrush4Slot(brush2, strColor2);
                    ChkBtnColor(brush2); //Focus onto current brush.
                    // With no slot 4, slot 3 is emptied and slot 4's add button disabled, since
                    // slot 3 is now the first empty slot.
                    if (brush4 == null)
                    {
                        CloseBtnControl(Slot3Add, Slot3Color);
                        Slot3Xbtn.Visibility = Visibility.Hidden;
                        Slot3Add.Focusable = false;
                        DrawInActiveOntoBtn(Slot4Add);

                    }
                    else if (brush4 != null)
                    {

                        // Slot 4 moves into slot 3 and slot 4 is emptied. Its add button is drawn
                        // inactive here, and ActiveBtnContrl then enables it again because bSlot3
                        // is raised.
                        bSlot2 = false;
                        bSlot3 = true;
                        brush3 = brush4;
                        brush4 = null;
                        strColor3 = strColor4;
                        DrawBrush4Slot(brush3, strColor3);
                        ChkBtnColor(brush3);//Focus onto current brush.
                        CloseBtnControl(Slot4Add, Slot4Color);
                        Slot4Xbtn.Visibility = Visibility.Hidden;
                        Slot4Add.Focusable = false;
                        DrawInActiveOntoBtn(Slot4Add);
                    }
                    ActiveBtnContrl();
                }
                else if (brush3 == null)
                {
                    // Only slot 2 was filled. After its move into slot 1, slot 2 is emptied and
                    // slot 3's add button disabled; DrawBrush4Slot has already enabled slot 2's
                    // add button as the next target.
                    CloseBtnControl(Slot2Add, Slot2Color);
                    Slot2Xbtn.Visibility = Visibility.Hidden;
                    Slot3Add.IsEnabled = false;
                    DrawInActiveOntoBtn(Slot3Add);
                    this.ClearCheck();
                    ChkBtnColor(brush1); //Focus onto current brush.
                    FocusManager.SetFocusedElement(this, null);
                }


            }
            else if (brush2 == null)
            {
                // Slot 1 was the only filled slot: it is emptied and slot 2's add button disabled,
                // so slot 1 is the only one that can be filled next.
                bSlot2 = false;
                bSlot1 = true;
                CloseBtnControl(Slot1Add, Slot1Color);
                Slot1Xbtn.Visibility = Visibility.Hidden;
                Slot2Add.IsEnabled = false;
                DrawInActiveOntoBtn(Slot2Add);
                this.ClearCheck();
                FocusManager.SetFocusedElement(this, null);
            }
            // All target flags are cleared, so a swatch click fills nothing until an add button is
            // pressed; the service is then called for the final registry state.
            bSlot1 = false;
            bSlot3 = false;
            bSlot4 = false;
            bSlot2 = false;
            ImportSvc.CallThread();
        }
        #endregion
        #region "Slot2 X btn control"
        /// <summary>
        /// Removes slot 2 and shifts slots 3 and 4 down one place, first in the registry and then
        /// in the UI, in the same order as the slot 1 handler.
        /// </summary>
        private void Slot2Xbtn_click(object sender, RoutedEventArgs e)
        {
            myRegistry.DeleteKey("Color2", "Mode2S");
            string strVal;
            strVal = myRegistry.Read("Color3", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                strVal = strVal.Substring(strVal.Length - 6);
                iAdv = Convert.ToUInt32(strVal, 16);
                myRegistry.Write("Mode2S", "Color2", iAdv);
                strVal = null;
                myRegistry.DeleteKey("Color3", "Mode2S");
                myRegistry.RawValue = null;
            }
            strVal = myRegistry.Read("Color4", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                strVal = strVal.Substring(strVal.Length - 6);
                iAdv = Convert.ToUInt32(strVal, 16);
                myRegistry.Write("Mode2S", "Color3", iAdv);
                strVal = null;
                myRegistry.DeleteKey("Color4", "Mode2S");
                myRegistry.RawValue = null;
            }
            // The X button is made unfocusable only while it has focus or is being pressed.
            if (Slot2Xbtn.IsFocused == true || Slot2Xbtn.IsPressed == true)
            {
                Slot2Xbtn.Focusable = false;
            }
            if (brush3 != null)
            {
                bSlot3 = false;
                bSlot2 = true;
                brush2 = brush3;
                brush3 = null;
                strColor2 = strColor3;
                // strColor2 already equals strColor3 here, so slot 2 receives slot 3's saved
                // string.
                DrawBrush4Slot(brush2, strColor3);
                ChkBtnColor(brush2);//Focus onto current brush.
                if (brush4 == null)
                {
                    CloseBtnControl(Slot3Add, Slot3Color);
                    Slot3Xbtn.Visibility = Visibility.Hidden;
                    Slot3Add.Focusable = false;
                    // brush3 was set to null above, so this call matches no brush and leaves the
                    // mark set by the previous ChkBtnColor.
                    ChkBtnColor(brush3); //Focus onto current brush.
                    DrawInActiveOntoBtn(Slot4Add);
                }
                else if (brush4 != null)
                {
                    bSlot2 = false;
                    bSlot3 = true;
                    brush3 = brush4;
                    brush4 = null;
                    strColor3 = strColor4;
                    DrawBrush4Slot(brush3, strColor3);
                    ChkBtnColor(brush3);//Focus onto current brush.
                    CloseBtnControl(Slot4Add, Slot4Color);
                    Slot4Xbtn.Visibility = Visibility.Hidden;
                    Slot4Add.Focusable = false;
                    DrawInActiveOntoBtn(Slot4Add);
                }
                ActiveBtnContrl();
            }
            else if (brush3 == null)
            {
                // brush3 is null in this branch, so this clears brush2. Slot 2 is emptied and the
                // check mark moves to slot 1's colour.
                brush2 = brush3;
                CloseBtnControl(Slot2Add, Slot2Color);
                Slot2Xbtn.Visibility = Visibility.Hidden;
                Slot3Add.IsEnabled = false;
                DrawInActiveOntoBtn(Slot3Add);
                this.ClearCheck();
                ChkBtnColor(brush1); //Focus onto current brush.
                FocusManager.SetFocusedElement(this, null);
            }
            bSlot2 = false;
            bSlot3 = false;
            bSlot4 = false;
            bSlot1 = false;
            ImportSvc.CallThread();
        }
        #endregion
        #region "Slot3 Xbtn control"
        /// <summary>
        /// Removes slot 3: Color4 moves to Color3 in the registry. In the UI, slot 4 moves into
        /// slot 3, or, if slot 4 is empty, slot 3 is emptied and slot 4's add button disabled.
        /// </summary>
        private void Slot3Xbtn_click(object sender, RoutedEventArgs e)
        {
            myRegistry.DeleteKey("Color3", "Mode2S");
            string strVal;
            strVal = myRegistry.Read("Color4", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                strVal = strVal.Substring(strVal.Length - 6);
                iAdv = Convert.ToUInt32(strVal, 16);
                myRegistry.Write("Mode2S", "Color3", iAdv);
                strVal = null;
                myRegistry.DeleteKey("Color4", "Mode2S");
                myRegistry.RawValue = null;
            }
            Slot3Xbtn.Focusable = false;
            if (brush4 != null)
            {
                bSlot4 = false;
                bSlot3 = true;
                brush3 = brush4;
                brush4 = null;
                strColor3 = strColor4;
                DrawBrush4Slot(brush3, strColor3);
                ChkBtnColor(brush3);//Focus onto current brush.
                CloseBtnControl(Slot4Add, Slot4Color);
                Slot4Xbtn.Visibility = Visibility.Hidden;
            }
            else if (brush4 == null)
            {
                // brush4 is null here, so this clears brush3; the check mark moves to slot 2's
                // colour.
                brush3 = brush4;
                CloseBtnControl(Slot3Add, Slot3Color);
                Slot3Xbtn.Visibility = Visibility.Hidden;
                Slot4Add.IsEnabled = false;
                DrawInActiveOntoBtn(Slot4Add);
                this.ClearCheck();
                ChkBtnColor(brush2); //Focus onto current brush.
                FocusManager.SetFocusedElement(this, null);
            }
            bSlot3 = false;
            bSlot2 = false;
            bSlot4 = false;
            bSlot1 = false;
            ImportSvc.CallThread();
        }
        #endregion
        #region "Slot4 Xbtn control"
        /// <summary>
        /// Removes the last slot directly. Nothing needs shifting, so the slot is emptied in the
        /// UI, the check mark moves to slot 3's colour, and Color4 is deleted before the service
        /// call.
        /// </summary>
        private void Slot4Xbtn_click(object sender, RoutedEventArgs e)
        {
            CloseBtnControl(Slot4Add, Slot4Color);
            Slot4Xbtn.Visibility = Visibility.Hidden;
            brush4 = null;
            this.ClearCheck();
            FocusManager.SetFocusedElement(this, null);
            ChkBtnColor(brush3); //Focus onto current brush.
            myRegistry.DeleteKey("Color4", "Mode2S");
            bSlot4 = false;
            bSlot3 = false;
            bSlot4 = false;
            bSlot2 = false;
            ImportSvc.CallThread();

        }
        #endregion

        /// <summary>
        /// Each swatch handler follows the same three steps: clear all check marks, check this
        /// swatch, then send its brush and hex string to DrawBrush4Slot. A slot is filled only if
        /// an add button has raised a target flag.
        /// </summary>
        private void btnRed(object sender, RoutedEventArgs e)
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(RedBtn);
            DrawBrush4Slot(this.Redbrush, strRed);

        }

        private void btnOrange(object sender, RoutedEventArgs e)
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(OrangeBtn);
            DrawBrush4Slot(this.Orangebrush, strOrg);

        }

        private void btnYellow(object sender, RoutedEventArgs e)
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(YellowBtn);
            DrawBrush4Slot(this.Yellowbrush, strYel);

        }

        private void btnPink(object sender, RoutedEventArgs e)
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(PinkBtn);
            DrawBrush4Slot(Pinkbrush, strPink);
        }

        private void btnPurple(object sender, RoutedEventArgs e)
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(PurpleBtn);
            DrawBrush4Slot(this.Purplebrush, strPurple);

        }

        private void btnBlue(object sender, RoutedEventArgs e)
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(BlueBtn);
            DrawBrush4Slot(Bluebrush, strBluebrush);

        }

        /// <summary>
        /// bWhite is raised only around DrawBitmapOntoBtn, so the white check image is used and the
        /// flag is down again before the slot is filled.
        /// </summary>
        private void btnWhite(object sender, RoutedEventArgs e)//RGB:255,255,255
        {
            this.bWhite = true;
            this.ClearCheck();
            DrawBitmapOntoBtn(WhiteBtn);
            this.bWhite = false;
            DrawBrush4Slot(Whitebrush, strWhitebrush);
        }

        /// <summary>
        /// The trailing comment gives the saved value as RGB; the on-screen MidGreybrush is a
        /// different grey.
        /// </summary>
        private void btnMidGrey(object sender, RoutedEventArgs e)//RGB: 51,51,51
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(MidGreyBtn);
            DrawBrush4Slot(MidGreybrush, strMidGreybrush);

        }

        private void btnDarkGrey(object sender, RoutedEventArgs e)//RGB: 12,12,12
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(DarkGreyBtn);
            DrawBrush4Slot(this.DarkGreybrush, strDarkGreybrush);

        }

        private void btnGreen(object sender, RoutedEventArgs e)//RGB: 0,255,0
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(GreenBtn);
            DrawBrush4Slot(Greenbrush, strGreenbrush);
        }

        private void btnTiffany(object sender, RoutedEventArgs e)
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(TiffanyBtn);
            DrawBrush4Slot(Tiffanybrush, strTiffany);
        }

        /// <summary>
        /// Same pattern as the other swatches, using the light blue brush and its hex string.
        /// </summary>
        private void btnLightBlue(object sender, RoutedEventArgs e)
        {
            this.ClearCheck();
            DrawBitmapOntoBtn(LightBlueBtn);
            DrawBrush4Slot(LightBlue, strLightBlue);
        }
    }

}
