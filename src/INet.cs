/*
 * Sends form-encoded POST fields synchronously and hands the reply, parsed as a JSON object, to a
 * callback on the calling thread.
 */
using System;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dallaza
{
    public class INet
    {
        public static void PostJSON(string url, string[][] parameters, Action<JObject> callback)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

            request.ServicePoint.Expect100Continue = false;
            request.ContentType = "application/x-www-form-urlencoded";
            request.Method = "POST";

            string wholeString = "";

            // Each entry needs at least two elements, and only the value is escaped, so
            // {{"a","1"},{"b","x y"}} yields "a=1&b=x%20y&" before the trailing ampersand is cut.
            foreach (string[] param in parameters)
                wholeString += param[0] + "=" + Uri.EscapeDataString(param[1]) + "&";

            // With no parameters the body stays empty and nothing is trimmed.
            if (wholeString != "")
                wholeString = wholeString.Substring(0, wholeString.Length - 1);

            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(wholeString);
            }

            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            string receivedString = "";
            using (var streamReader = new StreamReader(response.GetResponseStream()))
            {
                receivedString = streamReader.ReadToEnd();
            }
            JObject jObject;
            try
            {
                jObject = JObject.Parse(receivedString);
            }
            catch
            {
                // A reply that is not a JSON object still reaches the callback, as an empty
                // object.
                jObject = new JObject();
            }
            callback(jObject);
        }
    }
}
