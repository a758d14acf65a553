// Stand-in transport: an HTTP proxy on loopback that answers CONNECT host:443, then speaks TLS
// with a certificate for that host signed by its own authority, and answers the HTTP/1.1 POSTs
// that come through the tunnel by path. The host name does not matter.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StubServer
{
    public record Reply(int Status, JToken Body);

    public static class Loopback
    {
        /// <summary>Listens on a free loopback port, serving each connection on its own; the port.</summary>
        public static int Listen(Func<TcpClient, Task> serve)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    TcpClient client = await listener.AcceptTcpClientAsync();
                    _ = Task.Run(() => serve(client));
                }
            });
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }
    }

    public class Proxy
    {
        private readonly Dictionary<string, Func<JToken, Reply>> routes;
        private readonly X509Certificate2 ca;
        private readonly ConcurrentDictionary<string, X509Certificate2> hostCerts = new();
        private readonly object gate = new();

        public string CaPem => ca.ExportCertificatePem();

        public Proxy(Dictionary<string, Func<JToken, Reply>> routes)
        {
            this.routes = routes;
            var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var req = new CertificateRequest("CN=Stand-in server authority", key, HashAlgorithmName.SHA256);
            req.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
            req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
            ca = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
        }

        private X509Certificate2 CertFor(string host) => hostCerts.GetOrAdd(host, h =>
        {
            var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var req = new CertificateRequest("CN=" + h, key, HashAlgorithmName.SHA256);
            req.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, false));
            req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, true));
            req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            req.CertificateExtensions.Add(X509AuthorityKeyIdentifierExtension.CreateFromCertificate(ca, true, false));
            var san = new SubjectAlternativeNameBuilder();
            san.AddDnsName(h);
            req.CertificateExtensions.Add(san.Build());
            byte[] serial = RandomNumberGenerator.GetBytes(12);
            serial[0] &= 0x7f;
            using var cert = req.Create(ca, DateTimeOffset.UtcNow.AddHours(-1), DateTimeOffset.UtcNow.AddDays(30), serial);
            // Exported and read back so that TLS can use the key on every platform.
            return X509CertificateLoader.LoadPkcs12(cert.CopyWithPrivateKey(key).Export(X509ContentType.Pkcs12), null);
        });

        public int Start() => Loopback.Listen(Serve);

        private async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    Stream net = client.GetStream();
                    var head = await ReadHead(net);
                    if (head == null) return;
                    string[] first = head.Value.Line.Split(' ');
                    // Any other method is refused here, whereas an HTTP proxy would forward it.
                    if (first[0] != "CONNECT")
                    {
                        await WriteReply(net, new Reply(405, new JObject { ["error"] = "only CONNECT is served" }));
                        return;
                    }
                    string host = first[1].Split(':')[0];
                    await net.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection Established\r\n\r\n"));
                    using var tls = new SslStream(net);
                    await tls.AuthenticateAsServerAsync(CertFor(host));
                    while (await ServeRequest(tls)) { }
                }
                catch (IOException) { }
                catch (AuthenticationException) { }
            }
        }

        private async Task<bool> ServeRequest(Stream s)
        {
            var head = await ReadHead(s);
            if (head == null) return false;
            string[] first = head.Value.Line.Split(' ');
            var headers = head.Value.Headers;
            if (headers.TryGetValue("expect", out string expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                await s.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
            // Only Content-Length is read, so a chunked body counts as empty here, though HTTP/1.1
            // servers must accept chunked request bodies.
            int length = headers.TryGetValue("content-length", out string cl) ? int.Parse(cl) : 0;
            byte[] body = new byte[length];
            await s.ReadExactlyAsync(body);
            string path = first[1].Split('?')[0].ToLowerInvariant();
            Reply reply;
            // Routes are chosen by path alone, so a GET to a known path is treated like a POST,
            // unlike servers that answer 405 for a method a route does not serve.
            if (!routes.TryGetValue(path, out var route))
                reply = new Reply(404, new JObject { ["error"] = "no route " + path });
            else
            {
                JToken json = null;
                string error = "no JSON body";
                try
                {
                    using var reader = new JsonTextReader(new StringReader(Encoding.UTF8.GetString(body))) { DateParseHandling = DateParseHandling.None };
                    json = JToken.ReadFrom(reader);
                }
                catch (JsonException e)
                {
                    error = e.Message;
                }
                try
                {
                    lock (gate) reply = json == null ? new Reply(400, new JObject { ["error"] = error }) : route(json);
                }
                catch (Exception e)
                {
                    reply = new Reply(500, new JObject { ["error"] = e.Message });
                }
            }
            await WriteReply(s, reply);
            return true;
        }

        private static async Task WriteReply(Stream s, Reply reply)
        {
            byte[] body = Encoding.UTF8.GetBytes(reply.Body.ToString(Formatting.None));
            string head = $"HTTP/1.1 {reply.Status} {(reply.Status < 300 ? "OK" : "Error")}\r\n" +
                $"Content-Type: application/json; charset=utf-8\r\nContent-Length: {body.Length}\r\n\r\n";
            await s.WriteAsync(Encoding.ASCII.GetBytes(head));
            await s.WriteAsync(body);
            await s.FlushAsync();
        }

        /// <summary>The request line and the headers (names in lower case), or null at the end of the stream.</summary>
        private static async Task<(string Line, Dictionary<string, string> Headers)?> ReadHead(Stream s)
        {
            var bytes = new List<byte>();
            var one = new byte[1];
            while (bytes.Count < 4 || bytes[^1] != '\n' || bytes[^2] != '\r' || bytes[^3] != '\n' || bytes[^4] != '\r')
            {
                if (await s.ReadAsync(one) == 0) return null;
                bytes.Add(one[0]);
            }
            string[] lines = Encoding.ASCII.GetString(bytes.ToArray()).Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
            var headers = new Dictionary<string, string>();
            foreach (string line in lines.Skip(1))
            {
                int colon = line.IndexOf(':');
                headers[line[..colon].Trim().ToLowerInvariant()] = line[(colon + 1)..].Trim();
            }
            return (lines[0], headers);
        }
    }
}
