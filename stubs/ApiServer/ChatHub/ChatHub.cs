// Stand-in of the app's chat hub ("chatHub"): the hub methods the app invokes, relaying between the connected clients,
// with conversations, their history, who is online and video sessions kept in memory; the wire protocol is in HubTransport.cs.
using System.Text.Json;

namespace Dratador.Stubs.ApiServer;

public sealed class ChatHub
{
    public const string Name = "chatHub";

    /// <summary>How often the hub sends "heartbeat" to a started connection (the client answers with heartbeat(memberId)).</summary>
    public static TimeSpan HeartbeatInterval = TimeSpan.FromSeconds(30);

    /// <summary>The most messages one LoadHistory answer carries (the newest before the cursor).</summary>
    public static int HistoryPage = 20;

    sealed class Conversation
    {
        public string Id;
        public HashSet<string> Members = new();
        public List<ChatMessage> Messages = new();
    }

    // the app's ChatMessage, OnlineUser and VideoChat, as they go out on the wire
    sealed class ChatMessage
    {
        public long? ChatId { get; set; }
        public string FromId { get; set; }
        public string ToId { get; set; }
        public string Displayname { get; set; }
        public string Message { get; set; }
        public string GroupName { get; set; }
        public DateTime? MessageDate { get; set; }
        public bool IsRead { get; set; }
        public string ChatGroupId { get; set; }
        public bool IsGroupChat { get; set; }
    }

    record OnlineUser(int UserId, string DisplayName);
    record VideoChat(string SessionId, string AppId, string TokenId, string UserId, string UserName);

    readonly CancellationToken _stopping;
    readonly object _lock = new();
    readonly Dictionary<string, HubConnectionState> _connections = new();
    readonly Dictionary<string, Conversation> _conversations = new();
    readonly Dictionary<string, string> _names = new();
    readonly Dictionary<string, string> _videoCallers = new();
    long _lastChatId;

    public ChatHub(CancellationToken stopping) => _stopping = stopping;

    public string Open()
    {
        var conn = new HubConnectionState(Guid.NewGuid().ToString("N"));
        lock (_lock)
        {
            Sweep();
            _connections[conn.Id] = conn;
        }
        return conn.Id;
    }

    public HubConnectionState Find(string token)
    {
        lock (_lock) return token != null && _connections.TryGetValue(token, out var conn) ? conn : null;
    }

    public void Close(HubConnectionState conn)
    {
        lock (_lock) Remove(conn);
    }

    /// <summary>The connection is up: heartbeat it now and every HeartbeatInterval (the client identifies itself by answering).</summary>
    public async void Started(HubConnectionState conn)
    {
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(conn.Closed.Token, _stopping);
        try
        {
            await Task.Delay(500, cts.Token);
            while (true)
            {
                conn.Push(Out("heartbeat"));
                await Task.Delay(HeartbeatInterval, cts.Token);
            }
        }
        catch (OperationCanceledException) { }
    }

    /// <summary>Runs one hub invocation ({"H":"chatHub","M":..,"A":[..],"I":".."}) and gives the answer ({"I":..} or with "E").</summary>
    public string Invoke(HubConnectionState conn, string data)
    {
        string id = "0";
        try
        {
            var root = JsonDocument.Parse(data).RootElement;
            id = root.TryGetProperty("I", out var i) ? i.ToString() : "0";
            var a = root.GetProperty("A").EnumerateArray().ToArray();
            string S(int k) => k >= a.Length || a[k].ValueKind is JsonValueKind.Null ? null
                : a[k].ValueKind == JsonValueKind.String ? a[k].GetString() : a[k].GetRawText();
            bool B(int k) => bool.TryParse(S(k), out var b) && b;
            var method = root.GetProperty("M").GetString();
            lock (_lock)
            {
                Sweep();
                switch (method.ToLowerInvariant())
                {
                    case "heartbeat": Heartbeat(conn, S(0)); break;
                    case "creategroup": CreateGroup(conn, S(0), S(1), B(2), S(3)); break;
                    case "loadhistory": LoadHistory(conn, S(0), S(1), S(2), S(3), B(4)); break;
                    case "send": Send(conn, S(0), S(1), S(2), S(3), S(4), B(5)); break;
                    case "messageread": MessageRead(conn, S(0), S(1)); break;
                    case "initiatevideo": InitiateVideo(conn, S(0), S(1), B(2)); break;
                    case "joinvideochat": JoinVideoChat(conn, S(0), S(1)); break;
                    default: return JsonSerializer.Serialize(new { I = id, E = $"'{method}' method could not be resolved." });
                }
            }
            return JsonSerializer.Serialize(new { I = id });
        }
        catch (Exception ex) when (ex is JsonException or KeyNotFoundException or InvalidOperationException)
        {
            return JsonSerializer.Serialize(new { I = id, E = "Bad hub invocation: " + ex.Message });
        }
    }

    void Heartbeat(HubConnectionState conn, string member)
    {
        if (!Identify(conn, member)) conn.Push(Out("OnlineStatus", Online()));
    }

    void CreateGroup(HubConnectionState conn, string member, string chatToId, bool isGroup, string conversationName)
    {
        Identify(conn, member);
        if (!isGroup && chatToId != null && conversationName != null) _names[chatToId] = conversationName;
        var conv = Conv(member, chatToId, isGroup, null);
        conn.Push(Out("setChatWindow", conv.Id, Long(chatToId), conversationName));
    }

