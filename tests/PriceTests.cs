/*
 * Checks the price lookup against a local ticker.py helper started with python3 and given a JSON
 * file. The helper prints its port as its first output line, and the process-wide default HTTP
 * proxy is pointed there so new HttpClient requests reach it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using Xunit;

namespace XMRMinerMonitor.Tests
{
    public class PriceTests
    {
        private static CMCApi.CMCMonero GetPrice(string data)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "ticker-test.json");
            File.WriteAllText(file, data);
            ProcessStartInfo start = new ProcessStartInfo("python3", new[] { Path.Combine(AppContext.BaseDirectory, "ticker.py"), "0", file });
            start.RedirectStandardOutput = true;

            using (Process ticker = Process.Start(start))
            {
                try
                {
                    HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ticker.StandardOutput.ReadLine());
                    return CMCApi.GetCMCMonero();
                }
                finally
                {
                    // Runs whether the lookup returns or throws, so no helper outlives its call.
                    ticker.Kill();
                }
            }
        }

        [Fact]
        public void ReadsMoneroFromTicker()
        {
            CMCApi.CMCMonero monero = GetPrice("[{\"id\":\"monero\",\"symbol\":\"XMR\",\"price_usd\":\"391.27\",\"price_btc\":\"0.00415\"}]");

            Assert.Equal("monero", monero.Id);
            Assert.Equal("XMR", monero.Symbol);
            Assert.Equal(391.27f, monero.PriceUSD);
            Assert.Equal(0.00415f, monero.PriceBTC);
        }

        [Fact]
        public void MissingCoinGivesNullAndShortError()
        {
            Assert.Null(GetPrice("[]"));
            // An empty array is expected to give null, with LastError holding only a short prefix
            // of the failure message.
            Assert.Equal("Error Getting CMC Data:Response status code", CMCApi.LastError);
        }
    }
}
