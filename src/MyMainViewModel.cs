/*
 * Turns each weather reading published by TheTimer into display strings and brushes for WPF
 * bindings. The constructor creates three helper objects, applies the saved theme, sets font sizes
 * and unit suffixes, and then subscribes to font-size changes and to TheTimer's reading event.
 * Each new reading goes through the CurrentReading setter, which raises a change notification and
 * calls GetReading. GetReading copies every measurement into its own string property and picks a
 * warning or theme brush for most of them. Each measurement has its own try block, so one failure
 * leaves only that property stale and the rest still update.
 */
using System.ComponentModel;
using System.Windows.Media;


namespace CloudWatcherDataDisplay
{
    public class MyMainViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for CurrentReading. Assign the property instead, because only its setter
        /// triggers GetReading.
        /// </summary>
        private Reading currentreading;


        /// <summary>
        /// Backing field for ReadingFontSize. FontSizeSettings_PropertyChanged derives it from the
        /// shared font size setting.
        /// </summary>
        private double _readingfontsize;
        public VMDataVisibility VMDV { get; set; }
        public VMGraphics VMG { get; set; }
        public VMIcons VMI { get; set; }
        /// <summary>
        /// The order matters here. VMG must exist before any reading arrives, because
        /// GetSafetyColour reads VMG.MeasurementColour. Reading values stay null until the first
        /// MyReadingChanged event fires or OldConstructor is called.
        /// </summary>
        public MyMainViewModel()
        {
            VMDV = new VMDataVisibility();
            VMG = new VMGraphics();
            VMI = new VMIcons();



            // The theme comes from the saved isthemedark setting, so the first brushes already
            // follow the stored light or dark choice.
            VMG.SetTheme(CloudWatcherDataDisplay.Properties.Settings.Default.isthemedark);
            SetInitialSizes();
            FontSizeSettings.Instance.PropertyChanged += FontSizeSettings_PropertyChanged;
            // The handler takes no arguments, so it reads TheTimer.CurrentReading itself each time
            // the event fires.
            TheTimer.MyReadingChanged += HandleMyReadingChanged;





        }


        /// <summary>
        /// Pulls the reading right away instead of waiting for the next event. This is the only
        /// shown path that passes the reading to VMDV.SetVisibleData. Setting CurrentReading
        /// already runs GetReading once.
        /// </summary>
        public void OldConstructor()
        {
            CurrentReading = TheTimer.CurrentReading;
            GetReading();
            VMDV.SetVisibleData(CurrentReading);
        }
        /// <summary>
        /// The reading goes through the setter, so bindings get notified about CurrentReading and
        /// every derived measurement property.
        /// </summary>
        private void HandleMyReadingChanged()
        {
            CurrentReading = TheTimer.CurrentReading;
        }


        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When there are no subscribers, the null-conditional makes this a no-op. The name passed
        /// in must match the property name exactly, or bound views won't refresh.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Calls the font-size handler directly with the "FontSize" name. This reuses the same
        /// sizing rule without waiting for the settings object to change.
        /// </summary>
        public void SetInitialSizes()
        {
            FontSizeSettings_PropertyChanged(this, new PropertyChangedEventArgs("FontSize"));

            // Kmperh, Mpsas and Hpa have setters that raise no notification. They are set here in
            // the constructor, before a view binds, so later changes to them would not reach the
            // view.
            Percentage = " %";
            Degrees = "º C";
            Kmperh = " km/h";
            Mpsas = " mpsas";
            Hpa = " hPa";

        }

        /// <summary>
        /// Always 10 points larger than ASmallerFontSize. Both are recomputed together whenever the
        /// font size setting changes.
        /// </summary>
        public double ReadingFontSize
        {
            get
            {
                return _readingfontsize;
            }
            set
            {
                _readingfontsize = value;

                OnPropertyChanged("ReadingFontSize");
            }
        }

        private double _asmallerfontsize;
        /// <summary>
        /// Tracks the base font size unchanged, for secondary text next to the larger readings.
        /// </summary>
        public double ASmallerFontSize
        {
            get
            {
                return _asmallerfontsize;
            }
            set
            {
                _asmallerfontsize = value;

                OnPropertyChanged("ASmallerFontSize");
            }
        }

