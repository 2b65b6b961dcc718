/*
 * Gives tests a real HTTP endpoint: the constructor picks a free port, starts the listener and
 * runs a background loop that serves requests until Dispose closes the listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Dallaza.Tests
{
    // An HttpListener on 127.0.0.1 that answers every request with one status and body, and keeps
    // the last request's body.
    public class LocalServer : IDisposable
    {
        private HttpListener listener = new HttpListener();
        public string Url;
        public string RequestBody;

        public LocalServer(int status, string body)
        {
            // Binding to port 0 lets the OS choose a free port, and the probe is stopped so
            // HttpListener can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = await listener.GetContextAsync();
                    // The request body is stored before the reply is written, so a caller that
                    // already has its response can read RequestBody.
                    using (StreamReader reader = new StreamReader(context.Request.InputStream))
                        RequestBody = reader.ReadToEnd();
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Closing the response sends the status and body to the client.
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
