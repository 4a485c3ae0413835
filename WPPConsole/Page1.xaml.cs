/*
 * A Page type whose constructor does nothing beyond the base.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPP_Console
{
    public class Page1 : Page
    {
        public Page1()
        {
            
        }
    }
}
