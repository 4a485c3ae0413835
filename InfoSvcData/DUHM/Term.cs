/*
 * Names a term and carries the matching RMSTerm string.
 */
namespace InfoSvc.Data.DUHM
{
    public class Term : ServiceClass
    {
        public int TermID { get; set; }
        public string TermName { get; set; }
        public string RMSTerm { get; set; }
    }
}
