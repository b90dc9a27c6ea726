using System.IO.Abstractions;
using System.Text;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// The log of one arrangement run. It keeps the <see cref="Lines"/> in memory, each stamped with the
/// local time and level, and forwards each entry to the provided <see cref="ILogger"/>.
/// </summary>
/// <remarks>
/// The in-memory list is not guarded; calls must not be made from several threads at once.
/// </remarks>
public sealed class TSqlArrangeLog(ILogger logger, TimeProvider timeProvider)
{
    public IReadOnlyList<string> Lines => lines;

    public void Log(LogLevel level, string message)
    {
        ArgumentNullException.ThrowIfNull(message);
        // The message goes through a template placeholder, so braces in it are never read as
        // format holes.
        logger.Log(level, "{Message}", message);
        // Each entry goes to the logger first and is then kept in memory.
        Keep(level, message);
    }

    public void Log(LogLevel level, Exception exception, string message)
    {
        ArgumentNullException.ThrowIfNull(exception);
        ArgumentNullException.ThrowIfNull(message);
        logger.Log(level, exception, "{Message}", message);
        Keep(level, message);
    }

    public void Log(IEnumerable<TSqlLogEntry> entries)
    {
        ArgumentNullException.ThrowIfNull(entries);

        foreach (var entry in entries)
        {
            // Each entry is stamped with the time it is forwarded, not the time it was made.
            Log(entry.Level, entry.Message);
        }
    }

    /// <summary>
    /// Writes the kept lines, each followed by <paramref name="newLine"/>, to a file as UTF-8 without a
    /// byte order mark.
    /// </summary>
    public void WriteTo(IFileSystem fileSystem, string file, string newLine)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);

        var builder = new StringBuilder();

        // Each line is followed by newLine, including the last, so an empty log writes an empty
        // file.
        foreach (var line in lines)
        {
            builder.Append(line);
            builder.Append(newLine);
        }

        // Any existing file is overwritten.
        fileSystem.File.WriteAllText(file, builder.ToString(), new UTF8Encoding(false));
    }

    private void Keep(LogLevel level, string message)
    {
        // The stamp uses the local time of the injected TimeProvider and the invariant culture, so
        // a fake provider makes the output repeatable, for example "[2024-01-02 03:04:05] Warning:
        // ...".
        var timestamp = timeProvider.GetLocalNow()
            .ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        lines.Add($"[{timestamp}] {level}: {message}");
    }

    private readonly ILogger logger = logger ?? throw new ArgumentNullException(nameof(logger));
    private readonly TimeProvider timeProvider = timeProvider ?? throw new ArgumentNullException(nameof(timeProvider));
    private readonly List<string> lines = [];
}
