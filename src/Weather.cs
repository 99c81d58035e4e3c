/*
 * Fetches current weather for the configured city code, and city matches for a search term, from a
 * web API, pulling fields out of the JSON text by string search. FlashWeather runs GetWeather in
 * the background and stores its result in the shared WeatherStr, which keeps its old value until
 * that task ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace usb_hid
{
    static class Weather
    {
        public static string WeatherStr = "";
        /// <summary>
        /// Appended after the location value, so it carries its own leading ampersand.
        /// </summary>
        private static string key = "&key=YOUR_QWEATHER_API_KEY&gzip=n";
        // The settings WEATHER_SEARCH_URL and WEATHER_NOW_URL point these elsewhere.
        private static string SearchCityUrl = Util.Setting("WEATHER_SEARCH_URL", "https://geoapi.qweather.com/v2/city/lookup?location=");
        private static string GetWeatherUrl = Util.Setting("WEATHER_NOW_URL", "https://api.qweather.com/v7/weather/now?location=");

        public static void FlashWeather()
        {
            // Returns at once, and errors end up as an empty WeatherStr because GetWeather catches
            // everything.
            Task.Run(async () =>
            {
                WeatherStr = await GetWeather();
            });
        }

        public static async Task<Dictionary<string, string>> SearchCity(string KeyWord)
        {
            Dictionary<string, string> cityCodes = new Dictionary<string, string>();
            var html = await WebCommunicator.GetHtmlAsync(SearchCityUrl + KeyWord + key + Util.GetXmlStr("StrWeatherApiLan"));
            Console.WriteLine(html);

            // last moves the search past each id, so no entry is read twice; the loop stops when
            // no further name occurs, as on an empty response.
            int p = 0;
            int last = 0;
            int comma = 0;
            string area = "";
            string code = "";
            while (true)
            {
                p = html.IndexOf("name", last);
                if (p < 0) break;
                comma = html.IndexOf(",", p);
                // For "name":"Paris", with p = 10, p + 7 skips the key and the quote-colon-quote
                // to reach 17, and a comma at 23 gives a length of 23 - 10 - 8 = 5.
                area = html.Substring(p + 7, comma - p - 8);
                p = html.IndexOf("id", comma);
                comma = html.IndexOf(",", p);
                code = html.Substring(p + 5, comma - p - 6);
                last = comma;
                Console.WriteLine(area + " " + code);
                if (!cityCodes.ContainsKey(area)) cityCodes.Add(area, code);
            }
            return cityCodes;
        }

        public static async Task<string> GetWeather()
        {
            try
            {
                int p = 0;
                int comma = 0;
                string text = "";
                string temp = "";
                string windDir = "";
                string windScale = "";

                if (string.IsNullOrEmpty(Monitor.appConfig.CityWeatherCode)) return "";
                
                var html = await WebCommunicator.GetHtmlAsync(GetWeatherUrl + Monitor.appConfig.CityWeatherCode + key + Util.GetXmlStr("StrWeatherApiLan"));
                // Each key is searched after the previous comma, so the fields must appear in this
                // order, and a missing one yields an empty string.
                p = html.IndexOf("temp", comma);
                if (p < 0) return "";
                comma = html.IndexOf(",", p);
                temp = html.Substring(p + 7, comma - p - 8);

                p = html.IndexOf("text", comma);
                if (p < 0) return "";
                comma = html.IndexOf(",", p);
                text = html.Substring(p + 7, comma - p - 8);

                p = html.IndexOf("windDir", comma);
                if (p < 0) return "";
                comma = html.IndexOf(",", p);
                // The offsets scale with key length: windDir has 7 letters, so 7 + 3 = 10
                // characters are skipped, and one more is dropped for the closing quote.
                windDir = html.Substring(p + 10, comma - p - 11);

                p = html.IndexOf("windScale", comma);
                if (p < 0) return "";
                comma = html.IndexOf(",", p);
                windScale = html.Substring(p + 12, comma - p - 13);

                // When Util.lan is 0, a description longer than three characters becomes a short
                // label chosen by the first matching keyword, falling back to the first label.
                if(Util.lan==0) if (text.Length > 3)
                {
                    if (text.Contains("多云")) text = "多云";
                    else if (text.Contains("雷阵雨")) text = "雷阵雨";
                    else if (text.Contains("中雨")) text = "中雨";
                    else if (text.Contains("大雨")) text = "大雨";
                    else if (text.Contains("暴雨")) text = "暴雨";
                    else if (text.Contains("雨")) text = "阵雨";
                    else if (text.Contains("中雪")) text = "中雪";
                    else if (text.Contains("大雪")) text = "大雪";
                    else if (text.Contains("暴雪")) text = "暴雪";
                    else if (text.Contains("沙尘暴")) text = "沙尘暴";
                    else text = "多云";
                }

                // Right-aligns the description to 3 characters and the wind text to 6; PadLeft
                // never truncates, so longer strings stay whole.
                string result = text.PadLeft(3, ' ') + " " + (windDir + windScale+ Util.GetXmlStr("StrWeatherWindGale")).PadLeft(6, ' ') + "  " + temp + "°";
                Console.WriteLine(result);
                return result;
            }
            catch { return "";  }
        }
    }
}
