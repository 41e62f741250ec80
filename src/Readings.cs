/*
 * Turns one parsed LastReadings record into a Reading that the display binds to, wrapping each
 * measurement with its timestamp and safety status in an IndividualReading. The constructor has
 * two paths, chosen by its flag. The first-time path checks each source field and writes a console
 * line for each missing one instead of failing. The repeat path builds every reading with no
 * checks. The displayed time comes from the record when it has one, and otherwise from the data
 * age text kept by TheTimer, while GetGPSFormat turns the coordinates into one line of text.
 */
using System;
using Newtonsoft.Json;

namespace CloudWatcherDataDisplay
{
    /// <summary>
    /// Has no members beyond an empty constructor.
    /// </summary>
    public class NoFileViewModel
    {
        public NoFileViewModel() {}
    }

    /* Logic and Data - To distinguish only clearly software and data scripts  */
    public class Reading
    {
        /// <summary>
        /// Picks which constructor path runs; it is set first so the branch below can read it.
        /// </summary>
        bool _isfirsttime;
        public bool IsFirstTime { get=>_isfirsttime; set=>_isfirsttime=value; }

        /// <summary>
        /// On the repeat path every IndividualReading is built even when its source value is null,
        /// so what happens then is up to IndividualReading.
        /// </summary>
        public Reading(LastReadings jsonobj, bool isfirsttime)
        {
            IsFirstTime = isfirsttime;
            string rawtimestamp;

            // When the record carries its own time, it is used instead of the data age text.
            if(jsonobj.DataGMTTime!=null)
            {
                try
                {
                    // Splits the timestamp over lines for display, so "A B" becomes "A\nB".
                    // rawtimestamp keeps the unsplit text for each IndividualReading.
                    DataGMTTime = jsonobj.DataGMTTime.Replace(" ","\n");
                    rawtimestamp = jsonobj.DataGMTTime;
                }
                catch
                {
                    // Fallback texts if the split above throws; the display then shows a generic
                    // two-line label.
                    rawtimestamp = "no timestamp available!";
                    DataGMTTime = "Last\nreadings";
                }
            }
            else
            {
                // Without a record time the display shows TheTimer's age text, which stays null
                // until its one-second tick has run once; the readings get a fixed note instead of
                // a time.
                try
                {
                    DataGMTTime = TheTimer.DataAntiquity;
                    rawtimestamp = "no timestamp available";
                }
                catch
                {
                    Console.WriteLine("invalid date/time format");
                    rawtimestamp = "";
                    DataGMTTime = "Last\nreadings";
                }
            }

            if(IsFirstTime)
            {
                //This is the same for each column
                if(jsonobj.CWInfo!=null) CWInfo = jsonobj.CWInfo;                         //For the App header, can be both colours (AmbWeather dark green when available)
                else Console.WriteLine("invalid CW info format");
                
                // Each reading below stays null when its source value is missing, so the display
                // can end up with only some of them.
                if(jsonobj.Clouds!=null) Clouds = new IndividualReading("Clouds",jsonobj.Clouds,rawtimestamp,jsonobj.CloudsSafe);
                else Console.WriteLine("invalid clouds reading");
                
                // Temperature, dew point, raw IR, gust and battery carry the fixed status
                // "NotApplicable" instead of a safety field from the record.
                if(jsonobj.Temperature!=null) Temperature = new IndividualReading("Temperature",jsonobj.Temperature,rawtimestamp,"NotApplicable");
                else Console.WriteLine("invalid temperature reading");
                
                // Wind also treats -1 as no reading, so a wind of -1 is logged and Wind stays
                // null.
                if(jsonobj.Wind != null && jsonobj.Wind!=-1) Wind = new IndividualReading("Wind",jsonobj.Wind,rawtimestamp,jsonobj.WindSafe);
                else Console.WriteLine("invalid wind reading");
                
                // Gust has no null check; any exception from building it is caught and logged,
                // leaving Gust null.
                try
                {
                    Gust = new IndividualReading("Gust",jsonobj.Gust,rawtimestamp,"NotApplicable");  
                }
                catch
                {
                    Console.WriteLine("invalid gust reading");
                }
                                         //Not applicable gust safe status, ignore all, just like pressure
                
                if(jsonobj.Rain!=null) Rain = new IndividualReading("Rain",jsonobj.Rain,rawtimestamp,jsonobj.RainSafe);
                else Console.WriteLine("invalid rain reading");
                
                if(jsonobj.LightMPSAS!=null) LightMPSAS = new IndividualReading("LightMPSAS",jsonobj.LightMPSAS,rawtimestamp,jsonobj.LightSafe);
                else Console.WriteLine("invalid light reading");
                
                if(jsonobj.Humidity!=null) Humidity = new IndividualReading("Humidity",jsonobj.Humidity,rawtimestamp,jsonobj.HumiditySafe);
                else Console.WriteLine("invalid humidity reading");
                
                if(jsonobj.DewPoint!=null) DewPoint = new IndividualReading("DewPoint",jsonobj.DewPoint,rawtimestamp,"NotApplicable");
                else Console.WriteLine("invalid dew point reading");
                
                if(jsonobj.RawIR!=null) RawIR = new IndividualReading("RawIR",jsonobj.RawIR,rawtimestamp,"NotApplicable");
                else Console.WriteLine("invalid raw IR reading");
                
                // Both pressure readings share the record's single PressureSafe status.
                if(jsonobj.AbsPressure!=null) AbsPressure = new IndividualReading("AbsPressure",jsonobj.AbsPressure,rawtimestamp,jsonobj.PressureSafe);
                else Console.WriteLine("invalid absolute pressure reading");
                
                if(jsonobj.RelPressure!=null) RelPressure = new IndividualReading("RelPressure",jsonobj.RelPressure,rawtimestamp,jsonobj.PressureSafe);
                else Console.WriteLine("invalid relative pressure reading");

                // The switch and safety numbers are cast straight to their enums, so any value the
                // record holds is kept, whether or not it matches a named member.
                if(jsonobj.Switch!=null) Switch = (SwitchStatus)jsonobj.Switch;
                else Console.WriteLine("invalid switch status format");
                
                if(jsonobj.Safe!=null) Safe = (SafetyStatus)jsonobj.Safe;
                else Console.WriteLine("invalid safety status format");
                
                if(jsonobj.Battery!=null) Battery = new IndividualReading("Battery",jsonobj.Battery,rawtimestamp,"NotApplicable");
                else Console.WriteLine("Invalid battery level");
                
                // GetGPSFormat already turns its own failures into null, so GPS ends up null
                // whenever the coordinates are unusable.
                if(jsonobj.Latitude!=null)
                {
                    try
                    {
                        GPS = GetGPSFormat(jsonobj);
                    }
                    catch
                    {
                        Console.WriteLine("Invalid gps data");
                    }
                }
                else Console.WriteLine("Invalid gps data");
                
                // Altitude stays null when the record has none.
                if(jsonobj.Altitude != null) Altitude = jsonobj.Altitude;
            }
            else
            {
                //Do a lighter and more fluid transition between updates
                Clouds = new IndividualReading("Clouds",jsonobj.Clouds,rawtimestamp,jsonobj.CloudsSafe);
                Temperature = new IndividualReading("Temperature",jsonobj.Temperature,rawtimestamp,"NotApplicable");
                Wind = new IndividualReading("Wind",jsonobj.Wind,rawtimestamp,jsonobj.WindSafe);
                Gust = new IndividualReading("Gust",jsonobj.Gust,rawtimestamp,"NotApplicable");
                Rain = new IndividualReading("Rain",jsonobj.Rain,rawtimestamp,jsonobj.RainSafe);
                LightMPSAS = new IndividualReading("LightMPSAS",jsonobj.LightMPSAS,rawtimestamp,jsonobj.LightSafe);
                Humidity = new IndividualReading("Humidity",jsonobj.Humidity,rawtimestamp,jsonobj.HumiditySafe);
                DewPoint = new IndividualReading("DewPoint",jsonobj.DewPoint,rawtimestamp,"NotApplicable");
                RawIR = new IndividualReading("RawIR",jsonobj.RawIR,rawtimestamp,"NotApplicable");
                AbsPressure = new IndividualReading("AbsPressure",jsonobj.AbsPressure,rawtimestamp,jsonobj.PressureSafe);
                RelPressure = new IndividualReading("RelPressure",jsonobj.RelPressure,rawtimestamp,jsonobj.PressureSafe);
                // On this path only the switch and safety fields are null-checked.
                if(jsonobj.Switch!=null) Switch = (SwitchStatus)jsonobj.Switch;
                else Console.WriteLine("invalid switch status format");
                if(jsonobj.Safe!=null) Safe = (SafetyStatus)jsonobj.Safe;
                else Console.WriteLine("invalid safety status format");
                Battery = new IndividualReading("Battery",jsonobj.Battery,rawtimestamp,"NotApplicable");
                // GPS becomes null here when a coordinate is missing, and Altitude copies whatever
                // the record holds, null included.
                GPS = GetGPSFormat(jsonobj);
                Altitude = jsonobj.Altitude;
            }
        }

