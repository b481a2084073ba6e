/*
 * Single Color window: it shows twelve colour swatches and checks the one whose colour matches
 * Mode1S\Color1. The constructor pairs each swatch with its hex string in two parallel arrays.
 * ModeWindow.Open then places the window, saves mode 1 and starts CallSvc.exe, and only after that
 * is the saved colour read back. Every swatch click goes through PickColor, which clears all check
 * marks, draws one, writes the colour and calls ImportSvc.CallThread again. The combo box hands
 * any other mode to ModeWindow.Switch, which saves the position and replaces this window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace WpfApplication1
{
    // Single Color, mode 1: one colour, saved as Mode1S\Color1
    public partial class SingleSimpleV3 : Window
    {
        //Color of each bubble
        private string strRed = "FF0000";
        private string strOrg = "FF3200";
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
        private Button[] btns;  // the swatches, in the order of their colours in strs
        /// <summary>
        /// Hex colour strings, parsed in base 16 when they are compared or saved, so "FF3200"
        /// becomes 0xFF3200.
        /// </summary>
        private string[] strs;
        private ModifyRegistry myRegistry = new ModifyRegistry();

        public SingleSimpleV3()
        {
            InitializeComponent();
            btns = new Button[] { RedBtn, OrangeBtn, YellowBtn, GreenBtn, TiffanyBtn, LightBlueBtn, BlueBtn, PurpleBtn, PinkBtn, DarkGreyBtn, MidGreyBtn, WhiteBtn };
            // Must list the colours in the same order as btns, since ChkRegColor pairs them by
            // index; a swap would check the wrong swatch.
            strs = new string[] { strRed, strOrg, strYel, strGreenbrush, strTiffany, strLightBlue, strBluebrush, strPurple, strPink, strDarkGreybrush, strMidGreybrush, strWhitebrush };
            this.TopBar.MouseLeftButtonDown += delegate { DragMove(); };
            // Open runs before the colour is read; it also writes CurrentMode\Mode as 1 and starts
            // CallSvc.exe with it.
            ModeWindow.Open(this, 1);

            myRegistry.Read("Color1", "Mode1S");
            // Without a saved colour no swatch is checked.
            if (myRegistry.RawValue != null)
            {
                ChkRegColor(myRegistry.Dword);
                myRegistry.RawValue = null;
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Maximizing is undone at once, so the window keeps its fixed size.
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            // Saving the position first lets the next window opened through ModeWindow.Open appear
            // at the same place.
            ModeWindow.WriteWinPos(this);
            Close();
        }

        private void btnMinimize(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        // Mode choose combobox
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is Single Color, this window itself, so choosing it does nothing.
            if (ComboBox.SelectedIndex != 0)
            {
                ModeWindow.Switch(this, ComboBox.SelectedIndex);
            }
        }

        // Puts the check mark on the swatch of the colour saved
        private void ChkRegColor(uint color)
        {
            for (int i = 0; i < btns.Length; i++)
            {
                // Compares numbers, not text, so the lower-case "FFbb00" still matches a saved
                // 0xFFBB00; every swatch that matches is checked.
                if (Convert.ToUInt32(strs[i], 16) == color)
                {
                    DrawBitmapOntoBtn(btns[i]);
                }
            }
        }

        private void ClearCheck()
        {
            foreach (Button Btn in btns)
            {
                // Removing the image is what unchecks a swatch.
                Btn.Content = null;
            }
        }

        private void DrawBitmapOntoBtn(System.Windows.Controls.Button Btn)
        {
            System.Windows.Controls.Image myImage = new System.Windows.Controls.Image();
            myImage.Width = 22;
            myImage.Height = 22;
            if (Btn == WhiteBtn) // the white swatch has a check-mark image of its own
            {
                myImage.Source = new BitmapImage(new Uri(@"pack://application:,,,/VIKI_UI_Mode-1_simple_v2_Images/Active state for swatches.png"));
            }
            else
            {
                myImage.Source = new BitmapImage(new Uri(@"pack://application:,,,/VIKI_UI_Mode-1_simple_v2_Images/Vector Smart Object1.png"));
            }
            // Replacing Content shows the check; PickColor clears the other swatches first.
            Btn.Content = myImage;
        }

        // Checks the swatch, saves its colour and hands it to the lighting service
        private void PickColor(Button Btn, string Color)
        {
            // Clearing before drawing leaves only the clicked swatch checked.
            this.ClearCheck();
            DrawBitmapOntoBtn(Btn);
            // For example, "FF3200" is stored as the DWORD 0xFF3200.
            myRegistry.Write("Mode1S", "Color1", Convert.ToUInt32(Color, 16));
            // CallThread reads CurrentMode\Mode, which Open set to 1, and passes it to CallSvc.exe
            // now that the colour is saved.
            ImportSvc.CallThread();
        }

        private void btnRed(object sender, RoutedEventArgs e)
        {
            PickColor(RedBtn, strRed);
        }

        private void btnOrange(object sender, RoutedEventArgs e)
        {
            PickColor(OrangeBtn, strOrg);
        }

        private void btnYellow(object sender, RoutedEventArgs e)
        {
            PickColor(YellowBtn, strYel);
        }

        private void btnPink(object sender, RoutedEventArgs e)
        {
            PickColor(PinkBtn, strPink);
        }

        private void btnPurple(object sender, RoutedEventArgs e)
        {
            PickColor(PurpleBtn, strPurple);
        }

        private void btnBlue(object sender, RoutedEventArgs e)
        {
            PickColor(BlueBtn, strBluebrush);
        }

        private void btnWhite(object sender, RoutedEventArgs e)//RGB:255,255,255
        {
            PickColor(WhiteBtn, strWhitebrush);
        }

        private void btnMidGrey(object sender, RoutedEventArgs e)//RGB: 51,51,51
        {
            PickColor(MidGreyBtn, strMidGreybrush);
        }

        private void btnDarkGrey(object sender, RoutedEventArgs e)//RGB: 12,12,12
        {
            PickColor(DarkGreyBtn, strDarkGreybrush);
        }

        private void btnGreen(object sender, RoutedEventArgs e)//RGB: 0,255,0
        {
            PickColor(GreenBtn, strGreenbrush);
        }

        private void btnTiffany(object sender, RoutedEventArgs e)
        {
            PickColor(TiffanyBtn, strTiffany);
        }

        private void btnLightBlue(object sender, RoutedEventArgs e)
        {
            PickColor(LightBlueBtn, strLightBlue);
        }
    }
}
