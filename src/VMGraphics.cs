/*
 * Holds the colour brushes and images of the current theme as bindable properties and switches
 * them all between a dark and a light set in SetTheme, which also writes the choice to the
 * application settings and saves it. Each property setter raises PropertyChanged, so calling
 * SetTheme makes bound controls repaint with the new set. GetIsDark reports the flag from the last
 * SetTheme call.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace CloudWatcherDataDisplay
{
    public class VMGraphics : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Returns false until SetTheme has run, since the field starts at the bool default.
        /// </summary>
        public bool GetIsDark()
        {
            return _iscurrentdark;
        }



        /// <summary>
        /// Set only by SetTheme; no property exposes it, so bindings cannot observe theme changes
        /// through it.
        /// </summary>
        private bool _iscurrentdark;
        //search for brushes
        private SolidColorBrush _backcolour;
        /// <summary>
        /// A second background shade: lighter than BackColour in the dark theme (59 against 28) and
        /// darker in the light one (227 against 250).
        /// </summary>
        private SolidColorBrush _backcolouralt;
        private SolidColorBrush _iconcolour;
        private SolidColorBrush _measurementcolour;
        private SolidColorBrush _alarmcolour;
        private SolidColorBrush _datesettingscolour;
        private SolidColorBrush _textmenucolour;

       

        //search for images
        private ImageSource _backimage;
        private ImageSource _pocketlogo;
        private ImageSource _themeselectbtn;
        private ImageSource _configbtn;
        private ImageSource _dockbtn;

        public ImageSource BackImage
        {
            get { return _backimage; }
            set
            {
                _backimage = value;
                OnPropertyChanged("BackImage");
            }
        }
        public SolidColorBrush BackColour
        {
            get { return _backcolour; }
            set
            {
                _backcolour = value;
                OnPropertyChanged("BackColour");
            }
        }
    

        public SolidColorBrush TextMenuColour
        {
            get { return _textmenucolour; }
            set
            {
                _textmenucolour = value;
                OnPropertyChanged("TextMenuColour");
            }
        }
        public SolidColorBrush BackColourAlt
        {
            get { return _backcolouralt; }
            set
            {
                _backcolouralt = value;
                OnPropertyChanged("BackColourAlt");
            }
        }
        public SolidColorBrush IconColour
        {
            get { return _iconcolour; }
            set
            {
                _iconcolour = value;
                OnPropertyChanged("IconColour");
            }
        }
        public SolidColorBrush MeasurementColour
        {
            get { return _measurementcolour; }
            set
            {
                _measurementcolour = value;
                OnPropertyChanged("MeasurementColour");
            }
        }
        public SolidColorBrush AlarmColour
        {
            get { return _alarmcolour; }
            set
            {
                _alarmcolour = value;
                OnPropertyChanged("AlarmColour");
            }
        }
        public SolidColorBrush DateSettingsColour
        {
            get { return _datesettingscolour; }
            set
            {
                _datesettingscolour = value;
                OnPropertyChanged("DateSettingsColour");
            }
        }
        public ImageSource PocketLogo
        {
            get { return _pocketlogo; }
            set
            {
                _pocketlogo = value;
                OnPropertyChanged("PocketLogo");
            }
        }
        public ImageSource ThemeSelectBtn
        {
            get { return _themeselectbtn; }
            set
            {
                _themeselectbtn = value;
                OnPropertyChanged("ThemeSelectBtn");
            }
        }
        public ImageSource ConfigBtn
        {
            get { return _configbtn; }
            set
            {
                _configbtn = value;
                OnPropertyChanged("ConfigBtn");
            }
        }
        public ImageSource DockBtn
        {
            get { return _dockbtn; }
            set
            {
                _dockbtn = value;
                OnPropertyChanged("DockBtn");
            }
        }



        /// <summary>
        /// Called without an argument it applies the dark theme. New brushes and bitmaps are
        /// created on each call, so every setter fires even when the same theme is applied twice.
        /// </summary>
        public void SetTheme(bool isdark=true)
        {

            _iscurrentdark = isdark;
            // These three brushes are the same in both themes, so they are set before the branch.
            IconColour = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            MeasurementColour = new SolidColorBrush(Color.FromRgb(138, 209, 229));
            AlarmColour = new SolidColorBrush(Color.FromRgb(136, 174, 181));
            if (isdark)
            {
                // The dark background 28,28,28 is reused as the light theme's TextMenuColour, and
                // the light background 250,250,248 as the dark theme's TextMenuColour, so text and
                // background colours swap between themes.
                BackColour = new SolidColorBrush(Color.FromRgb(28, 28, 28));
                BackColourAlt = new SolidColorBrush(Color.FromRgb(59, 59, 59));
                DateSettingsColour = new SolidColorBrush(Color.FromRgb(246, 111, 112));
                TextMenuColour = new SolidColorBrush(Color.FromRgb(250, 250, 248));
                // Pack URIs with the application authority load image files packaged with the
                // application; each dark-theme image has a counterpart path in the light branch.
                BackImage = new BitmapImage(new Uri(@"pack://application:,,,/backDARK.png"));
                PocketLogo = new BitmapImage(new Uri(@"pack://application:,,,/Icons/PocketLogoWOutShadow.png"));
                ThemeSelectBtn = new BitmapImage(new Uri(@"pack://application:,,,/Icons/pantalla-rj.png"));
                ConfigBtn = new BitmapImage(new Uri(@"pack://application:,,,/Icons/config-rj.png"));
                DockBtn = new BitmapImage(new Uri(@"pack://application:,,,/Icons/dock-rj.png"));
            }
            else
            {
                BackColour = new SolidColorBrush(Color.FromRgb(250, 250, 248));
                BackColourAlt = new SolidColorBrush(Color.FromRgb(227, 227, 227));
                DateSettingsColour = new SolidColorBrush(Color.FromRgb(27, 90, 107));
                TextMenuColour = new SolidColorBrush(Color.FromRgb(28, 28, 28));
                BackImage = new BitmapImage(new Uri(@"pack://application:,,,/backLIGHT.png"));
                PocketLogo = new BitmapImage(new Uri(@"pack://application:,,,/Icons/PocketLogoWShadow.png"));
                ThemeSelectBtn = new BitmapImage(new Uri(@"pack://application:,,,/Icons/pantalla-paz.png"));
                ConfigBtn = new BitmapImage(new Uri(@"pack://application:,,,/Icons/config-paz.png"));
                DockBtn = new BitmapImage(new Uri(@"pack://application:,,,/Icons/dock-paz.png"));
            }
            

            // Persisting the flag lets the choice survive a restart; Save writes the user settings
            // at once, so each theme switch also costs a settings write.
            Properties.Settings.Default.isthemedark = isdark;
            Properties.Settings.Default.Save();
        }
    }
}
