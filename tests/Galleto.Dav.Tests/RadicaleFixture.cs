/*
 * Runs a Radicale server for one test class. The constructor picks a free loopback port and finds
 * the launch script by walking up from the test binaries' folder. It starts the script with the
 * port, a fresh storage folder and the credentials in environment variables, waits until the port
 * accepts connections, and then creates the calendar and the address book over HTTP. Dispose stops
 * the process and deletes the storage folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Galleto.Dav.Tests
{
    /// <summary>
    /// Starts Radicale through stubs/radicale/radicale.sh on a free port with a temporary storage
    /// folder, and makes the user's calendar and address book.
    /// </summary>
    public class RadicaleFixture : IDisposable
    {
        public const string User = "galleto";
        public const string Password = "secret-pw";

        private readonly Process server;
        private readonly string storage = Path.Combine(Path.GetTempPath(), "galleto-dav-tests-" + Guid.NewGuid().ToString("N"));

        public Uri Root { get; }
        public Uri CalendarUrl => new Uri(Root, "/" + User + "/calendar/");
        public Uri AddressbookUrl => new Uri(Root, "/" + User + "/contacts/");

        public RadicaleFixture()
        {
            // Port 0 lets the system choose a free port; the listener is stopped straight away so
            // the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Root = new Uri($"http://127.0.0.1:{port}/");

            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Goes up one directory per step until one holds stubs/radicale/radicale.sh.
            // TrimEnd('/') removes BaseDirectory's trailing slash, so GetDirectoryName returns the
            // parent rather than the same folder.
            while (!File.Exists(Path.Combine(dir, "stubs", "radicale", "radicale.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));

            var start = new ProcessStartInfo("bash", Path.Combine(dir, "stubs", "radicale", "radicale.sh")) { UseShellExecute = false };
            start.EnvironmentVariables["RADICALE_PORT"] = port.ToString();
            start.EnvironmentVariables["RADICALE_STORAGE"] = storage;
            start.EnvironmentVariables["RADICALE_USER"] = User;
            start.EnvironmentVariables["RADICALE_PASSWORD"] = Password;
            server = Process.Start(start);

            // Tries to connect every 100 ms. The when filter catches only while i < 100, so after
            // 101 failed attempts, about ten seconds, the SocketException leaves the constructor.
            for (int i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) when (i < 100) { Thread.Sleep(100); }
            }

            // MKCALENDAR creates the calendar with display name Work, the name the folder search
            // test expects.
            Send(CalendarUrl, "MKCALENDAR", "<C:mkcalendar xmlns:D=\"DAV:\" xmlns:C=\"urn:ietf:params:xml:ns:caldav\"><D:set><D:prop>"
                + "<D:displayname>Work</D:displayname></D:prop></D:set></C:mkcalendar>");
            // An extended MKCOL with the addressbook resource type creates the CardDAV collection
            // named People.
            Send(AddressbookUrl, "MKCOL", "<D:mkcol xmlns:D=\"DAV:\" xmlns:A=\"urn:ietf:params:xml:ns:carddav\"><D:set><D:prop>"
                + "<D:resourcetype><D:collection/><A:addressbook/></D:resourcetype><D:displayname>People</D:displayname></D:prop></D:set></D:mkcol>");
        }

        private void Send(Uri url, string method, string body)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.ContentType = "application/xml";
            // Basic credentials go with the first request instead of waiting for a 401 challenge.
            request.Headers["Authorization"] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(User + ":" + Password));
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            request.ContentLength = bytes.Length;
            using (var stream = request.GetRequestStream())
                stream.Write(bytes, 0, bytes.Length);
            // GetResponse throws a WebException on an error status, so a failed setup makes the
            // fixture fail; Close releases the connection.
            request.GetResponse().Close();
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
            // Waits for the process to end, whether it exited alone or was killed, before its
            // storage folder is deleted.
            server.WaitForExit();
            Directory.Delete(storage, true);
        }
    }
}
