/*
 * Runs the Cortex CLI as a child process so that it carries out a skill-file workflow. The
 * constructor finds the cortex executable on PATH and picks either a file logger or a null logger.
 * ExecuteAsync puts the context builder's output into the prompt, builds the argument list with
 * BuildCommand and passes it to RunProcessAsync. That method sends stdout lines to the info log
 * and stderr lines to the error log, and it reports success as a zero exit code, with any
 * exception logged and turned into false.
 */
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Snow.Common.AI;

public class CoCoCliApi
{
    private const string Prompt = "Start fresh - do not check memory. Read the skill file {0} and execute its workflow immediately.";

    private readonly string cortexPath;
    private readonly IAiContextBuilder aiContextBuilder;
    private readonly string connection;
    private readonly string workDir;
    private readonly string defaultModel;
    private readonly string skillsFile;
    private readonly bool autoApprove;
    private readonly global::Miberia.Common.Utils.LoggerUtils.ILogger logger;

    /// <summary>
    /// The CLI's output is logged to a file in <paramref name="logsPath"/> (nowhere without one); the CLI must be
    /// installed.
    /// </summary>
    public CoCoCliApi(IAiContextBuilder aiContextBuilder, string connection, string workDir, string defaultModel, bool autoApprove, string logsPath)
    {
        // Throws InvalidOperationException when no cortex executable is found on PATH, so an
        // instance cannot be created without the CLI.
        cortexPath = CheckCortexInstalled();
        this.aiContextBuilder = aiContextBuilder;
        this.connection = connection;
        this.workDir = workDir;
        this.defaultModel = defaultModel;
        this.autoApprove = autoApprove;
        // A null or empty logsPath selects NullLogger; otherwise output goes to
        // AiTransformation.log inside that directory.
        logger = string.IsNullOrEmpty(logsPath)
            ? new NullLogger()
            : new Logger(Path.Combine(logsPath, "AiTransformation.log"));
    }

    private static string CheckCortexInstalled()
    {
        var cortexExe = FindExecutable("cortex");
        if (string.IsNullOrEmpty(cortexExe))
        {
            throw new InvalidOperationException($"""
                                                 Cortex CLI not found. Please install it first.
                                                 Visit: https://docs.snowflake.com/en/user-guide/snowflake-cortex/cortex-cli
                                                 """);
        }

        return cortexExe;
    }

    public async Task<bool> ExecuteAsync(CancellationToken cancellationToken = default)
    {
        // The builder's result replaces {0} in Prompt, so the CLI reads it as the skill file to
        // execute.
        var prompt = string.Format(Prompt, aiContextBuilder.Build());
        var cmd = BuildCommand(prompt);
        return await RunProcessAsync(cmd,logger, cancellationToken);
    }

    private static async Task<bool> RunProcessAsync(List<string> cmd, global::Miberia.Common.Utils.LoggerUtils.ILogger logger, CancellationToken cancellationToken)
    {
        try
        {
            using var process = new System.Diagnostics.Process();
            // The arguments are escaped and joined into one string because Arguments takes a
            // single command line; redirection requires UseShellExecute to be false.
            process.StartInfo = new System.Diagnostics.ProcessStartInfo
            {
                FileName = cmd[0],
                Arguments = string.Join(" ", cmd.Skip(1).Select(EscapeArgument)),
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            process.Start();
            // Both streams are read concurrently before the exit wait, since draining one after
            // the other could stall if the child fills the other pipe.
            var readStdOut = ReadStreamAsync(process.StandardOutput, logger, false, cancellationToken);
            var readStdErr = ReadStreamAsync(process.StandardError, logger, true, cancellationToken);
            await Task.WhenAll(readStdOut, readStdErr);
            // A cancelled token makes this throw, and the catch below turns that into false.
            await process.WaitForExitAsync(cancellationToken);

            return process.ExitCode == 0;
        }
        catch (Exception ex)
        {
            logger?.LogError($"Cortex CLI process failed: {ex}");
            return false;
        }
    }

    /// <summary>
    /// Finds an executable in the system PATH
    /// </summary>
    /// <param name="name">The name of the executable to find</param>
    /// <returns>The full path to the executable, or null if not found</returns>
    private static string? FindExecutable(string name)
    {
        var pathEnv = Environment.GetEnvironmentVariable("PATH");
        if (string.IsNullOrEmpty(pathEnv)) return null;

        // The empty extension comes first, so a bare file named cortex in a directory wins over
        // its .exe, .cmd or .bat forms in that directory.
        List<string> extensions = [string.Empty];
        if (OperatingSystem.IsWindows())
            extensions.AddRange([".exe", ".cmd", ".bat"]);

        // PATH directories are searched in order, and FirstOrDefault yields null when no candidate
        // file exists.
        return pathEnv.Split(Path.PathSeparator)
            .SelectMany(path => extensions.Select(ext => Path.Combine(path, name + ext)))
            .FirstOrDefault(File.Exists);
    }

    private static async Task ReadStreamAsync(StreamReader reader, global::Miberia.Common.Utils.LoggerUtils.ILogger logger, bool isError, CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            var line = await reader.ReadLineAsync(cancellationToken);
            // A null line means the child closed the stream.
            if (line == null) break;

            if (isError)
                logger?.LogError(line);
            else
                logger?.LogInfo(line);
        }
    }

    /// <summary>
    /// Escapes shell arguments that contain spaces
    /// </summary>
    private static string EscapeArgument(string arg)
    {
        // An empty argument becomes a pair of quotes so that it still counts as one argument.
        if (string.IsNullOrEmpty(arg)) return "\"\"";
        if (!arg.Any(c => char.IsWhiteSpace(c) || c == '\"')) return arg;
        // For example, say "hi" becomes "say \"hi\"", wrapped in quotes with its inner quotes
        // backslash-escaped.
        return "\"" + arg.Replace("\"", "\\\"") + "\"";
    }
    private List<string> BuildCommand(string? prompt = null)
    {
        // The executable must be element 0, because RunProcessAsync uses cmd[0] as the file name
        // and treats the rest as arguments.
        var cmd = new List<string> { cortexPath };
        if (autoApprove)
            cmd.Add("--dangerously-allow-all-tool-calls");
        if (!string.IsNullOrEmpty(connection))
            cmd.AddRange(["-c", connection]);
        cmd.AddRange(["-w", workDir, "-m", defaultModel]);
        if (!string.IsNullOrEmpty(skillsFile))
            cmd.AddRange(["--skills", skillsFile]);
        // ExecuteAsync always passes a prompt, so this default applies only when BuildCommand is
        // called without one.
        var effectivePrompt = prompt ?? "Execute the workflow from the skill file.";
        cmd.AddRange(["-p", effectivePrompt]);
        return cmd;
    }
}
