/*
 * Parses weather-station JSON text into a Reading, accepting either an object that nests the
 * values under a LastReadings key or a flat object holding them directly. LastReadings maps the
 * JSON keys onto nullable properties, so absent values stay null. The Reading constructor then
 * receives that object together with the first-time flag.
 */
using Newtonsoft.Json;
using System;

namespace CloudWatcherDataDisplay
{
    static class JSONInterpreter
    {
        private static bool WarnedAlready = false;

        public static Reading GetJSONReading(string json, bool isfirsttime)
        {
            try
            {
                // A dynamic parse first tests for the nested key; a missing property on the parsed
                // object yields null and selects the flat branch.
                dynamic stuff = JsonConvert.DeserializeObject(json);
                LastReadings lastReadings;
                if (stuff.LastReadings != null)
                {
                    // The nested part is serialized back to text and parsed again so the
                    // attributes on LastReadings apply. For {"LastReadings": {"dataGMTTime": "No
                    // data"}} this gives DataGMTTime "No data" and null for every other property.
                    lastReadings = JsonConvert.DeserializeObject<LastReadings>((string)JsonConvert.SerializeObject(stuff.LastReadings));
                }
                else
                {
                    lastReadings = JsonConvert.DeserializeObject<LastReadings>(json);
                }

                return new Reading(lastReadings, isfirsttime); //adds it to the class as data
            }
            catch
            {
                // Any parse or Reading construction failure becomes this one generic message, and
                // the original exception is not passed on.
                throw new Exception("Invalid data provided");
            }
        }
    }

    public class LastReadings
    {
        [JsonProperty("dataGMTTime")]
        public string DataGMTTime { get; set; }
        /// <summary>
        /// Write-only: a dateLocalTime key fills DataGMTTime, so both keys land in the same
        /// property, and when both appear the one set last wins.
        /// </summary>
        [JsonProperty("dateLocalTime")]
        public string DataLocalTime { set { DataGMTTime = value; } }
        [JsonProperty("cwinfo")]
        public string CWInfo { get; set; }
        [JsonProperty("altitude")]
        public double? Altitude { get; set; }
        [JsonProperty("northsouth")]
        public string NorthSouth { get; set; }
        [JsonProperty("latitude")]
        public double? Latitude { get; set; }
        [JsonProperty("eastwest")]
        public string EastWest { get; set; }
        [JsonProperty("longitude")]
        public double? Longitude { get; set; }
        [JsonProperty("clouds")]
        public double? Clouds { get; set; }
        [JsonProperty("cloudsSafe")]
        public string CloudsSafe { get; set; }
        [JsonProperty("temp")]
        public double? Temperature { get; set; }
        [JsonProperty("wind")]
        public double? Wind { get; set; }
        [JsonProperty("windSafe")]
        public string WindSafe { get; set; }
        [JsonProperty("gust")]
        public double? Gust { get; set; }
        [JsonProperty("rain")]
        public double? Rain { get; set; }
        [JsonProperty("rainSafe")]
        public string RainSafe { get; set; }
        [JsonProperty("lightmpsas")]
        public double? LightMPSAS { get; set; }
        [JsonProperty("lightSafe")]
        public string LightSafe { get; set; }
        [JsonProperty("switch")]
        public int? Switch { get; set; }
        [JsonProperty("safe")]
        public int? Safe { get; set; }
        [JsonProperty("hum")]
        public double? Humidity { get; set; }
        [JsonProperty("humSafe")]
        public string HumiditySafe { get; set; }
        [JsonProperty("dewp")]
        public double? DewPoint { get; set; }
        [JsonProperty("rawir")]
        public double? RawIR { get; set; }
        [JsonProperty("abspress")]
        public double? AbsPressure { get; set; }
        [JsonProperty("relpress")]
        public double? RelPressure { get; set; }
        [JsonProperty("pressureSafe")]
        public string PressureSafe { get; set; }
        [JsonProperty("battery")]
        public double? Battery { get; set; }

    }
}
