/*
 * Works out which weather readings the display should show and how tall the layout must be, from
 * which fields of a Reading are non-null. SetVisibleData first clears every flag, then sets one
 * per present field and derives screen height, grid height and grid margin from the count. Every
 * setter raises PropertyChanged unconditionally, so bindings refresh even when a value is set to
 * what it already was.
 */
using System.Windows;
using System.ComponentModel;

namespace CloudWatcherDataDisplay
{
    public class VMDataVisibility : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// One flag per reading kind, set by SetVisibleData and read through the public properties
        /// below.
        /// </summary>
        private bool _ishumidityvisible;
        private bool _isdewpointvisible;
        private bool _islightvisible;
        private bool _iscloudsvisible;
        private bool _iswindvisible;
        private bool _ispressurevisible;
        private bool _istemperaturevisible;
        private bool _isbatteryvisible;
        private bool _israinvisible;
        private bool _isgpsvisible;
        /// <summary>
        /// Derived layout values; SetVisibleData recomputes all three on each call.
        /// </summary>
        private int _screenheightbyreadings;
        private int _gridheightbyreadings;
        private Thickness _gridmarginbyreadings;

        public bool IsHumidityVisible
        {
            get { return _ishumidityvisible; }
            set
            {
                _ishumidityvisible = value;
                OnPropertyChanged("IsHumidityVisible");
            }
        }
        public bool IsDewPointVisible
        {
            get { return _isdewpointvisible; }
            set
            {
                _isdewpointvisible = value;
                OnPropertyChanged("IsDewPointVisible");
            }
        }
        public bool IsLightVisible
        {
            get { return _islightvisible; }
            set
            {
                _islightvisible = value;
                OnPropertyChanged("IsLightVisible");
            }
        }
        public bool IsCloudsVisible
        {
            get { return _iscloudsvisible; }
            set
            {
                _iscloudsvisible = value;
                OnPropertyChanged("IsCloudsVisible");
            }
        }
        public bool IsWindVisible
        {
            get { return _iswindvisible; }
            set
            {
                _iswindvisible = value;
                OnPropertyChanged("IsWindVisible");
            }
        }
        public bool IsPressureVisible
        {
            get { return _ispressurevisible; }
            set
            {
                _ispressurevisible = value;
                OnPropertyChanged("IsPressureVisible");
            }
        }
        public bool IsTemperatureVisible
        {
            get { return _istemperaturevisible; }
            set
            {
                _istemperaturevisible = value;
                OnPropertyChanged("IsTemperatureVisible");
            }
        }
        public bool IsBatteryVisible
        {
            get { return _isbatteryvisible; }
            set
            {
                _isbatteryvisible = value;
                OnPropertyChanged("IsBatteryVisible");
            }
        }
        public bool IsRainVisible
        {
            get { return _israinvisible; }
            set
            {
                _israinvisible = value;
                OnPropertyChanged("IsRainVisible");
            }
        }
        public bool IsGPSVisible
        {
            get { return _isgpsvisible; }
            set
            {
                _isgpsvisible = value;
                OnPropertyChanged("IsGPSVisible");
            }
        }
        public int ScreenHeightByReadings
        {
            get { return _screenheightbyreadings; }
            set
            {
                _screenheightbyreadings = value;
                OnPropertyChanged("ScreenHeightByReadings");
            }
        }
        public int GridHeightByReadings
        {
            get { return _gridheightbyreadings; }
            set
            {
                _gridheightbyreadings = value;
                OnPropertyChanged("GridHeightByReadings");
            }
        }
        public Thickness GridMarginByReadings
        {
            get { return _gridmarginbyreadings; }
            set
            {
                _gridmarginbyreadings = value;
                OnPropertyChanged("GridMarginByReadings");
            }
        }


        /// <summary>
        /// Flags are cleared before testing so that a field present in an earlier reading but null
        /// now hides again; a null reading leaves every flag false.
        /// </summary>
        public void SetVisibleData(Reading CurrentReading)
        {
            IsHumidityVisible = false;
            IsDewPointVisible = false;
            IsLightVisible = false;
            IsCloudsVisible = false;
            IsWindVisible = false;
            IsPressureVisible = false;
            IsTemperatureVisible = false;
            IsRainVisible = false;
            IsBatteryVisible = false;
            IsGPSVisible = false;
            // Counts the shown readings that get a row; GPS is excluded below.
            int nreadings = 0;
            // Reset to zero because the GPS step and the final step add to it rather than assign
            // it.
            ScreenHeightByReadings = 0;
            if (CurrentReading != null)
            {
                if (CurrentReading.Humidity != null) { IsHumidityVisible = true; nreadings++; }
                if (CurrentReading.DewPoint != null) { IsDewPointVisible = true; nreadings++; }
                if (CurrentReading.LightMPSAS != null) { IsLightVisible = true; nreadings++; }
                if (CurrentReading.Clouds != null) { IsCloudsVisible = true; nreadings++; }
                if (CurrentReading.Wind != null) { IsWindVisible = true; nreadings++; }
                if (CurrentReading.RelPressure != null) { IsPressureVisible = true; nreadings++; }
                if (CurrentReading.Temperature != null) { IsTemperatureVisible = true; nreadings++; }
                if (CurrentReading.Rain != null) { IsRainVisible = true; nreadings++; }
                if (CurrentReading.Battery != null) { IsBatteryVisible = true; nreadings++; }
                // GPS sets its flag but does not add to nreadings; it adds a fixed 55 to the
                // screen height instead of 70.
                if (CurrentReading.GPS != null) { IsGPSVisible = true; }

                if (IsGPSVisible) { ScreenHeightByReadings += 55; }


            }

            // Each counted reading adds 60 plus 10, i.e. 70, on top of a base of 150; four
            // readings with GPS give 55 + 280 + 150 = 485, and with no reading at all the result
            // is 150.
            ScreenHeightByReadings += (60 * nreadings) + (10 * nreadings) + 150;
            // The grid takes only the per-reading share, 70 per reading, so four readings give 280
            // and a null reading gives 0.
            GridHeightByReadings = (60 * nreadings) + (10 * nreadings) ;
            
            // The top margin is what remains of the screen height above the grid, always 150, or
            // 205 with GPS; in the four-reading example it is 485 - 280 = 205, with 10 at the
            // bottom.
            GridMarginByReadings = new Thickness(0, ScreenHeightByReadings-GridHeightByReadings, 0, 10);

        }

    }
}
