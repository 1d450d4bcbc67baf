// Stand-in of the app's backend: finds the data file of a route and picks its answer (format in README.md).
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Dratador.Stubs.ApiServer;

public sealed class DataFiles
{
    public DataFiles(string dir) => Dir = dir;

    public string Dir { get; }

    /// <summary>The HTTP status and body for a request (Text null: no answer); an answer that is a JSON string goes out as plain text.</summary>
    public (int Status, string Text, bool IsJson) Answer(string controller, string action, IQueryCollection query, string body)
    {
        var file = Find(controller, string.IsNullOrEmpty(action) ? "Index" : action);
        if (file == null) return (404, null, false);
        var root = JsonNode.Parse(File.ReadAllText(file), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        if (root is not JsonObject obj || !(obj.ContainsKey("$cases") || obj.ContainsKey("$default")))
            return Reply(200, root);

        JsonNode bodyNode = null;
        try { if (!string.IsNullOrWhiteSpace(body)) bodyNode = JsonNode.Parse(body); } catch (JsonException) { }
        foreach (var c in obj["$cases"]?.AsArray() ?? new JsonArray())
        {
            if (c?["when"] is JsonObject when && !when.All(w => Matches(w.Value, Field(w.Key, query, bodyNode)))) continue;
            return Reply((int?)c["status"] ?? 200, c["answer"]);
        }
        return obj.TryGetPropertyValue("$default", out var d) ? Reply(200, d) : (404, null, false);
    }

    static (int, string, bool) Reply(int status, JsonNode answer) =>
        answer is JsonValue v && v.TryGetValue(out string text) ? (status, text, false) : (status, answer?.ToJsonString() ?? "null", true);

    string Find(string controller, string action)
    {
        if (!Directory.Exists(Dir)) return null;
        var folder = Directory.EnumerateDirectories(Dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), controller, StringComparison.OrdinalIgnoreCase));
        return folder == null ? null : Directory.EnumerateFiles(folder, "*.json")
            .FirstOrDefault(f => string.Equals(Path.GetFileName(f), action + ".json", StringComparison.OrdinalIgnoreCase));
    }

    // "A.B": field A of the query string (then of the JSON body), then B inside it; a query value holding JSON is read as JSON.
    static string Field(string path, IQueryCollection query, JsonNode body)
    {
        var parts = path.Split('.');
        var key = query.Keys.FirstOrDefault(k => string.Equals(k, parts[0], StringComparison.OrdinalIgnoreCase));
        JsonNode node;
        if (key != null)
        {
            string value = query[key].FirstOrDefault();
            if (parts.Length == 1) return value;
            try { node = JsonNode.Parse(value); } catch (JsonException) { return null; }
        }
        else node = Child(body, parts[0]);
        foreach (var part in parts.Skip(1)) node = Child(node, part);
        return node == null ? null : node is JsonValue v && v.TryGetValue(out string s) ? s : node.ToJsonString();
    }

    static JsonNode Child(JsonNode node, string name) =>
        node is JsonObject o ? o.FirstOrDefault(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase)).Value : null;

    // null: absent or empty; true/false: without regard to case ("True" from a .NET query string); else the exact text.
    static bool Matches(JsonNode expected, string actual)
    {
        if (expected == null) return string.IsNullOrEmpty(actual);
        if (expected.GetValueKind() is JsonValueKind.True or JsonValueKind.False)
            return string.Equals(expected.ToJsonString(), actual, StringComparison.OrdinalIgnoreCase);
        var text = expected is JsonValue v && v.TryGetValue(out string s) ? s : expected.ToJsonString();
        return text == actual;
    }
}
