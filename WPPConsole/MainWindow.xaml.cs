/*
 * Runs the order-search window. The keyword, its filter, the status checkboxes, five date ranges
 * and a results-per-page box are built into an OrderQuery. ServiceClient.GetOrders fetches the
 * matching orders, and they are shown in a DataGrid inside a closeable tab. The lists tabpages,
 * queries and orders hold each tab's page, query and results at the tab's index in
 * OrderTabControl.Items, so adding or closing a tab must update all three in the same order. The
 * date pickers and SyncDates write into the shared dates array, SimpleSearchOrderQuery reads it,
 * and ResetDates swaps in new ranges after each query is built. Searches and paging act on the
 * focused tab, and choosing a tab fills the form back in from that tab's stored query.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Interop;
using InfoSvc.Data.WPP;

namespace WPP_Console
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// One Order array per tab, at the tab's index in OrderTabControl.Items.
        /// OrderDataGrid_MouseDoubleClick finds the clicked order here by the grid's SelectedIndex,
        /// so an entry must stay in the same row order as its tab's grid.
        /// </summary>
        List<Order[]> orders = new List<Order[]>();
        /// <summary>
        /// Page number per tab, kept in step with orders and queries.
        /// OrderTabControl_SelectionChanged reads it to restore currentPage and the page indicator
        /// when a tab is chosen.
        /// </summary>
        List<int> tabpages = new List<int>();
        /// <summary>
        /// Query per tab, kept in step with orders and tabpages. Choosing a tab fills the keyword,
        /// filter, checkboxes and pickers back in from this entry.
        /// </summary>
        List<OrderQuery> queries = new List<OrderQuery>();
        /// <summary>
        /// Five date ranges, where slot i holds the range of DateType i. The constructor calls
        /// ResetDates to fill every slot before SimpleSearchOrderQuery or any picker handler uses
        /// one.
        /// </summary>
        DateGroup[] dates = new DateGroup[5];
        /// <summary>
        /// Page of the focused tab. SimpleSearchOrderQuery copies it into every query it builds, so
        /// each paging handler changes it before building its query.
        /// </summary>
        int currentPage = 1;
        OrderQuery currentQuery = new OrderQuery();
        /// <summary>
        /// Grid of the focused tab, which _populateDataGrid fills. It is set together with
        /// _focusedTabItem whenever a tab is created or chosen.
        /// </summary>
        DataGrid _focusedDataGrid;
        /// <summary>
        /// Tab that searches, paging and double-clicks act on. Its index in OrderTabControl.Items
        /// is the key into tabpages, queries and orders throughout this class.
        /// </summary>
        CloseableTabItem _focusedTabItem;

        /// <summary>
        /// Sets up the starting tab with the same three per-tab entries a new tab gets, then runs a
        /// search from the form as it first appears.
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            // The close button of each CloseableTabItem raises CloseTabEvent, and it is handled
            // here for every tab. CloseTab treats the event's Source as the tab to close.
            this.AddHandler(CloseableTabItem.CloseTabEvent, new RoutedEventHandler(CloseTab));
            // The dates slots start out as array defaults, so they must be filled before
            // SimpleSearchOrderQuery walks them in the search below.
            ResetDates();
            _focusedDataGrid = OrderDataGrid;
            _focusedTabItem = StartingTabItem;

            // This first query fills the starting tab's entry at index 0 of queries, so
            // ExecuteSearch can later overwrite that entry by tab index.
            OrderQuery orderquery = SimpleSearchOrderQuery();
            queries.Add(orderquery);
            currentQuery = queries[queries.Count - 1];
            // A single blank Order is pushed through _populateDataGrid and then cleared from the
            // grid. It stays in orders as the starting tab's entry until the first search
            // replaces it.
            Order[] orderinfo = new Order[]{new Order()};
            orders.Add(orderinfo);
            _populateDataGrid(orderinfo);
            // The columns and rows that _populateDataGrid just added are removed again. The
            // starting grid stays empty until ExecuteSearch fills it.
            _focusedDataGrid.Columns.Clear();
            _focusedDataGrid.Items.Clear();
            if (currentPage == 1)
                PageLeft.IsEnabled = false;
            // Page 1 for the starting tab, which completes its entries at index 0 in tabpages,
            // queries and orders.
            tabpages.Add(currentPage);
            // ExecuteSearch finds the starting tab at index 0 and stores its real query and
            // results there.
            ExecuteSearch();
        }

        /// <summary>
        /// Closes the tab that raised CloseTabEvent unless it is the only tab. Its entries are
        /// removed from the three per-tab lists, so the entries of the later tabs shift down
        /// together with the tabs.
        /// </summary>
        private void CloseTab(object source, RoutedEventArgs args)
        {
            // The only tab left is kept open, so the per-tab lists never become empty.
            if (OrderTabControl.Items.Count == 1)
            {
                //Do nothing, never close the last remaining tab!
            }
            else
            {
                TabItem tabItem = args.Source as TabItem;
                // The tab's entries in tabpages, queries and orders are removed while the tab is
                // still in Items. Once the tab is removed, IndexOf returns -1 and the matching entry
                // can't be found.
                tabpages.RemoveAt(OrderTabControl.Items.IndexOf(tabItem));
                queries.RemoveAt(OrderTabControl.Items.IndexOf(tabItem));
                orders.RemoveAt(OrderTabControl.Items.IndexOf(tabItem));
                if (tabItem != null)
                {
                    TabControl tabControl = tabItem.Parent as TabControl;

                    if (tabControl != null)
                        tabControl.Items.Remove(tabItem);
                }
                // The last tab is selected after removal. When this changes the selection,
                // OrderTabControl_SelectionChanged restores the form and the page indicator from
                // that tab's entries.
                OrderTabControl.SelectedItem = OrderTabControl.Items[OrderTabControl.Items.Count - 1];
            }
        }

        private void OrderDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_focusedDataGrid.SelectedItem == null)
                return;
            // The grid's rows are copies that _populateDataGrid made in the same order as the
            // tab's orders array, so SelectedIndex also indexes that array. OrderWindow gets the
            // stored Order with all of its fields, not the six-field copy shown in the row.
            int index = _focusedDataGrid.SelectedIndex;
            OrderWindow orderwindow = new OrderWindow(orders[OrderTabControl.Items.IndexOf(_focusedTabItem)][index], this);
            orderwindow.Show();
        }

        private void ExecuteSearch_Click(object sender, RoutedEventArgs e)
        {
            ExecuteSearch();
        }

        /// <summary>
        /// Runs the form's search again in the focused tab. The tab's query and orders are
        /// replaced, and no tab is added.
        /// </summary>
        public void ExecuteSearch()
        {
            // SyncDates runs first so the pickers' current values are in dates. ResetDates runs
            // right after the query is built, so later picker changes don't alter the query stored
            // below.
            SyncDates();
            OrderQuery orderquery = SimpleSearchOrderQuery();
            ResetDates();
            // A null query means validation already showed a message, so the search stops without
            // touching the grid or the tab's query.
            if (orderquery == null)
                return;
            // The new query replaces the focused tab's entry, found by the tab's index in Items.
            queries[OrderTabControl.Items.IndexOf(_focusedTabItem)] = orderquery;
            currentQuery = queries[queries.Count - 1];
            // GetOrders returns the array directly, so this handler waits on the UI thread until
            // the call finishes.
            Order[] orderinfo = ServiceClient.GetOrders(orderquery);
            // The result is stored even when it is empty, so the tab's orders entry always matches
            // its latest query.
            orders[OrderTabControl.Items.IndexOf(_focusedTabItem)] = orderinfo;

            // A result counts as empty when it is null or has no elements, or when its first order
            // has no billing name or an unset creation date. For example, a single blank Order
            // like the one the constructor uses shows the "no orders" message.
            if (orderinfo == null || orderinfo.Length == 0 || orderinfo[0].OrderBillingName == null || orderinfo[0].OrderCreationDate == DateTime.MinValue)
            {
                MessageBox.Show("There are no orders to display.");
                // Only the rows of the tab's own grid are cleared. The columns from its last fill
                // stay.
                DataGrid dataGrid = (DataGrid)_focusedTabItem.Content;
                dataGrid.Items.Clear();
            }
            else
            {
                _populateDataGrid(orderinfo);
                // An empty keyword gives the header "New Search". Otherwise the keyword itself
                // titles the tab.
                if (KeywordBox.Text == "")
                    _focusedTabItem.Header = "New Search";
                else
                    _focusedTabItem.Header = KeywordBox.Text;
            }
        }

        /// <summary>
        /// Empties all ten pickers. A picker that held a date raises SelectedDateChanged, and the
        /// handlers in the DatePicker region turn a null selection into MinValue in the matching
        /// dates slot.
        /// </summary>
        private void ClearDates()
        {
            OrderProcessStartDate.SelectedDate = null;
            OrderProcessEndDate.SelectedDate = null;
            OrderTransactionStartDate.SelectedDate = null;
            OrderTransactionEndDate.SelectedDate = null;
            OrderCreationStartDate.SelectedDate = null;
            OrderCreationEndDate.SelectedDate = null;
            PackagePickUpStartDate.SelectedDate = null;
            PackagePickUpEndDate.SelectedDate = null;
            PackageBoxedStartDate.SelectedDate = null;
            PackageBoxedEndDate.SelectedDate = null;
        }

        /// <summary>
        /// Rebuilds _focusedDataGrid from ord, adding the rows first and then six text columns.
        /// Callers must point _focusedDataGrid at the target tab's grid before calling. A null
        /// array only shows a message and leaves the grid with no rows and no columns.
        /// </summary>
        private void _populateDataGrid(Order[] ord)
        {
            _focusedDataGrid.Columns.Clear();
            _focusedDataGrid.Items.Clear();
            if (ord == null)
            {
                MessageBox.Show("There are no orders to display.");
            }
            else
            {
                foreach (Order order in ord)
                {
                    // An unset completion date becomes null on the Order object itself, so the
                    // pick-up column shows a blank instead of the minimum date. That object is the
                    // one held in orders, so the stored array changes as well.
                    if (order.OrderCompleteDate == DateTime.MinValue)
                        order.OrderCompleteDate = null;
                    // Each row is a new Order that carries only the six displayed fields, added in
                    // the same order as ord.
                    _focusedDataGrid.Items.Add(new Order()
                    {
                        OrderNumber =  order.OrderNumber,
                        OrderShippingName = order.OrderShippingName,
                        OrderBillingName = order.OrderBillingName,
                        OrderTransactionDate = order.OrderTransactionDate,
                        OrderProcessDate = order.OrderProcessDate,
                        OrderCompleteDate = order.OrderCompleteDate
                    });
                }

                DataGridTextColumn orderNumberC = new DataGridTextColumn();
                orderNumberC.Binding = new Binding("OrderNumber");
                orderNumberC.Header = "ORDER NUMBER";
                // With Auto, the first two columns size to their content. The four Star columns
                // below all have the weight 0.16, so they share the remaining width equally.
                orderNumberC.Width = new DataGridLength(0.16, DataGridLengthUnitType.Auto);

                DataGridTextColumn orderShippingNameC = new DataGridTextColumn();
                orderShippingNameC.Binding = new Binding("OrderShippingName");
                orderShippingNameC.Header = "SHIPPING NAME";
                orderShippingNameC.Width = new DataGridLength(0.16, DataGridLengthUnitType.Auto);

                DataGridTextColumn orderBillingNameC = new DataGridTextColumn();
                orderBillingNameC.Binding = new Binding("OrderBillingName");
                orderBillingNameC.Header = "BILLING NAME";
                orderBillingNameC.Width = new DataGridLength(0.16, DataGridLengthUnitType.Star);

                DataGridTextColumn orderTransactionDateC = new DataGridTextColumn();
                orderTransactionDateC.Binding = new Binding("OrderTransactionDate");
                orderTransactionDateC.Header = "TRANSACTION DATE";
                orderTransactionDateC.Width = new DataGridLength(0.16, DataGridLengthUnitType.Star);

                DataGridTextColumn orderProcessDateC = new DataGridTextColumn();
                orderProcessDateC.Binding = new Binding("OrderProcessDate");
                orderProcessDateC.Header = "DATE PROCESSED";
                orderProcessDateC.Width = new DataGridLength(0.16, DataGridLengthUnitType.Star);

                DataGridTextColumn orderCompleteDateC = new DataGridTextColumn();
                orderCompleteDateC.Binding = new Binding("OrderCompleteDate");
                orderCompleteDateC.Header = "DATE PICKED UP";
                orderCompleteDateC.Width = new DataGridLength(0.16, DataGridLengthUnitType.Star);

                _focusedDataGrid.Columns.Add(orderNumberC);
                _focusedDataGrid.Columns.Add(orderShippingNameC);
                _focusedDataGrid.Columns.Add(orderBillingNameC);
                _focusedDataGrid.Columns.Add(orderTransactionDateC);
                _focusedDataGrid.Columns.Add(orderProcessDateC);
                _focusedDataGrid.Columns.Add(orderCompleteDateC);

                // Read-only stops in-place editing of the copied rows.
                _focusedDataGrid.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Builds a query from the form. It returns null only when an order or package keyword is
        /// not an int made up of digits, and callers treat null as "abort".
        /// </summary>
        private OrderQuery SimpleSearchOrderQuery()
        {
            OrderQuery result = new OrderQuery();

            string keyword = this.KeywordBox.Text;
            // Page comes from currentPage, not from the page box, so the paging handlers set
            // currentPage before calling this.
            result.Page = currentPage;
            
            // The value must be digits only, must parse as an int and must be at most 50. An empty
            // box, "75", or a digit string too long for int shows the message and falls back to
            // 50.
            Match match = Regex.Match(numPageBox.Text, @"^[0-9]+$");
            int resPerPage;
            if (match.Success && int.TryParse(numPageBox.Text, out resPerPage) && resPerPage <= 50)
                result.ResPerPage = resPerPage;
            else
            {
                MessageBox.Show("Number of results per page must be a number 50 or less.");
                numPageBox.Text = "50";
                result.ResPerPage = 50;
            }

            // Only a checked box sets a flag. An unchecked box leaves the flag as new OrderQuery
            // left it, and OrderTabControl_SelectionChanged reads a flag with no value back as
            // unchecked.
            if (CheckMultiBox.IsChecked.Value)
                result.Multibox = true;
            if (CheckBoxed.IsChecked.Value)
                result.Boxed = true;
            if (CheckCancelled.IsChecked.Value)
                result.Cancelled = true;
            if (CheckComplete.IsChecked.Value)
                result.Complete = true;
            // The filter index decides which single query field gets the keyword. No selection or
            // 0 is the shipping name, 1 the billing name, 2 the phone, 3 the order number and 4
            // the package number. Any other index sets none of them.
            if (KeywordTypeFilter.SelectedIndex == -1)
            {
                result.ShipName = keyword;
            }
            else
            {
                if (KeywordTypeFilter.SelectedIndex == 0)
                {
                    result.ShipName = keyword;
                }
                else if (KeywordTypeFilter.SelectedIndex == 1)
                {
                    result.BillName = keyword;
                }
                else if (KeywordTypeFilter.SelectedIndex == 2)
                {
                    result.Phone = keyword;
                }
                else if (KeywordTypeFilter.SelectedIndex == 3)
                {
                    // $ also matches before a final newline, so a scanned "123456789\n" passes,
                    // and Convert.ToInt32 accepts the trailing whitespace. An empty keyword fails
                    // the match and stops the search with the message below.
                    Match mc = Regex.Match(keyword, @"^[0-9]+$");
                    // Digits that don't fit in an int, such as "9999999999", clear the box and ask
                    // for a rescan, and the search stops.
                    if (mc.Success)
                    {
                        try
                        {
                            // After the digit check, the only failure left is a value above
                            // int.MaxValue, which throws OverflowException.
                            result.OrderNumber = Convert.ToInt32(keyword);
                        }
                        catch (OverflowException)
                        {
                            KeywordBox.Clear();
                            MessageBox.Show("Please Rescan");
                            return null;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Order Number must contain only numbers.");
                        return null;
                    }
                }
                else if (KeywordTypeFilter.SelectedIndex == 4)
                {
                    // Same checks as the order number branch, applied to the package number.
                    Match mc = Regex.Match(keyword, @"^[0-9]+$");
                    if (mc.Success)
                    {
                        try
                        {
                            result.PackageNumber = Convert.ToInt32(keyword);
                        }
                        catch (OverflowException)
                        {
                            KeywordBox.Clear();
                            MessageBox.Show("Please Rescan");
                            return null;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Package Number must contain only numbers.");
                        return null;
                    }
                }
            }
            // Each of the five slots must have both ends set or neither, with MinValue marking an
            // unset end. For example, a boxed start with no boxed end shows the message.
            List<DateGroup> activeDates = new List<DateGroup>();
            bool validDates = true;
            foreach (DateGroup dateGroup in dates)
            {
                if ((dateGroup.StartDate == DateTime.MinValue && dateGroup.EndDate != DateTime.MinValue) ||
                    (dateGroup.StartDate != DateTime.MinValue && dateGroup.EndDate == DateTime.MinValue))
                {
                    MessageBox.Show("To search with a date range, you must specify a Start and End date.");
                    validDates = false;
                    break;
                }

                if (dateGroup.StartDate != DateTime.MinValue && dateGroup.EndDate != DateTime.MinValue)
                    activeDates.Add(dateGroup);
            }
            // After the first incomplete range, validDates is false and Dates is not set at all.
            // Complete ranges found earlier are dropped too, yet the query is still returned and
            // searched.
            if (validDates)
            {
                result.Dates = activeDates.ToArray();
            }

            return result;
        }

        /// <summary>
        /// Copies the pickers into dates. Only pickers that have a value are copied, so a cleared
        /// picker relies on its change handler having already reset that slot to MinValue.
        /// </summary>
        private void SyncDates()
        {
            if (OrderProcessStartDate.SelectedDate.HasValue)
                dates[(int)DateType.ORDER_PROCESS].StartDate = OrderProcessStartDate.SelectedDate.Value;
            if (OrderProcessEndDate.SelectedDate.HasValue)
                dates[(int)DateType.ORDER_PROCESS].EndDate = OrderProcessEndDate.SelectedDate.Value;
            if (OrderTransactionStartDate.SelectedDate.HasValue)
                dates[(int)DateType.ORDER_TRANSACTION].StartDate = OrderTransactionStartDate.SelectedDate.Value;
            if (OrderTransactionEndDate.SelectedDate.HasValue)
                dates[(int)DateType.ORDER_TRANSACTION].EndDate = OrderTransactionEndDate.SelectedDate.Value;
            if (OrderCreationStartDate.SelectedDate.HasValue)
                dates[(int)DateType.ORDER_CREATION].StartDate = OrderCreationStartDate.SelectedDate.Value;
            if (OrderCreationEndDate.SelectedDate.HasValue)
                dates[(int)DateType.ORDER_CREATION].EndDate = OrderCreationEndDate.SelectedDate.Value;
            if (PackagePickUpStartDate.SelectedDate.HasValue)
                dates[(int)DateType.PACKAGE_PICKUP].StartDate = PackagePickUpStartDate.SelectedDate.Value;
            if (PackagePickUpEndDate.SelectedDate.HasValue)
                dates[(int)DateType.PACKAGE_PICKUP].EndDate = PackagePickUpEndDate.SelectedDate.Value;
            if (PackageBoxedStartDate.SelectedDate.HasValue)
                dates[(int)DateType.PACKAGE_BOXED].StartDate = PackageBoxedStartDate.SelectedDate.Value;
            if (PackageBoxedEndDate.SelectedDate.HasValue)
                dates[(int)DateType.PACKAGE_BOXED].EndDate = PackageBoxedEndDate.SelectedDate.Value;
        }

        /// <summary>
        /// Gives dates new, empty ranges, so a query built from the old ones no longer changes when
        /// the date pickers write into dates.
        /// </summary>
        private void ResetDates()
        {
            // Slot i gets DateType i, which keeps (int)DateType.X as the index of X's slot, the
            // way SyncDates and the picker handlers use it. For example,
            // dates[(int)DateType.PACKAGE_BOXED] is the slot whose DateType is PACKAGE_BOXED.
            for (int i = 0; i < dates.Length; i++)
            {
                dates[i] = new DateGroup();
                dates[i].DateType = (DateType)i;
            }
        }

        /// <summary>
        /// Opens a new tab at page 1 and runs the current form as its search. tabpages, queries and
        /// orders each get one entry to match the new tab's position.
        /// </summary>
        private void ExecuteSearchNewTab_Click(object sender, RoutedEventArgs e)
        {
            // The new tab starts at page 1, so currentPage is set before the query, which copies
            // it, is built.
            currentPage = 1;
            SyncDates();
            OrderQuery orderquery = SimpleSearchOrderQuery();
            // A refused keyword adds no tab.
            if (orderquery == null)
                return;
            // tabpages, OrderTabControl.Items, queries and orders are each appended to at the end,
            // so the new tab's entries all share its index.
            tabpages.Add(currentPage);
            // The page indicator is reset for page 1: two blanks before it, 1 in the box, then 2
            // and 3, with PageLeft disabled.
            PageIndex0.Content = " ";
            PageIndex1.Content = " ";
            CurrentPage.Text = currentPage.ToString();
            PageIndex2.Content = currentPage + 1;
            PageIndex3.Content = currentPage + 2;
            PageLeft.IsEnabled = false;

            CloseableTabItem newItem = new CloseableTabItem();
            if (KeywordBox.Text == "")
                newItem.Header = "New Search";
            else
                newItem.Header = KeywordBox.Text;
            // Focus is queued on the dispatcher and runs after this handler returns. By then the
            // tab is in Items and its query and orders entries are stored.
            this.Dispatcher.BeginInvoke(new Action(delegate { newItem.Focus(); }));
            OrderTabControl.Items.Add(newItem);
            DataGrid newDataGrid = new DataGrid();
            newDataGrid.AlternatingRowBackground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 236, 167));
            newDataGrid.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 203, 122));
            newItem.Content = newDataGrid;
            _focusedTabItem = newItem;
            _focusedDataGrid = newDataGrid;
            // Grids made in code need the double-click handler attached here, and each new tab
            // gets its own grid.
            _focusedDataGrid.MouseDoubleClick += OrderDataGrid_MouseDoubleClick;
            _focusedDataGrid.RowHeight = 25;
            ResetDates();
            queries.Add(orderquery);
            currentQuery = queries[queries.Count - 1];
            // The entry is stored even for an empty result, keeping orders the same length as
            // Items.
            Order[] orderinfo = ServiceClient.GetOrders(orderquery);
            orders.Add(orderinfo);

            // When there are no results, the new tab stays open with an empty grid.
            if (orderinfo == null || orderinfo.Length == 0 || orderinfo[0].OrderBillingName == null || orderinfo[0].OrderCreationDate == DateTime.MinValue)
            {
                MessageBox.Show("There are no orders to display.");
                DataGrid dataGrid = (DataGrid)_focusedTabItem.Content;
                dataGrid.Items.Clear();
            }
            else
            {
                _populateDataGrid(orderinfo);
            }
        }

        /// <summary>
        /// Searches for packages boxed from 2000 years after DateTime.MinValue up to 30 days before
        /// today, combined with the rest of the form's settings. The results open in a new tab
        /// titled "Boxed &gt;30 days".
        /// </summary>
        private void Greater30_Click(object sender, RoutedEventArgs e)
        {
            // The query asks for page 1.
            currentPage = 1;
            // Clearing each picker first makes the next assignment a change even if the picker
            // already held that date, so SelectedDateChanged runs for it. SyncDates then copies
            // both ends into dates in any case.
            PackageBoxedStartDate.SelectedDate = null;
            PackageBoxedStartDate.SelectedDate = DateTime.MinValue.AddYears(2000);
            PackageBoxedEndDate.SelectedDate = null;
            PackageBoxedEndDate.SelectedDate = DateTime.Today.AddDays(-30);
            SyncDates();
            OrderQuery orderquery = SimpleSearchOrderQuery();
            ResetDates();
            Order[] orderinfo = null;
            if (orderquery != null)
                orderinfo = ServiceClient.GetOrders(orderquery);
            else
                return;

            // No results adds no tab and only empties the rows of the focused tab's grid.
            if (orderinfo == null || orderinfo.Length == 0 || orderinfo[0].OrderBillingName == null || orderinfo[0].OrderCreationDate == DateTime.MinValue)
            {
                MessageBox.Show("There are no orders to display.");
                DataGrid dataGrid = (DataGrid)_focusedTabItem.Content;
                dataGrid.Items.Clear();
            }
            else
            {
                // Entries are appended in the same order as in ExecuteSearchNewTab_Click, so every
                // list lines up with the new tab's index.
                tabpages.Add(currentPage);
                queries.Add(orderquery);
                currentQuery = queries[queries.Count - 1];
                orders.Add(orderinfo);
                CloseableTabItem newItem = new CloseableTabItem();
                this.Dispatcher.BeginInvoke(new Action(delegate { newItem.Focus(); }));
                OrderTabControl.Items.Add(newItem);
                DataGrid newDataGrid = new DataGrid();
                newDataGrid.AlternatingRowBackground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 236, 167));
                newDataGrid.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 203, 122));
                newItem.Content = newDataGrid;
                _focusedTabItem = newItem;
                _focusedDataGrid = newDataGrid;
                _focusedDataGrid.MouseDoubleClick += OrderDataGrid_MouseDoubleClick;
                _focusedDataGrid.RowHeight = 25;
                _populateDataGrid(orderinfo);
                _focusedTabItem.Header = "Boxed >30 days";
                // The forced boxed range is wiped from both the fresh slots and the pickers, so it
                // doesn't carry over into the next search from the form.
                ResetDates();
                ClearDates();
           }
        }

        #region DatePicker events SelectedDateChanged
            /// <summary>
            /// Each handler keeps one end of one dates slot equal to its picker. A cleared picker
            /// writes MinValue, which SimpleSearchOrderQuery reads as no date.
            /// </summary>
            private void OrderProcessStartDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (OrderProcessStartDate.SelectedDate.HasValue)
                    dates[(int)DateType.ORDER_PROCESS].StartDate = OrderProcessStartDate.SelectedDate.Value;
                else
                    dates[(int)DateType.ORDER_PROCESS].StartDate = DateTime.MinValue;
            }

            private void OrderProcessEndDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (OrderProcessEndDate.SelectedDate.HasValue)
                    dates[(int)DateType.ORDER_PROCESS].EndDate = OrderProcessEndDate.SelectedDate.Value;
                else
                    dates[(int)DateType.ORDER_PROCESS].EndDate = DateTime.MinValue;
            }

            private void OrderCreationStartDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (OrderCreationStartDate.SelectedDate.HasValue)
                    dates[(int)DateType.ORDER_CREATION].StartDate = OrderCreationStartDate.SelectedDate.Value;
                else
                    dates[(int)DateType.ORDER_CREATION].StartDate = DateTime.MinValue;
            }

            private void OrderCreationEndDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (OrderCreationEndDate.SelectedDate.HasValue)
                    dates[(int)DateType.ORDER_CREATION].EndDate = OrderCreationEndDate.SelectedDate.Value;
                else
                    dates[(int)DateType.ORDER_CREATION].EndDate = DateTime.MinValue;
            }

            private void OrderTransactionStartDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (OrderTransactionStartDate.SelectedDate.HasValue)
                    dates[(int)DateType.ORDER_TRANSACTION].StartDate = OrderTransactionStartDate.SelectedDate.Value;
                else
                    dates[(int)DateType.ORDER_TRANSACTION].StartDate = DateTime.MinValue;
            }

            private void OrderTransactionEndDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (OrderTransactionEndDate.SelectedDate.HasValue)
                    dates[(int)DateType.ORDER_TRANSACTION].EndDate = OrderTransactionEndDate.SelectedDate.Value;
                else
                    dates[(int)DateType.ORDER_TRANSACTION].EndDate = DateTime.MinValue;
            }
            private void PackageBoxedStartDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (PackageBoxedStartDate.SelectedDate.HasValue)
                    dates[(int)DateType.PACKAGE_BOXED].StartDate = PackageBoxedStartDate.SelectedDate.Value;
                else
                    dates[(int)DateType.PACKAGE_BOXED].StartDate = DateTime.MinValue;
            }

            private void PackageBoxedEndDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (PackageBoxedEndDate.SelectedDate.HasValue)
                    dates[(int)DateType.PACKAGE_BOXED].EndDate = PackageBoxedEndDate.SelectedDate.Value;
                else
                    dates[(int)DateType.PACKAGE_BOXED].EndDate = DateTime.MinValue;
            }

            private void PackagePickUpStartDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (PackagePickUpStartDate.SelectedDate.HasValue)
                    dates[(int)DateType.PACKAGE_PICKUP].StartDate = PackagePickUpStartDate.SelectedDate.Value;
                else
                    dates[(int)DateType.PACKAGE_PICKUP].StartDate = DateTime.MinValue;
            }

            private void PackagePickUpEndDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
            {
                if (PackagePickUpEndDate.SelectedDate.HasValue)
                    dates[(int)DateType.PACKAGE_PICKUP].EndDate = PackagePickUpEndDate.SelectedDate.Value;
                else
                    dates[(int)DateType.PACKAGE_PICKUP].EndDate = DateTime.MinValue;
            }
        #endregion

        /// <summary>
        /// Makes the selected tab the focused one. The page indicator, keyword, filter, checkboxes
        /// and date pickers are restored from that tab's stored page and query. No search runs,
        /// because each tab's grid keeps its own rows.
        /// </summary>
        private void OrderTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A row selected in a tab's grid bubbles up here too; only a change of tab reloads.
            if (e.OriginalSource != OrderTabControl)
                return;
            // The pickers are cleared first so that only the selected tab's ranges show after the
            // restore below.
            ClearDates();
            _focusedTabItem = (CloseableTabItem)OrderTabControl.SelectedItem;
            // With nothing selected, the first tab is used.
            if (_focusedTabItem == null)
                _focusedTabItem = (CloseableTabItem)OrderTabControl.Items[0];
            _focusedDataGrid = (DataGrid)_focusedTabItem.Content;
            // This lookup uses the tab's index, so tabpages must already hold an entry for a tab
            // by the time the tab is selected.
            currentPage = tabpages[OrderTabControl.Items.IndexOf(_focusedTabItem)];
            // Indicator layout: page 1 shows two blanks before it and disables PageLeft, page 2
            // shows a blank and 1, and a higher page such as 5 shows 3, 4, then 5 in the box, then
            // 6, 7.
            if (currentPage == 2)
            {
                PageIndex0.Content = " ";
                PageIndex1.Content = currentPage - 1;
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
                PageLeft.IsEnabled = true;
            }
            else if (currentPage == 1)
            {
                PageIndex0.Content = " ";
                PageIndex1.Content = " ";
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
                PageLeft.IsEnabled = false;
            }
            else
            {
                PageIndex0.Content = currentPage - 2;
                PageIndex1.Content = currentPage - 1;
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
                PageLeft.IsEnabled = true;
            }
            currentQuery = queries[OrderTabControl.Items.IndexOf(_focusedTabItem)];
            // The fields are tried in this order and the first match wins. An empty shipping name
            // is not null, so it restores "" with filter 0. If none match, the box keeps the
            // previous text. Setting the text runs KeywordBox_TextChanged, whose length-based
            // guess is overridden by the SelectedIndex set right after. For example, a nine-digit
            // phone first picks 3, then gets 2.
            if (currentQuery.BillName != null)
            {
                KeywordBox.Text = currentQuery.BillName;
                KeywordTypeFilter.SelectedIndex = 1;
            }
            else if (currentQuery.ShipName != null)
            {
                KeywordBox.Text = currentQuery.ShipName;
                KeywordTypeFilter.SelectedIndex = 0;
            }
            else if (currentQuery.PackageNumber != 0)
            {
                KeywordBox.Text = currentQuery.PackageNumber.ToString();
                KeywordTypeFilter.SelectedIndex = 4;
            }
            else if (currentQuery.OrderNumber != 0)
            {
                KeywordBox.Text = currentQuery.OrderNumber.ToString();
                KeywordTypeFilter.SelectedIndex = 3;
            }
            else if (currentQuery.Phone != null && currentQuery.Phone != "")
            {
                KeywordBox.Text = currentQuery.Phone;
                KeywordTypeFilter.SelectedIndex = 2;
            }
            // A true flag checks the box and a flag with no value unchecks it. A false flag leaves
            // the box as it was.
            if (currentQuery.Complete.HasValue && currentQuery.Complete.Value)
                CheckComplete.IsChecked = true;
            else if (!currentQuery.Complete.HasValue)
                CheckComplete.IsChecked = false;
            if (currentQuery.Cancelled.HasValue && currentQuery.Cancelled.Value)
                CheckCancelled.IsChecked = true;
            else if (!currentQuery.Cancelled.HasValue)
                CheckCancelled.IsChecked = false;
            if (currentQuery.Multibox.HasValue && currentQuery.Multibox.Value)
                CheckMultiBox.IsChecked = true;
            else if (!currentQuery.Multibox.HasValue)
                CheckMultiBox.IsChecked = false;
            if (currentQuery.Boxed.HasValue && currentQuery.Boxed.Value)
                CheckBoxed.IsChecked = true;
            else if (!currentQuery.Boxed.HasValue)
                CheckBoxed.IsChecked = false;
            // Each stored range is written to its dates slot and to its two pickers. A range whose
            // type is none of the first four goes to the package pick-up slot.
            if (currentQuery.Dates != null && currentQuery.Dates.Length > 0)
            {
                for (int i = 0; i < currentQuery.Dates.Length; i++)
                {
                    if (currentQuery.Dates[i].DateType == DateType.ORDER_CREATION)
                    {
                        dates[(int)DateType.ORDER_CREATION].StartDate = currentQuery.Dates[i].StartDate;
                        dates[(int)DateType.ORDER_CREATION].EndDate = currentQuery.Dates[i].EndDate;
                        OrderCreationStartDate.SelectedDate = currentQuery.Dates[i].StartDate;
                        OrderCreationEndDate.SelectedDate = currentQuery.Dates[i].EndDate;
                    }
                    else if (currentQuery.Dates[i].DateType == DateType.ORDER_PROCESS)
                    {
                        dates[(int)DateType.ORDER_PROCESS].StartDate = currentQuery.Dates[i].StartDate;
                        dates[(int)DateType.ORDER_PROCESS].EndDate = currentQuery.Dates[i].EndDate;
                        OrderProcessStartDate.SelectedDate = currentQuery.Dates[i].StartDate;
                        OrderProcessEndDate.SelectedDate = currentQuery.Dates[i].EndDate;
                    }
                    else if (currentQuery.Dates[i].DateType == DateType.ORDER_TRANSACTION)
                    {
                        dates[(int)DateType.ORDER_TRANSACTION].StartDate = currentQuery.Dates[i].StartDate;
                        dates[(int)DateType.ORDER_TRANSACTION].EndDate = currentQuery.Dates[i].EndDate;
                        OrderTransactionStartDate.SelectedDate = currentQuery.Dates[i].StartDate;
                        OrderTransactionEndDate.SelectedDate = currentQuery.Dates[i].EndDate;
                    }
                    else if (currentQuery.Dates[i].DateType == DateType.PACKAGE_BOXED)
                    {
                        dates[(int)DateType.PACKAGE_BOXED].StartDate = currentQuery.Dates[i].StartDate;
                        dates[(int)DateType.PACKAGE_BOXED].EndDate = currentQuery.Dates[i].EndDate;
                        PackageBoxedStartDate.SelectedDate = currentQuery.Dates[i].StartDate;
                        PackageBoxedEndDate.SelectedDate = currentQuery.Dates[i].EndDate;
                    }
                    else
                    {
                        dates[(int)DateType.PACKAGE_PICKUP].StartDate = currentQuery.Dates[i].StartDate;
                        dates[(int)DateType.PACKAGE_PICKUP].EndDate = currentQuery.Dates[i].EndDate;
                        PackagePickUpStartDate.SelectedDate = currentQuery.Dates[i].StartDate;
                        PackagePickUpEndDate.SelectedDate = currentQuery.Dates[i].EndDate;
                    }
                }
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Loads the previous page of the focused tab with the form's current settings. If that
        /// page is empty, the page it came from is requested again and shown.
        /// </summary>
        private void PageLeft_Click(object sender, RoutedEventArgs e)
        {

            // currentPage changes before the query is built, because SimpleSearchOrderQuery copies
            // it into Page.
            currentPage--;
            if (currentPage == 1)
                PageLeft.IsEnabled = false;
            SyncDates();
            OrderQuery orderquery = SimpleSearchOrderQuery();
            Order[] orderinfo = null;
            if (orderquery != null)
                orderinfo = ServiceClient.GetOrders(orderquery);
            else
                return;

            // Here only a null or empty array counts as no results. Unlike the search handlers,
            // this check doesn't look at the first order's fields.
            if (orderinfo == null || orderinfo.Length == 0)
            {
                MessageBox.Show("There are no orders to display.");
                currentPage++;
                orderquery = SimpleSearchOrderQuery();
                if (orderquery != null)
                    orderinfo = ServiceClient.GetOrders(orderquery);
                else
                    return;
            }
            // The tab keeps the page, query and orders that are shown.
            ResetDates();
            tabpages[OrderTabControl.Items.IndexOf(_focusedTabItem)] = currentPage;
            queries[OrderTabControl.Items.IndexOf(_focusedTabItem)] = orderquery;
            orders[OrderTabControl.Items.IndexOf(_focusedTabItem)] = orderinfo;
            _populateDataGrid(orderinfo);
            // Same indicator layout as in OrderTabControl_SelectionChanged. For example, page 3
            // shows 1, 2, then 3 in the box, then 4, 5.
            if (currentPage == 2)
            {
                PageIndex0.Content = " ";
                PageIndex1.Content = currentPage - 1;
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
            }
            else if (currentPage == 1)
            {
                PageIndex0.Content = " ";
                PageIndex1.Content = " ";
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
            }
            else
            {
                PageIndex0.Content = currentPage - 2;
                PageIndex1.Content = currentPage - 1;
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
            }
        }

        /// <summary>
        /// Loads the next page of the focused tab. An empty next page shows a message and requests
        /// the page it came from again. For example, on page 3 of a three-page result, the click
        /// asks for page 4, gets nothing, and shows page 3 again.
        /// </summary>
        private void PageRight_Click(object sender, RoutedEventArgs e)
        {
            currentPage++;
            PageLeft.IsEnabled = true;
            SyncDates();
            OrderQuery orderquery = SimpleSearchOrderQuery();
            Order[] orderinfo = null;
            if (orderquery != null)
                orderinfo = ServiceClient.GetOrders(orderquery);
            else
                return;

            // Same empty check as in PageLeft_Click: null or no elements.
            if (orderinfo == null || orderinfo.Length == 0)
            {
                MessageBox.Show("There are no orders to display.");
                currentPage--;
                orderquery = SimpleSearchOrderQuery();
                if (orderquery != null)
                    orderinfo = ServiceClient.GetOrders(orderquery);
                else
                    return;
            }
            // The tab keeps the page, query and orders that are shown.
            ResetDates();
            // The stored page, query and orders are written only after any retry, matching what
            // the grid shows.
            tabpages[OrderTabControl.Items.IndexOf(_focusedTabItem)] = currentPage;
            queries[OrderTabControl.Items.IndexOf(_focusedTabItem)] = orderquery;
            orders[OrderTabControl.Items.IndexOf(_focusedTabItem)] = orderinfo;
            _populateDataGrid(orderinfo);
            if (currentPage == 2)
            {
                PageIndex0.Content = " ";
                PageIndex1.Content = currentPage - 1;
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
            }
            else if (currentPage == 1)
            {
                PageLeft.IsEnabled = false;
                PageIndex0.Content = " ";
                PageIndex1.Content = " ";
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
            }
            else
            {
                PageIndex0.Content = currentPage - 2;
                PageIndex1.Content = currentPage - 1;
                CurrentPage.Text = currentPage.ToString();
                PageIndex2.Content = currentPage + 1;
                PageIndex3.Content = currentPage + 2;
            }
        }

        private void ExitMenu_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Pressing Return in the page box jumps to the typed page in the focused tab. Any other
        /// key, or an empty box, does nothing.
        /// </summary>
        private void CurrentPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (CurrentPage.Text != "" && KeywordBox != null)
            {
                if (e.Key == Key.Return)
                {
                    // Text that isn't a page number puts the current page back in the box.
                    int page;
                    if (!int.TryParse(CurrentPage.Text, out page))
                    {
                        MessageBox.Show("Page must be a number.");
                        CurrentPage.Text = currentPage.ToString();
                        return;
                    }
                    currentPage = page;
                    PageLeft.IsEnabled = true;
                    SyncDates();
                    OrderQuery orderquery = SimpleSearchOrderQuery();
                    Order[] orderinfo = null;
                    if (orderquery != null)
                        orderinfo = ServiceClient.GetOrders(orderquery);
                    else
                        return;

                    // A typed page with no results falls back to page 1, not to the previous page.
                    // For example, typing 40 when there are three pages shows page 1.
                    if (orderinfo == null || orderinfo.Length == 0)
                    {
                        MessageBox.Show("There are no orders to display.");
                        currentPage = 1;
                        orderquery = SimpleSearchOrderQuery();
                        if (orderquery != null)
                            orderinfo = ServiceClient.GetOrders(orderquery);
                        else
                            return;
                    }
                    ResetDates();
                    tabpages[OrderTabControl.Items.IndexOf(_focusedTabItem)] = currentPage;
                    queries[OrderTabControl.Items.IndexOf(_focusedTabItem)] = orderquery;
                    orders[OrderTabControl.Items.IndexOf(_focusedTabItem)] = orderinfo;
                    _populateDataGrid(orderinfo);
                    if (currentPage == 2)
                    {
                        PageIndex0.Content = " ";
                        PageIndex1.Content = currentPage - 1;
                        CurrentPage.Text = currentPage.ToString();
                        PageIndex2.Content = currentPage + 1;
                        PageIndex3.Content = currentPage + 2;
                    }
                    else if (currentPage == 1)
                    {
                        PageLeft.IsEnabled = false;
                        PageIndex0.Content = " ";
                        PageIndex1.Content = " ";
                        CurrentPage.Text = currentPage.ToString();
                        PageIndex2.Content = currentPage + 1;
                        PageIndex3.Content = currentPage + 2;
                    }
                    else
                    {
                        PageIndex0.Content = currentPage - 2;
                        PageIndex1.Content = currentPage - 1;
                        CurrentPage.Text = currentPage.ToString();
                        PageIndex2.Content = currentPage + 1;
                        PageIndex3.Content = currentPage + 2;
                    }
                }
            }
        }

        /// <summary>
        /// Guesses the filter from the length of an all-digit keyword, where a trailing newline
        /// from a scanner counts as a character. "12345" or "12345\n" (5 or 6 characters) picks the
        /// package number, and "12345678\n" or "123456789" (9 characters) picks the order number.
        /// Other lengths, or any non-digit, leave the filter unchanged.
        /// </summary>
        private void KeywordBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            Match match = Regex.Match(KeywordBox.Text, @"^[0-9\n]+$");
            if (match.Success)
            {
                if (KeywordBox.Text.Length == 5 || KeywordBox.Text.Length == 6)
                {
                    KeywordTypeFilter.SelectedIndex = 4;
                }
                else if (KeywordBox.Text.Length == 9) //scanned order
                {
                    KeywordTypeFilter.SelectedIndex = 3;
                }
            }
        }

        private void PrinterMenu_Click(object sender, RoutedEventArgs e)
        {
            // Show opens the window without blocking, so the main window stays usable while it is
            // open; the clear and credential menus work the same way.
            PrintSettingsWindow printSettings = new PrintSettingsWindow();
            printSettings.Show();
        }

        /// <summary>
        /// Clears the keyword and every date range. The filter, checkboxes and results-per-page box
        /// keep their values.
        /// </summary>
        private void ClearForm_Click(object sender, RoutedEventArgs e)
        {
            KeywordBox.Clear();
            ResetDates();
            ClearDates();
        }

        private void ClearMenu_Click(object sender, RoutedEventArgs e)
        {
            BatchClearWindow batchClear = new BatchClearWindow();
            batchClear.Show();
        }

        private void CredMenu_Click(object sender, RoutedEventArgs e)
        {
            CredWindow CredentialsWindow = new CredWindow();
            CredentialsWindow.Show();
        }
    }
}
