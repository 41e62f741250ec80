/*
 * A tour-step popup window that shows a line of text, places itself beside a given screen point
 * and counts Next clicks, reporting each new step number to its parent through NotifyParent. It is
 * its own DataContext, so its colour and font properties raise PropertyChanged for its own
 * bindings.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using CloudWatcherDataDisplay.Properties;
using CloudWatcherDataDisplay;
using System.Windows.Controls;
using Window = System.Windows.Window;

namespace CloudWatcherDataDisplay
{
    /// <summary>
    /// Lógica de interacción para TutorialStep.xaml
    /// </summary>
    public partial class TutorialStep : Window, INotifyPropertyChanged
    {

        public string stepText { get; set; }
        public string DialogTitle { get; set; }

        private int step;
        private bool _isclosebuttonvisible;
        public bool IsCloseButtonVisible
        {
            get { return _isclosebuttonvisible; }
            set
            {
                _isclosebuttonvisible = value;
                OnPropertyChanged("IsCloseButtonVisible");
            }
        }
        /// <summary>
        /// The brushes and font size are assigned before InitializeComponent, with DataContext
        /// already set, so bindings created during initialisation read the real values instead of
        /// nulls and zero. The font size comes from the saved user setting SavedFontSize.
        /// </summary>
        public TutorialStep(Window owner, SolidColorBrush backcolour, SolidColorBrush textmenucolour, string stepText, System.Windows.Point location)
        {
            step = 0;
            IsCloseButtonVisible = true;
            
            this.Owner = owner;
            this.DataContext= this;
            BackColour = backcolour;
            TextMenuColour = textmenucolour;
            MyFontSize = Settings.Default.SavedFontSize;
            InitializeComponent();
            this.stepText = stepText;            
            DialogTitle ="Mini-tour";
            this.Title = DialogTitle;
            this.textBlock.Text = this.stepText;
            this.Foreground = TextMenuColour;
            this.Background = BackColour;
            this.FontSize = MyFontSize;
            // A failure while positioning is swallowed and the constructor simply ends, leaving
            // the window at its default position with its text already shown.
            try
            {
                Place(location);
            }
            catch
            {
                return;
            }

            
        }

        public void Place(System.Windows.Point location)
        {
            // The left edge sits 240 units left of the given point and the top at its height; a
            // point of (1000, 300) gives Left 760 and Top 300.
            double oWidth=240;

            this.Left = location.X - oWidth;
            this.Top = location.Y;
            
        }
        /// <summary>
        /// Changes the text and position of an open step without touching the step count or the
        /// buttons; a positioning failure is swallowed as in the constructor.
        /// </summary>
        public void Update(string stepText, System.Windows.Point location)
        {
            this.stepText = stepText;
            this.textBlock.Text = this.stepText; 
            try
            {
                Place(location);
            }
                catch
            {
                return;
            }
        }

        // Declare the event
        public event NotifyParentEventHandler NotifyParent;

        // Declare a delegate for the event
        public delegate void NotifyParentEventHandler(object sender, EventArgs e, int stepnumber);

        /// <summary>
        /// Each click advances step: the third click hides the close button and relabels Next to
        /// "Done!", and the fourth closes the window. NotifyParent still fires after Close, so the
        /// parent receives every number from 1 to 4.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            step++;
            if (step == 3) { IsCloseButtonVisible = false;
                NextButtonText.Text = "Done!"; }
            if (step  == 4) { Close(); }

            NotifyParent?.Invoke(this, new EventArgs(), step);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        private SolidColorBrush _backcolour;
        private SolidColorBrush _textmenucolour;
        private double _fontsize;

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
        public double MyFontSize
        {
            get { return _fontsize; }
            set
            {
                _fontsize = value;
                OnPropertyChanged("MyFontSize");
            }
        }

        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }


}
