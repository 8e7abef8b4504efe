/*
 * Plain holder for a previous and a current balance.
 */
namespace XMRMinerMonitor
{
    public class MiningSummary
    {
        public decimal LastBalance { get; set; }
        public decimal CurrentBalance { get; set; }
    }
}
