/*
 * Holds one shared window that callers assign to Splash and then show or close; when no window is
 * assigned, both calls do nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPP_Console
{
    public static class Splasher
    {
        private static Window mSplash;

        public static Window Splash
        {
            get { return mSplash; }
            set { mSplash = value; }
        }

        public static void ShowSplash()
        {
            if (mSplash != null)
            {
                mSplash.Show();
            }
        }

        public static void CloseSplash()
        {
            if (mSplash != null)
            {
                // After closing, the window is also disposed if its type implements IDisposable.
                mSplash.Close();
                if (mSplash is IDisposable)
                    ((IDisposable)mSplash).Dispose();
            }
        }
    }
}
