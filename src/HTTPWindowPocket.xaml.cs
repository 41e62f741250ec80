namespace CloudWatcherDataDisplay
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for HTTPWindowPocket.xaml
    /// </summary>
    public partial class HTTPWindowPocket : Window, INotifyPropertyChanged
    {
        #region FIELDS

        private string savedaddress;
        private string _prefillbox;
        private double _fontsize;
        private SolidColorBrush _backcolour;
        private SolidColorBrush _textmenucolour;

        #endregion FIELDS

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="HTTPWindowPocket"/> class.
        /// </summary>

        public HTTPWindowPocket(SolidColorBrush backcolour, SolidColorBrush textmenucolour)
        {
            // Load the last saved HTTP address string
            savedaddress = Properties.Settings.Default.HTTPAddress;
            // Shares HTTPAddress with HTTPWindow. The box prefills only when TypeOfHttp shows this
            // Pocket window saved the address last.
            if (savedaddress is not null)
            {
                // Only prefill if the URL was saved by the Pocket weather sensor source.
                if (Properties.Settings.Default.TypeOfHttp == "pocketCW2")
                {
                    PrefillBox = savedaddress;
                }
            }

            DataContext = this;
            // Updates MyFontSize when the shared font size changes after the dialog has opened.
            FontSizeSettings.Instance.PropertyChanged += FontSizeSettings_PropertyChanged;
            Closed += (s, e) => FontSizeSettings.Instance.PropertyChanged -= FontSizeSettings_PropertyChanged;
            BackColour = backcolour;
			TextMenuColour = textmenucolour;
			MyFontSize = Properties.Settings.Default.SavedFontSize;

            InitializeComponent();
			// urlTextBox is created by InitializeComponent, so the focus call must follow it.
			urlTextBox.Focus();

			// Bind the escape key to allow the user to close the window.
			PreviewKeyDown += new KeyEventHandler(HandleEsc);
        }
        #endregion CONSTRUCTOR

        #region METHODS

        private void HandleEsc(object sender, KeyEventArgs e)
		{
			// The preview event reaches the window before the text box, so Escape closes the
			// dialog whatever has focus.
			if (e.Key == Key.Escape)
			{
				CancelButton_Click(null, null);
			}
		}

		private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            string providedurl = urlTextBox.Text;
            if (!string.IsNullOrEmpty(providedurl))
            {
                // Normalize the URL by prefixing "http://" if no scheme is present.
                if (!providedurl.Contains("http://") && !providedurl.Contains("https://"))
                {
                    providedurl = "http://" + providedurl;
                }
                Properties.Settings.Default.HTTPAddress = providedurl;
                // This must match the "pocketCW2" test in the constructor. Saving here overwrites
                // any address stored by HTTPWindow.
                Properties.Settings.Default.TypeOfHttp = "pocketCW2";
				Properties.Settings.Default.Save();
				this.Close();
            }
            else
            {
				// Nothing is saved and the dialog stays open.
				InterfaceAndOthers.CreateACustomDialog(this, BackColour, TextMenuColour, "No URL entered.", "", "Close");
			}
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void urlTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ConfirmButton_Click(sender, e);
            }
        }

		#endregion METHODS

		#region PROPERTIES

		public event PropertyChangedEventHandler? PropertyChanged;

		// Notify UI of property changes
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public double MyFontSize
		{
			get => _fontsize;
			set
			{
				_fontsize = value;
				OnPropertyChanged(nameof(MyFontSize)); // Notify UI to update the value
			}
		}

		private void FontSizeSettings_PropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(FontSizeSettings.FontSize))
			{
				// Update the MyFontSize property when FontSize changes
				MyFontSize = FontSizeSettings.Instance.FontSize;
			}
		}

		public SolidColorBrush BackColour
		{
			get => _backcolour;
			set
			{
				_backcolour = value;
				OnPropertyChanged(nameof(BackColour)); // Notify UI to update the value
			}
		}

		public SolidColorBrush TextMenuColour
		{
			get => _textmenucolour;
			set
			{
				_textmenucolour = value;
				OnPropertyChanged(nameof(TextMenuColour)); // Notify UI to update the value
			}
		}
		public string PrefillBox
		{
			get => _prefillbox;
			set
			{
				_prefillbox = value;
				OnPropertyChanged(nameof(PrefillBox)); // Notify UI to update the value
			}
		}

		#endregion PROPERTIES
	}
}
