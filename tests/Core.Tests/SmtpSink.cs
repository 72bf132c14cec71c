/*
 * Runs a local SMTP server for tests and lets them wait for the mail it receives. Start binds the
 * listener once and starts an accept loop that hands each connection to Serve on its own
 * background thread. Serve answers the SMTP dialogue, then decodes each message and adds it to the
 * shared Messages list. WaitFor blocks on that list until a matching message arrives, woken by
 * Serve's pulse, or until 20 seconds pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CoreComponents.OBRITIX.Framework.Common;

namespace Core.Tests
{
    /// <summary>
    /// A local SMTP server on 127.0.0.1, at the port of the EmailSettings section, that accepts every
    /// message and keeps its recipients and text (a base64 or quoted-printable body decoded).
    /// </summary>
    public static class SmtpSink
    {
        /// <summary>
        /// Each entry pairs the joined RCPT TO arguments with the decoded text. The list is also
        /// the lock and monitor that Start, Serve and WaitFor share.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> Messages = new List<KeyValuePair<string, string>>();
        private static TcpListener listener;

        public static void Start()
        {
            lock (Messages)
            {
                // Repeat calls return here, so the port is bound once.
                if (listener != null) return;
                listener = new TcpListener(IPAddress.Loopback, EmailSettings.getEmailSettings().Port);
                listener.Start();
            }
            // Background threads let the test process exit while these loops still run.
            new Thread(() => { while (true) { TcpClient client = listener.AcceptTcpClient(); new Thread(() => Serve(client)) { IsBackground = true }.Start(); } }) { IsBackground = true }.Start();
        }

        /// <summary>The text of the first message sent to the recipient (waits up to 20 s).</summary>
        public static string WaitFor(string recipient)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            lock (Messages)
            {
                while (true)
                {
                    foreach (KeyValuePair<string, string> message in Messages)
                        if (message.Key.IndexOf(recipient, StringComparison.OrdinalIgnoreCase) >= 0) return message.Value;
                    TimeSpan left = end - DateTime.Now;
                    if (left <= TimeSpan.Zero) throw new TimeoutException("No mail to " + recipient);
                    // Wait releases the lock until Serve pulses or the remaining time runs out,
                    // then the list is scanned again.
                    Monitor.Wait(Messages, left);
                }
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            {
                StreamReader reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost SMTP sink");
                string recipients = "", line;
                while ((line = reader.ReadLine()) != null)
                {
                    string command = line.ToUpperInvariant();
                    if (command.StartsWith("RCPT TO:")) recipients += line.Substring(8);
                    if (command.StartsWith("QUIT")) { writer.WriteLine("221 Bye"); return; }
                    // Every other command, HELO and MAIL FROM included, only gets 250 OK.
                    if (!command.StartsWith("DATA")) { writer.WriteLine("250 OK"); continue; }
                    writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                    // The text runs up to a lone ".". A leading ".." loses one dot, which undoes
                    // the client's dot-stuffing.
                    StringBuilder text = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".") text.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                    lock (Messages)
                    {
                        Messages.Add(new KeyValuePair<string, string>(recipients, Decode(text.ToString())));
                        Monitor.PulseAll(Messages);
                    }
                    // Cleared so that a later message on the same connection starts with no
                    // recipients.
                    recipients = "";
                    writer.WriteLine("250 OK");
                }
            }
        }

        private static string Decode(string message)
        {
            // The headers end at the first blank line. If there is none, the text is returned as
            // it is.
            int split = message.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            if (split < 0) return message;
            string headers = message.Substring(0, split), body = message.Substring(split + 4);
            // For base64, whitespace is removed and the bytes are read as UTF-8. For
            // quoted-printable, soft breaks "=\r\n" are dropped and each =XX in uppercase hex
            // becomes the character with that code, for example "=3D" becomes "=".
            if (Regex.IsMatch(headers, @"Content-Transfer-Encoding:\s*base64", RegexOptions.IgnoreCase))
                body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", "")));
            else if (Regex.IsMatch(headers, @"Content-Transfer-Encoding:\s*quoted-printable", RegexOptions.IgnoreCase))
                body = Regex.Replace(body.Replace("=\r\n", ""), "=([0-9A-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
            return headers + "\r\n\r\n" + body;
        }
    }
}
