/*
 * Runs a minimal SMTP server on the loopback interface for tests. The constructor binds the
 * listener and starts a background accept loop, which hands each connection to its own thread.
 * Each conversation records RCPT TO addresses and the DATA body into a Mail and appends it to the
 * shared Mails list under a lock. Every other command gets a 250 reply. Dispose stops the
 * listener, which ends the accept loop through the exception it raises.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// An SMTP server on 127.0.0.1 that accepts every mail and keeps its recipients and raw text.
    /// </summary>
    public sealed class SmtpSink : IDisposable
    {
        public sealed class Mail
        {
            public List<string> To = new List<string>();
            public string Data;
        }

        private readonly TcpListener listener;
        /// <summary>
        /// Connection threads add to this under lock(Mails), so a reader that takes the same lock
        /// sees only whole additions.
        /// </summary>
        public readonly List<Mail> Mails = new List<Mail>();
        /// <summary>
        /// With port 0 the operating system picks a free port, and this reads the actual one back
        /// after Start.
        /// </summary>
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public SmtpSink(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    // Each connection on its own thread: a client that only probes the port and
                    // keeps it open must not hold up the next one.
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Converse(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        private void Converse(TcpClient client)
        {
            try
            {
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 localhost");
                    Mail mail = new Mail();
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string command = line.ToUpperInvariant();
                        if (command.StartsWith("RCPT TO:"))
                            mail.To.Add(line.Substring(8).Trim().Trim('<', '>'));
                        if (command == "DATA")
                        {
                            writer.WriteLine("354 go on");
                            var data = new StringBuilder();
                            // A lone "." ends the body. A leading ".." is SMTP dot-stuffing, and
                            // the loop turns it back into ".".
                            while ((line = reader.ReadLine()) != null && line != ".")
                                data.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                            mail.Data = data.ToString();
                            lock (Mails)
                                Mails.Add(mail);
                            // A fresh Mail keeps the recipients of a later transaction on the same
                            // connection apart from this one.
                            mail = new Mail();
                            writer.WriteLine("250 queued");
                        }
                        else if (command == "QUIT")
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                            writer.WriteLine("250 ok");
                    }
                }
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        public void Dispose()
        {
            // Stopping makes AcceptTcpClient throw, which ends Serve.
            listener.Stop();
        }
    }
}
