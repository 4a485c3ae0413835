/*
 * Describes an issued card: issue number, card number, IDM value and lost flag, all held as
 * strings.
 */
namespace InfoSvc.Data
{
    public class Card : ServiceClass
    {
        public string IssueNumber { get; set; }
        public string CardNum { get; set; }
        public string CardIDM { get; set; }
        public string LostFlag { get; set; }
    }
}
