/*
 * Runs the Off window for mode 0, which is dragged by its top bar, refuses to stay maximized and
 * hands itself to ModeWindow on opening, closing and a combobox switch.
 */
using System;
using System.Windows;

namespace WpfApplication1
{
    // Off, mode 0: the lights are off
    public partial class OffMode : Window
    {
        public OffMode()
        {
            InitializeComponent();
            this.TopBar.MouseLeftButtonDown += delegate { DragMove(); };
            ModeWindow.Open(this, 0);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                // Any maximize is turned straight back to Normal.
                WindowState = WindowState.Normal;
            }
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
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
            // Choosing index 4 does nothing here; any other index goes to ModeWindow.Switch.
            if (ComboBox.SelectedIndex != 4)
            {
                ModeWindow.Switch(this, ComboBox.SelectedIndex);
            }
        }
    }
}
