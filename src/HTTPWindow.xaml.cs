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
    /// Interaction logic for HTTPWindow.xaml
    /// This class represents the dialogue window for entering the HTTP address of the weather sensor device.
    /// It allows the user to input the IP address or hostname and port, saves it to the application settings,
    /// and handles keyboard shortcuts (e.g., Escape key to cancel).
    /// </summary>
    public partial class HTTPWindow : Window, INotifyPropertyChanged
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
        /// Initializes a new instance of the <see cref="HTTPWindow"/> class.
        /// Sets up the window's colors, font size, and prefills the input box with the last saved HTTP address.
        /// </summary>
        /// <param name="backcolour">The background color.</param>
        /// <param name="textmenucolour">The text color.</param>
        public HTTPWindow(SolidColorBrush backcolour, SolidColorBrush textmenucolour)
        {
            // Load the last saved HTTP address from settings.
            savedaddress = Properties.Settings.Default.HTTPAddress;
            // HTTPAddress is shared with HTTPWindowPocket. TypeOfHttp records which window saved
            // it last, so this window prefills only a standalone address and otherwise opens with
            // an empty box.
            if (savedaddress != null)
            {
                // Only prefill if the saved type is explicitly "SOLO".
                if (Properties.Settings.Default.TypeOfHttp == "SOLO")
                {
                    PrefillBox = savedaddress;
                }
            }

            // The window is its own binding source. The colours, font size and prefill are all in
            // place before InitializeComponent, so the XAML bindings read them as the controls are
            // created.
            this.DataContext = this;
			// Keeps MyFontSize in step if the shared font size changes while the dialog is open.
			FontSizeSettings.Instance.PropertyChanged += FontSizeSettings_PropertyChanged;
			Closed += (s, e) => FontSizeSettings.Instance.PropertyChanged -= FontSizeSettings_PropertyChanged;
			BackColour = backcolour;
            TextMenuColour = textmenucolour;
            MyFontSize = Properties.Settings.Default.SavedFontSize;

            InitializeComponent();
            // urlTextBox exists only after InitializeComponent, so focusing it must come after
            // that call.
            urlTextBox.Focus();

            // Bind the escape key to close the window.
            PreviewKeyDown += HandleEsc;
        }
        #endregion CONSTRUCTOR

        #region METHODS

        /// <summary>
        /// Event handler for the Escape key. Closes the window when pressed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The KeyEventArgs that contains the event data.</param>
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            // PreviewKeyDown tunnels from the window down, so Escape closes the dialog even while
            // the text box has focus.
            if (e.Key == Key.Escape)
            {
                // CancelButton_Click never reads its arguments, so passing nulls is fine.
                this.CancelButton_Click(null, null);
            }
        }

        /// <summary>
        /// Event handler for the confirm button. Validates and saves the entered URL.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            string enteredUrl = urlTextBox.Text;
            if (!string.IsNullOrEmpty(enteredUrl))
            {
                // Ensure the URL has a scheme (http:// or https://) if missing.
                if (!enteredUrl.Contains("http://") && !enteredUrl.Contains("https://"))
                {
                    enteredUrl = "http://" + enteredUrl;
                }
                Properties.Settings.Default.HTTPAddress = enteredUrl;
                // This must match the "SOLO" test in the constructor, or the address will not
                // prefill next time. It also replaces any address the Pocket window saved.
                Properties.Settings.Default.TypeOfHttp = "SOLO";
                // Address and type are saved together, and the window closes only after the save.
                Properties.Settings.Default.Save();
                this.Close();
            }
            else
            {
                // Empty text saves nothing and leaves the dialog open.
                InterfaceAndOthers.CreateACustomDialog(this, BackColour, TextMenuColour, "No URL entered.", "", "Close");
            }
        }

        /// <summary>
        /// Event handler for the cancel button. Closes the window without changing settings.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Event handler for key down events on the URL text box.
        /// Triggers the confirm button click when Enter is pressed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The KeyEventArgs that contains the event data.</param>
        private void urlTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // KeyEventArgs derives from RoutedEventArgs, so the key event can be handed
                // straight to the confirm handler.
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
