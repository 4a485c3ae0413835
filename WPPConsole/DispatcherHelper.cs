using System;
using System.Windows;
using System.Windows.Threading;

namespace WPP_Console
{
    /// <summary>
    /// Helper for pumping pending dispatcher messages on the calling UI thread.
    /// </summary>
    public static class DispatcherHelper
    {
        #region public methods
        /// <summary>
        /// Processes all UI messages currently in the
        /// message queue.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        public static void DoEvents()
        {
            // Create new nested message pump.
            DispatcherFrame frame = new DispatcherFrame();

            // Dispatch a callback to the current message queue, when getting called,
            // this callback will end the nested message loop.
            // note that the priority of this callback should be lower than the that of UI event messages.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrames), frame);

            // pump the nested message loop, the nested message loop will
            // immediately process the messages left inside the message queue.
            try
            {
                // Blocks until ExitFrames runs at Background priority, so every higher-priority
                // message already queued is handled first.
                Dispatcher.PushFrame(frame);
            }
            catch (InvalidOperationException)
            {
            }
            
        }
        #endregion

        #region private methods
        /// <summary>
        /// Exits the nested message loop.
        /// </summary>
        private static object ExitFrames(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            // Clearing Continue ends the frame pushed by DoEvents.
            return null;
        }
        #endregion
    }
}
