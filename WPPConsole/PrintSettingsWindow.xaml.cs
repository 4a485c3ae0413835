/*
 * Lets the user pick one of the installed printers and stores its name as the printer_name app
 * setting. The constructor fills the combo box with the installed printer names. Save writes the
 * choice to the executable's config file, reloads appSettings so later reads see it, and shows the
 * stored value before closing.
 */
namespace WPP_Console
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Drawing.Printing;
    using System.Configuration;

    /// <summary>
    /// Interaction logic for PrintSettingsWindow.xaml
    /// </summary>
    public partial class PrintSettingsWindow : Window
    {
        public PrintSettingsWindow()
        {
            InitializeComponent();
            foreach (string s in PrinterSettings.InstalledPrinters)
            {
                cmbPrinter.Items.Add(s);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // With no selection, a message is shown and the window stays open.
            if (this.cmbPrinter.SelectedIndex == -1)
            {
                MessageBox.Show("Please make a selection. Also ensure that your selection is a printer running Zebra label printer drivers.");
                return;
            }
            else
            {
                // Always true here, since the -1 case returned above.
                if (this.cmbPrinter.SelectedIndex >= 0)
                {
                    // AppSettings is read-only at run time, so the choice is saved to the
                    // program's config file and the section reloaded.
                    Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                    // Assumes a printer_name entry already exists; the settings indexer returns
                    // null for a missing key.
                    config.AppSettings.Settings["printer_name"].Value = this.cmbPrinter.SelectedItem.ToString();
                    config.Save(ConfigurationSaveMode.Modified);
                    ConfigurationManager.RefreshSection("appSettings");
                }

                // Read after RefreshSection, so it shows the value now saved in the config file.
                MessageBox.Show(ConfigurationManager.AppSettings["printer_name"].ToString());
                this.Close();
            }
        }
    }
}
