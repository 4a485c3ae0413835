/*
 * Collects a start and end date, sends them to ServiceClient.BatchClear as a DateGroup tagged
 * BATCH_CLEAR, and reports the outcome in a message box. The window stays open after either result
 * until Cancel closes it.
 */
using System.Windows;
using InfoSvc.Data;
using InfoSvc.Data.WPP;

namespace WPP_Console
{
    /// <summary>
    /// Interaction logic for BatchClearWindow.xaml
    /// </summary>
    public partial class BatchClearWindow : Window
    {
        public BatchClearWindow()
        {
            InitializeComponent();
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            InvokeResponse resp;
            DateGroup dates = new DateGroup();
            // Both pickers need a date; SelectedDate.Value throws when one has none.
            if (!dpFrom.SelectedDate.HasValue || !dpTo.SelectedDate.HasValue)
            {
                MessageBox.Show("To clear orders, you must specify a Start and End date.");
                return;
            }
            dates.StartDate = dpFrom.SelectedDate.Value;
            dates.EndDate = dpTo.SelectedDate.Value;
            dates.DateType = DateType.BATCH_CLEAR;
            // BatchClear returns null when the POST fails, after showing the failure.
            resp = ServiceClient.BatchClear(dates);
            // The failure has already been shown, so no second message appears here.
            if (resp == null)
                return;
            // Any other code returned in a successful HTTP reply falls to the error branch, which
            // shows the enum name of the code.
            if (resp.ResponseCode == InvokeResponseCode.INVOKE_OK)
            {
                MessageBox.Show("Orders have been successfully cleared.");
            }
            else
            {
                MessageBox.Show("Web Package Pro has encountered and error\n\nCode: " + resp.ResponseCode.ToString() + "\n\nPlease contact your system administrator.");
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing sends nothing, and the picked dates are discarded.
            this.Close();
        }
    }
}
