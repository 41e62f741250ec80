/*
 * Shows a message window with a title, body text and a close button. Its colours come from the
 * brushes passed in, and its font size from the value saved in application settings. The window is
 * its own DataContext and raises PropertyChanged for its brush and font properties. Once the
 * native window exists, it is centred on its owner, or, for the welcome variant, on the working
 * area of the screen it sits on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Windows.Interop;
using System.Windows.Media.Media3D;
using System.Windows.Forms;

namespace CloudWatcherDataDisplay
{
    /// <summary>
    /// Interaction logic for CustomDialog.xaml
    /// </summary>
    public partial class CustomDialog : Window, INotifyPropertyChanged
    {
        private Window _owner;
        public string DialogText { get; set; }
        public string DialogTitle { get; set; }
        public bool IsCloseButtonVisible { get; set; }
        public string CloseButtonText { get; set; }

        public bool IsWelcome { get; set; }

        /// <summary>
        /// Welcome variant: chains to the main constructor with no owner and fixed welcome text. It
        /// then sets IsWelcome to true after the main constructor has set it false, so
        /// OnSourceInitialized centres the window on the screen instead of an owner.
        /// </summary>
        public CustomDialog(SolidColorBrush backcolour, SolidColorBrush textmenucolour) : this(null, backcolour, textmenucolour, "Please choose the source for your CloudWatcher's data.", "Welcome!", "Let's go", true)
        {
            try
            {
                IsWelcome = true;
            }
            catch { }

        }

        /// <summary>
        /// The owner is kept only for positioning. The button text and visibility flag are stored
        /// as properties and are not applied to controls here.
        /// </summary>
        public CustomDialog(Window owner,SolidColorBrush backcolour,SolidColorBrush textmenucolour, string dialogText, string dialogTitle, string buttontext = "Close", bool IsCloseButtonVisible = true)
        {
            IsWelcome = false;
            this.IsCloseButtonVisible = IsCloseButtonVisible;
            this.CloseButtonText = buttontext;
            _owner = owner;
            // DataContext, brushes and font size are assigned before InitializeComponent so their
            // values are already in place when the XAML content loads.
            DataContext = this;
            BackColour = backcolour;
            TextMenuColour = textmenucolour;
            MyFontSize = Properties.Settings.Default.SavedFontSize;
            InitializeComponent();
            // textBlock is a named XAML element that exists only after InitializeComponent, so the
            // text can only be assigned at this point.
            DialogText = dialogText;
            DialogTitle = dialogTitle;
            Title = DialogTitle;
            textBlock.Text = DialogText;

            // Assign the same brushes to each element
            Foreground = TextMenuColour;
            Background = BackColour;
            FontSize = MyFontSize;

        }


        /// <summary>
        /// Runs once the window handle exists, which is after construction, so IsWelcome already
        /// holds its final value here.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            IconHelper.RemoveIcon(this);

            if (!IsWelcome)
            {
                try
                {
                    // Centres on the owner's bounds: an owner Top of 100 and Height of 600 with a
                    // dialog ActualHeight of 200 gives Top = 100 + (600 - 200) / 2 = 300. With no
                    // owner, the NullReferenceException is swallowed and the window keeps its
                    // default position.
                    Top = (_owner.Top + ((_owner.Height - this.ActualHeight) / 2));
                    Left = (_owner.Left + ((_owner.Width - this.ActualWidth) / 2));
                }
                catch { }
            }
            else
            {
                // Uses the Windows Forms screen that holds this window's handle, and centres with
                // the declared Width and Height rather than the Actual values.
                try
                {
                    // Get the screen that the dialog will be shown on
                    var screen = Screen.FromHandle(new WindowInteropHelper(this).Handle);

                    // Calculate the position of the dialog centered on the screen
                    double left = screen.WorkingArea.Left + (screen.WorkingArea.Width - this.Width) / 2;
                    double top = screen.WorkingArea.Top + (screen.WorkingArea.Height - this.Height) / 2;

                    // Set the position of the dialog
                    this.Left = left;
                    this.Top = top;
                }
                catch { }
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Each setter raises PropertyChanged with the property name as a literal string, so
        /// renaming a property means renaming that string too.
        /// </summary>
        private System.Windows.Media.SolidColorBrush _backcolour;
        public System.Windows.Media.SolidColorBrush BackColour
        {
            get
            {

                return _backcolour;
            }
            set
            {
                _backcolour = value;
                OnPropertyChanged("BackColour");
            }
        }

        private System.Windows.Media.SolidColorBrush _textmenucolour;
        public System.Windows.Media.SolidColorBrush TextMenuColour
        {
            get
            {

                return _textmenucolour;
            }
            set
            {
                _textmenucolour = value;
                OnPropertyChanged("TextMenuColour");
            }
        }

        private double _fontsize;
        public double MyFontSize
        {
            get { return _fontsize; }
            set
            {
                _fontsize = value;
                OnPropertyChanged("MyFontSize");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
