/*
 * Holds one shared font size that notifies listeners when it changes and writes each new value to
 * application settings.
 */
using System.ComponentModel;

namespace CloudWatcherDataDisplay
{
    public class FontSizeSettings : INotifyPropertyChanged
    {
        private static FontSizeSettings instance;

        /// <summary>
        /// Created lazily on first access. The font size starts at 0 until something assigns
        /// FontSize.
        /// </summary>
        public static FontSizeSettings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FontSizeSettings();
                }
                return instance;
            }
        }

        private double fontSize;
        public double FontSize
        {
            get { return fontSize; }
            set
            {
                // Assigning the current value is ignored, so no notification or settings save
                // follows.
                if (fontSize != value)
                {
                    fontSize = value;
                    OnPropertyChanged("FontSize");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Saves the settings on every change, before listeners are notified.
            if (propertyName == "FontSize")
            {
                Properties.Settings.Default.SavedFontSize = FontSize;
                Properties.Settings.Default.Save();
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
