using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Assessment.Services.Informatica;

/// <summary>
/// File-naming conventions for the Informatica assessment analysis files.
/// </summary>
internal static partial class InformaticaArtifactFiles
{
    /// <summary>
    /// This glob can also match names the regex rejects; those are filtered out when ordering, not
    /// here.
    /// </summary>
    public const string AnalysisGlob = "informatica_assessment_analysis_*.json";
    private const string TimestampFormat = "yyyyMMdd_HHmmss";

    /// <summary>
    /// The newest analysis in a run folder, or null when there is none.
    /// </summary>
    /// <remarks>
    /// Ordered by the timestamp in the name rather than by the file's last write time,
    /// which copying the file restamps.
    /// </remarks>
    public static string? NewestAnalysis(IFileSystemService fs, string directory, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(fs);
        ArgumentException.ThrowIfNullOrWhiteSpace(directory);
        ArgumentNullException.ThrowIfNull(logger);

        string[] files;
        try
        {
            // A missing folder is a normal "no analysis" case and logs nothing, unlike a listing
            // failure.
            if (!fs.DirectoryExists(directory))
            {
                return null;
            }

            files = fs.GetFiles(directory, AnalysisGlob, SearchOption.TopDirectoryOnly);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // A folder that cannot be listed is treated as holding no analysis, with a warning.
            logger.LogWarning(ex, "Cannot list {Directory}; treating it as holding no Informatica assessment.", directory);
            return null;
        }

        // Files whose names carry no parseable timestamp are skipped. Equal timestamps keep
        // listing order, so the first one listed wins.
        return files
            .Select(path => (Path: path, Timestamp: Timestamp(fs.GetFileName(path))))
            .Where(file => file.Timestamp is not null)
            .OrderByDescending(file => file.Timestamp)
            .Select(file => file.Path)
            .FirstOrDefault();
    }

    private static DateTime? Timestamp(string fileName)
    {
        var match = AnalysisFileName().Match(fileName);
        // The regex alone would accept digit runs like 20241399_256199; the exact parse rejects
        // impossible dates and times, so such names are ignored.
        return match.Success
            && DateTime.TryParseExact(match.Groups[1].Value, TimestampFormat,
                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var timestamp)
            ? timestamp
            : null;
    }

    /// <summary>
    /// Anchored to the whole file name; the captured group is the stamp in the form
    /// yyyyMMdd_HHmmss, e.g. 20240105_093000 for 9:30 on 5 January 2024.
    /// </summary>
    [GeneratedRegex(@"^informatica_assessment_analysis_(\d{8}_\d{6})\.json$")]
    private static partial Regex AnalysisFileName();
}
