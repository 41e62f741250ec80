using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using CloudWatcherDataDisplay.Properties;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudWatcherDataDisplay.Tests
{
    [Collection("Settings and TheTimer")]
    public class SourceTests
    {
        private static string Shown(Reading r) =>
            string.Join("|", r.DataGMTTime, r.Clouds, r.Temperature, r.Humidity, r.LightMPSAS, r.RelPressure,
                r.Clouds.SafetyStatus, r.LightMPSAS.SafetyStatus, r.Temperature.SafetyStatus, r.Safe, r.Switch, r.GPS);

        [Fact]
        public void FileSourceShowsTheDevicesReadings()
        {
            // Invariant culture makes numbers format with '.' as in the expected strings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // As JSONFileGetter reads the file it is pointed at.
            string text = File.ReadAllText("readings.json");

            Reading wrapped = JSONInterpreter.GetJSONReading(text, true);
            // The same readings without the LastReadings wrapper must display identically.
            Reading flat = JSONInterpreter.GetJSONReading(JObject.Parse(text)["LastReadings"].ToString(), true);

            // dateLocalTime comes after dataGMTTime in the file, so it is the one shown.
            Assert.Equal("2026-12-14\n18:59:19|-15.13|12.35|65.4|18.51|1013.25|Safe|Unsafe|NotApplicable|Safe|Off|41.3851ºN, 2.1734ºE", Shown(wrapped));
            Assert.Equal(Shown(wrapped), Shown(flat));
            Assert.Equal("Invalid data provided", Assert.Throws<Exception>(() => JSONInterpreter.GetJSONReading("not json", true)).Message);
        }

        /// <summary>
        /// Port 0 lets the OS pick a free port; stopping the probe releases it for the listener.
        /// </summary>
        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Points HTTPGetter at a listener on 127.0.0.1 that answers one request with body, and
        /// returns what the getter read and the path it asked for.
        /// </summary>
        private static (string read, string path) AskDevice(string typeofhttp, string padding, string body)
        {
            int port = FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Serves the one request on another thread because ReadDataFileWithTimeout blocks
            // until it has an answer.
            Task<string> asked = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                return context.Request.Url.AbsolutePath;
            });

            // TypeOfHttp selects which endpoint path the getter requests.
            Settings.Default.TypeOfHttp = typeofhttp;
            // Padding on both sides checks that spaces around the address are tolerated.
            string read = new HTTPGetter().ReadDataFileWithTimeout(padding + "http://127.0.0.1:" + port + padding);
            // Nothing asked within the getter's own 10 seconds: no path.
            string path = asked.Wait(TimeSpan.FromSeconds(10)) ? asked.Result : null;
            listener.Stop();
            return (read, path);
        }

        [Fact]
        public void SoloIsReadFromItsEndpointEvenWithSpacesAroundTheAddress()
        {
            var (read, path) = AskDevice("SOLO", "  ", "{\"LastReadings\": {\"clouds\": -3}}");

            Assert.Equal("/cgi-bin/cgiLastDataJSON", path);
            Assert.Equal("{\"LastReadings\": {\"clouds\": -3}}", read);
        }

        [Fact]
        public void PocketUnitIsReadFromItsEndpoint()
        {
            var (read, path) = AskDevice("pocketCW2", "", "{\"clouds\": 7}");

            Assert.Equal("/slp/senreader/getjson", path);
            Assert.Equal("{\"clouds\": 7}", read);
        }

        [Fact]
        public void AnAddressWhereNothingListensClearsTheMethod()
        {
            // DataCollectionMethod is set first so that clearing it on failure can be seen.
            Settings.Default.TypeOfHttp = "SOLO";
            Settings.Default.DataCollectionMethod = "HTTP";

            string read = new HTTPGetter().ReadDataFileWithTimeout("http://127.0.0.1:" + FreePort());

            // A failed read returns this text instead of throwing.
            Assert.Equal("Exception caught", read);
            Assert.True(string.IsNullOrEmpty(Settings.Default.DataCollectionMethod));
        }
    }
}
