/*
 * Holds a photo as a string in sPhoto, together with its width and height.
 */
namespace InfoSvc.Data
{
    public class Photo : ServiceClass
    {
        public string sPhoto { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
