/*
 * Extends Person with student details: a personal ID, name parts, birthdate, class and housing
 * codes, a meal flag, a patron message, issued Cards and a BoardPlan. Age is held as a string, and
 * Is18 is stored as its own flag rather than derived from Birthdate or Age.
 */
namespace InfoSvc.Data
{
    public class Student : Person
    { 
        public int ID_Pers { get; set; }
        public string First { get; set; }
        public string Last { get; set; }
        public string Middle { get; set; }
        public string Birthdate { get; set; }
        public string Age { get; set; }
        public bool Is18 { get; set; }
        public string Class { get; set; }
        public string HousingCode { get; set; }
        public bool HasMeal { get; set; }
        public string PatronMessage { get; set; }
        public Card[] Card { get; set; }
        public BoardPlan BoardPlan { get; set; }
    }
}
