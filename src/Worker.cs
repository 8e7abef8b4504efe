/*
 * Holds one worker's name, built from arguments for not-mining alerts.
 */
namespace XMRMinerMonitor
{
    public class Worker
    {
        public string WorkerName { get; set; }
    }
}
