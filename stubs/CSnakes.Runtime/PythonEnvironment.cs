// Replaces part of the CSnakes.Runtime package (not served by any registry): starting the embedded
// interpreter (through pythonnet), preparing the virtual environment and requirements, and
// shutting the interpreter down again.
using System.Diagnostics;
using System.Runtime.InteropServices;
using CSnakes.Runtime.Locators;
using Microsoft.Extensions.Logging;
using Python.Runtime;
using PythonRuntime = Python.Runtime.Runtime;

namespace CSnakes.Runtime;

/// <summary>
/// The process-wide embedded interpreter. CPython can be started once per process, so a second
/// request with the same settings gets the running environment and one with other settings fails.
/// </summary>
internal sealed class PythonEnvironment : IPythonEnvironment
{
    private static readonly object Sync = new();
    private static PythonEnvironment? current;

    private readonly PythonEnvironmentOptions options;
    private readonly ManualResetEventSlim shutdownRequested = new(false);
    private readonly Thread ownerThread;
    private bool disposed;

    private PythonEnvironment(PythonEnvironmentOptions options, ILogger<IPythonEnvironment>? logger, Thread ownerThread)
    {
        this.options = options;
        this.ownerThread = ownerThread;
        Logger = logger;
    }

    public ILogger<IPythonEnvironment>? Logger { get; }

    /// <summary>True while an environment is started and not disposed.</summary>
    internal static bool IsRunning
    {
        get
        {
            lock (Sync)
            {
                return current is { disposed: false };
            }
        }
    }

    internal static PythonEnvironment GetOrCreate(PythonEnvironmentOptions options, ILogger<IPythonEnvironment>? logger)
    {
        lock (Sync)
        {
            if (current is { disposed: false })
            {
                if (current.options.Home == options.Home
                    && current.options.VirtualEnvironmentPath == options.VirtualEnvironmentPath)
                {
                    return current;
                }

                throw new InvalidOperationException(
                    "A Python environment with other settings is already running in this process; " +
                    "CPython can only be started once per process.");
            }

            var location = Locate(options, logger);
            if (location.Version < PythonEngine.MinSupportedVersion || location.Version > PythonEngine.MaxSupportedVersion)
            {
                throw new InvalidOperationException(
                    $"Python {location.Version} at '{location.Prefix}' is not supported; the embedding runtime supports " +
                    $"Python {PythonEngine.MinSupportedVersion} to {PythonEngine.MaxSupportedVersion}.");
            }

            string? sitePackages = null;
            var pipPython = location.PythonBinaryPath;
            if (options.VirtualEnvironmentPath is { } venvPath)
            {
                EnsureVirtualEnvironment(venvPath, options.EnsureVirtualEnvironment, location, logger);
                sitePackages = VirtualEnvironmentSitePackages(venvPath, location.Version);
                pipPython = FindVirtualEnvironmentPython(venvPath) ?? pipPython;
            }

            if (options.RequirementsPath is not null)
            {
                InstallRequirements(pipPython, options.Home ?? Directory.GetCurrentDirectory(), options.RequirementsPath, logger);
            }

            current = Start(options, location, sitePackages, logger);
            return current;
        }
    }

    private static PythonLocation Locate(PythonEnvironmentOptions options, ILogger? logger)
    {
        foreach (var locator in options.Locators)
        {
            var location = locator.Locate(logger);
            if (location is not null)
            {
                logger?.LogDebug(
                    "Using Python {Version} at {Prefix} (library {Library}).", location.Version, location.Prefix, location.LibPythonPath);
                return location;
            }
        }

        throw new InvalidOperationException(
            "No Python installation was configured or found: add FromRedistributable or FromEnvironmentVariable " +
            "to the Python environment builder.");
    }

    private static PythonEnvironment Start(
        PythonEnvironmentOptions options, PythonLocation location, string? sitePackages, ILogger<IPythonEnvironment>? logger)
    {
        PythonEnvironment? environment = null;
        Exception? startFailure = null;
        using var started = new ManualResetEventSlim(false);

        // pythonnet requires the thread that released the GIL after start-up to take it back
        // before shutting down, so one dedicated thread owns both ends of the interpreter's life.
        var ownerThread = new Thread(() =>
        {
            nint threadState;
            try
            {
                PythonRuntime.PythonDLL = location.LibPythonPath;
                PythonEngine.PythonHome = location.Prefix == location.ExecPrefix
                    ? location.Prefix
                    : location.Prefix + Path.PathSeparator + location.ExecPrefix;
                PythonEngine.Initialize();
                ConfigureSearchPath(options.Home, sitePackages);
                threadState = PythonEngine.BeginAllowThreads();
            }
            catch (Exception ex)
            {
                startFailure = ex;
                started.Set();
                return;
            }

            started.Set();
            environment!.shutdownRequested.Wait();
            PythonEngine.EndAllowThreads(threadState);
            PythonEngine.Shutdown();
        })
        {
            IsBackground = true,
            Name = "Python interpreter",
        };

        environment = new PythonEnvironment(options, logger, ownerThread);
        ownerThread.Start();
        started.Wait();
        if (startFailure is not null)
        {
            throw new InvalidOperationException(
                $"Python {location.Version} at '{location.Prefix}' could not be started: {startFailure.Message}", startFailure);
        }

        return environment;
    }