        private string _percentage;
        public string Percentage
        {
            get
            {
                return _percentage;
            }
            set
            {
                _percentage = value;

                OnPropertyChanged("Percentage");
            }
        }

        private string _degrees;
        public string Degrees
        {
            get
            {
                return _degrees;
            }
            set
            {
                _degrees = value;

                OnPropertyChanged("Degrees");
            }
        }

        private string _kmperh;
        public string Kmperh
        {
            get
            {
                return _kmperh;
            }
            set
            {
                _kmperh = value;
            }
        }



        private string _mpsas;
        public string Mpsas
        {
            get
            {
                return _mpsas;
            }
            set
            {
                _mpsas = value;
            }
        }

        private string _hpa;

        public string Hpa
        {
            get
            {
                return _hpa;
            }
            set
            {
                _hpa = value;
            }
        }

        /// <summary>
        /// Per-measurement brushes are filled only by GetReading through GetSafetyColour. They stay
        /// null until the first reading is processed.
        /// </summary>
        private SolidColorBrush _humiditymeasurementcolour;
        public SolidColorBrush HumidityMeasurementColour
        {
            get
            {
                return _humiditymeasurementcolour;
            }
            set
            {
                _humiditymeasurementcolour = value;
                OnPropertyChanged("HumidityMeasurementColour");
            }
        }

        private SolidColorBrush _dewpointmeasurementcolour;
        public SolidColorBrush DewPointMeasurementColour
        {
            get
            {
                return _dewpointmeasurementcolour;
            }
            set
            {
                _dewpointmeasurementcolour = value;
                OnPropertyChanged("DewPointMeasurementColour");
            }
        }

        private SolidColorBrush _lightmeasurementcolour;
        public SolidColorBrush LightMeasurementColour
        {
            get
            {
                return _lightmeasurementcolour;
            }
            set
            {
                _lightmeasurementcolour = value;
                OnPropertyChanged("LightMeasurementColour");
            }
        }

        private SolidColorBrush _cloudmeasurementcolour;
        public SolidColorBrush CloudsMeasurementColour
        {
            get
            {
                return _cloudmeasurementcolour;
            }
            set
            {
                _cloudmeasurementcolour = value;
                OnPropertyChanged("CloudsMeasurementColour");
            }
        }

        private SolidColorBrush _windmeasurementcolour;
        public SolidColorBrush WindMeasurementColour
        {
            get
            {
                return _windmeasurementcolour;
            }
            set
            {
                _windmeasurementcolour = value;
                OnPropertyChanged("WindMeasurementColour");
            }
        }

        private SolidColorBrush _pressuremeasurementcolour;
        public SolidColorBrush PressureMeasurementColour
        {
            get
            {
                return _pressuremeasurementcolour;
            }
            set
            {
                _pressuremeasurementcolour = value;
                OnPropertyChanged("PressureMeasurementColour");
            }
        }

        private SolidColorBrush _rainmeasurementcolour;
        public SolidColorBrush RainMeasurementColour
        {
            get
            {
                return _rainmeasurementcolour;
            }
            set
            {
                _rainmeasurementcolour = value;
                OnPropertyChanged("RainMeasurementColour");
            }
        }

