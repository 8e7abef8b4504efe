/*
 * Fetches the Monero ticker from a market data service. GetCMCMonero passes a fixed URL to
 * GetCMCCall, which reads the response text through Utils.GetAPIString, deserializes it with
 * Newtonsoft.Json as an array of CMCMonero and returns the first entry. Any failure returns null
 * and records a short message in the shared static LastError, which is not reset here on success.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using XMRMinerMonitor;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace XMRMinerMonitor
{
    public class CMCApi
    {
        public static string LastError { get; set; }

        /// <summary>
        /// Example call http://api.coinmarketcap.com/v1/ticker/monero/. 
        /// </summary>
        public static CMCMonero GetCMCMonero()
        {
            string urlTemplate = System.Configuration.ConfigurationManager.AppSettings["PoolAPIUrl"];
            string url = "http://api.coinmarketcap.com/v1/ticker/monero/";
            return GetCMCCall(url);
        }

        private static CMCMonero GetCMCCall(string requestUrl)
        {
            try
            {
                string jsonResponse = Utils.GetAPIString(requestUrl);
                CMCMonero[] monero = JsonConvert.DeserializeObject<CMCMonero[]>(jsonResponse);
                // The service answers with an array, so a null or empty result yields null without
                // setting LastError.
                if (monero != null && monero.Length > 0) { return monero[0]; }
                else { return null; }
            }
            catch (Exception ex)
            {
                // The exception message goes through Utils.TruncateText with a limit of 20 to keep
                // the status text short.
                LastError = "Error Getting CMC Data:" + Utils.TruncateText(ex.Message, 20);
                return null;
            }

        }

        /// <summary>
        /// Json.NET honours these DataMember names, so the snake_case JSON keys map onto the
        /// properties; a missing or null price stays null.
        /// </summary>
        [DataContract]
        public class CMCMonero
        {
            [DataMember(Name = "id")]
            public string Id { get; set; }
            [DataMember(Name = "name")]
            public string Name { get; set; }
            [DataMember(Name = "symbol")]
            public string Symbol { get; set; }
            [DataMember(Name = "price_usd")]
            public Nullable<float> PriceUSD { get; set; }
            [DataMember(Name = "price_btc")]
            public Nullable<float> PriceBTC { get; set; }


        }
    }
}
