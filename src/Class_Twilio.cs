/*
 * Sends one text message through the Twilio REST API as a form-encoded POST, authenticated with
 * the account SID and auth token, and reports success as a bool. The three constructor values are
 * reused by every SendSMS call.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Seldarel.AlnoNex
{
    internal class Class_Twilio
    {
        readonly string FromNumber;
        readonly string AccountSid;
        readonly string AuthToken;
        public Class_Twilio(string FromNumber, string AccountSid, string AuthToken)
        {
            this.FromNumber = FromNumber;
            this.AccountSid = AccountSid;
            this.AuthToken = AuthToken;
        }

        /// <summary>
        /// Returns true only when a response was read and its JSON contains the literal text
        /// "error_code": null. A missing marker, or any exception while getting or reading the
        /// response, gives false. An exception while opening or writing the request stream happens
        /// before the try block and reaches the caller.
        /// </summary>
        public bool SendSMS(string ToNumber, string Body)
        {
            string requestUri = string.Format("https://api.twilio.com/2010-04-01/Accounts/{0}/Messages.json", AccountSid);
            var username = AccountSid;
            var password = AuthToken;
            // HTTP Basic credentials are the SID and the token joined by a colon, then
            // Base64-encoded.
            var credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(username + ":" + password));
            string authorization = string.Format("Basic {0}", credentials);
            // Null arguments become empty strings. Each value is percent-escaped so that
            // characters such as + or & in the text cannot split the form fields. The result is
            // pure ASCII, so the encoding on the next line does not change its bytes.
            string body = "To=" + Uri.EscapeDataString(ToNumber ?? "") + "&From=" + Uri.EscapeDataString(FromNumber ?? "") + "&Body=" + Uri.EscapeDataString(Body ?? "");
            byte[] data = Encoding.Default.GetBytes(body);
            System.Net.ServicePointManager.Expect100Continue = true;
            // These ServicePointManager settings are process-wide and apply to every later HTTP
            // request in the program.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            System.Net.ServicePointManager.DefaultConnectionLimit = 9999;
            HttpWebRequest request = System.Net.WebRequest.Create(requestUri) as HttpWebRequest;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Headers.Add("Authorization", authorization);
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            try
            {
                using (StreamReader reader = new StreamReader(request.GetResponse().GetResponseStream()))
                {
                    string s = reader.ReadToEnd();
                    if (!s.Contains("\"error_code\": null"))
                        return false;
                    Global.Debug(s);
                }
            }
            catch (Exception ex)
            {
                Global.Debug(ex);
                return false;
            }
            return true;
        }
    }
}
