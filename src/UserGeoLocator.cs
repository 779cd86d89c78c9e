using System;
using System.Net;
using System.IO;
using System.Timers;

namespace OnlineInstaller
{
    public class UserGeoLocator
    {
        public delegate void ExceptionHandler(UserGeoLocator geoLocator, string exceptionMessage);       

        public string CountryCode;
        public string CountryName;

        /// <summary>
        /// Returns the response body in lower case, or "" on any failure. ReadTimeout limits only
        /// the reading of the body. The request itself waits up to the HttpWebRequest default of
        /// 100 seconds.
        /// </summary>
        public static string GetUserCountryByZugo()
        {
            const string defaultCountry = "";

            string chars = "abcdefghijklmnopqrstuvwxyz/.:ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string link = chars[7].ToString() + chars[19] + chars[19] + chars[15] + chars[28] + chars[26] + chars[26]
                + chars[19] + chars[17] + chars[0] + chars[2] + chars[10] + chars[27] + chars[25] + chars[20] + chars[6] 
                + chars[14] + chars[27] + chars[2] + chars[14] + chars[12] + chars[26] + chars[6] + chars[4] + chars[19] 
                + chars[31] + chars[14] + chars[20] + chars[13] + chars[19] + chars[17] + chars[24] + chars[26];

            HttpWebRequest request = WebRequest.Create(link) as HttpWebRequest;
            try
                {
                    string result = string.Empty;
                    HttpWebResponse response = request.GetResponse() as HttpWebResponse;                    
                    Stream stream = response.GetResponseStream();
                    stream.ReadTimeout = 3000;
                    
                    using (StreamReader sr = new StreamReader(stream))
                        result = sr.ReadToEnd();
                    
                    return result.ToLowerInvariant();
                }
                catch (Exception)
                {
                }

            return defaultCountry;
        }

        /// <summary>
        /// Returns the response body unchanged, or an empty string on any failure.
        /// </summary>
        private string GetUserIP()
        {
            HttpWebRequest request = WebRequest.Create("http://www.whatismyip.com/automation/n09230945.asp") as HttpWebRequest;
            try
            {
                string result = string.Empty;
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Stream stream = response.GetResponseStream();
                stream.ReadTimeout = 3000;

                using (StreamReader sr = new StreamReader(stream))
                {
                    result = sr.ReadToEnd();
                }
                return result;
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }
    }
}
