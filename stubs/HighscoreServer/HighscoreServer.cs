// Stands in for the game's highscore server: a small https listener on this machine that keeps posted scores in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Start(port) listens on 127.0.0.1 over https with a certificate made at start.
/// Both routes take a POST body {"D": score} in the short keys of the game's HighScoreDTO and answer the
/// episode's list: get_scores lists each player's best score in episode D.EI, best first (T 0 all time,
/// T 1 posted in the last 7 days; LI above 0 limits the count); post_score keeps D, then answers as get_scores.
/// A bad request gets a 4xx status and {message, status, errorType}.
/// </summary>
public static class HighscoreServer
{
    public class Score
    {
        [JsonPropertyName("S")] public int Value { get; set; }
        [JsonPropertyName("C")] public string Country { get; set; }
        [JsonPropertyName("EI")] public int EpisodeId { get; set; }
        [JsonPropertyName("L")] public int Level { get; set; }
        [JsonPropertyName("PN")] public string PlayerName { get; set; }
        [JsonPropertyName("P")] public string Platform { get; set; }
        [JsonPropertyName("PI")] public string PlayerId { get; set; }
        [JsonPropertyName("T")] public int Type { get; set; }
        [JsonPropertyName("LI")] public int Limit { get; set; }
        [JsonPropertyName("_id")] public string Id { get; set; }
        [JsonIgnore] public DateTime Posted { get; set; }
    }

    private class PostData
    {
        [JsonPropertyName("D")] public Score Data { get; set; }
    }

    private class BadRequest : Exception
    {
        public readonly int Status;

        public BadRequest(int status, string message) : base(message)
        {
            Status = status;
        }
    }

    private const string SCORES_POST = "/api/highscore/post_score";
    private const string SCORES_GET = "/api/highscore/get_scores";
    private const int WEEKLY = 1;

    private static readonly List<Score> scores = new List<Score>();
    private static readonly JsonSerializerOptions json = new JsonSerializerOptions { DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull };
    private static TcpListener listener;
    private static X509Certificate2 certificate;

    public static bool IsRunning
    {
        get { return listener != null; }
    }

    public static void Clear()
    {
        lock (scores)
        {
            scores.Clear();
        }
    }

    public static void Start(int port = 3000)
    {
        if (listener != null)
        {
            return;
        }
        if (certificate == null)
        {
            certificate = MakeCertificate();
        }
        TcpListener started = new TcpListener(IPAddress.Loopback, port);
        started.Start();
        listener = started;
        Task.Run(() => Accept(started));
    }

    private static X509Certificate2 MakeCertificate()
    {
        using (RSA key = RSA.Create(2048))
        {
            CertificateRequest request = new CertificateRequest("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
            names.AddDnsName("localhost");
            names.AddIpAddress(IPAddress.Loopback);
            request.CertificateExtensions.Add(names.Build());
            request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
            using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)))
            {
                return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
            }
        }
    }

    private static async Task Accept(TcpListener from)
    {
        while (true)
        {
            TcpClient connection;
            try
            {
                connection = await from.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Serve(connection));
        }
    }

    /// <summary>
    /// One request per connection: the request line, headers and a Content-Length body, then the answer and close.
    /// </summary>
    private static async Task Serve(TcpClient connection)
    {
        using (connection)
        using (SslStream stream = new SslStream(connection.GetStream()))
        {
            try
            {
                await stream.AuthenticateAsServerAsync(certificate);
                string head = await ReadHead(stream);
                string[] lines = head.Split("\r\n");
                string[] requestLine = lines[0].Split(' ');
                int length = 0;
                foreach (string line in lines.Skip(1))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0 && line.Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                    {
                        length = int.Parse(line.Substring(colon + 1).Trim());
                    }
                }
                byte[] body = new byte[length];
                await stream.ReadExactlyAsync(body, 0, length);

                int status = 200;
                string answer;
                try
                {
                    answer = Answer(requestLine[0], requestLine.Length > 1 ? requestLine[1] : "", body);
                }
                catch (BadRequest e)
                {
                    status = e.Status;
                    answer = JsonSerializer.Serialize(new Dictionary<string, object> { { "message", e.Message }, { "status", status }, { "errorType", 0 } });
                }
                byte[] data = Encoding.UTF8.GetBytes(answer);
                string reply = "HTTP/1.1 " + status + " " + (status == 200 ? "OK" : "Error") + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                    + data.Length + "\r\nConnection: close\r\n\r\n";
                await stream.WriteAsync(Encoding.ASCII.GetBytes(reply));
                await stream.WriteAsync(data);
                await stream.FlushAsync();
            }
            catch (Exception e)
            {
                Console.WriteLine("HighscoreServer: " + e.Message);
            }
        }
    }

    private static async Task<string> ReadHead(Stream stream)
    {
        List<byte> head = new List<byte>();
        byte[] one = new byte[1];
        while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
        {
            if (await stream.ReadAsync(one, 0, 1) == 0 || head.Count > 65536)
            {
                throw new IOException("incomplete request");
            }
            head.Add(one[0]);
        }
        return Encoding.ASCII.GetString(head.ToArray(), 0, head.Count - 4);
    }

    private static string Answer(string method, string path, byte[] body)
    {
        if (path != SCORES_POST && path != SCORES_GET)
        {
            throw new BadRequest(404, "No such route: " + path);
        }
        if (method != "POST")
        {
            throw new BadRequest(400, "Use POST");
        }
        Score query;
        try
        {
            PostData post = JsonSerializer.Deserialize<PostData>(body, json);
            query = post == null ? null : post.Data;
        }
        catch (JsonException e)
        {
            throw new BadRequest(400, "Body is not JSON: " + e.Message);
        }
        if (query == null)
        {
            throw new BadRequest(400, "Body has no D");
        }
        lock (scores)
        {
            if (path == SCORES_POST)
            {
                if (string.IsNullOrEmpty(query.PlayerId))
                {
                    throw new BadRequest(400, "Score has no PI");
                }
                scores.Add(new Score
                {
                    Value = query.Value, Country = query.Country, EpisodeId = query.EpisodeId, Level = query.Level, PlayerName = query.PlayerName,
                    Platform = query.Platform, PlayerId = query.PlayerId, Id = Guid.NewGuid().ToString("N"), Posted = DateTime.UtcNow
                });
            }
            // Each player's best score in the episode (and week), best first.
            IEnumerable<Score> list = scores.Where(s => s.EpisodeId == query.EpisodeId && (query.Type != WEEKLY || s.Posted > DateTime.UtcNow.AddDays(-7)))
                .GroupBy(s => s.PlayerId).Select(g => g.OrderByDescending(s => s.Value).First()).OrderByDescending(s => s.Value);
            if (query.Limit > 0)
            {
                list = list.Take(query.Limit);
            }
            return JsonSerializer.Serialize(list.ToList(), json);
        }
    }
}
