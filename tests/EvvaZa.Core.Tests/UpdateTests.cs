using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using EvvaZa.Core;

namespace EvvaZa.Core.Tests;

/// <summary>
/// The update host is fixed in the code, so the tests take the code's paths that accept a URL and
/// serve the same paths from an HttpListener on 127.0.0.1.
/// </summary>
public class UpdateTests
{
    [Fact]
    public async Task VersionIsCheckedAndAnInterruptedDownloadResumesFromItsOffset()
    {
        var package = RandomNumberGenerator.GetBytes(300_000);
        var ranges = new List<(string? Range, string? IfRange)>();
        using var server = UpdateServer.Start(context =>
        {
            var path = context.Request.Url!.AbsolutePath;
            if (path == "/Deployment/Release/Version.txt")
            {
                UpdateServer.Write(context, "v9.9.9\n"u8.ToArray());
                return;
            }

            lock (ranges) ranges.Add((context.Request.Headers["Range"], context.Request.Headers["If-Range"]));
            var from = long.Parse(context.Request.Headers["Range"]!.Split('=', '-')[1]);
            var response = context.Response;
            response.StatusCode = 206;
            response.Headers["ETag"] = "\"package-1\"";
            response.Headers["Content-Range"] = $"bytes {from}-{package.Length - 1}/{package.Length}";
            response.ContentLength64 = package.Length - from;
            if (ranges.Count <= 2)
            {
                // the first two transfers break off after 100000 bytes each
                response.OutputStream.Write(package, (int)from, 100_000);
                response.OutputStream.Flush();
                response.Abort();
                return;
            }

            response.OutputStream.Write(package, (int)from, (int)(package.Length - from));
            response.Close();
        });
        string FromLocalHost(string url) => UpdateHelper.TryGetAvailableVersionFromUrl(server.Url + new Uri(url).PathAndQuery);

        Assert.Equal("v9.9.9", UpdateHelper.TryGetAvailableVersion(UpdateChannel.Release, FromLocalHost));
        Assert.True(UpdateHelper.IsNewUpdateAvailable(UpdateChannel.Release, "1.2.0", channel => UpdateHelper.TryGetAvailableVersion(channel, FromLocalHost)));
        Assert.False(UpdateHelper.IsNewUpdateAvailable(UpdateChannel.Release, "10.0", channel => UpdateHelper.TryGetAvailableVersion(channel, FromLocalHost)));

        var destination = Path.Combine(CoreFixture.DataDirectory, "update-" + Guid.NewGuid().ToString("N"), "package.zip");
        var url = server.Url + new Uri(UpdateHelper.GetUpdateDownloadUrl(UpdateChannel.Release)).PathAndQuery;
        var retries = new List<UpdateDownloadRetryInfo>();
        Task Download(int maxRetries) => UpdatePackageDownloader.DownloadAsync(url, destination, (_, _) => { },
            TimeSpan.FromSeconds(10), TimeSpan.Zero, CancellationToken.None,
            new UpdateDownloadOptions { InitialRetryDelay = TimeSpan.Zero, MaxRetries = maxRetries }, retries.Add);

        await Assert.ThrowsAnyAsync<IOException>(() => Download(0));
        Assert.Equal(100_000, new FileInfo(destination).Length);
        await Download(2);

        Assert.Equal(package, File.ReadAllBytes(destination));
        Assert.Equal(200_000, Assert.Single(retries).BytesReceived);
        Assert.Equal(new[] { "bytes=0-", "bytes=100000-", "bytes=200000-" }, ranges.Select(r => r.Range![..(r.Range!.IndexOf('-') + 1)]));
        // the second run resumes the file left on disk with the validator stored beside it
        Assert.Equal("\"package-1\"", ranges[1].IfRange);
        Assert.False(File.Exists(destination + ".metadata.json"));
    }

    [Fact]
    public void SetupFileMD5IsCheckedAgainstTheApprovedList()
    {
        var setupFile = Path.Combine(CoreFixture.DataDirectory, "setup-" + Guid.NewGuid().ToString("N") + ".zip");
        File.WriteAllBytes(setupFile, RandomNumberGenerator.GetBytes(4096));
        var approved = "0123456789ABCDEF0123456789ABCDEF\r\n" + Convert.ToHexString(MD5.HashData(File.ReadAllBytes(setupFile))) + "\r\n";
        using var server = UpdateServer.Start(context => UpdateServer.Write(context, System.Text.Encoding.ASCII.GetBytes(approved)));
        string ApprovedList()
        {
            using var client = new HttpClient();
            return client.GetStringAsync(server.Url + "/EvvaZaApprovedVersionMD5Hash.txt").GetAwaiter().GetResult();
        }

        Assert.True(UpdateHelper.CheckVersionMD5HashOfSetupFile(setupFile, ApprovedList));

        using (var stream = new FileStream(setupFile, FileMode.Open))
        {
            stream.Position = 100;
            stream.WriteByte(0x5A);
            stream.WriteByte(0xA5);
        }

        Assert.False(UpdateHelper.CheckVersionMD5HashOfSetupFile(setupFile, ApprovedList));
        Assert.False(UpdateHelper.CheckVersionMD5HashOfSetupFile(setupFile + ".missing", ApprovedList));
    }

    private sealed class UpdateServer : IDisposable
    {
        private readonly HttpListener _listener = new();

        public string Url { get; private init; } = "";

        public static UpdateServer Start(Action<HttpListenerContext> handle)
        {
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new UpdateServer { Url = "http://127.0.0.1:" + port };
            server._listener.Prefixes.Add(server.Url + "/");
            server._listener.Start();
            _ = Task.Run(async () =>
            {
                while (server._listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await server._listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    try { handle(context); }
                    catch (Exception) { context.Response.Abort(); }
                }
            });
            return server;
        }

        public static void Write(HttpListenerContext context, byte[] body)
        {
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }

        public void Dispose() => _listener.Close();
    }
}
