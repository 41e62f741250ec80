/*
 * Loads a fixed set of reading and alarm icons once, in the constructor, and exposes them with an
 * icon width as bindable properties. Every setter raises PropertyChanged, so replacing an icon at
 * run time updates bound images. ChangeAlarmStatus maps an on/off state to one of the two alarm
 * images for the caller to assign; HumidityAlarmIcon is the one alarm image held as its own
 * property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
namespace CloudWatcherDataDisplay
{
    public class VMIcons : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        private Dictionary<string, bool> alarmstatus;

        private ImageSource _humidityalarmicon;
        

        private ImageSource _humidityicon;
        private ImageSource _dewpointicon;
        private ImageSource _lighticon;
        private ImageSource _cloudicon;
        private ImageSource _rainicon;
        private ImageSource _windicon;
        private ImageSource _pressureicon;
        private ImageSource _temperatureicon;
        private ImageSource _batteryicon;
        private ImageSource _alarmofficon;
        private ImageSource _alarmonicon;
        private int _iconwidth;
        private int _alarmiconwidth;


  

        /// <summary>
        /// IconWidth is fixed at 60; AIconWidth is not set here and stays 0, the int default.
        /// </summary>
        public VMIcons()
        {
            IconWidth = 60;
            
            // Each icon is a BitmapImage built straight from a pack URI of a file packaged with
            // the application; every path here is absolute, which CreateImage needs.
            CloudIcon = CreateImage(@"pack://application:,,,/Icons/nube-bl.png");
            RainIcon = CreateImage(@"pack://application:,,,/Icons/lluvia-bl.png");
            HumidityIcon = CreateImage(@"pack://application:,,,/Icons/humedad-bl.png");
            DewPointIcon = CreateImage(@"pack://application:,,,/Icons/rocio-bl.png");
            LightIcon = CreateImage(@"pack://application:,,,/Icons/luminosidad-bl.png");
            WindIcon = CreateImage(@"pack://application:,,,/Icons/viento-bl.png");
            PressureIcon = CreateImage(@"pack://application:,,,/Icons/presion-bl.png");
            TemperatureIcon = CreateImage(@"pack://application:,,,/Icons/temperatura-bl.png");
            BatteryIcon = CreateImage(@"pack://application:,,,/Icons/bateria-bl.png");
            AlarmOffIcon = CreateImage(@"pack://application:,,,/Icons/alarma-off-az.png");
            AlarmOnIcon = CreateImage(@"pack://application:,,,/Icons/alarma-on-az.png");

            // Assigned after AlarmOnIcon is loaded so it shares that same image object; set
            // earlier it would be null. HumidityAlarmIcon thus starts showing the on state.
            HumidityAlarmIcon = AlarmOnIcon;
        }
        public ImageSource HumidityAlarmIcon
        {
            get { return _humidityalarmicon; }
            set
            {
                _humidityalarmicon = value;
                OnPropertyChanged("HumidityAlarmIcon");
            }
        }

        /// <summary>
        /// Only status decides the result: true gives AlarmOnIcon, false AlarmOffIcon. Nothing is
        /// stored, so a caller must assign the returned image, for example to HumidityAlarmIcon, to
        /// change what is shown.
        /// </summary>
        public ImageSource ChangeAlarmStatus(string reading, bool status)
        {
            if (status) { return AlarmOnIcon; }
            else { return AlarmOffIcon; }
        }
        /// <summary>
        /// new Uri(string) needs an absolute URI and throws UriFormatException for a string it
        /// cannot parse, so relative paths cannot be passed here.
        /// </summary>
        public ImageSource CreateImage(string path)
        {
            return new BitmapImage(new Uri(path));
        }
        public ImageSource CloudIcon
        {
            get { return _cloudicon; }
            set
            {
                _cloudicon = value;
                OnPropertyChanged("CloudIcon");
            }
        }
        public ImageSource RainIcon
        {
            get { return _rainicon; }
            set
            {
                _rainicon = value;
                OnPropertyChanged("RainIcon");
            }
        }
        public ImageSource HumidityIcon
        {
            get { return _humidityicon; }
            set
            {
                _humidityicon = value;
                OnPropertyChanged("HumidityIcon");
            }
        }
        public ImageSource DewPointIcon
        {
            get { return _dewpointicon; }
            set
            {
                _dewpointicon = value;
                OnPropertyChanged("DewPointIcon");
            }
        }
        public ImageSource LightIcon
        {
            get { return _lighticon; }
            set
            {
                _lighticon = value;
                OnPropertyChanged("LightIcon");
            }
        }
        public ImageSource WindIcon
        {
            get { return _windicon; }
            set
            {
                _windicon = value;
                OnPropertyChanged("WindIcon");
            }
        }
        public ImageSource PressureIcon
        {
            get { return _pressureicon; }
            set
            {
                _pressureicon = value;
                OnPropertyChanged("PressureIcon");
            }
        }
        public ImageSource TemperatureIcon
        {
            get { return _temperatureicon; }
            set
            {
                _temperatureicon = value;
                OnPropertyChanged("TemperatureIcon");
            }
        }
        public ImageSource BatteryIcon
        {
            get { return _batteryicon; }
            set
            {
                _batteryicon = value;
                OnPropertyChanged("BatteryIcon");
            }
        }
        public ImageSource AlarmOffIcon
        {
            get { return _alarmofficon; }
            set
            {
                _alarmofficon = value;
                OnPropertyChanged("AlarmOffIcon");
            }
        }
        public ImageSource AlarmOnIcon
        {
            get { return _alarmonicon; }
            set
            {
                _alarmonicon = value;
                OnPropertyChanged("AlarmOnIcon");
            }
        }
        /// <summary>
        /// The public setter raises PropertyChanged, so a caller can resize bound icons after
        /// construction.
        /// </summary>
        public int IconWidth
        {
            get { return _iconwidth; }
            set
            {
                _iconwidth = value;
                OnPropertyChanged("IconWidth");
            }
        }
        public int AIconWidth
        {
            get { return _alarmiconwidth; }
            set
            {
                _alarmiconwidth = value;
                OnPropertyChanged("AIconWidth");
            }
        }

        
    }
}
