// Stand-in for the label printer library: only the members the console calls, writing EPL2 commands.
using System.Text;
using Com.SharpZebra.Commands.Codes;

namespace Com.SharpZebra
{
    /// <summary>
    /// The command lines of one label; its text starts with a buffer clear and ends with one print.
    /// </summary>
    public class ZebraCommands
    {
        private readonly StringBuilder lines = new StringBuilder();

        public void Add(string command)
        {
            lines.Append(command).Append('\n');
        }

        public override string ToString()
        {
            return "\nN\n" + lines + "P1\n";
        }

        /// <summary>
        /// EPL2 "X": box with its top left corner, line thickness and bottom right corner, in dots.
        /// </summary>
        public static string DrawBox(int xStart, int yStart, int lineThickness, int xEnd, int yEnd)
        {
            return string.Format("X{0},{1},{2},{3},{4}", xStart, yStart, lineThickness, xEnd, yEnd);
        }

        /// <summary>
        /// EPL2 "A": text at x, y with its rotation, font, multipliers and N or R for reverse.
        /// </summary>
        public static string TextCommand(int x, int y, ElementRotation rotation, StandardZebraFont font,
            int horizontalMultiplier, int verticalMultiplier, bool reverse, string text)
        {
            return string.Format("A{0},{1},{2},{3},{4},{5},{6},{7}", x, y, (int)rotation, (int)font,
                horizontalMultiplier, verticalMultiplier, reverse ? "R" : "N", Quote(text));
        }

        /// <summary>
        /// EPL2 "B": bar code at x, y with its rotation, kind, narrow and wide bar widths, height and
        /// B or N for the human-readable line.
        /// </summary>
        public static string BarCodeCommand(int x, int y, ElementRotation rotation, int barCodeKind,
            int narrowBarWidth, int wideBarWidth, int height, bool humanReadable, string data)
        {
            return string.Format("B{0},{1},{2},{3},{4},{5},{6},{7},{8}", x, y, (int)rotation, barCodeKind,
                narrowBarWidth, wideBarWidth, height, humanReadable ? "B" : "N", Quote(data));
        }

        private static string Quote(string data)
        {
            return "\"" + (data ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }
}