        /// <summary>
        /// Signs are dropped with Math.Abs, so the hemisphere comes only from NorthSouth and
        /// EastWest. Example: latitude -33.5 and longitude 151.2 give "33.5º", then NorthSouth,
        /// then ", 151.2º", then EastWest, with numbers in the current culture's format. A missing
        /// coordinate makes .Value throw, which is caught and returned as null.
        /// </summary>
        private string? GetGPSFormat(LastReadings jsonobj)
        {
            try
            {
                return Math.Abs((decimal)jsonobj.Latitude.Value)+"º"+jsonobj.NorthSouth+", "+Math.Abs((decimal)jsonobj.Longitude.Value)+"º"+jsonobj.EastWest;
            }
            catch
            {
                return null;
            }
        }

        /* SAME FOR ALL COLUMNS - ABOUT WHAT IS RESPONSABLE FOR DIFFERENT COLUMNS */

        string _dataGMTTime;
        string _cwinfo;
        string? _gps;
        double? _altitude;
        /// <summary>
        /// Each reading stays null when the first-time path finds its source value missing.
        /// </summary>
        IndividualReading _clouds;
        IndividualReading _temperature;
        IndividualReading _wind;
        IndividualReading _gust;
        IndividualReading _rain;
        IndividualReading _lightmpsas;
        /// <summary>
        /// These are value types, so they keep their default value when the record lacks them.
        /// </summary>
        SwitchStatus       _switch;
        SafetyStatus       _safe;
        IndividualReading _humidity;
        IndividualReading _dewpoint;
        IndividualReading _rawIR;
        IndividualReading _abspressure;
        IndividualReading _relpressure;
        IndividualReading _battery;

