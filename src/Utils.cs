using System;
using System.Net.Http;

namespace XMRMinerMonitor
{
    public class Utils
    {
        /// <summary>
        /// GETs the url through the default proxy; throws on any failure.
        /// </summary>
        public static string GetAPIString(string url)
        {
            using (HttpClient client = new HttpClient())
            {
                return client.GetStringAsync(url).GetAwaiter().GetResult();
            }
        }

        public static string TruncateText(string text, int maxLength)
        {
            return text.Length <= maxLength ? text : text.Substring(0, maxLength);
        }
    }
}
