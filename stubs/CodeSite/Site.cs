// Stand-in for the code site, which can't be reached from here: a small HTTP server on 127.0.0.1
// that answers GET /rss, whatever the Host, with the Atom feed file it was given, and 404 for other
// paths. The phone reaches it as its HTTP proxy (HTTP_PROXY=http://127.0.0.1:PORT).
// Usage: CodeSite FEED.xml [PORT]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace CodeSite
{
    public static class Site
    {
        public static void Main(string[] args)
        {
            var port = Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
            Console.WriteLine("serving " + args[0] + " at /rss on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        // Listens on 127.0.0.1:port (0: any free port) and returns the port.
        public static int Start(string feed, int port)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Task.Run(async () =>
            {
                while (true)
                {
                    var client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => Serve(client, feed));
                }
            });
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private static void Serve(TcpClient client, string feed)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream);
                // "GET http://host/rss HTTP/1.1" through a proxy, "GET /rss HTTP/1.1" straight.
                var target = reader.ReadLine().Split(' ')[1];
                while (reader.ReadLine() != "") { }
                var path = Uri.TryCreate(target, UriKind.Absolute, out var uri) ? uri.AbsolutePath : target;
                var found = path == "/rss";
                var body = found ? File.ReadAllBytes(feed) : Encoding.UTF8.GetBytes("not found");
                var head = (found ? "HTTP/1.1 200 OK\r\nContent-Type: application/atom+xml; charset=utf-8" : "HTTP/1.1 404 Not Found")
                    + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head));
                stream.Write(body);
            }
        }
    }
}
