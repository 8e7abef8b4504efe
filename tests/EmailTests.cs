/*
 * Runs the email notifier against a netDumbster SMTP server on loopback at a random port. Each
 * test rewrites settings.ini beside the test binary with that server, port, address and alert
 * switches, calls a notifier method, then checks what the server received. xUnit builds a new
 * instance per test, so each test has its own server, closed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using netDumbster.smtp;
using Xunit;

namespace XMRMinerMonitor.Tests
{
    public class EmailTests : IDisposable
    {
        private readonly SimpleSmtpServer smtp = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build();

        public void Dispose()
        {
            smtp.Dispose();
        }

        private void WriteSettings(string server, string address, string alerts)
        {
            // The port is read from the running server; the alerts text is appended as raw lines,
            // so pass Key=Value pairs or an empty string.
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "settings.ini"), String.Format(
                "[Program]\nEmailServer={0}\nEmailServerPort={1}\nEmailAddress={2}\n{3}\n", server, smtp.Configuration.Port, address, alerts));
        }

        [Fact]
        public void NotMiningMailsEachWorkerAndMinutes()
        {
            WriteSettings("127.0.0.1", "miner@example.com", "AlertNoMine=true\nAlertNoMineMinutes=45");
            Email.NotifyNotMining(new List<Worker> { new Worker { WorkerName = "rig1" }, new Worker { WorkerName = "rig2" } });

            SmtpMessage mail = Assert.Single(smtp.ReceivedEmail);
            Assert.Equal("miner@example.com", Assert.Single(mail.ToAddresses).Address);
            Assert.Equal("miner@example.com", mail.FromAddress.Address);
            Assert.Equal("XMR Miner Monitor: Workers Not Mining", mail.Subject);
            // The body should end with the configured minutes followed by one worker name per
            // line.
            Assert.Contains("in the last 45 minutes.\nrig1\nrig2\n", mail.MessageParts[0].BodyData);
        }

        [Fact]
        public void PayoutMailsBalanceDrop()
        {
            WriteSettings("127.0.0.1", "miner@example.com", "AlertPayout=true");
            Email.NotifyPayout(new MiningSummary { LastBalance = 1.250m, CurrentBalance = 0.050m });

            // 1.250 minus 0.050 gives the expected 1.200, keeping three decimals.
            Assert.Contains("A payout of approximately 1.200 XMR was detected.", Assert.Single(smtp.ReceivedEmail).MessageParts[0].BodyData);
        }

        [Fact]
        public void SendEmailSendsSubjectAndBody()
        {
            WriteSettings("127.0.0.1", "miner@example.com", "");
            Email.SendEmail("Hello", "Rig restarted");

            SmtpMessage mail = Assert.Single(smtp.ReceivedEmail);
            Assert.Equal("Hello", mail.Subject);
            Assert.StartsWith("Rig restarted\n\n\nMessage Generated at ", mail.MessageParts[0].BodyData);
        }

        [Fact]
        public void NothingSentWhenAlertOffOrMailNotSet()
        {
            // Each send below should be suppressed: not-mining alert off, payout alert never set,
            // then no server, then no address.
            WriteSettings("127.0.0.1", "miner@example.com", "AlertNoMine=false");
            Email.NotifyNotMining(new List<Worker> { new Worker { WorkerName = "rig1" } });
            Email.NotifyPayout(new MiningSummary { LastBalance = 1m });
            WriteSettings("", "miner@example.com", "");
            Email.SendEmail("Hello", "Body");
            WriteSettings("127.0.0.1", "", "");
            Email.SendEmail("Hello", "Body");

            Assert.Equal(0, smtp.ReceivedEmailCount);
        }
    }
}
