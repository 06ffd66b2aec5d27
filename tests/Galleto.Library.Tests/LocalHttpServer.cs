/*
 * Serves canned HTTP replies for the network tests. The constructor finds a free loopback port,
 * starts an HttpListener on it and runs a background thread. For each request, that thread reads
 * the body and writes back respond(path, body) as XML. Dispose closes the listener, which ends the
 * thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Galleto.Library.Tests
{
    // An HTTP listener on 127.0.0.1 that answers each request with respond(path, body)
    internal sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public string Url { get; }

        public LocalHttpServer(Func<string, string, string> respond)
        {
            // Port 0 lets the OS choose a free port; it is read back and released so HttpListener
            // can bind it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // The thread is a background thread, so one left waiting in GetContext does not keep
            // the test process alive.
            new Thread(() => Serve(respond)) { IsBackground = true }.Start();
        }

        private void Serve(Func<string, string, string> respond)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and returning then ends the
                // thread.
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                string body;
                // The whole body is read first, so respond always gets the complete request.
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var answer = Encoding.UTF8.GetBytes(respond(context.Request.Url.AbsolutePath, body));
                context.Response.ContentType = "application/xml";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                // Close sends the response and finishes this request.
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
