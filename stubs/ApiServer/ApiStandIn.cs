// Stand-in of the app's backend: the in-process start for tests (ApiStandIn.Start), on a loopback port.
using System.Collections.Concurrent;

namespace Dratador.Stubs.ApiServer;

public sealed class ApiStandIn : IDisposable
{
    readonly WebApplication _app;

    ApiStandIn(WebApplication app, ConcurrentQueue<ReceivedRequest> received)
    {
        _app = app;
        Received = received;
        BaseUrl = app.Urls.First().TrimEnd('/');
    }

    /// <summary>http://127.0.0.1:&lt;port&gt;</summary>
    public string BaseUrl { get; }

    /// <summary>Every request received, in order (thread-safe).</summary>
    public ConcurrentQueue<ReceivedRequest> Received { get; }

    /// <summary>The data folder in use.</summary>
    public string DataDir => _app.Services.GetRequiredService<DataFiles>().Dir;

    /// <summary>Starts the stand-in on 127.0.0.1; port 0 takes a free port; dataDir null takes stubs/ApiServer/data.</summary>
    public static ApiStandIn Start(string dataDir = null, int port = 0)
    {
        var received = new ConcurrentQueue<ReceivedRequest>();
        var app = Program.Build(Array.Empty<string>(), dataDir, received, $"http://127.0.0.1:{port}");
        app.StartAsync().GetAwaiter().GetResult();
        return new ApiStandIn(app, received);
    }

    bool _stopped;

    public void Stop()
    {
        if (_stopped) return;
        _stopped = true;
        _app.StopAsync().GetAwaiter().GetResult();
        ((IDisposable)_app).Dispose();
    }

    public void Dispose() => Stop();
}