    /// <summary>
    /// Puts the module folder first on sys.path and the virtual environment's site-packages right
    /// after it (processing its .pth files), so both win over the base installation's packages.
    /// </summary>
    private static void ConfigureSearchPath(string? home, string? sitePackages)
    {
        using (Py.GIL())
        {
            using var sys = Py.Import("sys");
            using var path = sys.GetAttr("path");
            var position = 0;
            if (!string.IsNullOrEmpty(home))
            {
                using var index = new PyInt(position++);
                using var entry = new PyString(Path.GetFullPath(home));
                path.InvokeMethod("insert", index, entry).Dispose();
            }

            if (sitePackages is not null)
            {
                using var index = new PyInt(position);
                using var entry = new PyString(sitePackages);
                path.InvokeMethod("insert", index, entry).Dispose();
                using var site = Py.Import("site");
                site.InvokeMethod("addsitedir", entry).Dispose();
            }
        }
    }

    private static void EnsureVirtualEnvironment(string venvPath, bool create, PythonLocation location, ILogger? logger)
    {
        if (Directory.Exists(venvPath))
        {
            return;
        }

        if (!create)
        {
            throw new DirectoryNotFoundException($"The Python virtual environment '{venvPath}' does not exist.");
        }

        logger?.LogInformation("Creating the Python virtual environment at {VenvPath}.", venvPath);
        // The original downloads its own CPython; this one uses an installed Python, so the venv sees
        // the packages installed with it (a requirement already there needs no download).
        RunPython(location.PythonBinaryPath, null, logger, "-m", "venv", "--system-site-packages", venvPath);
    }

    private static string VirtualEnvironmentSitePackages(string venvPath, Version version)
    {
        var sitePackages = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? Path.Combine(venvPath, "Lib", "site-packages")
            : Path.Combine(venvPath, "lib", $"python{version.Major}.{version.Minor}", "site-packages");
        if (!Directory.Exists(sitePackages))
        {
            throw new InvalidOperationException(
                $"The virtual environment '{venvPath}' has no '{sitePackages}'; it was made by another Python " +
                $"than the {version.Major}.{version.Minor} in use. Delete it so that it is created again.");
        }

        return Path.GetFullPath(sitePackages);
    }

    private static string? FindVirtualEnvironmentPython(string venvPath)
    {
        var candidates = RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
            ? new[] { Path.Combine(venvPath, "Scripts", "python.exe") }
            : new[] { Path.Combine(venvPath, "bin", "python3"), Path.Combine(venvPath, "bin", "python") };
        return candidates.FirstOrDefault(File.Exists);
    }

    private static void InstallRequirements(string python, string home, string requirementsPath, ILogger? logger)
    {
        var fullPath = Path.GetFullPath(Path.Combine(home, requirementsPath));
        if (!File.Exists(fullPath))
        {
            logger?.LogWarning("Requirements file {RequirementsPath} was not found; no packages installed.", fullPath);
            return;
        }

        logger?.LogInformation("Installing Python packages from {RequirementsPath}.", fullPath);
        RunPython(python, home, logger, "-m", "pip", "install", "-r", fullPath, "--disable-pip-version-check");
    }

    private static void RunPython(string python, string? workingDirectory, ILogger? logger, params string[] arguments)
    {
        var startInfo = new ProcessStartInfo(python)
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        if (workingDirectory is not null)
        {
            startInfo.WorkingDirectory = workingDirectory;
        }

        foreach (var argument in arguments)
        {
            startInfo.ArgumentList.Add(argument);
        }

        using var process = Process.Start(startInfo)
            ?? throw new InvalidOperationException($"'{python}' could not be started.");
        var stdout = process.StandardOutput.ReadToEndAsync();
        var stderr = process.StandardError.ReadToEndAsync();
        process.WaitForExit();
        logger?.LogDebug("{Python} {Arguments}: {Output}", python, string.Join(' ', arguments), stdout.Result);
        if (process.ExitCode != 0)
        {
            throw new InvalidOperationException(
                $"'{python} {string.Join(' ', arguments)}' failed with exit code {process.ExitCode}: {stderr.Result.Trim()}");
        }
    }

    /// <summary>Shuts the interpreter down. Python objects still held become unusable.</summary>
    public void Dispose()
    {
        lock (Sync)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            if (ReferenceEquals(current, this))
            {
                current = null;
            }
        }

        shutdownRequested.Set();
        // A thread still running Python code holds the GIL; don't wait for it forever (the owner
        // thread is a background thread, so it never keeps the process alive).
        if (!ownerThread.Join(TimeSpan.FromSeconds(10)))
        {
            Logger?.LogWarning("The Python interpreter did not shut down within 10 seconds; leaving it to process exit.");
        }
    }
}
