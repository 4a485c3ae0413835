/*
 * Edits the static ServiceClient.Username and ServiceClient.Password: the window loads both values
 * when it opens and writes them back only on OK.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPP_Console
{
    /// <summary>
    /// Interaction logic for CredWindow.xaml
    /// </summary>
    public partial class CredWindow : Window
    {
        public CredWindow()
        {
            InitializeComponent();

            txtUsername.Text = ServiceClient.Username;
            txtPassword.Text = ServiceClient.Password;
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            ServiceClient.Username = txtUsername.Text;
            ServiceClient.Password = txtPassword.Text;
            
            this.Close();
        }

        /// <summary>
        /// Closes without writing, so the values ServiceClient already had stay in place.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
