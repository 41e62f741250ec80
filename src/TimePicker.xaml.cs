/*
 * Keeps a minutes-and-seconds duration in the Time dependency property and updates it whenever one
 * of two text boxes changes. Each handler rebuilds the whole TimeSpan from the edited part plus
 * the other part read back from Time. Rejected or non-numeric input is replaced with the value
 * Time still holds.
 */
using System.Windows.Controls;
using System.Windows;
using System;
namespace CloudWatcherDataDisplay
{
    /// <summary>
    /// Interaction logic for TimePicker.xaml
    /// </summary>
    public partial class TimePicker : UserControl
    {
        public TimeSpan Time
        {
            get { return (TimeSpan)GetValue(TimeProperty); }
            set { SetValue(TimeProperty, value); }
        }
        /// <summary>
        /// Registered with a zero TimeSpan as default, so both handlers read 0 minutes and 0
        /// seconds until the first valid edit.
        /// </summary>
        public static readonly DependencyProperty TimeProperty =
            DependencyProperty.Register("Time", typeof(TimeSpan), typeof(TimePicker), new PropertyMetadata(new TimeSpan()));

        public TimePicker() 
        {
            InitializeComponent();
        }

        private void OnSecondsChanged(object sender, TextChangedEventArgs e)
        {
            int isecs;
            if (int.TryParse(Seconds.Text, out isecs))
            {
                if (isecs >= 0 && isecs < 60)
                {
                    // Hours are passed as zero and the truncated total minutes carried in, so
                    // minutes past 59 roll into hours without being lost; with Time at 90 min 10 s
                    // and 30 typed, the result is 1:30:30.
                    Time = new TimeSpan(0, (int)Time.TotalMinutes, isecs);
                }
                else
                {
                    MessageBox.Show("Please enter a value between 0 and 59 for seconds.");
                    // Writing Text raises TextChanged again, which re-enters this handler with a
                    // valid value and leaves Time unchanged.
                    Seconds.Text = Time.Seconds.ToString();
                }
            }
            else
            {
                // Not a number - ignore.
                Seconds.Text = Time.Seconds.ToString();
            }
        }

        private void OnMinutesChanged(object sender, TextChangedEventArgs e)
        {
            int imins;
            // An empty box fails TryParse, so clearing the field puts the current minutes straight
            // back.
            if (int.TryParse(Minutes.Text, out imins))
            {
                if (imins >= 0)
                {
                    Time = new TimeSpan(0, imins, Time.Seconds);
                }
                else
                {
                    MessageBox.Show("Please enter a positive value for minutes.");
                    Minutes.Text = ((int)Time.TotalMinutes).ToString();
                }
            }
            else
            {
                // Not a number - ignore.
                Minutes.Text = ((int)Time.TotalMinutes).ToString();
            }
        }
    }
}
