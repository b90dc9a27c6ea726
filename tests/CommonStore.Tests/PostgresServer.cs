using System.Diagnostics;

namespace CommonStore.Tests;

/// <summary>
/// A throw-away Postgres server this test run starts itself (initdb + pg_ctl from PATH or the usual
/// install folders), reachable only through a Unix socket in a temporary folder. When the binaries are
/// missing or the server does not start, the tests that need it are skipped.
/// </summary>
public sealed class PostgresServer
{
    private static readonly Lazy<PostgresServer> shared = new(TryStart);

    private readonly string root;
    private readonly string dataDir;
    private readonly string pgCtl;
    private readonly bool asPostgresUser;

    private PostgresServer(string root, string dataDir, string pgCtl, bool asPostgresUser, string connectionString)
    {
        this.root = root;
        this.dataDir = dataDir;
        this.pgCtl = pgCtl;
        this.asPostgresUser = asPostgresUser;
        ConnectionString = connectionString;
    }

    /// <summary>The server of this run (null when none could be started).</summary>
    public static PostgresServer Shared => shared.Value;

    public static string WhyUnavailable { get; private set; }

    public string ConnectionString { get; }

    private static string FindTool(string name)
    {
        var dirs = (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator).ToList();
        if (Directory.Exists("/usr/lib/postgresql"))
            dirs.AddRange(Directory.GetDirectories("/usr/lib/postgresql").OrderByDescending(d => d).Select(d => Path.Combine(d, "bin")));
        return dirs.Select(d => Path.Combine(d, name)).FirstOrDefault(File.Exists);
    }

    private static (int code, string output) Run(string file, bool asPostgresUser, params string[] args)
    {
        var psi = new ProcessStartInfo(asPostgresUser ? "runuser" : file) { RedirectStandardOutput = true, RedirectStandardError = true };
        if (asPostgresUser)
        {
            foreach (var a in new[] { "-u", "postgres", "--", file })
                psi.ArgumentList.Add(a);
        }
        foreach (var a in args)
            psi.ArgumentList.Add(a);
        using var p = Process.Start(psi)!;
        var stdout = p.StandardOutput.ReadToEndAsync();
        var stderr = p.StandardError.ReadToEnd();
        if (!p.WaitForExit(120_000))
        {
            p.Kill(true);
            return (-1, "timeout");
        }
        return (p.ExitCode, stdout.Result + stderr);
    }

    /// <summary>
    /// The server outlives this process (pg_ctl detaches it), and a run may end without the test that
    /// stops it (a filtered run): a detached shell stops it and deletes its folder once this process is gone.
    /// </summary>
    private static void StartWatchdog(string root, string dataDir, string pgCtl, bool asPostgresUser)
    {
        var stop = (asPostgresUser ? "runuser -u postgres -- " : "") + $"'{pgCtl}' -D '{dataDir}' -m fast -w stop";
        var script = $"(while kill -0 {Environment.ProcessId} 2>/dev/null; do sleep 1; done; {stop}; rm -rf '{root}') </dev/null >/dev/null 2>&1 &";
        var psi = new ProcessStartInfo("/bin/sh") { UseShellExecute = false };
        psi.ArgumentList.Add("-c");
        psi.ArgumentList.Add(script);
        using var p = Process.Start(psi)!;
        p.WaitForExit();
    }

    private static PostgresServer TryStart()
    {
        if (!OperatingSystem.IsLinux() && !OperatingSystem.IsMacOS())
        {
            WhyUnavailable = "Postgres is started only on Unix here.";
            return null;
        }
        var initdb = FindTool("initdb");
        var pgCtl = FindTool("pg_ctl");
        if (initdb == null || pgCtl == null)
        {
            WhyUnavailable = "initdb/pg_ctl not found.";
            return null;
        }
        // Postgres refuses to run as root: as root, run it as the postgres user.
        bool asRoot = Environment.UserName == "root";
        if (asRoot && (FindTool("runuser") == null || !File.ReadAllText("/etc/passwd").Contains("\npostgres:")))
        {
            WhyUnavailable = "Running as root without a postgres user to start the server as.";
            return null;
        }
        var root = Path.Combine(Path.GetTempPath(), "commonstore-pg-" + Guid.NewGuid().ToString("N"));
        var dataDir = Path.Combine(root, "data");
        var socketDir = Path.Combine(root, "sock");
        try
        {
            Directory.CreateDirectory(socketDir);
            if (asRoot && Run("chown", false, "-R", "postgres", root).code != 0)
                throw new InvalidOperationException("chown failed");
            var (code, output) = Run(initdb, asRoot, "-D", dataDir, "-U", "postgres", "--auth=trust", "-E", "UTF8", "--no-locale");
            if (code != 0)
                throw new InvalidOperationException("initdb: " + output);
            int port = Random.Shared.Next(20000, 60000);
            (code, output) = Run(pgCtl, asRoot, "-D", dataDir, "-l", Path.Combine(root, "log.txt"), "-w", "-t", "60",
                "-o", $"-c listen_addresses='' -k {socketDir} -p {port}", "start");
            if (code != 0)
                throw new InvalidOperationException("pg_ctl start: " + output);
            StartWatchdog(root, dataDir, pgCtl, asRoot);
            return new PostgresServer(root, dataDir, pgCtl, asRoot,
                $"Host={socketDir};Port={port};Username=postgres;Database=postgres;Pooling=false");
        }
        catch (Exception ex)
        {
            WhyUnavailable = "The Postgres server did not start: " + ex.Message;
            try
            {
                Directory.Delete(root, true);
            }
            catch (IOException)
            {
            }
            return null;
        }
    }

    /// <summary>Stops the server of this run, if one was started.</summary>
    public static void StopShared()
    {
        if (shared.IsValueCreated)
            shared.Value?.Stop();
    }

    private void Stop()
    {
        Run(pgCtl, asPostgresUser, "-D", dataDir, "-m", "fast", "-w", "stop");
        for (int attempt = 0; attempt < 10 && Directory.Exists(root); attempt++)
        {
            try
            {
                Directory.Delete(root, true);
            }
            catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
            {
                Thread.Sleep(200);
            }
        }
    }
}

/// <summary>Stops the Postgres server when the tests that use it are done.</summary>
public sealed class PostgresServerCleanup : IDisposable
{
    public void Dispose() => PostgresServer.StopShared();
}

/// <summary>A fact that is skipped when no Postgres server can be started here.</summary>
public sealed class PostgresFactAttribute : FactAttribute
{
    public PostgresFactAttribute()
    {
        if (PostgresServer.Shared == null)
            Skip = PostgresServer.WhyUnavailable;
    }
}
