/*
 * Keeps the single shared current reading and refreshes it from the chosen data source. Start or
 * UpdateGetter sets the source and fetches once. Timer then runs a one-second tick for the data
 * age text and a ten-second tick that fetches off the UI thread. Every assignment to
 * CurrentReading raises MyReadingChanged.
 */
using System;
using System.Threading.Tasks;

namespace CloudWatcherDataDisplay
{
    public static class TheTimer
    {
        /* Backend */

        private static Reading _currentreading;
        /// <summary>
        /// Raises the event on every set, even with the same object, which the one-second tick
        /// relies on.
        /// </summary>
        public static Reading CurrentReading { get => _currentreading; set { _currentreading = value; MyReadingChanged?.Invoke(); } }
        static string filelocation;
        static IDataType mygetter;

        /* Timer variables */
        public static string DataAntiquity;

        public static DateTime lastUpdated;
        static int tickCounter = -1;

        /* The lightest way to keep main window smart */

        public static event Action MyReadingChanged;

        /// <summary>
        /// A timeout is rethrown with its message, and any other error becomes "No data
        /// available.", which MainWindow's ExceptionHandling shows in a dialog.
        /// </summary>
        public static void Start(IDataType getter)
        {
            mygetter = getter;
            try
            {
                CurrentReading = mygetter.GetData(true);
                lastUpdated = DateTime.Now;
            }
            catch (Exception e)
            {
                if(e is TimeoutException) throw new TimeoutException(e.Message);
                else throw new Exception("No data available.");
            }
        }

        /// <summary>
        /// Any failure becomes "No data first time", which MainWindow answers by restarting the
        /// app.
        /// </summary>
        public static void UpdateGetter(IDataType getter)
        {
            mygetter = getter;
            try
            {
                CurrentReading = mygetter.GetData(true);
                tickCounter=-1;
                ForceTick();
            }
            catch
            {
                throw new Exception("No data first time");
            }
        }

        /// <summary>
        /// Each call adds a new pair of timers; MainWindow calls it only once a first reading
        /// exists.
        /// </summary>
        public static void Timer()
        {
            //Data acquirement tick
            System.Windows.Threading.DispatcherTimer dispatcherTimer1 = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer1.Tick += new EventHandler(DispatcherTimer1_Tick);
            dispatcherTimer1.Interval = TimeSpan.FromSeconds(1);

            dispatcherTimer1.Start();
            
            //Display update tick
            System.Windows.Threading.DispatcherTimer dispatcherTimer10 = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer10.Tick += new EventHandler(DispatcherTimer10_Tick);
            dispatcherTimer10.Interval = TimeSpan.FromSeconds(10);

            dispatcherTimer10.Start();
        }

        private static void DispatcherTimer1_Tick(object sender, EventArgs e)
        {
            // Example: a fetch 9.6 s ago rounds to 10, giving "Data is 10\nseconds old". The HTTP
            // branch needs a non-null CurrentReading.
            int DataAntiquitySeconds = (int)Math.Round((DateTime.Now-lastUpdated).TotalSeconds);

            DataAntiquity = "Data is " + DataAntiquitySeconds.ToString() + "\nseconds old";

            if (mygetter is HTTPGetter)
            {
                var reading = CurrentReading;
                reading.DataGMTTime = DataAntiquity;
                CurrentReading = reading;
            }
        }

        private static async void DispatcherTimer10_Tick(object sender, EventArgs e)
        {
            try
            {
                // The await resumes on the UI thread, so the setter and its event run there; on
                // errors the old reading is kept and its age keeps growing.
                CurrentReading = await Task.Run(() => mygetter.GetData(false));
                lastUpdated = DateTime.Now;
            }
            catch { } //On background only!
        }

        /// <summary>
        /// Returns at the first await, so the fetch finishes later and its errors never reach the
        /// caller.
        /// </summary>
        public static void ForceTick() => DispatcherTimer10_Tick(null,EventArgs.Empty);
    }
}
