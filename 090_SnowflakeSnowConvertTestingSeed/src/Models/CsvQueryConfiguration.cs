using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Configuration for CSV query mode settings.
/// </summary>
public class CsvQueryConfiguration
{
    /// <summary>
    /// Gets or sets the column name to extract from CSV.
    /// </summary>
    public string? ColumnName { get; set; }

    /// <summary>
    /// Gets or sets the column index to extract from CSV (alternative to ColumnName).
    /// </summary>
    public int? ColumnIndex { get; set; }

    /// <summary>
    /// Gets or sets the log format (Csv or Text).
    /// When not specified, auto-detection is used based on file extension.
    /// </summary>
    public LogFormat? LogFormat { get; set; }

    /// <summary>
    /// Gets or sets the file path to the log file.
    /// </summary>
    public string? FilePath { get; set; }

    /// <summary>
    /// Gets or sets the compiled regex pattern from StatementPattern for extracting SQL from script column.
    /// </summary>
    public Regex? StatementPattern { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to use Format 1 extraction (single field regex).
    /// </summary>
    public bool UseSingleFieldExtraction { get; set; }

    /// <summary>
    /// Creates a CsvQueryConfiguration from SeedOptions if any CSV options are configured.
    /// </summary>
    /// <param name="options">The seed options.</param>
    /// <returns>CsvQueryConfiguration if CSV options are set; otherwise, null.</returns>
    public static CsvQueryConfiguration? FromSeedOptions(SeedOptions options)
    {
        // Check if any CSV options are configured to determine if CSV mode is enabled
        if (string.IsNullOrWhiteSpace(options.ExecutionLogFilePath) &&
            options.CsvQueryColumnName == null &&
            !options.CsvQueryColumnIndex.HasValue &&
            options.LogFormat == null)
        {
            // Null means CSV mode is off: no log path, column name, column index or log format was
            // given.
            return null;
        }

        // StatementPattern and UseSingleFieldExtraction are not set here and keep their defaults.
        return new CsvQueryConfiguration
        {
            ColumnName = options.CsvQueryColumnName,
            ColumnIndex = options.CsvQueryColumnIndex,
            LogFormat = ParseLogFormat(options.LogFormat),
            FilePath = options.ExecutionLogFilePath
        };
    }

    /// <summary>
    /// Unknown format strings map to null rather than throwing, so GetEffectiveLogFormat falls back
    /// to auto-detection.
    /// </summary>
    private static LogFormat? ParseLogFormat(string? logFormat)
    {
        if (string.IsNullOrWhiteSpace(logFormat))
        {
            return null;
        }

        // Matching is case-insensitive; "plaintext" is accepted as an alias for text.
        return logFormat.ToLowerInvariant() switch
        {
            "csv" => Models.LogFormat.Csv,
            "text" or "plaintext" => Models.LogFormat.Text,
            _ => null
        };
    }

    /// <summary>
    /// Determines the effective log format, using auto-detection if not explicitly specified.
    /// </summary>
    /// <returns>The effective log format.</returns>
    public LogFormat GetEffectiveLogFormat()
    {
        // An explicit format always wins over the file extension.
        if (LogFormat.HasValue)
        {
            return LogFormat.Value;
        }

        // Auto-detect based on file extension
        if (string.IsNullOrWhiteSpace(FilePath))
        {
            // With no file path there is no extension to inspect, so text is assumed.
            return Models.LogFormat.Text;
        }

        // Only a ".csv" extension (any case) selects CSV; "log.CSV" gives Csv, "log.txt" or no
        // extension gives Text.
        var extension = Path.GetExtension(FilePath).ToLowerInvariant();
        return extension == ".csv" ? Models.LogFormat.Csv : Models.LogFormat.Text;
    }
}
