// Stand-in for WPF's MessageBox, which .NET 10 does not have: it keeps the last text that
// ServiceClient shows instead of showing it.
namespace System.Windows
{
    public static class MessageBox
    {
        public static string LastText { get; private set; }

        public static void Show(string text)
        {
            LastText = text;
        }
    }
}
