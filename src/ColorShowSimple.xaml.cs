/*
 * Runs a borderless window where the user picks up to four colors into ordered slots and sets a
 * speed. Each color and speed change is written to the Mode2S registry subkey under the current
 * user, and ImportSvc.CallThread is called after each change. The constructor records mode 2 in
 * the CurrentMode subkey and builds a fixed palette of brushes. It then replays any stored Color1
 * to Color4 values through ChkRegColor and DrawBrush4Slot to rebuild the slots. The bSlot flags
 * pick the slot the next swatch click fills: the add buttons set them, and DrawBrush4Slot reads
 * them in slot order. Removing a slot shifts later colors down one place, first in the registry
 * and then in the UI, so filled slots stay contiguous from slot 1.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.ServiceProcess;
using Microsoft;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Management;
using System.Timers;
using System.Windows.Input.Manipulations;


namespace WpfApplication1
{
    /// <summary>
    /// Interaction logic for ColorShowSimple.xaml
    /// </summary>
    public partial class ColorShowSimple : Window
    {
        /// <summary>
        /// bWhite is raised only around DrawBitmapOntoBtn calls for the white swatch, so that call
        /// picks the alternate check image. bSlot1 to bSlot4 mark the slot DrawBrush4Slot fills; it
        /// tests them from 1 to 4, so the lowest set flag wins.
        /// </summary>
        bool bWhite, bSlot1, bSlot2, bSlot3, bSlot4;
        /// <summary>
        /// Brush currently held by each slot, or null when that slot is empty; the X button
        /// handlers test these to decide how many colors must shift down.
        /// </summary>
        System.Windows.Media.Brush brush1, brush2, brush3, brush4;
        /// <summary>
        /// Palette brushes, created once in the constructor. ChkBtnColor compares against these
        /// exact instances by reference, so a separately built brush of the same color would not
        /// match.
        /// </summary>
        System.Windows.Media.Brush Redbrush, Orangebrush, OrgYelbrush, Yellowbrush, Pinkbrush;
        System.Windows.Media.Brush Peachbrush, LightPeachbrush, MidYelbrush, Purplebrush, _2_3brush, _3_3brush, _4_3brush;
        System.Windows.Media.Brush _2_4brush, _3_4brush, Bluebrush, Whitebrush, LightGreybrush, MidGreybrush, DarkGreybrush, Greenbrush;
        /// <summary>
        /// Six-digit hex color codes paired with the palette brushes. ChkRegColor searches stored
        /// registry text for them, and DrawBrush4Slot parses them as base 16; for example, "E91503"
        /// becomes 0xE91503 = 15275267. Only strWhitebrush is lowercase, which is why ChkRegColor
        /// uppercases it before searching.
        /// </summary>
        string strRed = "E91503", strOrg = "E77B1F", strOrgYel = "E79D19", strYel = "E7E305", strPink = "E9058B", strPeach = "E9675F", strLightPeach = "D58759", strMidYel = "D5C705",
               strPurple = "790397", str_2_3 = "796185", str_3_3 = "A19973", str_4_3 = "A1A903", str_2_4brush = "037B97", str_3_4brush = "41AD6D", strBluebrush = "090397",
               strWhitebrush = "ffffff", strLightGreybrush = "BFBFBF", strMidGreybrush = "7F7F7F", strDarkGreybrush = "3F3F3F", strGreenbrush = "0DA907";
        /// <summary>
        /// Hex code of the color in each slot; these move together with brush1 to brush4 when slots
        /// shift.
        /// </summary>
        string strColor1, strColor2, strColor3, strColor4;
        /// <summary>
        /// Scratch value shared by the speed handler (the decimal slider value) and the color code
        /// (a parsed hex color) just before each registry write.
        /// </summary>
        uint iAdv;
        Microsoft.Win32.RegistryKey rMode;
        /// <summary>
        /// Registry helper. After each Read the code tests RawValue for null to learn whether the
        /// value existed, then sets RawValue back to null so the next test reflects only the next
        /// Read.
        /// </summary>
        ModifyRegistry myRegistry = new ModifyRegistry();
        Microsoft.Win32.RegistryKey baseRegistryKey = Registry.CurrentUser;

        /// <summary>
        /// Positions the window and records mode 2, then builds the palette. It then either
        /// rebuilds the slots and speed from Mode2S or, when that key is missing, seeds Mode2S with
        /// one color and speed 10.
        /// </summary>
        public ColorShowSimple()
        {
            InitializeComponent();

            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double screenHeight = SystemParameters.PrimaryScreenHeight;
            double windowWidth = this.Width;
            double windowHeight = this.Height;
            // Centers the window horizontally and puts its top edge 680 units above the screen
            // bottom; for example, a 1920x1080 screen with a 400-wide window gives Left 760 and
            // Top 400.
            Left = (screenWidth / 2) - (windowWidth / 2);
            Top = screenHeight - 680;

            System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
            //This key it will be created even if you don't have administrative permissions.
            //If it doesn't exist it will be created or you will receive an exception
            string subKey = @"SOFTWARE\IXVEVO\HPLighting\CurrentMode";
            // CreateSubKey opens the subkey if it exists or creates it, and returns a writable key
            // either way, so the Mode write below also works on the first run.
            rMode = baseRegistryKey.CreateSubKey(subKey);

            // Stores 2 as a DWORD named Mode, then closes the handle because it is not used again.
            rMode.SetValue("Mode", 2, RegistryValueKind.DWord);
            rMode.Close();

            // Each string is #AARRGGBB with full alpha, and its RGB part matches the paired str
            // field, so each brush and its code stay in step. White uses the short #RRGGBB form,
            // which the converter reads as opaque.
            Orangebrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFE77B1F");
            Redbrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFE91503");
            OrgYelbrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFE79D19");
            Yellowbrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFE7E305");
            Pinkbrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFE9058B");
            Peachbrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFE9675F");
            LightPeachbrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFD58759");
            MidYelbrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFD5C705");
            Purplebrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FF790397");
            _2_3brush = (System.Windows.Media.Brush)bc.ConvertFrom("#FF796185");
            _3_3brush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFA19973");
            _4_3brush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFA1A903");
            _2_4brush = (System.Windows.Media.Brush)bc.ConvertFrom("#FF037B97");
            _3_4brush = (System.Windows.Media.Brush)bc.ConvertFrom("#FF41AD6D");
            Bluebrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FF090397");
            Whitebrush = (System.Windows.Media.Brush)bc.ConvertFrom("#ffffff");
            LightGreybrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FFBFBFBF");
            MidGreybrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FF7F7F7F");
            DarkGreybrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FF3F3F3F");
            Greenbrush = (System.Windows.Media.Brush)bc.ConvertFrom("#FF0DA907");

            // Check if Mode 2s Key exist
            using (RegistryKey mode2S = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\IXVEVO\HPLighting\Mode2S"))
            if (mode2S != null)
            {
                // Read from Register and set Swatch accordingly
                string cKey = myRegistry.Read("Color1", "Mode2S");
                // The value is used only when RawValue shows that Color1 exists, since ChkRegColor
                // calls ToUpper on cKey.
                if (myRegistry.RawValue != null)
                {
                    // Expend the Color Expender
                    ColorExpander.IsExpanded = true;
                    ColorExpander.IsEnabled = true;
                    // With bSlot1 raised, the DrawBrush4Slot call reached through ChkRegColor
                    // fills slot 1, writes Color1 again and enables the slot 2 add button.
                    bSlot1 = true;
                    ChkRegColor(cKey);
                    //Reset the Slot flag so it won't create any problem in the future
                    //if user actually delete it themselves
                    bSlot1 = false;
                    myRegistry.RawValue = null;
                    cKey = null;
                }
                // Color2 to Color4 are replayed the same way, each raising only its own flag. Slot
                // 1's flag was already lowered, so DrawBrush4Slot fills the intended slot. A
                // missing ColorN is skipped, leaving that slot empty.
                cKey = myRegistry.Read("Color2", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    bSlot2 = true;
                    ChkRegColor(cKey);
                    bSlot2 = false;
                    myRegistry.RawValue = null;
                    cKey = null;
                }
                cKey = myRegistry.Read("Color3", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    bSlot3 = true;
                    ChkRegColor(cKey);
                    bSlot3 = false;
                    myRegistry.RawValue = null;
                    cKey = null;
                }
                cKey = myRegistry.Read("Color4", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    bSlot4 = true;
                    ChkRegColor(cKey);
                    bSlot4 = false;
                    myRegistry.RawValue = null;
                    cKey = null;
                }
                cKey = myRegistry.Read("Speed", "Mode2S");
                if (myRegistry.RawValue != null)
                {
                    // Dword holds the numeric Speed from the last Read and becomes the slider
                    // position.
                    SecSlider.Value = myRegistry.Dword;
                    myRegistry.RawValue = null;
                    cKey = null;                   
                }

                // Called once, after all stored values have been replayed.
                ImportSvc.CallThread();
            }
            else
            {
                // With no Mode2S key, only the registry is seeded: Color1 gets 0xE91503, the same
                // code as strRed, and Speed gets 10. No slot is drawn on this pass.
                myRegistry.Write("Mode2S", "Color1", 0xE91503);
                myRegistry.Write("Mode2S", "Speed", 10);
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user move the window by dragging with the left mouse button pressed
            // anywhere on it.
            this.DragMove();
        }

        // Close Modal Window
        private void btnClose(object sender, RoutedEventArgs e)
       {
            this.Close();
        }

        /// <summary>
        /// Opens the advanced color window, then closes this one. Under the default shutdown mode,
        /// showing the new window first keeps the application from exiting when this one closes.
        /// </summary>
        private void btnAdv(object sender, RoutedEventArgs e)
        {
            ColorShowAdv windowAdv = new ColorShowAdv();

            windowAdv.Show();
            this.Close();
        }

        private void btnMinimize(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes 0, 2 and 3 each open another mode window and close this one. Index 1, or any
            // other index, does nothing and leaves this window open.
            int i = this.ComboBox.SelectedIndex;
            if (i == 0)
            {
                SingleSimpleV3 windowSingle = new SingleSimpleV3();
                windowSingle.Show();
                this.Close();
            }
            else if (i == 2)
            {
                CpuTemp windowCpu = new CpuTemp();
                windowCpu.Show();
                this.Close();
            }
            else if (i == 3)
            {
                OffMode windowOff = new OffMode();
                windowOff.Show();
                this.Close();
            }
        }

        private void Slot1Add_Click(object sender, RoutedEventArgs e)
        {
            // Opens the swatch panel and targets slot 1 for the next swatch click.
            ColorExpander.IsExpanded = true;
            ColorExpander.IsEnabled = true;
            bSlot1 = true;
        }

        private void SpeedValuechanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value goes through a decimal string into a uint. Before the window has
            // loaded, a value of 10 loads the stored Speed into the slider instead of saving 10;
            // if no stored Speed exists, nothing is written. Any other case saves the value and
            // calls CallThread; for example, 10 after load takes the else branch and writes 10.
            string text = (sender as Slider).Value.ToString();
            iAdv = System.Convert.ToUInt32(text, 10);
            if (iAdv == 10 && !IsLoaded)
            {
                using (RegistryKey mode2S = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\IXVEVO\HPLighting\Mode2S"))
                if (mode2S != null)
                {
                    string cKey = myRegistry.Read("Speed", "Mode2S");
                    if (myRegistry.RawValue != null)
                    {
                        SecSlider.Value = myRegistry.Dword;
                        myRegistry.RawValue = null;
                        cKey = null;
                        return;
                    }
                }
            }
            else
            {
                myRegistry.Write("Mode2S", "Speed", iAdv);
                ImportSvc.CallThread();
            }

        }

        private void Slot2Add_Click(object sender, RoutedEventArgs e)
        {
            // Removes every swatch check so no color appears chosen for the new slot, then moves
            // the target from slot 1 to slot 2. Only the previous slot's flag is lowered.
            ClearCheck();
            bSlot1 = false;
            bSlot2 = true;
        }

        private void Slot3Add_Click(object sender, RoutedEventArgs e)
        {
            // Moves the target from slot 2 to slot 3, clearing the swatch checks first.
            ClearCheck();
            bSlot2 = false;
            bSlot3 = true;
        }

        private void Slot4Add_Click(object sender, RoutedEventArgs e)
        {
            // Moves the target from slot 3 to slot 4, clearing the swatch checks first.
            ClearCheck();
            bSlot3 = false;
            bSlot4 = true;
        }

        /// <summary>
        /// Starts CallSvc.exe with argument 3, without the shell and without a console window, and
        /// returns right after starting it without waiting.
        /// </summary>
        private void CallSVC()
        {
            // Call Color Svc process as user level
            var proc = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    UseShellExecute = false,
                    FileName = "CallSvc.exe",
                    Arguments = "3",
                    CreateNoWindow = true,
                }
            };
            proc.Start();

        }

        /// <summary>
        /// Finds which palette color the stored registry text contains by searching the uppercased
        /// text for each hex code in a fixed order. The first match goes to DrawBrush4Slot, which
        /// fills the slot chosen by the bSlot flags. Text that contains none of the codes changes
        /// nothing. For example, text ending in E91503 fails the orange test and matches red.
        /// </summary>
        private void ChkRegColor(string cKey)
        {
            if (cKey.ToUpper().IndexOf(strOrg) != -1)
            {
                DrawBrush4Slot(Orangebrush, strOrg);
            }
            else if (cKey.ToUpper().IndexOf(strRed) != -1)
            {
                DrawBrush4Slot(Redbrush, strRed);
            }
            else if (cKey.ToUpper().IndexOf(strOrgYel) != -1)
            {
                DrawBrush4Slot(OrgYelbrush, strOrgYel);
            }
            else if (cKey.ToUpper().IndexOf(strYel) != -1)
            {
                DrawBrush4Slot(Yellowbrush, strYel);
            }
            else if (cKey.ToUpper().IndexOf(strPink) != -1)
            {
                DrawBrush4Slot(Pinkbrush, strPink);
            }
            else if (cKey.ToUpper().IndexOf(strPeach) != -1)
            {
                DrawBrush4Slot(Peachbrush, strPeach);
            }
            else if (cKey.ToUpper().IndexOf(strLightPeach) != -1)
            {
                DrawBrush4Slot(LightPeachbrush, strLightPeach);
            }
            else if (cKey.ToUpper().IndexOf(strMidYel) != -1)
            {
                DrawBrush4Slot(MidYelbrush, strMidYel);
            }
            else if (cKey.ToUpper().IndexOf(strPurple) != -1)
            {
                DrawBrush4Slot(Purplebrush, strPurple);
            }
            else if (cKey.ToUpper().IndexOf(str_2_3) != -1)
            {
                DrawBrush4Slot(_2_3brush, str_2_3);
            }
            else if (cKey.ToUpper().IndexOf(str_3_3) != -1)
            {
                DrawBrush4Slot(_3_3brush, str_3_3);
            }
            else if (cKey.ToUpper().IndexOf(str_4_3) != -1)
            {
                DrawBrush4Slot(_4_3brush, str_4_3);
            }
            else if (cKey.ToUpper().IndexOf(str_2_4brush) != -1)
            {
                DrawBrush4Slot(_2_4brush, str_2_4brush);
            }
            else if (cKey.ToUpper().IndexOf(str_3_4brush) != -1)
            {
                DrawBrush4Slot(_3_4brush, str_3_4brush);
            }
            else if (cKey.ToUpper().IndexOf(strBluebrush) != -1)
            {
                DrawBrush4Slot(Bluebrush, strBluebrush);
            }
            else if (cKey.ToUpper().IndexOf(strWhitebrush.ToUpper()) != -1)
            {
                // strWhitebrush is lowercase, so it is uppercased above to compare against the
                // uppercased key.
                bWhite = true;
                DrawBrush4Slot(Whitebrush, strWhitebrush);
                bWhite = false;
            }
            else if (cKey.ToUpper().IndexOf(strLightGreybrush) != -1)
            {
                DrawBrush4Slot(LightGreybrush, strLightGreybrush);
            }
            else if (cKey.ToUpper().IndexOf(strMidGreybrush) != -1)
            {
                DrawBrush4Slot(MidGreybrush, strMidGreybrush);
            }
            else if (cKey.ToUpper().IndexOf(strDarkGreybrush) != -1)
            {
                DrawBrush4Slot(DarkGreybrush, strDarkGreybrush);
            }
            else if (cKey.ToUpper().IndexOf(strGreenbrush) != -1)
            {
                DrawBrush4Slot(Greenbrush, strGreenbrush);
            }
        }

        /// <summary>
        /// Removes the check image from all twenty swatch buttons by setting their Content to null.
        /// </summary>
        private void ClearCheck()
        {
            // Clear the Check Mark of the Swatch before executing
            RedBtn.Content = null;
            OrangeBtn.Content = null;
            OrgYelBtn.Content = null;
            YellowBtn.Content = null;
            PinkBtn.Content = null;
            PeachBtn.Content = null;
            LightPeachBtn.Content = null;
            MidYelBtn.Content = null;
            PurpleBtn.Content = null;
            _2_3Btn.Content = null;
            _3_3Btn.Content = null;
            _4_3Btn.Content = null;
            BlueBtn.Content = null;
            _2_4Btn.Content = null;
            _3_4Btn.Content = null;
            GreenBtn.Content = null;
            WhiteBtn.Content = null;
            LightGreyBtn.Content = null;
            MidGreyBtn.Content = null;
            DarkGreyBtn.Content = null;
        }

        /// <summary>
        /// Puts a 22x22 check image into the swatch button, replacing whatever content it had.
        /// bWhite selects the alternate image used on the white swatch.
        /// </summary>
        private void DrawBitmapOntoBtn(Button Btn)
        {
            System.Windows.Controls.Image activeimage = new System.Windows.Controls.Image();
            activeimage.Width = 22;
            activeimage.Height = 22;
            if (bWhite)
            {
                activeimage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/VIKI_UI_Mode-1_simple_v2_Images/Active state for swatches.png"));
            }
            else
            {
                activeimage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/VIKI_UI_Mode-1_simple_v2_Images/Vector Smart Object1.png"));
            }
            Btn.Content = activeimage;
            activeimage = null;
        }

        private void DrawXBbtn(Button btn)
        {
            // Builds a 10x10 image and sets it as the button's content.
            System.Windows.Controls.Image Xbtnimage = new System.Windows.Controls.Image();
            Xbtnimage.Height = 10;
            Xbtnimage.Width = 10;
            Xbtnimage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/VIKI_UI_Mode-2_simple_v2_Images/Vector Smart Object copy 3.png"));
            btn.Content = Xbtnimage;
            Xbtnimage = null;
        }

        /// <summary>
        /// Shows the 51x51 active add image and enables the button, so the user can target that
        /// slot next.
        /// </summary>
        private void DrawActiveOntoBtn(Button Btn)
        {
            System.Windows.Controls.Image activeimage = new System.Windows.Controls.Image();
            activeimage.Height = 51;
            activeimage.Width = 51;
            activeimage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/VIKI_UI_Mode-2_simple_v2_Images/AddActive.png"));
            Btn.Content = activeimage;
            activeimage = null;
            Btn.IsEnabled = true;
        }

        /// <summary>
        /// Shows the 51x51 inactive add image and disables the button, so that slot cannot be
        /// targeted.
        /// </summary>
        private void DrawInActiveOntoBtn(Button Btn)
        {
            System.Windows.Controls.Image activeimage = new System.Windows.Controls.Image();
            activeimage.Height = 51;
            activeimage.Width = 51;
            activeimage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/VIKI_UI_Mode-2_simple_v2_Images/AddInActive.png"));
            Btn.Content = activeimage;
            activeimage = null;
            Btn.IsEnabled = false;
        }

        /// <summary>
        /// Moves the check mark to the swatch whose palette brush is this exact instance. A brush
        /// that is not in the palette, including null, leaves the existing marks as they are.
        /// </summary>
        private void ChkBtnColor(System.Windows.Media.Brush brush)
        {
            // Depend on the Slot Selection and the Color, perform proper button highlight
            if (brush == Redbrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(RedBtn);        
            }
            else if (brush == Orangebrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(OrangeBtn);
            }
            else if (brush == OrgYelbrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(OrgYelBtn);
            }
            else if (brush == Yellowbrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(YellowBtn);
            }
            else if (brush == Pinkbrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(PinkBtn);
            }
            else if (brush == Peachbrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(PeachBtn);
            }
            else if (brush == LightPeachbrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(LightPeachBtn);
            }
            else if (brush == MidYelbrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(MidYelBtn);
            }
            else if (brush == Purplebrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(PurpleBtn);
            }
            else if (brush == _2_3brush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(_2_3Btn);
            }
            else if (brush == _3_3brush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(_3_3Btn);
            }
            else if (brush == _4_3brush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(_4_3Btn);
            }
            else if (brush == _2_4brush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(_2_4Btn);
            }
            else if (brush == _3_4brush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(_3_4Btn);
            }
            else if (brush == Bluebrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(BlueBtn);
            }
            else if (brush == Whitebrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(WhiteBtn);
            }
            else if (brush == LightGreybrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(LightGreyBtn);
            }
            else if (brush == MidGreybrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(MidGreyBtn);
            }
            else if (brush == DarkGreybrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(DarkGreyBtn);
            }
            else if (brush == Greenbrush)
            {
                ClearCheck();
                DrawBitmapOntoBtn(GreenBtn);
            }
        }
        /// <summary>
        /// Sets the add buttons after a removal has shifted colors down. If slot 2 is now the last
        /// filled slot, slot 3's add button becomes active and slot 4's inactive; if slot 3 is
        /// last, slot 4's becomes active. Nothing happens while bSlot1 is set.
        /// </summary>
        private void ActiveBtnContrl()
        {
            if (!bSlot1)
            {
                if (bSlot2)
                {
                    DrawActiveOntoBtn(Slot3Add);
                    DrawInActiveOntoBtn(Slot4Add);
                }
                else if (bSlot3)
                {
                    DrawActiveOntoBtn(Slot4Add);
                }
            }
        }
        /// <summary>
        /// Returns a slot to its empty look: the color block is cleared and hidden, and the add
        /// button is shown. Callers hide the X button themselves.
        /// </summary>
        private void CloseBtnControl(Button btn, TextBlock block)
        {
            block.Background = null;
            block.Visibility = System.Windows.Visibility.Hidden;
            btn.Visibility = System.Windows.Visibility.Visible;

        }
        /// <summary>
        /// Fills the targeted slot: it hides the slot's add button, shows its X button, stores the
        /// brush and hex code, and writes the parsed color to ColorN in Mode2S. It then shows the
        /// color block, enables the next slot's add button and calls CallThread. If no bSlot flag
        /// is set, it does nothing. For example, with bSlot2 set and "0DA907", Color2 becomes
        /// 0x0DA907 = 895239.
        /// </summary>
        private void DrawBrush4Slot(System.Windows.Media.Brush brush, string Color)
        {
            // Perform various operation depend on the slot select
            if (bSlot1)
            {
                
                Slot1Add.Visibility = System.Windows.Visibility.Hidden;
                Slot1Xbtn.Visibility = System.Windows.Visibility.Visible;
                brush1 = brush;
                strColor1 = Color;
                iAdv = System.Convert.ToUInt32(strColor1, 16);
                myRegistry.Write("Mode2S", "Color1", iAdv);
                Slot1Color.Background = brush;
                Slot1Color.Visibility = System.Windows.Visibility.Visible;
                Slot2Add.IsEnabled = true;
                DrawActiveOntoBtn(Slot2Add);
                ImportSvc.CallThread();
            }
            else if (bSlot2)
            {
                Slot2Add.Visibility = System.Windows.Visibility.Hidden;
                Slot2Xbtn.Visibility = System.Windows.Visibility.Visible;
                Slot2Xbtn.IsEnabled= true;
                Slot2Color.Background = brush;
                brush2 = brush;
                strColor2 = Color;
                iAdv = System.Convert.ToUInt32(strColor2, 16);
                myRegistry.Write("Mode2S", "Color2", iAdv);
                Slot2Color.Visibility = System.Windows.Visibility.Visible;
                Slot3Add.IsEnabled = true;
                DrawActiveOntoBtn(Slot3Add);
                ImportSvc.CallThread();
            }
            else if (bSlot3)
            {
                Slot3Add.Visibility = System.Windows.Visibility.Hidden;
                Slot3Xbtn.Visibility = System.Windows.Visibility.Visible;
                Slot3Color.Background = brush;
                brush3 = brush;
                strColor3 = Color;
                iAdv = System.Convert.ToUInt32(strColor3, 16);
                myRegistry.Write("Mode2S", "Color3", iAdv);
                Slot3Color.Visibility = System.Windows.Visibility.Visible;
                Slot4Add.IsEnabled = true;
                DrawActiveOntoBtn(Slot4Add);
                ImportSvc.CallThread();
            }
            else if (bSlot4)
            {
                // Slot 4 has no next slot to activate, so this branch enables only its own add
                // button, which stays hidden.
                Slot4Add.Visibility = System.Windows.Visibility.Hidden;
                Slot4Xbtn.Visibility = System.Windows.Visibility.Visible;
                Slot4Color.Background = brush;
                brush4 = brush;
                strColor4 = Color;
                iAdv = System.Convert.ToUInt32(strColor4, 16);
                myRegistry.Write("Mode2S", "Color4", iAdv);
                Slot4Color.Visibility = System.Windows.Visibility.Visible;
                Slot4Add.IsEnabled = true;
                ImportSvc.CallThread();
            }

        }


        /// <summary>
        /// Removes slot 1 and moves slots 2 to 4 down one place. The registry is shifted first,
        /// reading Color2, Color3 and Color4 in that order, so each value lands in the name just
        /// freed before that name is read. The UI is then rebuilt from brush2 to brush4 by
        /// retargeting the bSlot flags and redrawing through DrawBrush4Slot, which writes the same
        /// colors again.
        /// </summary>
        private void Slot1Xbtn_click(object sender, System.Windows.RoutedEventArgs e)
        {
            string cKey;
            // Delete the Key for Reg Write
            myRegistry.DeleteKey("Color1", "Mode2S");

            // Re-arrange the Color Slot if any other slot is filled
            cKey = myRegistry.Read("Color2", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                // The stored text must end in the color's six hex digits; for example, text ending
                // in E91503 parses to 15275267 and is written one slot lower.
                cKey = cKey.Substring(cKey.Length - 6);
                iAdv = System.Convert.ToUInt32(cKey, 16);
                myRegistry.Write("Mode2S", "Color1", iAdv);

                cKey = null;
                myRegistry.DeleteKey("Color2", "Mode2S");
                myRegistry.RawValue = null;

            }
            cKey = myRegistry.Read("Color3", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                cKey = cKey.Substring(cKey.Length - 6);
                iAdv = System.Convert.ToUInt32(cKey, 16);
                myRegistry.Write("Mode2S", "Color2", iAdv);

                cKey = null;
                myRegistry.DeleteKey("Color3", "Mode2S");
                myRegistry.RawValue = null;
            }

            cKey = myRegistry.Read("Color4", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                cKey = cKey.Substring(cKey.Length - 6);
                iAdv = System.Convert.ToUInt32(cKey, 16);
                myRegistry.Write("Mode2S", "Color3", iAdv);

                cKey = null;
                myRegistry.DeleteKey("Color4", "Mode2S");
                myRegistry.RawValue = null;
            }


            // Perform GUI From 2nd Slot To 4th Slot
            Slot1Xbtn.Focusable = false;

            // Slot 2 held a color, so it is redrawn into slot 1 and slot 2 is emptied. The same
            // step repeats for slots 3 and 4 when they are filled.
            if (brush2 != null)
            {
                bSlot2 = false;
                bSlot1 = true;
                brush1 = brush2;
                brush2 = null;
                strColor1 = strColor2;                
                DrawBrush4Slot(brush1, strColor1);
                CloseBtnControl(Slot2Add, Slot2Color);
                ChkBtnColor(brush1);
                Slot2Xbtn.Visibility = System.Windows.Visibility.Hidden;

                // Slot 3 moves into slot 2. If slot 4 was empty, slot 3 is emptied; otherwise slot
                // 4 moves into slot 3 and slot 4 is emptied.
                if (brush3 != null)
                {
                    bSlot1 = false;
                    bSlot2 = true;
                    brush2 = brush3;
                    strColor2 = strColor3;
                    brush3 = null;                  
                    DrawBrush4Slot(brush2, strColor2);
                    ChkBtnColor(brush2);
                    if (brush4 == null)
                    {
                        CloseBtnControl(Slot3Add, Slot3Color);
                        Slot3Xbtn.Visibility = System.Windows.Visibility.Hidden;
                        Slot3Add.Focusable = false;
                    }
                    else if (brush4 != null)
                    {
                        bSlot2 = false;
                        bSlot3 = true;
                        brush3 = brush4;
                        brush4 = null;
                        strColor3 = strColor4;
                        DrawBrush4Slot(brush3, strColor3);
                        ChkBtnColor(brush3);
                        CloseBtnControl(Slot4Add, Slot4Color);
                        Slot4Xbtn.Visibility = System.Windows.Visibility.Hidden;
                        Slot4Add.Focusable= false;
                    }
                    // The flags now name the last filled slot, so ActiveBtnContrl activates the
                    // add button just after it.
                    ActiveBtnContrl();
                }
                else if (brush3 == null)
                {
                    // Only one color remains, now in slot 1: slot 2 is emptied and slot 3's add
                    // button is disabled. bSlot1 stays set, so a swatch click replaces slot 1's
                    // color until Slot2Add is clicked.
                    CloseBtnControl(Slot2Add, Slot2Color);
                    Slot2Xbtn.Visibility = System.Windows.Visibility.Hidden;
                    Slot3Add.IsEnabled = false;
                    DrawInActiveOntoBtn(Slot3Add);
                    ClearCheck();
                    FocusManager.SetFocusedElement(this, null);

                }
            }
            else if (brush2 == null)
                {
                    // No color remains. Slot 1 returns to its empty look, slot 2's add button is
                    // disabled, and bSlot1 is set so the next swatch click fills slot 1 again.
                    bSlot2 = false;
                    bSlot1 = true;
                    CloseBtnControl(Slot1Add, Slot1Color);
                    Slot1Xbtn.Visibility = System.Windows.Visibility.Hidden;
                    Slot2Add.IsEnabled = false;
                    DrawInActiveOntoBtn(Slot2Add);
                    ClearCheck();
                    FocusManager.SetFocusedElement(this, null);
                }
        
            // Called once more after the shift, in addition to the calls made inside
            // DrawBrush4Slot.
            ImportSvc.CallThread();

        }

        /// <summary>
        /// Removes slot 2 with the same shifting as Slot1Xbtn_click: in the registry Color3 and
        /// Color4 move to Color2 and Color3, then brush3 and brush4 move down in the UI.
        /// </summary>
        private void Slot2Xbtn_click(object sender, System.Windows.RoutedEventArgs e)
        {
            string cKey;
            // Delete the Key for Reg Write
            myRegistry.DeleteKey("Color2", "Mode2S");

            // Re-arrange the Color Slot if any other slot is filled
            cKey = myRegistry.Read("Color3", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                cKey = cKey.Substring(cKey.Length - 6);
                iAdv = System.Convert.ToUInt32(cKey, 16);
                myRegistry.Write("Mode2S", "Color2", iAdv);

                cKey = null;
                myRegistry.DeleteKey("Color3", "Mode2S");
                myRegistry.RawValue = null;
            }
            cKey = myRegistry.Read("Color4", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                cKey = cKey.Substring(cKey.Length - 6);
                iAdv = System.Convert.ToUInt32(cKey, 16);
                myRegistry.Write("Mode2S", "Color3", iAdv);

                cKey = null;
                myRegistry.DeleteKey("Color4", "Mode2S");
                myRegistry.RawValue = null;
            }

            // Perform GUI From 3rd Slot To 4th Slot
            if ((this.Slot2Xbtn.IsFocused) || (this.Slot2Xbtn.IsPressed))
            {
                Slot2Xbtn.Focusable = false;
            }

            // Slot 3 held a color, so it is redrawn into slot 2. Slot 4 then moves into slot 3 if
            // it is filled; otherwise slot 3 is emptied.
            if (brush3 != null)
            {
                bSlot3 = false;
                bSlot2 = true;
                brush2 = brush3;
                brush3 = null;
                strColor2 = strColor3;
                DrawBrush4Slot(brush2, strColor3);
                ChkBtnColor(brush2);
                if (brush4 == null)
                {
                    CloseBtnControl(Slot3Add, Slot3Color);
                    Slot3Xbtn.Visibility = System.Windows.Visibility.Hidden;
                    Slot3Add.Focusable = false;
                }
                else if (brush4 != null)
                {
                    bSlot2 = false;
                    bSlot3 = true;
                    brush3 = brush4;
                    brush4 = null;
                    strColor3 = strColor4;
                    DrawBrush4Slot(brush3, strColor3);
                    ChkBtnColor(brush3);
                    CloseBtnControl(Slot4Add, Slot4Color);
                    Slot4Xbtn.Visibility = System.Windows.Visibility.Hidden;
                    Slot4Add.Focusable = false;
                }
                ActiveBtnContrl();
            }
            else if (brush3 == null)
            {
                // Slot 2 was the last filled slot: its brush is cleared, the slot is emptied, and
                // slot 3's add button is disabled.
                brush2 = null;
                CloseBtnControl(Slot2Add, Slot2Color);
                Slot2Xbtn.Visibility = System.Windows.Visibility.Hidden;
                Slot3Add.IsEnabled = false;
                DrawInActiveOntoBtn(Slot3Add);
                ClearCheck();
                FocusManager.SetFocusedElement(this, null);

            }

            ImportSvc.CallThread();

        }

        /// <summary>
        /// Removes slot 3 by moving Color4 into Color3 in the registry, then moving brush4 into
        /// slot 3 in the UI.
        /// </summary>
        private void Slot3Xbtn_click(object sender, System.Windows.RoutedEventArgs e)
        {
            string cKey;
            // Delete the Key for Reg Write
            myRegistry.DeleteKey("Color3", "Mode2S");

            // Re-arrange the Color Slot if any other slot is filled

            cKey = myRegistry.Read("Color4", "Mode2S");
            if (myRegistry.RawValue != null)
            {
                cKey = cKey.Substring(cKey.Length - 6);
                iAdv = System.Convert.ToUInt32(cKey, 16);
                myRegistry.Write("Mode2S", "Color3", iAdv);

                cKey = null;
                myRegistry.DeleteKey("Color4", "Mode2S");
                myRegistry.RawValue = null;
            }

            // Perform GUI From 4th Slot To 3rd Slot
            Slot3Xbtn.Focusable = false;

            if (brush4 != null)
            {
                bSlot4 = false;
                bSlot3 = true;
                brush3 = brush4;
                brush4 = null;
                strColor3 = strColor4;
                DrawBrush4Slot(brush3, strColor3);
                ChkBtnColor(brush3);
                CloseBtnControl(Slot4Add, Slot4Color);
                Slot4Xbtn.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (brush4 == null)
            {
                // Slot 3 was the last filled slot: it is emptied and slot 4's add button is
                // disabled.
                brush3 = null;
                CloseBtnControl(Slot3Add, Slot3Color);
                Slot3Xbtn.Visibility = System.Windows.Visibility.Hidden;
                Slot4Add.IsEnabled = false;
                DrawInActiveOntoBtn(Slot4Add);
                ClearCheck();
                FocusManager.SetFocusedElement(this, null);

            }
            ImportSvc.CallThread();

        }

        /// <summary>
        /// Slot 4 has no slot after it, so it is only emptied and Color4 deleted, with no shifting.
        /// </summary>
        private void Slot4Xbtn_click(object sender, System.Windows.RoutedEventArgs e)
        {
            CloseBtnControl(Slot4Add, Slot4Color);
            Slot4Xbtn.Visibility = System.Windows.Visibility.Hidden;
            brush4 = null;
            ClearCheck();
            FocusManager.SetFocusedElement(this, null);
            myRegistry.DeleteKey("Color4", "Mode2S");
            ImportSvc.CallThread();
        }

        /// <summary>
        /// Every swatch handler follows one pattern: clear all checks, check this swatch, then
        /// store its color in the targeted slot through DrawBrush4Slot.
        /// </summary>
        private void btnRed(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(RedBtn);
            DrawBrush4Slot(Redbrush, strRed);
        }

        private void btnOrange(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(OrangeBtn);
            DrawBrush4Slot(Orangebrush, strOrg);
        }

        private void btnOrgYel(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(OrgYelBtn);
            DrawBrush4Slot(OrgYelbrush, strOrgYel);
        }
        private void btnYellow(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(YellowBtn);
            DrawBrush4Slot(Yellowbrush, strYel);
        }

        private void btnPink(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(PinkBtn);
            DrawBrush4Slot(Pinkbrush, strPink);
        }

        private void btnPeach(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(PeachBtn);
            DrawBrush4Slot(Peachbrush, strPeach);
        }

        private void btnLightPeach(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(LightPeachBtn);
            DrawBrush4Slot(LightPeachbrush, strLightPeach);
        }
        private void btnMidYel(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(MidYelBtn);
            DrawBrush4Slot(MidYelbrush, strMidYel);
        }

        private void btnPurple(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(PurpleBtn);
            DrawBrush4Slot(Purplebrush, strPurple);
        }
        private void btn_2_3(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(_2_3Btn);
            DrawBrush4Slot(_2_3brush, str_2_3);
        }
        private void btn_3_3(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(_3_3Btn);
            DrawBrush4Slot(_3_3brush, str_3_3);
        }
        private void btn_4_3(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(_4_3Btn);
            DrawBrush4Slot(_4_3brush, str_4_3);
        }
        private void btn_2_4(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(_2_4Btn);
            DrawBrush4Slot(_2_4brush, str_2_4brush);

        }
        private void btn_3_4(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(_3_4Btn);
            DrawBrush4Slot(_3_4brush, str_3_4brush);

        }

        private void btnBlue(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(BlueBtn);
            DrawBrush4Slot(Bluebrush, strBluebrush);
        }

        private void btnWhite(object sender, RoutedEventArgs e)
        {
            // Need this flag to remember the btn is selected
            // Because we need to select a color that has darkg ground
            // to show the active state 
            bWhite = true;
            ClearCheck();
            DrawBitmapOntoBtn(WhiteBtn);
            // bWhite is lowered before the slot is filled, so check images drawn later for other
            // swatches use the normal image.
            bWhite = false;
            DrawBrush4Slot(Whitebrush, strWhitebrush);
        }

        private void btnLightGrey(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(LightGreyBtn);
            DrawBrush4Slot(LightGreybrush, strLightGreybrush);
        }

        private void btnMidGrey(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(MidGreyBtn);
            DrawBrush4Slot(MidGreybrush, strMidGreybrush);
        }

        private void btnDarkGrey(object sender, RoutedEventArgs e)
        {
            ClearCheck();
            DrawBitmapOntoBtn(DarkGreyBtn);
            DrawBrush4Slot(DarkGreybrush, strDarkGreybrush);
        }

        private void btnGreen(object sender, RoutedEventArgs e)
        {   
            ClearCheck();
            DrawBitmapOntoBtn(GreenBtn);
            DrawBrush4Slot(Greenbrush, strGreenbrush);
        }
    }
}
