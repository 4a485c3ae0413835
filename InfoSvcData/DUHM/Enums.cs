/*
 * Enumerates inspection kinds and check-out kinds; an unset field of either type defaults to the
 * first member.
 */
namespace InfoSvc.Data.DUHM
{
    public enum InspectionType
    {
        CHECKIN,
        CHECKOUT,
        INSPECTION
    }

    public enum CheckOutType
    {
        Regular,
        Express,
        Improper
    }
}
