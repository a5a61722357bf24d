// Stand-in for the mail server behind System.Net.Mail.SmtpClient (Common.Helper.EmailHelper.SendEmail).
// On .NET Framework App.config's system.net/mailSettings deliveryMethod="SpecifiedPickupDirectory" makes
// SmtpClient write each message as a .eml file; Mono's SmtpClient ignores deliveryMethod in the config and
// always sends to <network host/port>. This program takes that plain SMTP session on 127.0.0.1 and writes
// each message it receives as a .eml file to the same pickup folder, so the messages end up where they
// would on .NET Framework.
//   mono SmtpServer.exe <port> <pickup folder>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SmtpServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            string folder = args[1];
            Directory.CreateDirectory(folder);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SMTP stand-in on 127.0.0.1:" + port + ", messages to " + folder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client, folder)).Start();
            }
        }

        private static void Serve(TcpClient client, string folder)
        {
            try
            {
                using (client)
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                    writer.WriteLine("220 localhost SMTP stand-in");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string command = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                        if (command == "DATA")
                        {
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            var message = new StringBuilder();
                            while ((line = reader.ReadLine()) != null && line != ".")
                            {
                                message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                            }
                            File.WriteAllText(Path.Combine(folder, Guid.NewGuid() + ".eml"), message.ToString());
                            writer.WriteLine("250 OK");
                        }
                        else if (command == "QUIT")
                        {
                            writer.WriteLine("221 Bye");
                            return;
                        }
                        else
                        {
                            writer.WriteLine(command == "EHLO" || command == "HELO" ? "250 localhost" : "250 OK");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
        }
    }
}
