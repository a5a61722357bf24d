// Stand-in for the H2H SMS HTTP gateway (H2HSMSServiceURL), written from its one caller,
// Common.Helper.H2HSMSHelper.SendSMSMessage: that helper POSTs a JSON object
// {"Id","Code","Phonenumber","Text","Sender"} and reads the reply as the XML element
// SendTextResponse (namespace http://tempuri.org/) with a SendTextResult text.
// This program listens on http://127.0.0.1:<port>/, appends each message it is sent to a file
// (one JSON line with the time and the id it gave) and answers with that id.
//   mono SmsGateway.exe <port> <messages file>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace SmsGateway
{
    public static class Program
    {
        private static int lastId;

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            string messagesFile = Path.GetFullPath(args.Length > 1 ? args[1] : "sms-messages.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(messagesFile));

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("SMS gateway stand-in on http://127.0.0.1:" + port + "/, messages to " + messagesFile);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    string id = "SMS" + Interlocked.Increment(ref lastId).ToString("D6");
                    lock (messagesFile)
                    {
                        File.AppendAllText(messagesFile, DateTime.Now.ToString("s") + " " + id + " " + body.Replace("\r", " ").Replace("\n", " ") + Environment.NewLine);
                    }
                    string reply = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                        "<SendTextResponse xmlns=\"http://tempuri.org/\"><SendTextResult>" + id + "</SendTextResult></SendTextResponse>";
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }
    }
}
