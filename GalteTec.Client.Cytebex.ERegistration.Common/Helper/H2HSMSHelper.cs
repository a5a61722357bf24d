/*
 * Sends one text message through an HTTP SMS service whose URL, id, code and sender come from
 * application settings. The number is rewritten to a 44-prefixed form, sent in a POSTed JSON body,
 * and the reply is read as XML into SendTextResponse. Any exception is caught and discarded, so
 * callers get neither a result nor an error.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Xml;
using System.Xml.Serialization;

namespace GalteTec.Client.Cytebex.ERegistration.Common.Helper
{
    public static class H2HSMSHelper
    {
        public static void SendSMSMessage(string mobilenumber, string smsMsg)
        {
            try
            {
                string Url = ConfigurationHelper.AppSettingH2HSMSServiceURL;
                string Id = ConfigurationHelper.AppSettingH2HSMSServiceId;
                string Code = ConfigurationHelper.AppSettingH2HSMSServiceCode;
                string Sender = ConfigurationHelper.AppSettingH2HSMSServiceSender;

                // An 11-digit number starting with 0 loses the 0 and gains 44, so 07123456789
                // becomes 447123456789. A null number throws here and ends in the empty catch.
                if (mobilenumber.Length == 11 && mobilenumber.Substring(0, 1) == "0")
                {
                    mobilenumber = "44" + mobilenumber.Substring(1, mobilenumber.Length - 1);
                }

                // Ten digits are prefixed directly, so 7123456789 becomes 447123456789. A number
                // already rewritten above is 12 long and skips this step, and other lengths are
                // sent unchanged.
                if (mobilenumber.Length == 10)
                {
                    mobilenumber = "44" + mobilenumber;
                }

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
                httpWebRequest.ContentType = "application/json;charset=UTF-8";
                httpWebRequest.Method = "POST";

                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    // Every value goes through JavaScriptStringEncode so quotes or backslashes in
                    // the text cannot break the JSON. The outer braces are added afterwards
                    // because literal braces inside a format string would need doubling.
                    string json = string.Format("\"Id\":\"{0}\", \"Code\":\"{1}\", \"Phonenumber\":\"{2}\", \"Text\":\"{3}\", \"Sender\":\"{4}\"",
                        HttpUtility.JavaScriptStringEncode(Id), HttpUtility.JavaScriptStringEncode(Code), HttpUtility.JavaScriptStringEncode(mobilenumber), HttpUtility.JavaScriptStringEncode(smsMsg), HttpUtility.JavaScriptStringEncode(Sender));

                    json = "{" + json + "}";

                    streamWriter.Write(json);
                    streamWriter.Flush();
                    streamWriter.Close();
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();

                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    // The reply needs a SendTextResponse root in the tempuri.org namespace;
                    // otherwise Deserialize throws and the catch swallows it.
                    var serializer = new XmlSerializer(typeof(SendTextResponse));
                    SendTextResponse result = (SendTextResponse)serializer.Deserialize(streamReader);
                    result.SendTextResult.ToString();
                }
            }
            catch (Exception)
            {
            }
        }
    }


    public class RootObject
    {
        public string SendTextResult { get; set; }
    }

    [XmlRoot(ElementName = "SendTextResponse", Namespace = "http://tempuri.org/")]
    public class SendTextResponse
    {
        [XmlElement(ElementName = "SendTextResult", Namespace = "http://tempuri.org/")]
        public string SendTextResult { get; set; }
        [XmlAttribute(AttributeName = "xmlns")]
        public string Xmlns { get; set; }
    }
}
