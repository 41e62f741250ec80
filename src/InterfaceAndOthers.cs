/*
 * Static helpers that show themed custom dialogs and track a single modeless loading screen, plus
 * shared window size values.
 */
using System.Windows;
using System.Windows.Media;

namespace CloudWatcherDataDisplay
{
    public static class InterfaceAndOthers
    {
        public static void CreateACustomDialog(Window owner, SolidColorBrush backcolour, SolidColorBrush textmenucolour, string contents, string title = "", string buttontext = "Close")
        {
            CustomDialog cs = new CustomDialog(owner, backcolour, textmenucolour, contents, title, buttontext, true);
            cs.ShowDialog();
        }

        public static void CreateACustomWelcomeDialog(SolidColorBrush backcolour, SolidColorBrush textmenucolour)
        {
            CustomDialog cs = new CustomDialog(backcolour, textmenucolour);
            cs.ShowDialog();
        }

        /// <summary>
        /// Holds the loading screen opened by OpenLoadingScreen until CloseLoadingScreen closes it;
        /// null means none is open.
        /// </summary>
        private static CustomDialog LS { get; set; } = null;

        /// <summary>
        /// Does nothing when no loading screen is open, so data getters can call it on every path.
        /// </summary>
        public static void CloseLoadingScreen()
        {
            if (LS != null)
            {
                LS.Close();
                LS = null;
            }
        }

        public static void OpenLoadingScreen(Window owner, SolidColorBrush backcolour, SolidColorBrush textmenucolour)
        {
            // Shown with Show rather than ShowDialog so work continues while it is visible; its
            // close button is hidden, leaving CloseLoadingScreen to dismiss it.
            LS = new CustomDialog(owner, backcolour, textmenucolour, "Working...", "Please wait", buttontext: "Close", IsCloseButtonVisible: false);
            LS.Show();
        }

        public static double MAIN_WINDOW_WIDTH = 370;

        public static double CONFIG_WIDTH = 441;
        public static double CONFIG_HEIGHT = 382;
    }
}
