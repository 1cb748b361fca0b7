/*
 * A minimal SMTP server for tests. The constructor binds a loopback listener on a port the system
 * picks and starts a background thread that accepts connections, serving each one on its own
 * thread. Serve answers commands with fixed replies and adds each DATA body to a shared list
 * guarded by a lock; Messages and WaitFor read snapshots of that list. Dispose stops the listener,
 * which ends the accept loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Jaldenia.Tests
{
    /// <summary>
    /// A mail server on a free loopback port that accepts every mail (and any AUTH) and keeps the
    /// raw message text, so tests can see what the site sent.
    /// </summary>
    public sealed class SmtpSink : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly List<string> messages = new List<string>();

        public SmtpSink()
        {
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public int Port { get; private set; }

        /// <summary>The messages received so far (headers and body as sent).</summary>
        public string[] Messages
        {
            get { lock (messages) return messages.ToArray(); }
        }

        /// <summary>Waits up to 10 s for a message containing text; null when none came.</summary>
        public string WaitFor(string text)
        {
            // 100 polls, 100 ms apart, give the 10 second limit; each poll takes a fresh snapshot,
            // so messages that arrive meanwhile are seen.
            for (int i = 0; i < 100; i++)
            {
                foreach (string message in Messages)
                {
                    if (message.Contains(text))
                    {
                        return message;
                    }
                }
                Thread.Sleep(100);
            }
            return null;
        }

        private void Accept()
        {
            // Stopping the listener makes the blocked AcceptTcpClient throw; the two catches let
            // the thread end quietly.
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                // Writing no byte-order mark keeps "220" as the first bytes sent; CRLF endings and
                // AutoFlush send each reply as a complete SMTP line at once.
                StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 localhost SMTP test sink");
                // This is non-null only between DATA and the closing "." line; while it is set,
                // every line is message text.
                StringBuilder data = null;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (data != null)
                    {
                        if (line == ".")
                        {
                            lock (messages) messages.Add(data.ToString());
                            data = null;
                            writer.WriteLine("250 OK");
                        }
                        else
                        {
                            // A leading dot doubled by the sender is removed again, so "..x" is
                            // stored as ".x".
                            data.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                        }
                        continue;
                    }
                    // The first four characters, upper-cased, pick the command; shorter lines are
                    // compared whole and fall through to 250 OK.
                    string verb = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    if (verb == "EHLO")
                    {
                        writer.WriteLine("250-localhost");
                        writer.WriteLine("250 AUTH LOGIN PLAIN");
                    }
                    else if (verb == "AUTH")
                    {
                        // AUTH LOGIN with nothing after it (at most 10 characters once trimmed)
                        // gets two 334 challenges, with one reply line read after each; when the
                        // first value is already on the line, one challenge is enough. Any other
                        // mechanism goes straight to 235.
                        if (line.ToUpperInvariant().StartsWith("AUTH LOGIN") && line.Trim().Length <= 10)
                        {
                            writer.WriteLine("334 VXNlcm5hbWU6");
                            reader.ReadLine();
                            writer.WriteLine("334 UGFzc3dvcmQ6");
                            reader.ReadLine();
                        }
                        else if (line.ToUpperInvariant().StartsWith("AUTH LOGIN"))
                        {
                            writer.WriteLine("334 UGFzc3dvcmQ6");
                            reader.ReadLine();
                        }
                        writer.WriteLine("235 OK");
                    }
                    else if (verb == "DATA")
                    {
                        data = new StringBuilder();
                        writer.WriteLine("354 End with .");
                    }
                    else if (verb == "QUIT")
                    {
                        writer.WriteLine("221 Bye");
                        return;
                    }
                    else
                    {
                        writer.WriteLine("250 OK");
                    }
                }
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