        /// <summary>
        /// Each block reads one measurement and catches every exception on its own. If
        /// CurrentReading is null, every block throws and is swallowed, so all properties keep
        /// their previous values. Within a block the string is assigned before the brush. If the
        /// brush lookup throws, the text is updated but the colour is stale. Gust, RawIR, CWInfo,
        /// Safe and Switch are never set here.
        /// </summary>
        public void GetReading()
        {
            try
            {
                // Assigned as-is, without ToString, unlike most of the other fields.
                DataGMTTime = CurrentReading.DataGMTTime;
            }
            catch
            {

            }

            try
            {
                Humidity = CurrentReading.Humidity.ToString();
                // Each measurement has its own SafetyStatus. The brush follows that status alone,
                // not an overall safety value.
                HumidityMeasurementColour = GetSafetyColour(CurrentReading.Humidity.SafetyStatus);
            }
            catch
            {
            }

            try
            {
                DewPoint = CurrentReading.DewPoint.ToString();
                DewPointMeasurementColour = GetSafetyColour(CurrentReading.DewPoint.SafetyStatus);
            }
            catch
            {
            }

            try
            {
                // The value ends up in the LightMPSAS string, and the Mpsas suffix is kept
                // separately for the view.
                LightMPSAS = CurrentReading.LightMPSAS.ToString();

                LightMeasurementColour = GetSafetyColour(CurrentReading.LightMPSAS.SafetyStatus);
            }
            catch
            {
            }

            try
            {
                Clouds = CurrentReading.Clouds.ToString();
                CloudsMeasurementColour = GetSafetyColour(CurrentReading.Clouds.SafetyStatus);
            }
            catch
            {
            }

            try
            {
                Rain = CurrentReading.Rain.ToString();
                RainMeasurementColour = GetSafetyColour(CurrentReading.Rain.SafetyStatus);
            }
            catch
            {
            }

            try
            {
                // Gust is not derived from the reading here, so its property keeps whatever was
                // last assigned elsewhere.
                Wind = CurrentReading.Wind.ToString();


                WindMeasurementColour = GetSafetyColour(CurrentReading.Wind.SafetyStatus);
            }
            catch
            { }

            try
            {
                // Absolute pressure gets no brush of its own. PressureMeasurementColour is taken
                // from RelPressure below.
                AbsPressure = CurrentReading.AbsPressure.ToString();
            }
            catch
            {
            }

            try
            {
                RelPressure = CurrentReading.RelPressure.ToString();

                // The pressure colour reflects relative pressure only.
                PressureMeasurementColour = GetSafetyColour(CurrentReading.RelPressure.SafetyStatus);
            }
            catch
            {
            }

            try
            {
                // Temperature, battery, GPS and altitude get text only, with no safety colour.
                Temperature = CurrentReading.Temperature.ToString();
            }
            catch
            {
            }

            try
            {
                BatteryLevel = CurrentReading.Battery.ToString();
            }
            catch
            {
            }

            try
            {
                // Assigned directly as a string, like DataGMTTime.
                GPS = CurrentReading.GPS;
            }
            catch
            {
            }

            try
            {
                Altitude = CurrentReading.Altitude.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Unsafe and Error both produce a fresh DarkOrange brush on each call. Any other status
        /// falls back to the theme's measurement brush. For example, Unsafe gives DarkOrange, while
        /// a normal status gives VMG.MeasurementColour. After a theme switch, brushes only change
        /// when GetReading runs again.
        /// </summary>
        public SolidColorBrush GetSafetyColour(SafetyorNA safety)
        {
            if (safety == SafetyorNA.Unsafe || safety == SafetyorNA.Error)
            {
                return new SolidColorBrush(System.Windows.Media.Colors.DarkOrange);
            }
            else
            {
                return VMG.MeasurementColour;
            }
        }

        /// <summary>
        /// The setter has no equality check. Assigning the same reading again still raises a
        /// notification and reprocesses every measurement.
        /// </summary>
        public Reading CurrentReading
        {
            get
            {
                return currentreading;
            }
            set
            {
                // The notification is raised before GetReading, so views bound to CurrentReading
                // refresh before the derived strings and brushes change.
                currentreading = value;

                OnPropertyChanged("CurrentReading");

                GetReading();
            }
        }


        /// <summary>
        /// Nothing in this class assigns Safe. Its value comes only from outside callers.
        /// </summary>
        private SafetyStatus _safe;

        public SafetyStatus Safe
        {
            get
            {
                return _safe;
            }
            set
            {
                _safe = value;

                OnPropertyChanged("Safe");
            }
        }


        private string _dataGMTTime;
        public string DataGMTTime
        {
            get
            {
                return _dataGMTTime;
            }
            set
            {
                _dataGMTTime = value;

                OnPropertyChanged("DataGMTTime");
            }
        }


        private string _cwinfo;
        /// <summary>
        /// Nothing in this class assigns CWInfo.
        /// </summary>
        public string CWInfo
        {
            get
            {
                return _cwinfo;
            }
            set
            {
                _cwinfo = value;

                OnPropertyChanged("CWInfo");
            }
        }


        private string _clouds;
        public string Clouds
        {
            get
            {
                return _clouds;
            }
            set
            {
                _clouds = value;

                OnPropertyChanged("Clouds");
            }
        }


        private string _temperature;
        public string Temperature
        {
            get
            {
                return _temperature;
            }
            set
            {
                _temperature = value;

                OnPropertyChanged("Temperature");
            }
        }



        private string _wind;
        public string Wind
        {
            get
            {
                return _wind;
            }
            set
            {
                _wind = value;

                OnPropertyChanged("Wind");
            }
        }


        private string _gust;
        /// <summary>
        /// Nothing in this class assigns Gust, unlike Wind, which GetReading fills.
        /// </summary>
        public string Gust
        {
            get
            {
                return _gust;
            }
            set
            {
                _gust = value;

                OnPropertyChanged("Gust");
            }
        }


        private string _rain;
        public string Rain
        {
            get
            {
                return _rain;
            }
            set
            {
                _rain = value;

                OnPropertyChanged("Rain");
            }
        }


        private string _lightmpsas;
        public string LightMPSAS
        {
            get
            {
                return _lightmpsas;
            }
            set
            {
                _lightmpsas = value;

                OnPropertyChanged("LightMPSAS");
            }
        }


        private SwitchStatus _switch;
        /// <summary>
        /// Nothing in this class assigns Switch.
        /// </summary>
        public SwitchStatus Switch
        {
            get
            {
                return _switch;
            }
            set
            {
                _switch = value;

                OnPropertyChanged("Switch");
            }
        }


        private string _humidity;
        public string Humidity
        {
            get
            {
                return _humidity;
            }
            set
            {
                _humidity = value;

                OnPropertyChanged("Humidity");
            }
        }



        private string _dewpoint;
        public string DewPoint
        {
            get
            {
                return _dewpoint;
            }
            set
            {
                _dewpoint = value;

                OnPropertyChanged("DewPoint");
            }
        }



        private string _rawIR;
        /// <summary>
        /// Nothing in this class assigns RawIR.
        /// </summary>
        public string RawIR
        {
            get
            {
                return _rawIR;
            }
            set
            {
                _rawIR = value;

                OnPropertyChanged("RawIR");
            }
        }

        private string _abspressure;
        public string AbsPressure
        {
            get
            {
                return _abspressure;
            }
            set
            {
                _abspressure = value;

                OnPropertyChanged("AbsPressure");
            }
        }


        private string _relpressure;
        public string RelPressure
        {
            get
            {
                return _relpressure;
            }
            set
            {
                _relpressure = value;

                OnPropertyChanged("RelPressure");
            }
        }

        private string _batterylevel;
        public string BatteryLevel
        {
            get
            {
                return _batterylevel;
            }
            set
            {
                _batterylevel = value;

                OnPropertyChanged("BatteryLevel");
            }
        }


        private string _gps;
        public string GPS
        {
            get
            {
                return _gps;
            }
            set
            {
                _gps = value;

                OnPropertyChanged("GPS");
            }
        }


        private string _altitude;
        public string Altitude
        {
            get
            {
                return _altitude;
            }
            set
            {
                _altitude = value;

                OnPropertyChanged("Altitude");
            }
        }





        /// <summary>
        /// Reacts only to the "FontSize" property name and ignores every other name. It reads the
        /// size from FontSizeSettings.Instance rather than from the sender. That is why
        /// SetInitialSizes can call it with this as the sender.
        /// </summary>
        private void FontSizeSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FontSize")
            {

                // For example, a font size setting of 14 gives ReadingFontSize 24 and
                // ASmallerFontSize 14.
                ReadingFontSize = FontSizeSettings.Instance.FontSize + 10;
                ASmallerFontSize = FontSizeSettings.Instance.FontSize;
            }
        }






    }




}
