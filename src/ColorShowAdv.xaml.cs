/*
 * Runs the advanced Color Show window, which is dragged by its top bar, refuses to stay maximized
 * and hands itself to ModeWindow on opening, closing and every mode switch.
 */
using System;
using System.Windows;

namespace WpfApplication1
{
    // Color Show, advanced: mode 4
    public partial class ColorShowAdv : Window
    {
        public ColorShowAdv()
        {
            InitializeComponent();
            // DragMove needs the left button held down, which this event guarantees.
            this.TopBar.MouseLeftButtonDown += delegate { DragMove(); };
            ModeWindow.Open(this, 4);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                // Undoes maximizing at once, so the window keeps its normal size.
                WindowState = WindowState.Normal;
            }
        }

        private void btnClose(object sender, RoutedEventArgs e)
        {
            // Runs before Close, while the window is still open.
            ModeWindow.WriteWinPos(this);
            Close();
        }

        private void btnMinimize(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        // Switch to Mode2-Simple
        private void btnSimple(object sender, RoutedEventArgs e)
        {
            ModeWindow.Switch(this, 1);
        }

        // Mode choose combobox
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboBox.SelectedIndex != 1)
            {
                ModeWindow.Switch(this, ComboBox.SelectedIndex);
            }
        }
    }
}
