/*
 * Collects a customer ID in a dialog, checks it and hands it to the OrderWindow that opened it.
 * The save handler builds the ID from a prefix plus the typed text: a two-letter state code and
 * underscore when the Drivers radio button is checked, or "GS_" otherwise, each with its own
 * character rule. Only after every check passes does it write the ID to the order window, call
 * CommitChanges and buildPackageDataGrid there, and close. The radio-button handlers enable the
 * state combo box only for the Drivers choice, and cancel closes without touching the order
 * window.
 */
namespace WPP_Console
{
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CustomerIdentification.xaml
    /// </summary>
    public partial class CustomerIdentification : Window
    {
        /// <summary>
        /// Order window that receives the ID on save; only the one-argument constructor sets it,
        /// and btnSave_Click uses it without a null check.
        /// </summary>
        private OrderWindow orderWindow;

        /// <summary>
        /// Leaves orderWindow null, so btnSave_Click needs a window built with the one-argument
        /// constructor.
        /// </summary>
        public CustomerIdentification()
        {
            InitializeComponent();
        }

        public CustomerIdentification(OrderWindow ow)
        {
            InitializeComponent();
            this.orderWindow = ow;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Empty text is rejected here; text of only spaces passes this check but is later
            // refused by both regular expressions, which allow no whitespace.
            if (this.txtID.Text == "" || this.txtID.Text == null)
            {
                MessageBox.Show("Please enter a value for ID.");
                return;
            }
            string custId = "";
            // IsChecked is a nullable bool and Value is read directly, so the Drivers button must
            // be checked or unchecked, not indeterminate, or this throws.
            if (this.rbDrivers.IsChecked.Value)
            {
                // A state is needed only on the Drivers path; with no selection the save stops
                // before any ID is built.
                if (this.cmbState.SelectedItem == null)
                {
                    MessageBox.Show("Please make a selection for State.");
                    return;
                }
                // Drops the first 38 characters of the selected item's string form and matches the
                // rest against full state names, appending the two-letter code plus an underscore.
                // The string must be at least 38 characters long or Substring throws. Text that
                // matches no case leaves custId empty, so the saved ID is then just the typed
                // text.
                switch (this.cmbState.SelectedItem.ToString().Substring(38))
                {
                    case "Alabama":
                        custId += "AL_";
                        break;

                    case "Alaska":
                        custId += "AK_";
                        break;

                    case "Arizona":
                        custId += "AZ_";
                        break;
                        
                    case "Arkansas":
                        custId += "AR_";
                        break;

                    case "California":
                        custId += "CA_";
                        break;

                    case "Colorado":
                        custId += "CO_";
                        break;
                        
                    case "Connecticut":
                        custId += "CT_";
                        break;

                    case "Delaware":
                        custId += "DE_";
                        break;

                    case "Florida":
                        custId += "FL_";
                        break;
                        
                    case "Georgia":
                        custId += "GA_";
                        break;

                    case "Hawaii":
                        custId += "HI_";
                        break;

                    case "Idaho":
                        custId += "ID_";
                        break;
                        
                    case "Illinois":
                        custId += "IL_";
                        break;

                    case "Indiana":
                        custId += "IN_";
                        break;

                    case "Iowa":
                        custId += "IA_";
                        break;
                        
                    case "Kansas":
                        custId += "KS_";
                        break;

                    case "Kentucky":
                        custId += "KY_";
                        break;

                    case "Louisiana":
                        custId += "LA_";
                        break;
                        
                    case "Maine":
                        custId += "ME_";
                        break;

                    case "Maryland":
                        custId += "MD_";
                        break;

                    case "Massachusetts":
                        custId += "MA_";
                        break;
                        
                    case "Michigan":
                        custId += "MI_";
                        break;

                    case "Minnesota":
                        custId += "MN_";
                        break;

                    case "Mississippi":
                        custId += "MS_";
                        break;
                        
                    case "Missouri":
                        custId += "MO_";
                        break;

                    case "Montana":
                        custId += "MT_";
                        break;

                    case "Nebraska":
                        custId += "NE_";
                        break;
                        
                    case "Nevada":
                        custId += "NV_";
                        break;

                    case "New Hampshire":
                        custId += "NH_";
                        break;

                    case "New Jersey":
                        custId += "NJ_";
                        break;
                        
                    case "New Mexico":
                        custId += "NM_";
                        break;

                    case "New York":
                        custId += "NY_";
                        break;

                    case "North Carolina":
                        custId += "NC_";
                        break;
                        
                    case "North Dakota":
                        custId += "ND_";
                        break;

                    case "Ohio":
                        custId += "OH_";
                        break;

                    case "Oklahoma":
                        custId += "OK_";
                        break;
                        
                    case "Oregon":
                        custId += "OR_";
                        break;

                    case "Pennsylvania":
                        custId += "PA_";
                        break;

                    case "Rhode Island":
                        custId += "RI_";
                        break;
                        
                    case "South Carolina":
                        custId += "SC_";
                        break;

                    case "South Dakota":
                        custId += "SD_";
                        break;

                    case "Tennessee":
                        custId += "TN_";
                        break;
                        
                    case "Texas":
                        custId += "TX_";
                        break;

                    case "Utah":
                        custId += "UT_";
                        break;

                    case "Vermont":
                        custId += "VT_";
                        break;
                        
                    case "Virginia":
                        custId += "VA_";
                        break;

                    case "Washington":
                        custId += "WA_";
                        break;

                    case "West Virginia":
                        custId += "WV_";
                        break;
                        
                    case "Wisconsin":
                        custId += "WI_";
                        break;

                    case "Wyoming":
                        custId += "WY_";
                        break;
                }

                // regex expression to check for valid inputs
                Match m = Regex.Match(this.txtID.Text, @"^[a-zA-Z0-9]+$");
                // Driver IDs may hold letters and digits only; for example Texas with "abc123"
                // gives "TX_abc123", while "abc-123" is refused.
                if (!m.Success)
                {
                    MessageBox.Show("You have entered an invalid ID, please try again");
                    return;
                }
                else
                    custId += this.txtID.Text;

            }
            else
            {
                // regex expression to check for valid inputs
                Match m = Regex.Match(this.txtID.Text, @"^[0-9]+$");
                // Other IDs must be digits only and get the fixed "GS_" prefix, so "12345" becomes
                // "GS_12345" and "12a45" is refused.
                if (!m.Success)
                {
                    MessageBox.Show("You have entered an invalid ID, please try again");
                    return;
                }
                else
                    custId = "GS_" + this.txtID.Text;
            }
            // Reached only after all checks pass, so any early return above leaves the order
            // window untouched. CustID is set first so it is in place when CommitChanges and
            // buildPackageDataGrid run on the order window.
            this.orderWindow.CustID = custId;
            this.orderWindow.CommitChanges();      
            this.orderWindow.buildPackageDataGrid();
            this.Close();
        }

        /// <summary>
        /// Closes without validating or writing anything to the order window.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void rbEagle_Checked(object sender, RoutedEventArgs e)
        {
            // The state is read only on the Drivers path, so the combo box is disabled while the
            // other button is checked.
            this.cmbState.IsEnabled = false;
        }

        private void rbDrivers_Checked(object sender, RoutedEventArgs e)
        {
            this.cmbState.IsEnabled = true;
        }
    }
}