        /// <summary>
        /// Holds the record time with its spaces turned into line breaks, a data age text, or a
        /// fixed label; for HTTP sources TheTimer overwrites it every second.
        /// </summary>
        public string DataGMTTime { get { return _dataGMTTime; } set { _dataGMTTime = value; } }
        public string CWInfo { get { return _cwinfo; } set { _cwinfo = value; } }
        public string? GPS { get { return _gps; } set { _gps = value; } }
        public double? Altitude { get { return _altitude; } set { _altitude = value; } }
        public IndividualReading Clouds { get { return _clouds; } set { _clouds = value; } }
        public IndividualReading Temperature { get { return _temperature; } set { _temperature = value; } }
        public IndividualReading Wind { get { return _wind; } set { _wind = value; } }
        public IndividualReading Gust { get { return _gust; } set { _gust = value; } }
        public IndividualReading Rain { get { return _rain; } set { _rain = value; } }
        public IndividualReading LightMPSAS { get { return _lightmpsas; } set { _lightmpsas = value; } }
        public SwitchStatus Switch { get { return _switch; } set { _switch = value; } }
        public SafetyStatus Safe { get { return _safe; } set { _safe = value; } }
        public IndividualReading Humidity { get { return _humidity; } set { _humidity = value; } }
        public IndividualReading DewPoint { get { return _dewpoint; } set { _dewpoint = value; } }
        public IndividualReading RawIR { get { return _rawIR; } set { _rawIR = value; } }
        public IndividualReading AbsPressure { get { return _abspressure; } set { _abspressure = value; } }
        public IndividualReading RelPressure { get { return _relpressure; } set { _relpressure = value; } }
        public IndividualReading Battery { get { return _battery; } set { _battery = value; } }
    }
}
