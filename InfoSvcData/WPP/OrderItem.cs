/*
 * One item within a Package, with its item number, ItemPossku, description, customer notes and
 * quantity.
 */
namespace InfoSvc.Data.WPP
{
    public class OrderItem : ServiceClass
    {

        public int OrderItemID { get; set; }

        public string ItemNumber { get; set; }

        public string ItemPossku { get; set; }

        public string ItemDescription { get; set; }

        public string ItemCustomerNotes { get; set; }

        public int ItemQuantity { get; set; }
    }
}
