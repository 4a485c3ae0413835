using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace WPP_Console
{
    /// <summary>
    /// Capture messages from Third Party apps
    /// </summary>
    public class MessageListener : DependencyObject
    {
        #region SingleTon Implementation

        private static MessageListener mInstance;
        /// <summary>
        /// A private constructor means Instance is the only way to obtain the object.
        /// </summary>
        MessageListener() { }
        public static MessageListener Instance
        {
            // Lazy creation without a lock; a DependencyObject belongs to the thread that creates
            // it, so this getter is meant for the UI thread.
            get
            {
                if (mInstance == null)
                    mInstance = new MessageListener();
                return mInstance;
            }
        }

        #endregion

        /// <summary>
        /// Receive the message. This method should be changed (it was used as a POC at the time)
        /// </summary>
        /// <param name="message"></param>
        public void ReceiveMessage(string message)
        {
            // SetValue on a DependencyObject must run on its owning thread, or it throws
            // InvalidOperationException.
            Message = message;
            Debug.WriteLine(Message);

            // Pumps pending dispatcher work so that bindings on Message update before returning.
            DispatcherHelper.DoEvents();
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set
            { SetValue(MessageProperty, value); }
        }

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(MessageListener),
            new UIPropertyMetadata(null));
    }
}
