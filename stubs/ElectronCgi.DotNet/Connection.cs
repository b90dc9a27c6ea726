// Replaces the ElectronCgi.DotNet package (not served by any registry): the connection between a
// .NET process and the Electron front end that started it.
using System.Collections.Concurrent;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ElectronCgi.DotNet;

/// <summary>
/// One JSON object per line on standard input and output.
/// Incoming request: <c>{"type":"REQUEST","request":{"id":"..","type":"name","args":..}}</c>;
/// the answer is <c>{"type":"RESPONSE","response":{"id":"..","result":..}}</c>, or
/// <c>{"type":"ERROR","error":{"id":"..","message":".."}}</c> when the handler failed or none is
/// registered. <see cref="Send"/> writes a request of the same shape to the front end; the front
/// end's responses to those are read and dropped. Each request runs on the thread pool, so a long
/// one does not hold the others up.
/// </summary>
public class Connection
{
    private readonly TextReader input;
    private readonly TextWriter output;
    private readonly object outputLock = new();
    private readonly ConcurrentDictionary<string, Func<JToken?, Task<JToken?>>> handlers = new(StringComparer.Ordinal);
    private readonly JsonSerializer serializer = JsonSerializer.CreateDefault();

    internal Connection(TextReader input, TextWriter output)
    {
        this.input = input;
        this.output = output;
    }

    public void On(string requestType, Action handler) =>
        Register(requestType, _ =>
        {
            handler();
            return Task.FromResult<JToken?>(JValue.CreateNull());
        });

    public void On<T>(string requestType, Action<T> handler) =>
        Register(requestType, args =>
        {
            handler(Read<T>(args));
            return Task.FromResult<JToken?>(JValue.CreateNull());
        });

    public void On<TIn, TOut>(string requestType, Func<TIn, TOut> handler) =>
        Register(requestType, args => Task.FromResult(Write(handler(Read<TIn>(args)))));

    public void OnAsync<T>(string requestType, Func<T, Task> handler) =>
        Register(requestType, async args =>
        {
            await handler(Read<T>(args)).ConfigureAwait(false);
            return JValue.CreateNull();
        });

    public void OnAsync<TIn, TOut>(string requestType, Func<TIn, Task<TOut>> handler) =>
        Register(requestType, async args => Write(await handler(Read<TIn>(args)).ConfigureAwait(false)));

    public void Send<TRequestArgs>(string requestType, TRequestArgs args) =>
        WriteMessage(new JObject
        {
            ["type"] = "REQUEST",
            ["request"] = new JObject
            {
                ["id"] = Guid.NewGuid().ToString(),
                ["type"] = requestType,
                ["args"] = Write(args),
            },
        });

    /// <summary>
    /// Serves requests until standard input closes; returns once the requests in course end.
    /// </summary>
    public void Listen()
    {
        var running = new List<Task>();
        while (input.ReadLine() is { } line)
        {
            if (string.IsNullOrWhiteSpace(line))
            {
                continue;
            }

            JObject message;
            try
            {
                message = JObject.Parse(line);
            }
            catch (JsonException exception)
            {
                WriteError(null, $"Malformed message: {exception.Message}");
                continue;
            }

            if (!string.Equals(message.Value<string>("type"), "REQUEST", StringComparison.OrdinalIgnoreCase)
                || message["request"] is not JObject request)
            {
                continue;
            }

            running.RemoveAll(task => task.IsCompleted);
            running.Add(Task.Run(() => HandleAsync(request)));
        }

        Task.WaitAll(running.ToArray());
    }

    private async Task HandleAsync(JObject request)
    {
        var id = request.Value<string>("id");
        var type = request.Value<string>("type") ?? string.Empty;
        if (!handlers.TryGetValue(type, out var handler))
        {
            WriteError(id, $"No handler for request type '{type}'.");
            return;
        }

        try
        {
            var result = await handler(request["args"]).ConfigureAwait(false);
            WriteMessage(new JObject
            {
                ["type"] = "RESPONSE",
                ["response"] = new JObject { ["id"] = id, ["result"] = result ?? JValue.CreateNull() },
            });
        }
        catch (Exception exception)
        {
            WriteError(id, exception.Message);
        }
    }

    private void Register(string requestType, Func<JToken?, Task<JToken?>> handler) => handlers[requestType] = handler;

    private T Read<T>(JToken? args) =>
        args == null || args.Type == JTokenType.Null ? default! : args.ToObject<T>(serializer)!;

    private JToken? Write<T>(T value) => value == null ? JValue.CreateNull() : JToken.FromObject(value, serializer);

    private void WriteError(string? id, string message) =>
        WriteMessage(new JObject
        {
            ["type"] = "ERROR",
            ["error"] = new JObject { ["id"] = id, ["message"] = message },
        });

    private void WriteMessage(JObject message)
    {
        var line = message.ToString(Formatting.None);
        lock (outputLock)
        {
            output.WriteLine(line);
            output.Flush();
        }
    }
}

/// <summary>
/// Builds the connection over this process's standard input and output.
/// </summary>
public class ConnectionBuilder
{
    public Connection Build() => new(Console.In, Console.Out);
}
