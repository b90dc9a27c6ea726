/*
 * Prints a report's HTML to PDF by running an installed Chromium-family browser headless.
 * CandidatePaths builds an ordered, lazily enumerated list of likely browser locations for the
 * current OS, and ResolveBrowser picks the first one that exists. BuildArguments produces the
 * argument list in the form SystemBrowserProcessRunner.Run takes. Run starts the browser, drains
 * both output pipes, and enforces a timeout by killing the process tree. ExplainSkip,
 * LooksLikeRendererCrash, FormatTimeout, FormatBytes and Tail turn sizes, timeouts and browser
 * error output into readable messages.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Report;

/// <summary>
/// Converts the report HTML to PDF with a headless Chromium-based browser's print engine.
/// No browser is bundled; Chrome, Edge, or Chromium is discovered in standard install
/// locations and on PATH at run time.
/// </summary>
public sealed partial class HeadlessBrowserPdfExporter : IAssessmentReportPdfExporter
{
    /// <summary>
    /// Default bound on a browser print run.
    /// </summary>
    public static readonly TimeSpan DefaultTimeout = TimeSpan.FromMinutes(2);

    /// <summary>
    /// Beyond this size the headless print path is not attempted and the PDF is skipped.
    /// </summary>
    public const long MaxPrintableHtmlBytes = 128L * 1024 * 1024;

    private const string ChromeExe = "chrome.exe";
    private const string EdgeExe = "msedge.exe";
    private const string ChromiumExe = "chromium.exe";

    private readonly IFileSystemService _fileSystem;
    private readonly ILogger _logger;
    private readonly IBrowserProcessRunner _runner;
    /// <summary>
    /// Lazily produced. ResolveBrowser stops at the first match, so later paths are never built.
    /// </summary>
    private readonly IEnumerable<string> _candidates;

    /// <summary>
    /// Reads the OS and environment when this instance is constructed. Later changes to PATH are
    /// not seen.
    /// </summary>
    public HeadlessBrowserPdfExporter(IFileSystemService fileSystem, ILogger<HeadlessBrowserPdfExporter> logger)
        : this(fileSystem, logger, new SystemBrowserProcessRunner(), CandidatePaths())
    {
    }

    internal HeadlessBrowserPdfExporter(
        IFileSystemService fileSystem,
        ILogger logger,
        IBrowserProcessRunner runner,
        IEnumerable<string> candidates)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(runner);
        ArgumentNullException.ThrowIfNull(candidates);
        _fileSystem = fileSystem;
        _logger = logger;
        _runner = runner;
        _candidates = candidates;
    }

    /// <summary>
    /// Blank candidates are skipped without calling exists. The method returns null when nothing
    /// matches, including for an empty list.
    /// </summary>
    internal static string? ResolveBrowser(IEnumerable<string> candidates, Func<string, bool> exists)
    {
        foreach (var candidate in candidates)
        {
            if (!string.IsNullOrWhiteSpace(candidate) && exists(candidate))
            {
                return candidate;
            }
        }
        return null;
    }

    internal static IReadOnlyList<string> BuildArguments(
        string htmlPath,
        string pdfPath,
        string? userDataDir = null)
    {
        // Arguments are passed as argv elements (ProcessStartInfo.ArgumentList), never as one
        // joined command string, so paths with spaces survive without any quoting.
        var fileUrl = new Uri(htmlPath).AbsoluteUri;
        var arguments = new List<string>
        {
            "--headless=new",
            "--disable-gpu",
            "--no-first-run",
            "--no-pdf-header-footer",
            // Give the renderer up to 20 s of virtual time so fonts and stylesheets can load
            // before the page is printed.
            "--virtual-time-budget=20000",
            "--print-to-pdf=" + pdfPath,
            fileUrl,
        };
        if (!string.IsNullOrWhiteSpace(userDataDir))
        {
            // Index 2 places the profile flag after --disable-gpu. The PDF target and the file URL
            // stay last.
            arguments.Insert(2, "--user-data-dir=" + userDataDir);
        }
        return arguments;
    }

    internal static IEnumerable<string> CandidatePaths()
    {
        return BuildCandidatePaths(
            OperatingSystem.IsWindows(),
            OperatingSystem.IsMacOS(),
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles),
            Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
            Environment.GetEnvironmentVariable("PATH"));
    }

    internal static IEnumerable<string> BuildCandidatePaths(
        bool isWindows,
        bool isMacOs,
        string? programFiles,
        string? programFilesX86,
        string? pathEnv)
    {
        // Candidate order is the preference order. On Windows, 64-bit Chrome comes first, then x86
        // Chrome, then Edge, then PATH entries. On macOS, app bundles are checked before PATH.
        // Elsewhere, PATH is checked before the fixed /usr/bin paths.
        if (isWindows)
        {
            yield return Path.Combine(programFiles!, "Google", "Chrome", "Application", ChromeExe);
            yield return Path.Combine(programFilesX86!, "Google", "Chrome", "Application", ChromeExe);
            yield return Path.Combine(programFiles!, "Microsoft", "Edge", "Application", EdgeExe);
            yield return Path.Combine(programFilesX86!, "Microsoft", "Edge", "Application", EdgeExe);
            foreach (var onPath in PathsOnPath(pathEnv, ChromeExe, EdgeExe, ChromiumExe))
            {
                yield return onPath;
            }
            yield break;
        }

        if (isMacOs)
        {
            yield return "/Applications/Google Chrome.app/Contents/MacOS/Google Chrome";
            yield return "/Applications/Microsoft Edge.app/Contents/MacOS/Microsoft Edge";
            yield return "/Applications/Chromium.app/Contents/MacOS/Chromium";
            yield return "/Applications/Google Chrome Canary.app/Contents/MacOS/Google Chrome Canary";
            foreach (var onPath in PathsOnPath(pathEnv, "google-chrome", "chromium", "microsoft-edge"))
            {
                yield return onPath;
            }
            yield break;
        }

        foreach (var onPath in PathsOnPath(pathEnv, "google-chrome", "google-chrome-stable", "chromium", "chromium-browser", "microsoft-edge"))
        {
            yield return onPath;
        }
        yield return "/usr/bin/google-chrome";
        yield return "/usr/bin/google-chrome-stable";
        yield return "/usr/bin/chromium";
        yield return "/usr/bin/chromium-browser";
        yield return "/usr/bin/microsoft-edge";
    }

    private static IEnumerable<string> PathsOnPath(string? pathEnv, params string[] names)
    {
        if (string.IsNullOrWhiteSpace(pathEnv))
        {
            yield break;
        }
        // Directory-major order: with PATH "/a:/b", names are tried as /a/google-chrome,
        // /a/chromium, ..., then /b/google-chrome. So any browser in an earlier directory beats
        // Chrome in a later one. RemoveEmptyEntries drops empty segments such as "::".
        foreach (var directory in pathEnv.Split(Path.PathSeparator, StringSplitOptions.RemoveEmptyEntries))
        {
            foreach (var name in names)
            {
                yield return Path.Combine(directory, name);
            }
        }
    }

    internal static string? ExplainSkip(long htmlBytes, bool browserFound)
    {
        // A missing browser is reported before size, even for an oversized report.
        if (!browserFound)
        {
            return "No Chrome, Edge, or Chromium browser was found.";
        }
        // Strictly greater, so a report of exactly 128 MB is still printed.
        if (htmlBytes > MaxPrintableHtmlBytes)
        {
            return $"The HTML report is {FormatBytes(htmlBytes)}, larger than the {FormatBytes(MaxPrintableHtmlBytes)} limit for headless PDF printing.";
        }
        return null;
    }

    /// <summary>
    /// Integer division truncates. For example, 150,000,000 bytes shows as "143 MB".
    /// </summary>
    internal static string FormatBytes(long bytes) => $"{bytes / (1024 * 1024)} MB";

    /// <summary>
    /// True when the browser's error output reports a renderer crash.
    /// </summary>
    internal static bool LooksLikeRendererCrash(string? error)
    {
        if (string.IsNullOrWhiteSpace(error))
        {
            return false;
        }
        // Matching is case-insensitive substring search, so the phrases can appear anywhere in the
        // captured error output.
        return error.Contains("Abnormal renderer termination", StringComparison.OrdinalIgnoreCase)
            || error.Contains("Renderer process crashed", StringComparison.OrdinalIgnoreCase)
            || error.Contains("target crashed", StringComparison.OrdinalIgnoreCase);
    }

    internal static string FormatTimeout(TimeSpan timeout)
    {
        // Whole minutes of at least one use minutes. Two minutes gives "2 minutes", while 90
        // seconds (1.5 minutes) and 30 seconds both fall through to "90 seconds" and "30 seconds".
        return timeout.TotalMinutes >= 1 && timeout.TotalMinutes == Math.Floor(timeout.TotalMinutes)
            ? $"{timeout.TotalMinutes:0} minutes"
            : $"{timeout.TotalSeconds:0} seconds";
    }

    private static string? Tail(string text)
    {
        var trimmed = text.Trim();
        // Keeps the last 500 characters after trimming, where the browser's final error lines
        // usually are.
        return trimmed.Length <= 500 ? trimmed : trimmed[^500..];
    }

    /// <summary>Drives a real browser process: stdout/stderr drained asynchronously, one wait.</summary>
    private sealed class SystemBrowserProcessRunner : IBrowserProcessRunner
    {
        public BrowserProcessResult Run(string executable, IReadOnlyList<string> arguments, TimeSpan timeout)
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = executable,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true,
            };
            // Each argument goes in as its own ArgumentList entry, so no quoting or escaping is
            // applied.
            foreach (var argument in arguments)
            {
                startInfo.ArgumentList.Add(argument);
            }

            using var process = Process.Start(startInfo);
            if (process is null)
            {
                return new BrowserProcessResult(null, "Failed to start the browser process.", false);
            }
            // Both pipes are read asynchronously before waiting. Otherwise a browser writing a lot
            // of output could fill a pipe and block, so WaitForExit would not return until the
            // timeout.
            var errorTask = process.StandardError.ReadToEndAsync();
            var outputTask = process.StandardOutput.ReadToEndAsync();
            if (!process.WaitForExit((int)timeout.TotalMilliseconds))
            {
                try
                {
                    // Kills the whole tree so the browser's child processes do not outlive the
                    // timeout.
                    process.Kill(entireProcessTree: true);
                }
                catch (Exception)
                {
                    // Already exited between the wait and the kill.
                }
                // A short bounded wait after the kill. The result has no exit code, the true flag
                // marks the timeout, and stderr is whatever was read before the pipe closed.
                process.WaitForExit(2000);
                return new BrowserProcessResult(null, ReadPipe(errorTask), true);
            }
            // This unbounded wait follows a timed wait that already succeeded. It lets exit
            // handling finish before ExitCode is read.
            process.WaitForExit();
            // Drain stdout too, so the pipe cannot block.
            ReadPipe(outputTask);
            return new BrowserProcessResult(process.ExitCode, ReadPipe(errorTask), false);
        }

        private static string ReadPipe(Task<string> pipe)
        {
            try
            {
                return pipe.GetAwaiter().GetResult();
            }
            catch (Exception)
            {
                // A failed read yields empty text instead of failing the run.
                return string.Empty;
            }
        }
    }
}
