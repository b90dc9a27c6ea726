using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace SnowflakeStandIn.Tests;

/// <summary>
/// A throw-away PostgreSQL cluster for the stand-in to keep its data in: initdb in a temp folder, started with
/// pg_ctl on a free port of this machine (trust sign-in), stopped and removed at the end. PostgreSQL refuses to
/// run as root, so as root it runs as the postgres user.
/// </summary>
public sealed class LocalPostgres : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("sf-standin-pg-").FullName;
    private readonly bool asPostgresUser = Environment.UserName == "root";

    public LocalPostgres()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        if (asPostgresUser)
        {
            Run("chown", "postgres", folder);
        }

        Tool("initdb", "-D", Data, "-U", "postgres", "--auth=trust", "-E", "UTF8");
        Tool("pg_ctl", "-D", Data, "-l", Path.Combine(folder, "log"), "-w",
            "-o", $"-p {Port} -k {folder} -c listen_addresses=localhost", "start");
    }

    public int Port { get; }

    private string Data => Path.Combine(folder, "data");

    public void Dispose()
    {
        Tool("pg_ctl", "-D", Data, "-m", "immediate", "-w", "stop");
        Directory.Delete(folder, recursive: true);
    }

    private void Tool(string name, params string[] arguments) =>
        Run(asPostgresUser ? "runuser" : name, asPostgresUser ? ["-u", "postgres", "--", name, .. arguments] : arguments);

    private static void Run(string program, params string[] arguments)
    {
        var start = new ProcessStartInfo(program) { RedirectStandardOutput = true, RedirectStandardError = true };
        arguments.ToList().ForEach(start.ArgumentList.Add);
        using var process = Process.Start(start)!;
        var output = process.StandardOutput.ReadToEndAsync();
        var error = process.StandardError.ReadToEnd();
        process.WaitForExit();
        if (process.ExitCode != 0)
        {
            throw new InvalidOperationException($"{program} {string.Join(' ', arguments)} failed: {output.Result}{error}");
        }
    }
}
