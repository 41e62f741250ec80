/*
 * Reads a JSON file whose path is taken from settings on each call and turns it into a Reading
 * through JSONInterpreter. When the path is unset, "false" or does not exist, it yields a
 * placeholder reading whose time text is "No data". A message box warns about this only on the
 * first call. The loading screen is closed before returning or rethrowing.
 */
using CloudWatcherDataDisplay.Properties;
using System;
using System.IO;
using System.Windows;
namespace CloudWatcherDataDisplay
{
    class JSONFileGetter : IDataType
    {
        private string _filelocation;

        /// <summary>
        /// See title.
        /// </summary>
        public string FileLocation
        {
            get { return _filelocation; }
            set
            {
                _filelocation = value;
            }
        }

        public Reading GetData(bool isfirsttime)
        {
            FileLocation = Settings.Default.filelocation;
            Reading re;
            if (string.IsNullOrEmpty(FileLocation) || FileLocation == "false" || !File.Exists(FileLocation))
            {
                if (isfirsttime)
                {
                    try
                    {
                        // With a null, empty or non-existent path this read throws, leading to the
                        // message box and the placeholder.
                        re = JSONInterpreter.GetJSONReading(File.ReadAllText(FileLocation), true);
                    }
                    catch (Exception ex)
                    {
                        InterfaceAndOthers.CloseLoadingScreen();
                        Console.WriteLine(ex.Message);
                        MessageBox.Show("Invalid file.", "Whoops!");
                        re = JSONInterpreter.GetJSONReading
                            ("{\"LastReadings\": {\n \"dataGMTTime\": \"No data\"}\n}", false);
                    }
                }
                else
                {
                    re = JSONInterpreter.GetJSONReading
                        ("{\"LastReadings\": {\n \"dataGMTTime\": \"No data\"}\n}", false); //return false data (dataGMTTime as no data)
                }
            }
            else
            {
                try
                {
                    re = JSONInterpreter.GetJSONReading(File.ReadAllText(FileLocation), isfirsttime);
                }
                catch (Exception ex)
                {
                    InterfaceAndOthers.CloseLoadingScreen();
                    // The loading screen is closed before rethrowing so it does not stay over the
                    // error; only the message is kept.
                    throw new Exception(ex.Message);
                }
            }
            InterfaceAndOthers.CloseLoadingScreen();
            return re;
        }

    }
}
