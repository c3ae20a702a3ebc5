/*
 * Each instance takes a free loopback port and starts listening. A background loop then handles
 * one request at a time: it records the method, content type and body in public fields and answers
 * with the status and text from Handle. The fields are overwritten by every request and written
 * from the background task. Dispose closes the listener, after which no more requests are served.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Tests
{
    /// <summary>
    /// An HttpListener on 127.0.0.1 that keeps the last request and answers each with Handle.
    /// </summary>
    sealed class TestServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Field initializers run before the constructor body, so the prefix added there already
        /// holds the port.
        /// </summary>
        public readonly string Url = "http://127.0.0.1:" + FreePort() + "/";
        /// <summary>
        /// The default answers 200 with an empty body until a test replaces it.
        /// </summary>
        public Func<HttpListenerRequest, (int, string)> Handle = request => (200, "");
        public string Method, ContentType, Body;

        public TestServer()
        {
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        /// <summary>
        /// Binding port 0 makes the OS assign an unused port, which is read back and then released.
        /// </summary>
        public static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                Method = context.Request.HttpMethod;
                ContentType = context.Request.ContentType;
                // The fields are set before the response is sent, so once the client has its
                // answer they describe that request.
                Body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var (status, answer) = Handle(context.Request);
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Close sends and ends the response, completing the client's call.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
