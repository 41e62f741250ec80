/*
 * Shows an information window with a close button, coloured with the given back and text brushes
 * and sized with the font size saved in application settings. It uses the same property-change
 * pattern as CustomDialog, with the window as its own DataContext. Once the native window exists,
 * it centres itself on its owner.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.VisualBasic;
using System.ComponentModel;

namespace CloudWatcherDataDisplay
{
    /// <summary>
    /// Interaction logic for DataCollectionInfo.xaml
    /// </summary>
    public partial class DataCollectionInfo : Window, INotifyPropertyChanged
    {
        private Window _owner;
        public string DialogText { get; set; }
        public string DialogTitle { get; set; }
        public bool IsCloseButtonVisible { get; set; }
        public string CloseButtonText { get; set; }

        public bool IsWelcome { get; set; }

       

        /// <summary>
        /// Brushes, font size and DataContext are set before InitializeComponent so they are in
        /// place when the XAML loads. They are then copied onto the window's own Foreground,
        /// Background and FontSize.
        /// </summary>
        public DataCollectionInfo(Window owner, SolidColorBrush backcolour, SolidColorBrush textmenucolour) 
        {
            _owner = owner;
            DataContext = this;
            BackColour = backcolour;
            TextMenuColour = textmenucolour;
            MyFontSize = Properties.Settings.Default.SavedFontSize;
            InitializeComponent();

            // Assign the same brushes to each element
            Foreground = TextMenuColour;
            Background = BackColour;
            FontSize = MyFontSize;
        }


        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            IconHelper.RemoveIcon(this);


            // Left = owner Left + (owner Width - ActualWidth) / 2, so 50 + (800 - 400) / 2 = 250.
            // A null owner throws inside the try, and the window keeps its default position.
            try
            {
                Top = (_owner.Top + ((_owner.Height - this.ActualHeight) / 2));
                Left = (_owner.Left + ((_owner.Width - this.ActualWidth) / 2));
            }
            catch { }

        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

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

        /// <summary>
        /// Raises PropertyChanged with a literal property name. Does nothing when no handler is
        /// subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
