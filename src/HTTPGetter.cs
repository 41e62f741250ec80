/*
 * Fetches the latest sensor readings as JSON over HTTP from a base address held in settings and
 * turns them into a Reading. GetData calls ReadDataFileWithTimeout, which runs ReadDataFile on a
 * worker task with a time limit. ReadDataFile picks the URL path from the TypeOfHttp setting and,
 * on any failure, returns the text "Exception caught" instead of throwing. GetData treats that
 * text as a failed read, closes the loading screen and throws.
 */
using CloudWatcherDataDisplay.Properties;
using System;
using System.Net;
using System.Threading.Tasks;

namespace CloudWatcherDataDisplay
{
    public class HTTPGetter : IDataType
    {
        private bool IveAlreadyWarnedU = false;
        private string FileURL;
        private string TypeOfHttp;

        /// <summary>
        /// The address and endpoint type are read once here, so later settings changes take effect
        /// only for a new instance.
        /// </summary>
        public HTTPGetter()
        {
            FileURL = Settings.Default.HTTPAddress;
            IveAlreadyWarnedU = false;
            TypeOfHttp = Settings.Default.TypeOfHttp;
        }

        public string ReadDataFile(string file)
        {
            try
            {
                // Only "SOLO" selects the cgi-bin path; any other value, null included, uses the
                // senreader path, and only this branch trims the address.
                if (TypeOfHttp == "SOLO")
                {
                    file = file.Trim(); //removes any and all whitespace on either end of the File string

                    using WebResponse response = WebRequest.CreateHttp(file + "/cgi-bin/cgiLastDataJSON").GetResponse();
                    using var sr = new System.IO.StreamReader(response.GetResponseStream());

                    string whatIGot = sr.ReadToEnd();

                    sr.Close();
                    response.Close();

                    if (whatIGot == null)
                    {
                        throw new Exception("Data not available.");
                    }

                    return whatIGot;
                }
                else
                {
                    using WebResponse response = WebRequest.CreateHttp(file + "/slp/senreader/getjson").GetResponse();
                    using var sr = new System.IO.StreamReader(response.GetResponseStream());
                    string whatIGot = sr.ReadToEnd();
                    sr.Close();
                    response.Close();

                    if (whatIGot == null)
                    {
                        throw new Exception("Data not available.");
                    }

                    return whatIGot;
                }
            }
            catch (Exception)
            {
                // Any network or read error clears the saved collection method before returning
                // the sentinel text that callers compare against.
                Settings.Default.DataCollectionMethod = null;
                Settings.Default.Save();
                return "Exception caught";
            }

        }

        public Reading GetData(bool isfirsttime)
        {
            string json;

            try
            {
                json = ReadDataFileWithTimeout(FileURL);
            }
            catch
            {
                json = "Exception caught";
            }

            if (json == "Exception caught")
            {
                InterfaceAndOthers.CloseLoadingScreen();
                throw new Exception("No data in first reading");
            }

            Reading reading = JSONInterpreter.GetJSONReading(json, isfirsttime);

            // Overwritten because the reading was just fetched live.
            reading.DataGMTTime = "Data is 0\nseconds old";

            InterfaceAndOthers.CloseLoadingScreen();

            return reading;
        }

        public string ReadDataFileWithTimeout(string file, int timeoutInSeconds = 10)
        {
            try
            {
                var downloadTask = Task.Run(() => ReadDataFile(file));

                // Wait returns false once the limit passes, but the worker task is not cancelled
                // and may still finish later.
                if (downloadTask.Wait(TimeSpan.FromSeconds(timeoutInSeconds)))
                {
                    return downloadTask.Result;
                }
                else
                {
                    throw new TimeoutException("The operation has timed out.");
                }
            }
            catch (Exception ex)
            {
                // Rethrown as a plain Exception with only the message, so the TimeoutException
                // type is lost.
                throw new Exception(ex.Message);
            }
        }
    }
}
