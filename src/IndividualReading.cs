using System;

namespace CloudWatcherDataDisplay
{
    /// <summary>
    /// An immutable snapshot of one sensor value, its time and its safety status.
    /// </summary>
    public class IndividualReading
    {
        private string _name;
        private double? _value;
        private SafetyorNA _safetystatus;
        private string _timestamp;

        /// <summary>
        /// A new object that keeps track of a reading
        /// </summary>
        /// <param name="name">The name of the reading</param>
        /// <param name="value">The value (double or nothing)</param>
        /// <param name="timestamp">When was the last update</param>
        /// <param name="safetystatus">Is the reading safe or not (or N/A?)</param>
        public IndividualReading(string name, double? value, string timestamp, string safetystatus = "NotApplicable")
        {
            _name = name; _value = value;

            // A null status becomes NotApplicable. Text that Enum.Parse rejects becomes Error, so
            // an absent status and a malformed one stay distinguishable. Parsing is
            // case-sensitive, so "safe" gives Error.
            if (safetystatus == null)
            {
                _safetystatus = SafetyorNA.NotApplicable;
            }
            else
            {
                try { _safetystatus = (SafetyorNA)Enum.Parse(typeof(SafetyorNA), safetystatus); } catch
                {
                    Console.WriteLine("error with safety status for " + Name + "reading");
                    // fallback
                    _safetystatus = SafetyorNA.Error;
                }
            }

            _timestamp = timestamp;
        }

        public string Name
        {
            get { return _name; }
        }

        public double? Value
        {
            get { return _value; }
        }

        public SafetyorNA SafetyStatus
        {
            get { return _safetystatus; }
        }

        public string Timestamp
        {
            get { return _timestamp; }
        }

        public override string ToString()
        {
            // A null value shows "-". Otherwise the value is rounded to two decimals, e.g. 3.14159
            // gives "3.14". NaN or infinity would throw on the decimal cast.
            return Value == null ? "-" : Math.Round((decimal)Value, 2).ToString();
        }
    }

    public enum SafetyorNA
    {
        Safe,
        Unsafe,
        NotApplicable,
        Error
    }
}
