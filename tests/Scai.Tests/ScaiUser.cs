using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace Scai.Tests;

/// <summary>What one run of scai printed (stdout and stderr, without terminal escapes) and its exit code.</summary>
public sealed record ScaiRun(int ExitCode, string Output)
{
    public override string ToString() => $"exit {ExitCode}\n{Output}";
}

/// <summary>
/// A new user of the built scai on this machine: an own HOME and SNOWFLAKE_HOME and an empty working
/// folder, all under one temp folder, and no network host. <see cref="GoOnline"/> gives the user what
/// a connected user has, through the program's settings, all on this machine: a reachable
/// connectivity probe (SCAI_LICENSING_HEALTH_URL, answered by a listener of this test) and a Snowflake
/// connection in connections.toml whose host is a closed port here, so every connection attempt fails
/// at once.
/// </summary>
public sealed partial class ScaiUser : IDisposable
{
    private static readonly string ScaiExecutable = Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? "scai.exe" : "scai");

    private readonly Dictionary<string, string> settings = new(StringComparer.Ordinal);
    private HttpListener? healthEndpoint;

    public ScaiUser()
    {
        Root = Directory.CreateTempSubdirectory("scai-tests-").FullName;
        Home = Directory.CreateDirectory(Path.Combine(Root, "home")).FullName;
        SnowflakeHome = Directory.CreateDirectory(Path.Combine(Root, "snowflake")).FullName;
        WorkDir = Directory.CreateDirectory(Path.Combine(Root, "work")).FullName;
    }

    public string Root { get; }
    public string Home { get; }
    public string SnowflakeHome { get; }
    public string WorkDir { get; }

    /// <summary>Where scai keeps its own user files (settings, logs, source connections).</summary>
    public string ScaiHome => Path.Combine(SnowflakeHome, "scai");

    /// <summary>Accepts the terms the way a CI user does.</summary>
    public ScaiUser AcceptTermsByEnvironment()
    {
        settings["SCAI_ACCEPT_TERMS"] = "true";
        return this;
    }

    /// <summary>Sets one environment variable of the user's runs (SCAI_SANDBOX_DEV, ...).</summary>
    public ScaiUser WithEnvironment(string name, string value)
    {
        settings[name] = value;
        return this;
    }

    public ScaiUser GoOnline()
    {
        var port = FreePort();
        healthEndpoint = new HttpListener();
        healthEndpoint.Prefixes.Add($"http://127.0.0.1:{port}/");
        healthEndpoint.Start();
        _ = AnswerHealthProbesAsync(healthEndpoint);
        settings["SCAI_LICENSING_HEALTH_URL"] = $"http://127.0.0.1:{port}/";

        // Nothing listens on this port: the connection-host probe and any login fail at once.
        var closedPort = FreePort();
        WriteUserFile(Path.Combine(SnowflakeHome, "connections.toml"), $"""
            [default]
            account = "testacct"
            user = "tester"
            password = "not-a-secret"
            host = "127.0.0.1:{closedPort}"
            port = {closedPort}
            connection_timeout = 3
            """);
        WriteUserFile(Path.Combine(SnowflakeHome, "config.toml"), "default_connection_name = \"default\"\n");
        return this;
    }

    /// <summary>Runs scai in the working folder (or <paramref name="workDir"/>) and waits for it.</summary>
    public ScaiRun Run(params string[] args) => RunIn(WorkDir, args);

    public ScaiRun RunIn(string workDir, params string[] args)
    {
        var start = new ProcessStartInfo(ScaiExecutable)
        {
            WorkingDirectory = workDir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        foreach (var arg in args)
        {
            start.ArgumentList.Add(arg);
        }
        PrepareEnvironment(start.Environment);
        return Execute(start, stdin: null);
    }

    /// <summary>
    /// Runs scai on a pseudo terminal (util-linux <c>script</c>) and types <paramref name="typed"/>,
    /// for the prompts that only a terminal can answer.
    /// </summary>
    public ScaiRun RunOnTerminal(string typed, params string[] args)
    {
        var command = string.Join(' ', new[] { ScaiExecutable }.Concat(args).Select(Quote));
        var start = new ProcessStartInfo("script")
        {
            WorkingDirectory = WorkDir,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        foreach (var arg in new[] { "-qec", command, "/dev/null" })
        {
            start.ArgumentList.Add(arg);
        }
        PrepareEnvironment(start.Environment);
        return Execute(start, typed);
    }

    public static void WriteUserFile(string path, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, text);
        if (!OperatingSystem.IsWindows())
        {
            // The Snowflake CLI files must not be readable by others.
            File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite);
        }
    }

    public void Dispose()
    {
        healthEndpoint?.Close();
        try
        {
            Directory.Delete(Root, recursive: true);
        }
        catch (IOException)
        {
        }
    }

    private void PrepareEnvironment(IDictionary<string, string?> environment)
    {
        // Nothing of the machine's own scai, Snowflake or proxy configuration reaches the run.
        foreach (var key in environment.Keys.ToList())
        {
            if (key.StartsWith("SCAI_", StringComparison.OrdinalIgnoreCase)
                || key.StartsWith("SNOWFLAKE_", StringComparison.OrdinalIgnoreCase)
                || key.StartsWith("XDG_", StringComparison.OrdinalIgnoreCase)
                || key.EndsWith("_PROXY", StringComparison.OrdinalIgnoreCase))
            {
                environment.Remove(key);
            }
        }

        environment["HOME"] = Home;
        environment["USERPROFILE"] = Home;
        environment["SNOWFLAKE_HOME"] = SnowflakeHome;
        environment["COLUMNS"] = "200";
        environment["NO_COLOR"] = "1";
        // The Snowflake driver looks for cloud instance metadata hosts unless told not to.
        environment["SNOWFLAKE_DISABLE_PLATFORM_DETECTION"] = "true";
        foreach (var (key, value) in settings)
        {
            environment[key] = value;
        }
    }

    private static ScaiRun Execute(ProcessStartInfo start, string? stdin)
    {
        using var process = Process.Start(start)!;
        var output = new StringBuilder();
        var outputLock = new object();
        process.OutputDataReceived += (_, e) => { if (e.Data is not null) lock (outputLock) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (_, e) => { if (e.Data is not null) lock (outputLock) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        if (stdin is not null)
        {
            process.StandardInput.Write(stdin);
            process.StandardInput.Flush();
        }
        process.StandardInput.Close();

        if (!process.WaitForExit(TimeSpan.FromMinutes(2)))
        {
            process.Kill(entireProcessTree: true);
            throw new TimeoutException($"scai {string.Join(' ', start.ArgumentList)} did not finish in 2 minutes:\n{output}");
        }
        process.WaitForExit();

        string text;
        lock (outputLock)
        {
            text = output.ToString();
        }
        return new ScaiRun(process.ExitCode, TerminalEscape().Replace(text, string.Empty).Replace("\r", string.Empty));
    }

    private static async Task AnswerHealthProbesAsync(HttpListener listener)
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception e) when (e is HttpListenerException or ObjectDisposedException or InvalidOperationException)
            {
                return;
            }

            var body = "ok"u8.ToArray();
            context.Response.StatusCode = 200;
            context.Response.ContentLength64 = body.Length;
            await context.Response.OutputStream.WriteAsync(body);
            context.Response.Close();
        }
    }

    internal static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private static string Quote(string arg) => "'" + arg.Replace("'", "'\\''") + "'";

    // CSI sequences (colours, cursor) and OSC sequences (hyperlinks).
    [GeneratedRegex(@"\x1B\[[0-?]*[ -/]*[@-~]|\x1B\][^\x07\x1B]*(\x07|\x1B\\)")]
    private static partial Regex TerminalEscape();
}
