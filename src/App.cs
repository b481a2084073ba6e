/*
 * Picks the resource culture for localized strings when the app is constructed. At startup it
 * reads a stored mode from the current user's registry to choose the first window to open. On
 * first run, when the mode subkey is missing, it creates that subkey, stores mode 3 and four
 * default colors, and opens the window for mode 3. CallSVC launches a helper executable, passing
 * its argument on the command line.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace WpfApplication1
{
    public partial class App : Application
    {
        /// <summary>
        /// Helper used for the mode read and the colour writes in OnStartup. Those calls identify
        /// the value by a name plus a section string ("Mode"/"CurrentMode", "Mode2S"/"ColorN"),
        /// which the helper maps to registry locations.
        /// </summary>
        private ModifyRegistry myRegistry = new ModifyRegistry();
        /// <summary>
        /// Holds the mode string last read in OnStartup. It is matched by substring, not parsed as
        /// a number.
        /// </summary>
        private string cKey;
        /// <summary>
        /// Key created on first run to store the default mode. It is closed straight after the
        /// write, so it must not be reused.
        /// </summary>
        private RegistryKey rMode;
        /// <summary>
        /// Root hive for the first-run write. The existence check in OnStartup uses
        /// Registry.CurrentUser directly, so both refer to the same hive.
        /// </summary>
        private RegistryKey baseRegistryKey = Registry.CurrentUser;

        /// <summary>
        /// Sets the culture before any window loads, so resource lookups use it from the first
        /// screen.
        /// </summary>
        public App()
        {
            CultureManager.UICulture = Thread.CurrentThread.CurrentCulture;
            // Default choice is the full system culture name. It is kept when none of the checks
            // below match, e.g. "en-US" stays "en-US".
            WpfApplication1.Properties.Resources.Culture = new CultureInfo(CultureManager.UICulture.Name);

            // Each check is a separate if rather than else-if, so a later match would overwrite an
            // earlier one. The two-letter codes tested are distinct, so at most one of them
            // applies. Regional variants collapse to one resource culture: "ar-EG" and "ar-SA"
            // both end up as "ar-sa".
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ar")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("ar-sa");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "bg")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("bg-bg");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "cs")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("cs-cz");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "da")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("da-dk");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "de")
            {
                // From here most languages map to a neutral culture, e.g. "de-AT" gives "de".
                // Resource lookup can then use neutral-language resources for any region.
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("de");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "el")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("el");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "es")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("es");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "et")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("et");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "fi")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("fi");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "he")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("he");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hr")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("hr");
            }
            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "hu")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("hu");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "it")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("it");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ho")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("ho");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ja")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("ja");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ko")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("ko");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ro")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("ro");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lt")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("lt");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "lv")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("lv");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "no")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("no");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "nl")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("nl");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "ru")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("ru");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "sk")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("sk");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "sl")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("sl");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "sr")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("sr");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "sv")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("sv");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "th")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("th");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "tr")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("tr");
            }

            // Chinese and Portuguese are matched on the full culture name instead of the
            // two-letter code, because the two variants of each need different resources. Other
            // regions of these languages fall through to the default set at the top of the
            // constructor.
            if (CultureManager.UICulture.Name.ToLower() == "zh-cn")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("zh-cn");
            }

            if (CultureManager.UICulture.Name.ToLower() == "zh-tw")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("zh-tw");
            }

            if (CultureManager.UICulture.Name.ToLower() == "pt-pt")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("pt-pt");
            }

            if (CultureManager.UICulture.Name.ToLower() == "pt-br")
            {
                // Brazilian Portuguese is mapped to the neutral "pt" culture, while Portugal keeps
                // "pt-pt" above.
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("pt");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "pl")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("pl");
            }

            if (CultureManager.UICulture.TwoLetterISOLanguageName.ToLower() == "fr")
            {
                WpfApplication1.Properties.Resources.Culture = new CultureInfo("fr-fr");
            }
        }

        /// <summary>
        /// Chooses StartupUri before the application opens its first window. Setting it later would
        /// not change which window appears.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // The existence of this subkey is the first-run test. Registry paths are
            // case-insensitive, so it is the same key that the first-run branch creates with
            // "SOFTWARE" in capitals.
            RegistryKey rGetMode = Registry.CurrentUser.OpenSubKey(@"Software\IXVEVO\HPLighting\CurrentMode");

            if (rGetMode != null)
            {
                // Closed immediately because it was only needed to test existence. The mode itself
                // is read through myRegistry.
                rGetMode.Close();
                cKey = myRegistry.Read("Mode", "CurrentMode");

                // Matching is by substring, tested in order from "01" to "06" and then "00000000".
                // A value containing several of these opens the window for the first match. A
                // value matching none leaves StartupUri unchanged by this method.
                if (cKey.IndexOf("01") != -1)//mode 1
                {
                    this.StartupUri = new System.Uri("SingleSimpleV3.xaml", System.UriKind.Relative);
                }
                else if (cKey.IndexOf("02") != -1)//mode 2
                {
                    this.StartupUri = new System.Uri("ColorShowSimple.xaml", System.UriKind.RelativeOrAbsolute);
                }
                else if (cKey.IndexOf("03") != -1)//mode 3
                {
                    this.StartupUri = new System.Uri("ColorShowSimpleV3.xaml", System.UriKind.RelativeOrAbsolute);
                }
                else if (cKey.IndexOf("04") != -1)//mode 4
                {
                    this.StartupUri = new System.Uri("ColorShowAdv.xaml", System.UriKind.RelativeOrAbsolute);
                }
                else if (cKey.IndexOf("05") != -1)
                {
                    this.StartupUri = new System.Uri("CpuTemp.xaml", System.UriKind.RelativeOrAbsolute);
                }
                else if (cKey.IndexOf("06") != -1)
                {
                    this.StartupUri = new System.Uri("CpuUsage.xaml", System.UriKind.RelativeOrAbsolute);
                }
                else if (cKey.IndexOf("00000000") != -1)
                {
                    this.StartupUri = new System.Uri("OffMode.xaml", System.UriKind.RelativeOrAbsolute);
                }
            }
            else if (rGetMode == null)
            {
                //Set Mode to 3
                string RegPath = @"SOFTWARE\IXVEVO\HPLighting\CurrentMode";
                // CreateSubKey creates the path if it is missing, or opens it if present.
                this.rMode = this.baseRegistryKey.CreateSubKey(RegPath);
                // Stored as a DWORD 3, the same mode whose window is chosen at the end of this
                // branch. On later runs it is read back as a string for the substring tests above.
                this.rMode.SetValue("Mode", 3, RegistryValueKind.DWord);

                this.rMode.Close();

                //Set Mode2 Color Default
                uint set_dword;

                // The hex string is parsed base 16 into the DWORD value stored, e.g. "FF0000"
                // gives 16711680.
                set_dword = Convert.ToUInt32("FF0000", 16);
                myRegistry.Write("Mode2S", "Color1", set_dword);

                // "0000FF" gives 255.
                set_dword = Convert.ToUInt32("0000FF", 16);
                myRegistry.Write("Mode2S", "Color2", set_dword);

                // "00FF00" gives 65280.
                set_dword = Convert.ToUInt32("00FF00", 16);
                myRegistry.Write("Mode2S", "Color3", set_dword);

                // "00C9FF" gives 51711, that is 0xC9 × 256 + 0xFF.
                set_dword = Convert.ToUInt32("00C9FF", 16);
                myRegistry.Write("Mode2S", "Color4", set_dword);

                // Opens the same window as mode 3 on later runs, so a fresh install and a stored
                // mode 3 look the same.
                this.StartupUri = new System.Uri("ColorShowSimpleV3.xaml", System.UriKind.Relative);
            }
            
        }

        /// <summary>
        /// Runs the helper executable with the key as its argument string. It does not wait for
        /// exit or read any result.
        /// </summary>
        private void CallSVC(string sKey)
        {
            Process Call = new Process();

            // With UseShellExecute false, FileName must be an executable, and CreateNoWindow then
            // keeps a console window from appearing.
            Call.StartInfo.UseShellExecute = false;
            Call.StartInfo.FileName = "CallSvc.exe";
            Call.StartInfo.CreateNoWindow = true;
            // The string is passed as the raw command line. A value containing spaces reaches the
            // helper as several arguments unless it is quoted.
            Call.StartInfo.Arguments = sKey;
            Call.Start();
        }
    }
}
