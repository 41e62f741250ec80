using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Interop;

namespace CloudWatcherDataDisplay
{
    public partial class MainWindow : Window
    {
        public enum EnumDataCollectionMethod
        {
            File,
            HTTP,
            COMPort
        }

        /* Constructor, load, close */

        private MyMainViewModel mvm;
        
        public MainWindow() //MAIN WINDOW CONSTRUCTOR
        {
            this.Closing += Window_Closing;
            
            //Loading the app windows size and position from last time, if the user closed the window by clicking on the top right close button
            try
            {
                // This runs before InitializeComponent and outside the Loaded event. If reading
                // the saved settings throws, the window keeps its default position.
                Window_Loaded(null, null);
            }
            catch
            {
                    //...otherwise, ignore!
            }

            //Creating the app global settings
            FontSizeSettings.Instance.FontSize = Properties.Settings.Default.SavedFontSize;

            //MVVM Stuff
            DataContext = new MyMainViewModel();
            // mvm must be assigned before StartTimerWithGetter, because its failure path reads the
            // mvm.VMG colours.
            mvm = DataContext as MyMainViewModel;

            //Start the timer
            StartTimerWithGetter();
            
            //If it was possible to establish data source connection, continue with the timer! Otherwise, suppress it as there's nothing to do...
            if(TheTimer.CurrentReading!=null) TheTimer.Timer();

            //Completes the MVVM constructor by creating the theme
            mvm.OldConstructor();

            //Window position management
            LocationChanged += MainWindow_LocationChanged;

            //Mini-tour on the first run, once the window has been shown
            ContentRendered += MainWindow_ContentRendered;
            
            InitializeComponent();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saves the centre, not the corner. Example: Left 100 and Width 400 give a centre X of
            // 300. A minimized window's Left and Top are placeholders, so its normal bounds are used.
            Rect bounds = WindowState == WindowState.Minimized ? RestoreBounds : new Rect(Left, Top, Width, Height);
            double xvalue = bounds.Left + bounds.Width/2;
            double yvalue = bounds.Top + bounds.Height/2;
            double heightvalue = bounds.Height;

            Properties.Settings.Default.MainWindowCentreX = xvalue;
            Properties.Settings.Default.MainWindowCentreY = yvalue;
            Properties.Settings.Default.MainWindowLastHeight = heightvalue;
            Properties.Settings.Default.Save();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Rebuilds the corner from the saved centre using the fixed MAIN_WINDOW_WIDTH, so the
            // position comes back exactly only when Width matched it. Example: centre 300 and
            // width 400 give Left 100.
            Left = Properties.Settings.Default.MainWindowCentreX - InterfaceAndOthers.MAIN_WINDOW_WIDTH/2;
            Top = Properties.Settings.Default.MainWindowCentreY - Properties.Settings.Default.MainWindowLastHeight/2;
        }

        /* About the data collect timer */

        private void ShowACustomDialog(string content, string title = "", string buttontext = "Close")
        {
            InterfaceAndOthers.CreateACustomDialog(this, mvm.VMG.BackColour, mvm.VMG.TextMenuColour, content, title, buttontext);
        }

        private void StartTimerWithGetter()
        {
            try
            {
                // The getters close the loading screen once they have fetched, and so does
                // ExceptionHandling when anything fails.
                InterfaceAndOthers.OpenLoadingScreen(this, mvm.VMG.BackColour, mvm.VMG.TextMenuColour);
                TheTimer.Start(GetGetterFromSavedSetting());
                // Start already loaded the first reading. This immediate fetch also sets
                // lastUpdated, which the age text is counted from.
                TheTimer.ForceTick();
            }
            catch(Exception error)
            {
                // Shown before the configuration dialog that ExceptionHandling opens.
                if (Properties.Settings.Default.IsFirstRun) InterfaceAndOthers.CreateACustomWelcomeDialog(mvm.VMG.BackColour, mvm.VMG.TextMenuColour);
                ExceptionHandling(error.Message);
            }
        }

        private void ExceptionHandling(string message)
        {
            InterfaceAndOthers.CloseLoadingScreen();
            
            // These strings come from TheTimer.Start and UpdateGetter and are matched as exact
            // text, so changing either side changes which branch runs.
            if (message == "No data first time")
            {
                ShowACustomDialog("No data to show.", "Whoops!", "Close");
                // Launches a new copy of this executable, then shuts the current one down.
                Process.Start(Process.GetCurrentProcess().MainModule.FileName);
                System.Windows.Application.Current.Shutdown();
                return;
            }
            else if (message == "The operation has timed out." || message=="No data available.") ShowACustomDialog(message);
            else Console.WriteLine(message);

            Configuration config = new Configuration(mvm);
            config.ShowDialog();
            // This retries recursively. Each failure opens the configuration dialog again, until a
            // source yields data.
            StartTimerWithGetter();
        }

