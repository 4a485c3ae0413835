using System.Windows;
using System.Threading;
using System.Windows.Media.Animation;
using System;

namespace WPP_Console
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        //code to handle down the business....
        private Thread loadingThread;
        //--------------- create animations for loading text -------
        Storyboard Displaytext;
        /// <summary>
        /// Both storyboards are read from the window resources by key; "as" leaves them null if a
        /// key is missing.
        /// </summary>
        Storyboard Hidetext;
        // show text function
        private delegate void ShowDelegate(string txt);
        /// <summary>
        /// The show and hide delegates are created but never invoked in this class.
        /// </summary>
        private ShowDelegate showDelegate;

        // hide text function
        private delegate void HideDelegate();
        private HideDelegate hideDelegate;

        public SplashWindow()
        {
            InitializeComponent();
            // set up the story boards
            showDelegate = new ShowDelegate(showText);
            hideDelegate = new HideDelegate(hideText);
            Displaytext = this.Resources["showStoryBoard"] as Storyboard;
            Hidetext = this.Resources["HideStoryBoard"] as Storyboard;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The load runs off the UI thread so the splash can render while work is done.
            loadingThread = new Thread(new ThreadStart(load));
            loadingThread.Start();
        }

        private void load()
        {
            // simulate some work being done
            Thread.Sleep(1000);
            // since we're not on the UI thread
            // once we're done we need to use the Dispatcher
            // to tell the UI thread that we're done
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
            new Action(
            delegate()
            {
                // Close must run on the UI thread, hence the call through Dispatcher.Invoke.
                Close();
            }
            ));
        }

        private void showText(string txt)
        {
            txtLoading.Text = txt;
            // txtLoading is the storyboard target, so the text must be set before the fade-in
            // starts.
            this.BeginStoryboard(Displaytext);
        }

        private void hideText()
        {
            this.BeginStoryboard(Hidetext);
        }
    }
}
