// Stand-in of the app's backend: the command-line start and the one place where its routes are mapped.
using System.Collections.Concurrent;
using System.Reflection;

namespace Dratador.Stubs.ApiServer;

public static class Program
{
    // dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080 [--data <dir>]
    public static void Main(string[] args)
    {
        var app = Build(args, null, new ConcurrentQueue<ReceivedRequest>(), null);
        app.Lifetime.ApplicationStarted.Register(() =>
            Console.WriteLine($"API stand-in listening on {string.Join(", ", app.Urls)}, data {app.Services.GetRequiredService<DataFiles>().Dir}"));
        app.Run();
    }

    internal static string DefaultDataDir()
    {
        var projectDir = typeof(Program).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .FirstOrDefault(a => a.Key == "ApiServerProjectDir")?.Value;
        var dir = projectDir == null ? null : Path.Combine(projectDir, "data");
        return dir != null && Directory.Exists(dir) ? dir : Path.Combine(AppContext.BaseDirectory, "data");
    }

    internal static WebApplication Build(string[] args, string dataDir, ConcurrentQueue<ReceivedRequest> received, string url)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        // loopback only: the default address, and the one a test asks for
        url ??= builder.Configuration["urls"] == null ? "http://127.0.0.1:5080" : null;
        if (url != null) builder.WebHost.UseUrls(url);
        var data = new DataFiles(Path.GetFullPath(dataDir ?? builder.Configuration["data"] ?? DefaultDataDir()));
        builder.Services.AddSingleton(data);
        var app = builder.Build();

        // what the stand-in received, for a person to look at
        app.MapGet("/_stand-in/received", () => Results.Json(received.ToArray()));

        // a data route: kept in Received, answered from <data>/<Controller>/<Action>.json
        var answer = async (HttpContext http, string controller, string action) =>
        {
            var request = http.Request;
            var body = await new StreamReader(request.Body).ReadToEndAsync();
            received.Enqueue(new ReceivedRequest(request.Method, request.Path.Value, request.QueryString.Value, body,
                request.Headers["authtoken"].FirstOrDefault(), DateTime.UtcNow));
            var (status, text, isJson) = data.Answer(controller, action, request.Query, body);
            return text == null ? Results.StatusCode(status) : Results.Content(text, isJson ? "application/json" : "text/plain", null, status);
        };
        // api/<Controller>/<Action> (literal segments match without regard to case: api/ and Api/)
        app.MapMethods("/api/{controller}/{action?}", new[] { "GET", "POST" }, answer);
        // <Controller>/<Action> without api/ (Patient/TreatmentSummary, the assessment report): the same data files
        app.MapMethods("/{controller}/{action}", new[] { "GET", "POST" }, answer);

        // the chat hub (/signalr, SignalR 2 protocol over long polling): ChatHub/
        app.MapChatHub(received);

        return app;
    }
}

/// <summary>One request the stand-in received.</summary>
public record ReceivedRequest(string Method, string Path, string QueryString, string Body, string AuthToken, DateTime ReceivedAtUtc);