        public IDataType GetGetterFromSavedSetting()
        {
            string savedValue = Properties.Settings.Default.DataCollectionMethod;
            // Enum.Parse throws on an empty or unknown name, and COMPort has no getter. Every such
            // case ends in an exception for the caller to handle.
            EnumDataCollectionMethod dataCollectionMethod = (EnumDataCollectionMethod)Enum.Parse(typeof(EnumDataCollectionMethod), savedValue);

            switch (dataCollectionMethod)
            {
                case EnumDataCollectionMethod.File: return new JSONFileGetter();
                case EnumDataCollectionMethod.HTTP: return new HTTPGetter();
                default: throw new Exception();
            }
        }

        /* Mini-tour */

        private static readonly string[] TourTexts =
        {
            "These are the latest readings. A value turns orange when it is unsafe.",
            "This button opens the settings: the data source and the font size.",
            "This one switches between the dark and the light theme.",
            "This one docks the window at the top right of the screen, above the others. Click it again to put it back.",
        };

        /// <summary>
        /// Where each step points, on the screen: the readings, then the settings, theme and dock
        /// buttons.
        /// </summary>
        private Point TourPoint(int step)
        {
            FrameworkElement[] targets = { MainGrid, ConfigButton, ThemeButton, DockButton };
            return targets[step].PointToScreen(new Point(0, 0));
        }

        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            if (!Properties.Settings.Default.IsFirstRun) return;

            Properties.Settings.Default.IsFirstRun = false;
            Properties.Settings.Default.Save();

            TutorialStep tour = new TutorialStep(this, mvm.VMG.BackColour, mvm.VMG.TextMenuColour, TourTexts[0], TourPoint(0));
            tour.NotifyParent += Tour_NotifyParent;
            tour.Show();
        }

        private void Tour_NotifyParent(object sender, EventArgs e, int stepnumber)
        {
            // Step 4 has already closed the window.
            if (stepnumber < 4) ((TutorialStep)sender).Update(TourTexts[stepnumber], TourPoint(stepnumber));
        }

        /* BUTTONS CLICK EVENTS AND WINDOW PROPERTIES */

        public void ChangeTheme(object sender, RoutedEventArgs e)
        {
            mvm.VMG.SetTheme(!mvm.VMG.GetIsDark());
        }

        public void OpenConfig(object sender, RoutedEventArgs e) //this method ties to the settings button inside the window, for user configurations.
        {
            Configuration config = new Configuration(mvm);
            config.ShowDialog();
            
            try
            {
                // Any failure inside UpdateGetter arrives as "No data first time", so
                // ExceptionHandling shows a dialog and restarts the process. An unparsable method
                // setting takes the other path and reopens the configuration dialog.
                InterfaceAndOthers.OpenLoadingScreen(this, mvm.VMG.BackColour, mvm.VMG.TextMenuColour);
                TheTimer.UpdateGetter(GetGetterFromSavedSetting());
                if(TheTimer.CurrentReading!=null)
                {
                    mvm.VMDV.SetVisibleData(TheTimer.CurrentReading);
                }
                Focus();
            }
            catch (Exception ex)
            {
                //Opens again the config window if not able to connect to CW Device, i.e. data source is still not correct.
                ExceptionHandling(ex.Message);
            }
        }

        //keeps track of the window position top and left before it gets docked at the right side of the screen
        private double?   previousleft;
        /// <summary>
        /// Set and cleared together with previousleft, so a non-null previousleft means both hold
        /// the position from before docking.
        /// </summary>
        private double?   previoustop;

        public void DockApp(object sender, RoutedEventArgs e)
        {
            if(!Topmost)
            {
                try
                {
                    //finds the screen the window is currently on
                    Screen currentScreen = Screen.FromHandle(new WindowInteropHelper(this).Handle);

                    //saving the position before going topmost
                    previousleft = Left;
                    previoustop = Top;

                    //docks the window at the top right corner of the working area of that screen,
                    //turned from the screen's pixels into the window's device-independent units
                    Point topright = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice.Transform(new Point(currentScreen.WorkingArea.Right, currentScreen.WorkingArea.Top));
                    Left = topright.X - Width;
                    // WorkingArea excludes the taskbar, so the docked window sits beside it rather
                    // than under it.
                    Top = topright.Y;
                    // Topmost must be set after moving the window, because each change of Left or
                    // Top raises LocationChanged, which clears Topmost.
                    Topmost = true;
                }
                catch
                {
                    //to make sure the user can dock their window, hit this message, otherwise I know there is no visible monitor
                    ShowACustomDialog("Docking is unavailable at the moment", "Sorry!", "Close");
                }
            }
            else
            {
                Topmost = false; //if the use does not want the window to float anymore, we place it back to where it was

                if(previousleft!=null)
                {
                    //trying to put the window back to the previous left, will not if the saved position is invalid in the current monitor configuration
                    try
                    {
                        Left = (double)previousleft;
                        Top = (double)previoustop;
                    }
                    catch
                    {
                        //Catch when the previous position was somewhere there is no monitor available anymore.
                    }
                }


                //making the previous position ready for the following time
                previousleft = null;
                previoustop = null;
                
            }
        }

        private void MainWindow_LocationChanged(object sender, EventArgs e)
        {
            // Any move, including a user drag, ends the floating state. previousleft stays set
            // until the next dock overwrites it, so the next click docks again.
            Topmost=false;
        }
    }
}
