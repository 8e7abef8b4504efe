/*
 * Sends alert emails for monitoring events. NotifyNotMining and NotifyPayout each check a boolean
 * "Program" setting that defaults to false, build a plain-text body and hand it to SendEmail.
 * SendEmail reads the server, port and address settings and sends one message. No email goes out
 * unless the alert flag, EmailServer and EmailAddress are all set.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;

namespace XMRMinerMonitor
{
    public class Email
    {
        public static void NotifyNotMining(List<Worker> workers)
        {
            bool AlertNoMine = Settings.GetSetting<bool>("Program", "AlertNoMine", false);  //Default to not sending the alert if the setting is not present.
            if (!AlertNoMine) { return; }
            string invalidWorkers = "";

            // Each worker name goes on its own line. An empty list still sends an email with only
            // the header sentence.
            foreach (Worker worker in workers)
            {
                invalidWorkers += String.Format("{0}\n", worker.WorkerName);
            }

            int minutes = Settings.GetSetting<int>("Program", "AlertNoMineMinutes", 90);    //Default to 90 minutes
            string emailbody = String.Format("The following workers have not submitted any shares in the last {0} minutes.\n{1}", minutes, invalidWorkers);
            SendEmail("XMR Miner Monitor: Workers Not Mining", emailbody);
        }

        public static void NotifyPayout(MiningSummary summary)
        {
            bool AlertPayout = Settings.GetSetting<bool>("Program", "AlertPayout", false);  //Default to not sending the alert if the setting is not present.
            if (!AlertPayout) { return; }

            // The payout is the drop in balance. For example, LastBalance 1.25 and CurrentBalance
            // 0.05 give "1.200" with the N3 format.
            string emailbody = String.Format("A payout of approximately {0:N3} XMR was detected.\n", summary.LastBalance - summary.CurrentBalance);
            SendEmail("XMR Miner Monitor: Payout Detected", emailbody);

        }

        public static void SendEmail(string Subject, string Body)
        {
            string server = Settings.GetSetting<string>("Program", "EmailServer", "");
            if (String.IsNullOrEmpty(server)) { return; }  //No mail server specified, abort.

            int port = Settings.GetSetting<int>("Program", "EmailServerPort", 25);  //Default to 25

            string address = Settings.GetSetting<string>("Program", "EmailAddress", "");
            if (String.IsNullOrEmpty(address)) { return; }  //No email address specified, abort.

            try
            {
                using MailMessage mail = new MailMessage();
                mail.To.Add(address);
                // The configured address is used as both sender and recipient.
                mail.From = new MailAddress(address);
                mail.Subject = Subject;
                mail.IsBodyHtml = false;    //Disable this for text emails
                mail.Body = Body;
                // The timestamp uses local time in 12-hour form with an AM/PM marker.
                mail.Body += String.Format("\n\n\nMessage Generated at {0:yyyy-MM-dd hh:mm:ss tt}", DateTime.Now);

                using SmtpClient smtp = new SmtpClient(server, port);
                // Send is synchronous, and the using declarations dispose the client and message
                // when the try block ends.
                smtp.Send(mail);
            }
            catch (Exception)
            {
                //Don't do anything. :(
            }

        }
    }
}