    void LoadHistory(HubConnectionState conn, string member, string chatToId, string lastChatId, string conversationId, bool isGroup)
    {
        Identify(conn, member);
        var conv = Conv(member, chatToId, isGroup, conversationId);
        var before = long.TryParse(lastChatId, out var last) ? last : long.MaxValue;
        var page = conv.Messages.Where(m => m.ChatId < before).TakeLast(HistoryPage).ToList();
        conn.Push(Out("LoadHistory", page, Long(chatToId)));
    }

    void Send(HubConnectionState conn, string member, string displayName, string text, string conversationId, string chatToId, bool isGroup)
    {
        Identify(conn, member);
        if (displayName != null) _names[member] = displayName;
        var conv = Conv(member, chatToId, isGroup, conversationId);
        var message = new ChatMessage
        {
            ChatId = ++_lastChatId, FromId = member, ToId = chatToId, Displayname = displayName, Message = text, GroupName = conv.Id,
            MessageDate = DateTime.UtcNow, ChatGroupId = isGroup ? chatToId : null, IsGroupChat = isGroup,
        };
        conv.Messages.Add(message);
        PushTo(conv.Members, Out("addMessage", message));
    }

    // MessageRead(contact's member id, reader's member id): the contact's messages to the reader are read
    void MessageRead(HubConnectionState conn, string contact, string reader)
    {
        Identify(conn, reader);
        foreach (var m in Conv(reader, contact, false, null).Messages.Where(m => m.FromId == contact)) m.IsRead = true;
    }

    void InitiateVideo(HubConnectionState conn, string member, string chatToId, bool isGroup)
    {
        Identify(conn, member);
        var session = "session-" + Guid.NewGuid().ToString("N");
        _videoCallers[session] = member;
        PushTo(Conv(member, chatToId, isGroup, null).Members.Where(m => m != member), Out("StartVideoChat", Video(session, member)));
    }

    // the member who placed the call hears that it was taken, and by whom
    void JoinVideoChat(HubConnectionState conn, string member, string sessionId)
    {
        Identify(conn, member);
        if (sessionId != null && _videoCallers.TryGetValue(sessionId, out var caller) && caller != member)
            PushTo(new[] { caller }, Out("JoinVideoChat", Video(sessionId, member)));
    }

    VideoChat Video(string session, string member) =>
        new(session, "stand-in-app", $"token-{session}-{member}", member, _names.GetValueOrDefault(member ?? ""));

    // one-to-one: one conversation for the two member ids; group: one per group id; an id the hub gave out is found as is
    Conversation Conv(string member, string chatToId, bool isGroup, string conversationId)
    {
        if (conversationId == null || !_conversations.TryGetValue(conversationId, out var conv))
        {
            var pair = new[] { member, chatToId }.OrderBy(x => x, StringComparer.Ordinal);
            var key = isGroup ? $"group-{chatToId}" : "chat-" + string.Join("-", pair);
            if (!_conversations.TryGetValue(key, out conv)) _conversations[key] = conv = new Conversation { Id = key };
            if (!isGroup && chatToId != null) conv.Members.Add(chatToId);
        }
        if (member != null) conv.Members.Add(member);
        return conv;
    }

    // the first call of a connection names its member; a member's first connection makes it online
    bool Identify(HubConnectionState conn, string member)
    {
        if (conn.MemberId != null || string.IsNullOrEmpty(member)) return false;
        var wasOnline = _connections.Values.Any(c => c.MemberId == member);
        conn.MemberId = member;
        if (wasOnline) return false;
        PushTo(_connections.Values.Where(c => c != conn).Select(c => c.MemberId).OfType<string>(),
            Out("joined", new[] { new OnlineUser(Int(member), _names.GetValueOrDefault(member)) }));
        OnlineChanged();
        return true;
    }

    List<OnlineUser> Online() => _connections.Values.Select(c => c.MemberId).OfType<string>().Distinct()
        .Select(m => new OnlineUser(Int(m), _names.GetValueOrDefault(m))).ToList();

    void OnlineChanged()
    {
        var status = Out("OnlineStatus", Online());
        foreach (var c in _connections.Values) c.Push(status);
    }

    void PushTo(IEnumerable<string> members, string json)
    {
        var set = members.ToHashSet();
        foreach (var c in _connections.Values.Where(c => c.MemberId != null && set.Contains(c.MemberId))) c.Push(json);
    }

    // a connection that has not polled for longer than the disconnect timeout is gone
    void Sweep()
    {
        foreach (var c in _connections.Values.Where(c => !c.Polling && DateTime.UtcNow - c.LastSeenUtc > TimeSpan.FromSeconds(40)).ToList())
            Remove(c);
    }

    void Remove(HubConnectionState conn)
    {
        if (!_connections.Remove(conn.Id)) return;
        conn.Closed.Cancel();
        if (conn.MemberId != null && !_connections.Values.Any(c => c.MemberId == conn.MemberId)) OnlineChanged();
    }

    static string Out(string method, params object[] args) => JsonSerializer.Serialize(new { H = Name, M = method, A = args });
    static long Long(string s) => long.TryParse(s, out var v) ? v : 0;
    static int Int(string s) => int.TryParse(s, out var v) ? v : 0;
}
