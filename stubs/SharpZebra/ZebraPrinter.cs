// Stand-in for the label printer, a device: Print writes the label text to a file named after the
// printer in the system's temp folder.
using System.IO;

namespace Com.SharpZebra.Printing
{
    public class ZebraPrinter
    {
        private readonly string printerName;

        public ZebraPrinter(string printerName)
        {
            this.printerName = printerName;
        }

        public void Print(ZebraCommands commands)
        {
            string fileName = string.Join("_", printerName.Split(Path.GetInvalidFileNameChars())) + ".epl";
            File.AppendAllText(Path.Combine(Path.GetTempPath(), fileName), commands.ToString());
        }
    }
}
