/*
 * Fills a WPF window with localized labels from Properties.Resources and with values read through
 * WMI, then lets the user copy the four info lines to the clipboard or close the window. The
 * constructor runs every query synchronously before the window is shown.
 */
using System;
using System.Management;
using System.Windows;

namespace FnHotkeyWidget
{
    /// <summary>
    /// Shows this computer's model number, serial number, BIOS version and operating system.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Must run first, since it creates the named text elements that the lines below
            // assign.
            InitializeComponent();
            Title = Properties.Resources.strfnhotkeywidgetwindowdesc;
            ModelNumberText.Text = Properties.Resources.strmodelnumberdesc + ": " + Query("Win32_ComputerSystem", "Model");
            SerialNumberText.Text = Properties.Resources.strserialnumberdesc + ": " + Query("Win32_BIOS", "SerialNumber");
            AdditionalDetailsText.Text = Properties.Resources.stradditionaldetails;
            BiosVersionText.Text = Properties.Resources.strbiosversiondesc + ": " + Query("Win32_BIOS", "SMBIOSBIOSVersion");
            // Caption and Version are two separate queries joined by a space, so the space stays
            // even when either one is empty.
            OperatingSystemText.Text = Properties.Resources.stroperatingsystemdesc + ": " + Query("Win32_OperatingSystem", "Caption") + " " + Query("Win32_OperatingSystem", "Version");
            CopyAllText.Text = Properties.Resources.strcopyallbuttondesc;
            CloseText.Text = Properties.Resources.strclosebuttondesc;
            CopiedText.Text = Properties.Resources.strcopieddesc;
        }

        /// <summary>
        /// Reads one property of a WMI class; empty when WMI gives no value.
        /// </summary>
        private static string Query(string className, string property)
        {
            // Only the named property is selected, so each returned item carries just that one
            // value.
            using (var searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + className))
            {
                foreach (ManagementBaseObject item in searcher.Get())
                {
                    // Returns at the first instance and ignores any others; a null property value
                    // becomes empty.
                    return item[property]?.ToString() ?? string.Empty;
                }
            }
            // Reached when the query yields no instance at all.
            return string.Empty;
        }

        private void CopyAllButton_Click(object sender, RoutedEventArgs e)
        {
            // Copies the lines as shown, labels included, one per line; AdditionalDetailsText is
            // left out.
            Clipboard.SetText(string.Join(Environment.NewLine, ModelNumberText.Text, SerialNumberText.Text, BiosVersionText.Text, OperatingSystemText.Text));
            // Nothing here hides this again, so it stays visible after the first copy.
            CopiedText.Visibility = Visibility.Visible;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
