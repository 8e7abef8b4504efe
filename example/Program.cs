/*
 * Command-line front end that picks an action from the first argument: price prints the fetched
 * Monero quote or the stored error, while notmining, payout and send turn the remaining arguments
 * into objects for the email notifier.
 */
using System;
using System.Linq;
using XMRMinerMonitor;

switch (args.FirstOrDefault())
{
    case "price":
        CMCApi.CMCMonero monero = CMCApi.GetCMCMonero();
        Console.WriteLine(monero == null ? CMCApi.LastError : String.Format("{0} ({1}): {2} USD, {3} BTC", monero.Name, monero.Symbol, monero.PriceUSD, monero.PriceBTC));
        break;
    case "notmining":
        Email.NotifyNotMining(args.Skip(1).Select(name => new Worker { WorkerName = name }).ToList());
        break;
    case "payout":
        // Missing or non-numeric balances throw here.
        Email.NotifyPayout(new MiningSummary { LastBalance = decimal.Parse(args[1]), CurrentBalance = decimal.Parse(args[2]) });
        break;
    case "send":
        Email.SendEmail(args[1], args[2]);
        break;
    default:
        Console.WriteLine("Usage: price | notmining NAME... | payout LAST CURRENT | send SUBJECT BODY");
        break;
}
