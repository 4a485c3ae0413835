/*
 * Shows one order in a window, with its packages and the items of the chosen package, and lets the
 * user mark packages picked up, print Zebra labels and send the order back. The constructor fills
 * the labels, builds the package grid from currentOrder.Packages and works out the order status
 * from the PackageStatus values that the grid build writes. Grid rows are display copies, so every
 * action looks up the real package by PackageNumber and changes it in place. Marked packages
 * collect in updatedPackages, which the CustID setter stamps. CommitChanges sends the whole order
 * through ServiceClient.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using InfoSvc.Data.WPP;
using System.Configuration;
using Com.SharpZebra;
using Com.SharpZebra.Printing;
using Com.SharpZebra.Commands;
using Commands = Com.SharpZebra.Commands;
using InfoSvc.Data;
using System.Windows.Threading;

namespace WPP_Console
{
    /// <summary>
    /// Interaction logic for OrderWindow.xaml
    /// </summary>
    public partial class OrderWindow : Window
    {
        /// <summary>
        /// The order being shown. The grid build, the mark buttons and the status check all change
        /// it in place, and CommitChanges sends this object.
        /// </summary>
        public Order currentOrder;
        /// <summary>
        /// Cancel_Click calls ExecuteSearch on this window after closing.
        /// </summary>
        MainWindow mainWindow;
        /// <summary>
        /// Packages marked complete in this window. A package marked twice is added twice, and the
        /// CustID setter then just writes the same value to it twice.
        /// </summary>
        List<Package> updatedPackages;
        string cust_id;

        public Order Order { 
            get { 
                return currentOrder; 
            } 
        }

        /// <summary>
        /// Setting the ID writes the raw value onto each package in updatedPackages, so only
        /// packages marked in this window get it. The grid keeps showing its formatted copy until
        /// it is rebuilt.
        /// </summary>
        public string CustID 
        {
            get
            {
                return cust_id;
            }
            set
            {
                cust_id = value;

                foreach (Package p in updatedPackages)
                    p.CustomerIdentifier = cust_id;
            }
        }

        /// <summary>
        /// Only loads the XAML. currentOrder, mainWindow and updatedPackages stay null.
        /// </summary>
        public OrderWindow()
        {
            InitializeComponent();
        }

        public OrderWindow(Order order, MainWindow parent)
        {
            InitializeComponent();

            #region set fields
            shippingNameLbl.Content = order.OrderShippingName;
            billingNameLbl.Content = order.OrderBillingName;
            telephoneLbl.Content = order.Phone;
            packageCountLbl.Content = order.Packages.Length;
            orderNumberLbl.Content = order.OrderNumber;
            createDateLbl.Content = order.OrderCreationDate.ToShortDateString();
            procDateLbl.Content = order.OrderProcessDate.ToShortDateString();

            // OrderCompleteDate can be null. When it is, the completion label keeps whatever the
            // XAML gives it.
            if (order.OrderCompleteDate != null)
                compDateLbl.Content = ((DateTime)order.OrderCompleteDate).ToShortDateString();

            Title = "Order " + order.OrderNumber + " for " + order.OrderShippingName;
            #endregion

            // Must be set before buildPackageDataGrid, which reads the packages of currentOrder.
            currentOrder = order;
            buildPackageDataGrid();

            // CheckOrderStatus reads the PackageStatus values that buildPackageDataGrid has just
            // written, so this has to come after the grid build.
            orderStatusLbl.Content = CheckOrderStatus();
            mainWindow = parent;
            updatedPackages = new List<Package>();
        }

        /// <summary>
        /// Rebuilds the package grid from scratch. Along the way it writes PackageStatus onto each
        /// real package and clears minimum-value dates on it, then adds a display copy holding five
        /// fields, with the customer ID formatted for reading.
        /// </summary>
        public void buildPackageDataGrid()
        {
            // Clearing both columns and items lets the mark buttons call this again without the
            // columns piling up.
            PackageGrid.Columns.Clear();
            PackageGrid.Items.Clear();

            // build column headers
            PackageGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("PackageNumber"),
                Header = "PACKAGE NUMBER",
                Width = new DataGridLength(0.2, DataGridLengthUnitType.Auto)
            });
            PackageGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("PackagePickupDate"),
                Header = "DATE PICKED UP",
                Width = new DataGridLength(0.2, DataGridLengthUnitType.Auto)
            });
            PackageGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("PackageDateBoxed"),
                Header = "DATE BOXED",
                Width = new DataGridLength(0.2, DataGridLengthUnitType.Auto)
            });
            PackageGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("PackageStatus"),
                Header = "PACKAGE STATUS", Width = new DataGridLength(0.2, DataGridLengthUnitType.Auto)
            });
            PackageGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("CustomerIdentifier"),
                Header = "PICKED UP BY", Width = new DataGridLength(0.2, DataGridLengthUnitType.Star)
            });



            // Rows start in the order of the Packages array, but a click on a column header sorts
            // them, so a row is matched back to its package by PackageNumber.
            foreach (Package p in currentOrder.Packages)
            {
                // Cancelled is checked first, so a package with both Cancelled and Complete set
                // shows "Cancelled".
                if (p.Cancelled)
                    p.PackageStatus = "Cancelled";
                else if (p.Complete)
                    p.PackageStatus = "Picked-Up";
                else
                    p.PackageStatus = "Not Picked-Up";

                // DateTime.MinValue is treated as no date and replaced with null, so the cell is
                // blank rather than showing the minimum date.
                if (p.PackagePickupDate != null) 
                {
                    if (p.PackagePickupDate == DateTime.MinValue)
                        p.PackagePickupDate = null;
                }

                if (p.PackageDateBoxed != null)
                {
                    if (p.PackageDateBoxed == DateTime.MinValue)
                        p.PackageDateBoxed = null;
                }

                // The first two characters of the identifier are its type code, and the text from
                // index 3 on is the number. For example, "GS-12345" becomes "Eagle ID: 12345", and
                // "XY 98765" becomes "Driver's License: 98765 (XY)".
                string id = "";
                string id_type = null;
                if (p.CustomerIdentifier != "" && p.CustomerIdentifier != null)
                    id_type = p.CustomerIdentifier.Substring(0, 2);

                // An empty or null identifier leaves id null, so the PICKED UP BY cell is blank.
                if (id_type != null)
                {
                    if (id_type == "GS")//eagle id
                        id += "Eagle ID: " + p.CustomerIdentifier.Substring(3);
                    else
                        id += "Driver's License: " + p.CustomerIdentifier.Substring(3) + " (" + id_type + ")";
                }
                else
                    id = null;

                // The row is a new Package and not the one in currentOrder, so changes made
                // through rows never reach the order. The only field handlers use from the row is
                // PackageNumber.
                PackageGrid.Items.Add(new Package()
                {
                    PackageNumber = p.PackageNumber,
                    PackagePickupDate = p.PackagePickupDate,
                    PackageDateBoxed = p.PackageDateBoxed,
                    PackageStatus = p.PackageStatus,
                    CustomerIdentifier = id
                });
            }

            PackageGrid.IsReadOnly = true;
        }

        /// <summary>
        /// Fills the item grid with the OrderItems of the given package. Items are added before the
        /// columns, and the four columns bind by property name.
        /// </summary>
        private void buildOrderItemDataGrid(Package package)
        {
            ItemGrid.Columns.Clear();
            ItemGrid.Items.Clear();

            foreach (OrderItem item in package.OrderItems)
            {
                ItemGrid.Items.Add(item);
            }

            // build column headers
            ItemGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("ItemPossku"),
                Header = "POSSKU",
                Width = new DataGridLength(0.25, DataGridLengthUnitType.Auto)
            });
            ItemGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("ItemDescription"),
                Header = "ITEM DESCRIPTION",
                Width = new DataGridLength(0.25, DataGridLengthUnitType.Star)
            });
            ItemGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("ItemCustomerNotes"),
                Header = "CUSTOMER NOTES",
                Width = new DataGridLength(0.25, DataGridLengthUnitType.Auto)
            });
            ItemGrid.Columns.Add(new DataGridTextColumn()
            {
                Binding = new Binding("ItemQuantity"),
                Header = "QUANTITY",
                Width = new DataGridLength(0.25, DataGridLengthUnitType.Auto)
            });

            ItemGrid.IsReadOnly = true;
        }

        /// <summary>
        /// Closing doesn't commit anything. Any in-place changes to the order stay only in the
        /// Order object.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
            mainWindow.ExecuteSearch();
        }

        private void print_Click(object sender, RoutedEventArgs e)
        {
            // With no printer set, the settings window asks for one and nothing is printed; the
            // user prints again once it is chosen.
            if (ConfigurationManager.AppSettings["printer_name"].ToString() == "")
            {
                PrintSettingsWindow printSettingsWindow = new PrintSettingsWindow();
                printSettingsWindow.Show();
                return;
            }

            // SelectedIndex is -1 when no row is selected.
            if (PackageGrid.SelectedIndex < 0)
            {
                MessageBox.Show("Please select a package or check \"Print labels for all packages\".");
                return;
            }

            // Both offsets are added to every coordinate below, so changing them moves the whole
            // label.
            int x_dim = 0, y_dim = 0;

            // The billing name is split at its first space: the part before it is billToName and
            // the rest is lot. For "ABC 12", IndexOf gives 3, so billToName is "ABC" and lot takes
            // 6 - 1 - 3 = 2 characters, "12".
            String billToName = currentOrder.OrderBillingName.Substring(0, currentOrder.OrderBillingName.IndexOf(' '));
            String lot = currentOrder.OrderBillingName.Substring(currentOrder.OrderBillingName.IndexOf(' ') + 1, currentOrder.OrderBillingName.Length - 1 - currentOrder.OrderBillingName.IndexOf(' '));
            // SelectedItem is the grid's row copy. That works here because PackageNumber is copied
            // into the row unchanged.
            String packageNum = ((Package)PackageGrid.SelectedItem).PackageNumber;
            String orderNum = currentOrder.OrderNumber;
            String customerName = currentOrder.OrderShippingName;
            String custTele = currentOrder.Phone;
            // ToString formats the date with the current culture.
            String processDate = currentOrder.OrderProcessDate.ToString();

            // Every command is collected into this one set, which goes to the printer in a single
            // Print call.
            Com.SharpZebra.ZebraCommands c = new Com.SharpZebra.ZebraCommands();
            c.Add(ZebraCommands.DrawBox(x_dim + 645, y_dim + 1, 3, x_dim + 800, y_dim + 315));
            // billToName is cut to 2 characters for this large text and to 14 in the line below.
            // With "ABCDEF", this line prints "AB".
            c.Add(ZebraCommands.TextCommand(x_dim + 790, y_dim + 10, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.LARGE, 6, 9, false,  Truncate(billToName,2)));
            c.Add(ZebraCommands.TextCommand(x_dim + 795, y_dim + 335, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.LARGE, 4, 4, false, Truncate(lot, 14)));
            c.Add(ZebraCommands.TextCommand(x_dim + 700, y_dim + 335, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.LARGE, 4, 4, false, Truncate(billToName, 14)));
            // Two barcodes follow, one for the package number and one for the order number, both
            // built with the same settings.
            c.Add(ZebraCommands.BarCodeCommand(x_dim + 590, y_dim + 10, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, 3, 2, 7, 60, true, packageNum));
            c.Add(ZebraCommands.BarCodeCommand(x_dim + 480, y_dim + 10, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, 3, 2, 7, 60, true, orderNum));
            c.Add(ZebraCommands.TextCommand(x_dim + 375, y_dim + 10, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.LARGE, 3, 3, false, "Customer Name:"));
            c.Add(ZebraCommands.TextCommand(x_dim + 285, y_dim + 50, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.LARGE, 3, 3, false, customerName));
            c.Add(ZebraCommands.TextCommand(x_dim + 185, y_dim + 50, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.SMALL, 3, 3, false, "Tel:"));
            c.Add(ZebraCommands.TextCommand(x_dim + 185, y_dim + 230, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.SMALL, 3, 3, false, custTele));
            c.Add(ZebraCommands.TextCommand(x_dim + 115, y_dim + 50, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.SMALL, 2, 2, false, "Process Date:"));
            c.Add(ZebraCommands.TextCommand(x_dim + 115, y_dim + 465, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, Commands.Codes.StandardZebraFont.SMALL, 2, 2, false, processDate));

            //Print our generated commands to the printer.
            ZebraPrinter zp = new ZebraPrinter(ConfigurationManager.AppSettings["printer_name"].ToString());
            // The printer is named by the printer_name app setting, the same key checked at the
            // top of this method.
            zp.Print(c);
        }

        /// <summary>
        /// Clearing the grid during a rebuild also fires this event with nothing selected, which
        /// the guard below handles. The package is found by PackageNumber because sorting changes
        /// row positions and rows are copies.
        /// </summary>
        private void PackageGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = PackageGrid.SelectedIndex;
            if (index < 0) /* empty datagrid does not select items */
                return;

            // Array.Find returns null when no package has that number.
            Package package = Array.Find(currentOrder.Packages, p => p.PackageNumber == ((Package)PackageGrid.SelectedItem).PackageNumber);
            buildOrderItemDataGrid(package);
        }

        /// <summary>
        /// Sets Complete on the real package and records it for the CustID setter. It then rebuilds
        /// the grid so the row shows "Picked-Up", which also clears the selection.
        /// </summary>
        private void markCompleteBtn_Click(object sender, RoutedEventArgs e)
        {
            int index = PackageGrid.SelectedIndex;
            if (index < 0) /* empty datagrid does not select items */
                return;

            Package package = Array.Find(currentOrder.Packages, p => p.PackageNumber == ((Package)PackageGrid.SelectedItem).PackageNumber);

            if (package != null)
            {
                package.Complete = true;

                updatedPackages.Add(package);

                buildPackageDataGrid();
            }

            // The status is worked out again even when no package matched.
            orderStatusLbl.Content = CheckOrderStatus();
        }

        /// <summary>
        /// Checks the packages of the current order and updates the order's state
        /// </summary>
        /// <returns>the status text of the order</returns>
        private string CheckOrderStatus()
        {
            // Both flags start true and any one package can clear them. With an empty package
            // array both stay true, so the order is marked Cancelled.
            bool allCancelled = true;
            bool allComplete = true;

            foreach (Package p in currentOrder.Packages)
            {
                if (!p.Cancelled)
                allCancelled = false;

                //An order counts as picked up when every package is picked up or cancelled.
                if (p.PackageStatus != "Picked-Up" && p.PackageStatus != "Cancelled")
                    allComplete = false;
            }

            // Cancellation is checked first, because an all-cancelled order would also pass the
            // picked-up test. With two packages both cancelled, the result is "Cancelled". With
            // one cancelled and one picked up, allCancelled is false and allComplete is true, so
            // the result is "Picked-Up". Neither flag on the order is ever set back to false here.
            if (allCancelled)
            {
                currentOrder.Cancelled = true;
                return "Cancelled";
            }
            else if (allComplete)
            {
                // Side effect: marks the order complete and, when it has no completion date yet,
                // stamps the current time.
                currentOrder.Complete = true;
                currentOrder.OrderCompleteDate = currentOrder.OrderCompleteDate ?? DateTime.Now;
                return "Picked-Up";
            }
            else
            {
                return "Not Picked-Up";
            }
        }

        /// <summary>
        /// Saving doesn't commit directly. It opens a modeless CustomerIdentification window,
        /// passes it this window, and returns at once.
        /// </summary>
        private void SaveOrder_Click(object sender, RoutedEventArgs e)
        {
            CustomerIdentification cid = new CustomerIdentification(this);
            cid.Show();
             
        }

        /// <summary>
        /// Commits changes made to the currently open order through the service client
        /// </summary>
        public void CommitChanges()
        {
            // Sends the whole order, including every in-place package and status change. If the
            // call fails, those changes stay in memory, so saving again sends them again.
            InvokeResponse response = ServiceClient.UpdateOrder(currentOrder);

            if (response.ResponseCode == InvokeResponseCode.INVOKE_OK)
                MessageBox.Show("Order was successfully updated!");
            else
                MessageBox.Show("An Error Occurred with Status Code: " + response.ResponseCode + "\nPlease try again. If this error persists, please contact your System Administrator.");
        }

        /// <summary>
        /// Used to truncate the names on the print out.
        /// </summary>
        public static string Truncate(string source, int length)
        {
            // Strings at or under the length come back unchanged. Truncate("ABCDEF", 2) gives
            // "AB", and Truncate("AB", 14) gives "AB".
            if (source.Length > length)
            {
                source = source.Substring(0, length);
            }

            return source;
        }

        /// <summary>
        /// Marks every package, cancelled ones included, and adds them all to updatedPackages.
        /// Cancelled packages still show "Cancelled" because the grid build checks that first.
        /// Clicking again adds duplicates to the list.
        /// </summary>
        private void markAllCompleteBtn_Click(object sender, RoutedEventArgs e)
        {
            foreach (Package p in currentOrder.Packages)
            {
                p.Complete = true;

                updatedPackages.Add(p);
            }

            buildPackageDataGrid();

            orderStatusLbl.Content = CheckOrderStatus();
        }

        /// <summary>
        /// Prints one label per package without needing a selection, and cancelled packages get one
        /// too. The layout is the same as in print_Click, but the package number comes from the
        /// loop.
        /// </summary>
        private void printAll_Click(object sender, RoutedEventArgs e)
        {
            // As in print_Click, with no printer set only the settings window opens.
            if (ConfigurationManager.AppSettings["printer_name"].ToString() == "")
            {
                PrintSettingsWindow printSettingsWindow = new PrintSettingsWindow();
                printSettingsWindow.Show();
                return;
            }
            foreach (Package p in currentOrder.Packages)
            {
                int x_dim = 0, y_dim = 0;

                String billToName = currentOrder.OrderBillingName.Substring(0, currentOrder.OrderBillingName.IndexOf(' '));
                String lot = currentOrder.OrderBillingName.Substring(currentOrder.OrderBillingName.IndexOf(' ') + 1, currentOrder.OrderBillingName.Length - 1 - currentOrder.OrderBillingName.IndexOf(' '));
                String packageNum = p.PackageNumber;
                String orderNum = currentOrder.OrderNumber;
                String customerName = currentOrder.OrderShippingName;
                String custTele = currentOrder.Phone;
                String processDate = currentOrder.OrderProcessDate.ToString();

                Com.SharpZebra.ZebraCommands c = new Com.SharpZebra.ZebraCommands();
                c.Add(ZebraCommands.DrawBox(x_dim + 645, y_dim + 1, 3, x_dim + 800, y_dim + 315));
                c.Add(ZebraCommands.TextCommand(x_dim + 790, y_dim + 10, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.LARGE, 6, 9, false, Truncate(billToName, 2)));
                c.Add(ZebraCommands.TextCommand(x_dim + 795, y_dim + 335, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.LARGE, 4, 4, false, Truncate(lot, 14)));
                c.Add(ZebraCommands.TextCommand(x_dim + 700, y_dim + 335, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.LARGE, 4, 4, false, Truncate(billToName, 14)));
                c.Add(ZebraCommands.BarCodeCommand(x_dim + 590, y_dim + 10, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, 3,
                                                   2, 7, 60, true, packageNum));
                c.Add(ZebraCommands.BarCodeCommand(x_dim + 480, y_dim + 10, Commands.Codes.ElementRotation.ROTATE_90_DEGREES, 3,
                                                   2, 7, 60, true, orderNum));
                c.Add(ZebraCommands.TextCommand(x_dim + 375, y_dim + 10, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.LARGE, 3, 3, false, "Customer Name:"));
                c.Add(ZebraCommands.TextCommand(x_dim + 285, y_dim + 50, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.LARGE, 3, 3, false, customerName));
                c.Add(ZebraCommands.TextCommand(x_dim + 185, y_dim + 50, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.SMALL, 3, 3, false, "Tel:"));
                c.Add(ZebraCommands.TextCommand(x_dim + 185, y_dim + 230, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.SMALL, 3, 3, false, custTele));
                c.Add(ZebraCommands.TextCommand(x_dim + 115, y_dim + 50, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.SMALL, 2, 2, false, "Process Date:"));
                c.Add(ZebraCommands.TextCommand(x_dim + 115, y_dim + 465, Commands.Codes.ElementRotation.ROTATE_90_DEGREES,
                                                Commands.Codes.StandardZebraFont.SMALL, 2, 2, false, processDate));

                //Print our generated commands to the printer.
                ZebraPrinter zp = new ZebraPrinter(ConfigurationManager.AppSettings["printer_name"].ToString());
                // Each package is sent as its own Print call, so the labels go out one after
                // another in the order of the Packages array.
                zp.Print(c);
            }
        }
    }
}
