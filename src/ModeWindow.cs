using System;
using System.Windows;

namespace WpfApplication1
{
    // What SingleSimpleV3, ColorShowAdv and OffMode do alike: keep the window's position, save their mode, open the mode chosen
    internal static class ModeWindow
    {
        // Restores the position saved in CurrentMode\Top and Left, or centres the window; saves the mode and hands it on
        public static void Open(Window win, uint mode)
        {
            ModifyRegistry myRegistry = new ModifyRegistry();
            myRegistry.Read("Top", "CurrentMode");
            // A null RawValue means no position was ever saved. The window is centred and that
            // position is saved at once, so the next open finds it.
            if (myRegistry.RawValue == null)
            {
                win.Left = SystemParameters.PrimaryScreenWidth / 2 - win.Width / 2;
                win.Top = SystemParameters.PrimaryScreenHeight / 2 - win.Height / 2;
                WriteWinPos(win);
            }
            else
            {
                // Only Top is checked; an absent Left reads as 0.
                win.Top = myRegistry.Dword;
                myRegistry.Read("Left", "CurrentMode");
                win.Left = myRegistry.Dword;
            }
            // The mode must be saved first, because CallThread reads CurrentMode\Mode back.
            myRegistry.Write("CurrentMode", "Mode", mode);
            ImportSvc.CallThread();
        }

        public static void WriteWinPos(Window win)
        {
            ModifyRegistry myRegistry = new ModifyRegistry();
            // The DWORD is unsigned, so a position left of or above the primary screen is saved as
            // 0. A Left of -8 is saved as 0.
            myRegistry.Write("CurrentMode", "Top", Convert.ToUInt32(Math.Max(win.Top, 0)));
            myRegistry.Write("CurrentMode", "Left", Convert.ToUInt32(Math.Max(win.Left, 0)));
        }

        // Opens the window of the mode list's item (0 Single, 1 Color Show, 2 CPU, 3 CPU Usage, 4 Off) and closes this one
        public static void Switch(Window win, int index)
        {
            // This runs before the next window is built, because its constructor reads Top and
            // Left through Open.
            WriteWinPos(win);
            Window next;
            // Any index above 3, and -1, opens OffMode.
            if (index == 0)
                next = new SingleSimpleV3();
            else if (index == 1)
                next = new ColorShowSimpleV3();
            else if (index == 2)
                next = new CpuTemp();
            else if (index == 3)
                next = new CpuUsage();
            else
                next = new OffMode();
            // Show comes before Close. Under WPF's default shutdown mode, closing the only window
            // first would end the application.
            next.Show();
            win.Close();
        }
    }
}
