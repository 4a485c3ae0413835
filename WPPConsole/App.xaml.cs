/*
 * Main shows a splash window through Splasher, then sends a thousand "Loading Data..." and a
 * thousand "Initializing..." messages to MessageListener.Instance. Only after that does it build
 * the App, whose constructor sets MainWindow.xaml as the startup window and runs the message loop.
 */
using System;
using System.Windows;

namespace WPP_Console
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        [STAThread]
        static void Main()
        {
            Splasher.Splash = new SplashWindow();
            Splasher.ShowSplash();

            for (int j = 0; j < 1; j++)
            {
                for (int i = 0; i < 1000; i++)
                {
                    MessageListener.Instance.ReceiveMessage(string.Format("Loading Data...", i));
                }
                for (int i = 0; i < 1000; i++)
                {
                    MessageListener.Instance.ReceiveMessage(string.Format("Initializing...", i));
                }
            }

            App app = new App();
        }

        public App()
        {
            this.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
            // Run blocks until the application shuts down, so Main's `new App()` doesn't return
            // until then, and StartupUri has to be set before this call.
            this.Run();


        }

        
    }
}
