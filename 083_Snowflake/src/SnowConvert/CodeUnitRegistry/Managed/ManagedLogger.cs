/*
 * Writes structured log records as JSON lines. Create picks the folder: an explicit folder wins;
 * otherwise the default is the home-based folder, with a projects/<id> subfolder when a project id
 * is given. The constructor checks the process name, creates the folder and fixes LogPath,
 * including the UTC date, once for the life of the logger. Log and IsEnabled share LevelIndex. Log
 * drops records under the minimum level, parses the optional context, then appends one line while
 * holding the instance lock.
 */
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

/// <summary>
/// The structured log of <see cref="ScaiLogger"/>, in managed code (the first commit calls the native
/// library "scai_state" for it; see Interop.Managed.cs). Each record is one JSON line
/// (timestamp, level, process, sessionId, projectId, message, context) appended to
/// <c>&lt;process&gt;-&lt;yyyyMMdd&gt;.log</c> in the log folder: the given one, or
/// <c>~/.scai/logs</c> (<c>~/.scai/logs/projects/&lt;projectId&gt;</c> for a project). Records below
/// "info" are not written.
/// </summary>
internal sealed class ManagedLogger
{
    /// <summary>
    /// A level's severity is its index in this array, from 0 for debug to 3 for error.
    /// </summary>
    private static readonly string[] Levels = ["debug", "info", "warn", "error"];
    private static readonly JsonSerializerOptions LineOptions = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    /// <summary>
    /// Index 1 is "info", so debug records are dropped and everything from info up is written.
    /// </summary>
    private const int MinimumLevel = 1;

    /// <summary>
    /// The lock serializes appends from threads sharing this instance. It does not coordinate other
    /// instances or processes.
    /// </summary>
    private readonly object gate = new();
    private readonly string process;
    private readonly string? projectId;
    private readonly string? sessionId;

    private ManagedLogger(string process, string? projectId, string? sessionId, string logDirectory)
    {
        // The name is checked before any folder is created, so a bad name leaves nothing on disk.
        if (string.IsNullOrWhiteSpace(process))
        {
            throw new RegistryException(ErrorCode.ValidationError, "A logger needs a process name.");
        }
        this.process = process;
        this.projectId = projectId;
        this.sessionId = sessionId;
        try
        {
            // CreateDirectory also succeeds when the folder already exists.
            Directory.CreateDirectory(logDirectory);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            throw new RegistryException(ErrorCode.FileIoError, $"Cannot create the log folder '{logDirectory}': {e.Message}", inner: e);
        }
        // Characters that are invalid in file names are removed, not replaced. For example,
        // "tools/convert" becomes "toolsconvert-<yyyyMMdd>.log".
        var name = string.Concat(process.Split(Path.GetInvalidFileNameChars()));
        LogPath = Path.Combine(logDirectory, $"{name}-{DateTime.UtcNow:yyyyMMdd}.log");
    }

    public string LogPath { get; }

    public static ManagedLogger Create(string process, string? projectId, string? sessionId, string? logDirectory)
    {
        // The project id only shapes the default folder. With an explicit folder, it appears only
        // inside the records.
        var folder = logDirectory;
        if (string.IsNullOrWhiteSpace(folder))
        {
            var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            folder = Path.Combine(home, ".scai", "logs");
            if (!string.IsNullOrWhiteSpace(projectId))
            {
                // The project id is stripped of invalid file-name characters the same way as the
                // process name, so it stays one folder level.
                folder = Path.Combine(folder, "projects", string.Concat(projectId.Split(Path.GetInvalidFileNameChars())));
            }
        }
        return new ManagedLogger(process, projectId, sessionId, folder);
    }

    /// <summary>
    /// Unknown levels give index -1 and so report false rather than failing. "warning" counts as
    /// warn and reports true.
    /// </summary>
    public bool IsEnabled(string? level) => LevelIndex(level) >= MinimumLevel;

    public void Log(string? level, string? message, string? contextJson)
    {
        var index = LevelIndex(level);
        // Only an unrecognised level is an error here; a level that is merely too low is not.
        if (index < 0)
        {
            throw new RegistryException(ErrorCode.ValidationError, $"'{level}' is not a log level (debug, info, warn, error).");
        }
        // This return comes before the context is parsed, so invalid context JSON on a debug
        // record is never reported.
        if (index < MinimumLevel)
        {
            return;
        }
        JsonNode? context = null;
        if (!string.IsNullOrWhiteSpace(contextJson))
        {
            try
            {
                // The text "null" parses to a null node, so the record gets "context": null.
                context = JsonNode.Parse(contextJson);
            }
            catch (JsonException e)
            {
                throw new RegistryException(ErrorCode.JsonError, $"The log context is not valid JSON: {e.Message}", inner: e);
            }
        }
        // A missing session or project id is written as JSON null. A null message is written as an
        // empty string.
        var record = new JsonObject
        {
            ["timestamp"] = DateTimeOffset.UtcNow.ToString("O"),
            ["level"] = Levels[index],
            ["process"] = process,
            ["sessionId"] = sessionId,
            ["projectId"] = projectId,
            ["message"] = message ?? "",
            ["context"] = context,
        };
        lock (gate)
        {
            try
            {
                // ToJsonString writes without indentation, so each record stays on exactly one
                // line.
                File.AppendAllText(LogPath, record.ToJsonString(LineOptions) + Environment.NewLine);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException)
            {
                throw new RegistryException(ErrorCode.FileIoError, $"Cannot write the log '{LogPath}': {e.Message}", inner: e);
            }
        }
    }

    /// <summary>
    /// The level is trimmed and matched without regard to case. For example, " WARN " gives 2,
    /// "Warning" gives 2 through the alias, and "trace" gives -1.
    /// </summary>
    private static int LevelIndex(string? level) =>
        Array.FindIndex(Levels, l => string.Equals(l, level?.Trim(), StringComparison.OrdinalIgnoreCase)) is var i && i >= 0
            ? i
            : string.Equals(level?.Trim(), "warning", StringComparison.OrdinalIgnoreCase) ? 2 : -1;
}
