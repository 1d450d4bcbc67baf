// Stand-in of the app's chat hub (/signalr): the SignalR 2 wire protocol the app's client speaks, over long polling
// (negotiate, connect, start, poll, reconnect, send, abort, ping); the hub's methods are in ChatHub.cs.
using System.Collections.Concurrent;

namespace Dratador.Stubs.ApiServer;

public static class ChatHubEndpoints
{
    /// <summary>How long a poll is held open when nothing is waiting for the connection.</summary>
    public static TimeSpan PollHold = TimeSpan.FromSeconds(10);

    /// <summary>Serves the hub at /signalr/... and at /signalr/signalr/... (where the app's client goes: it adds "signalr" to
    /// its .../signalr url). Each hub call (but heartbeat) is also put in <paramref name="received"/>.</summary>
    public static void MapChatHub(this WebApplication app, ConcurrentQueue<ReceivedRequest> received = null)
    {
        var hub = new ChatHub(app.Lifetime.ApplicationStopping);
        app.MapMethods("/signalr/{**rest}", new[] { "GET", "POST" }, async (HttpContext http, string rest) =>
        {
            var q = http.Request.Query;
            var action = rest?.TrimEnd('/').Split('/').Last().ToLowerInvariant();
            if (action == "negotiate")
            {
                var id = hub.Open();
                return Json(new
                {
                    Url = "/signalr", ConnectionToken = id, ConnectionId = id, KeepAliveTimeout = (double?)null, DisconnectTimeout = 30.0,
                    ConnectionTimeout = 110.0, TryWebSockets = false, ProtocolVersion = q["clientProtocol"].FirstOrDefault() ?? "1.5",
                    TransportConnectTimeout = 5.0, LongPollDelay = 0.0,
                });
            }
            if (action == "ping") return Json(new { Response = "pong" });
            if (q["transport"] != "longPolling") return Results.BadRequest("Only longPolling is served.");
            var conn = hub.Find(q["connectionToken"]);
            if (conn == null) return action == "abort" ? Results.Ok() : Results.StatusCode(403);
            switch (action)
            {
                case "connect":
                    return Results.Content($"{{\"C\":\"{conn.Cursor}\",\"S\":1,\"M\":[]}}", "application/json");
                case "start":
                    hub.Started(conn);
                    return Json(new { Response = "started" });
                case "poll":
                case "reconnect":
                    long.TryParse(q["messageId"], out var after);
                    using (var cts = CancellationTokenSource.CreateLinkedTokenSource(http.RequestAborted, conn.Closed.Token, app.Lifetime.ApplicationStopping))
                        return Results.Content(await conn.Take(after, PollHold, cts.Token), "application/json");
                case "send":
                    var body = await new StreamReader(http.Request.Body).ReadToEndAsync();
                    var data = System.Net.WebUtility.UrlDecode(body.StartsWith("data=") ? body[5..] : body);
                    var answer = hub.Invoke(conn, data);
                    if (received != null && !data.Contains("\"M\":\"heartbeat\"", StringComparison.OrdinalIgnoreCase))
                        received.Enqueue(new ReceivedRequest("POST", http.Request.Path.Value, http.Request.QueryString.Value, data, null, DateTime.UtcNow));
                    return Results.Content(answer, "application/json");
                case "abort":
                    hub.Close(conn);
                    return Results.Ok();
            }
            return Results.NotFound();
        });
    }

    // the client reads these answers by their exact (Pascal-case) names
    static IResult Json(object value) => Results.Content(System.Text.Json.JsonSerializer.Serialize(value), "application/json");
}

/// <summary>One client connection: the messages waiting for its next poll, numbered by a cursor.</summary>
public sealed class HubConnectionState
{
    readonly List<(long Id, string Json)> _waiting = new();
    TaskCompletionSource _signal = new(TaskCreationOptions.RunContinuationsAsynchronously);
    long _last;

    public HubConnectionState(string id) => Id = id;
    public string Id { get; }
    public string MemberId { get; set; }
    public DateTime LastSeenUtc { get; private set; } = DateTime.UtcNow;
    public bool Polling { get; private set; }
    public CancellationTokenSource Closed { get; } = new();
    public long Cursor { get { lock (_waiting) return _last; } }

    /// <summary>Queues one hub message ({"H":..,"M":..,"A":[..]}) for the next poll.</summary>
    public void Push(string json)
    {
        lock (_waiting)
        {
            _waiting.Add((++_last, json));
            _signal.TrySetResult();
        }
    }

    /// <summary>The messages after cursor <paramref name="after"/>, waiting up to <paramref name="hold"/> for one.</summary>
    public async Task<string> Take(long after, TimeSpan hold, CancellationToken cancel)
    {
        Polling = true;
        try
        {
            Task signal;
            lock (_waiting)
            {
                _waiting.RemoveAll(m => m.Id <= after);
                if (_waiting.Count == 0) _signal = new(TaskCreationOptions.RunContinuationsAsynchronously);
                signal = _signal.Task;
            }
            await Task.WhenAny(signal, Task.Delay(hold, cancel));
            lock (_waiting)
                return $"{{\"C\":\"{_last}\",\"M\":[{string.Join(",", _waiting.Where(m => m.Id > after).Select(m => m.Json))}]}}";
        }
        finally
        {
            Polling = false;
            LastSeenUtc = DateTime.UtcNow;
        }
    }
}
