/*
 * Reads the ETL elements CSV through the list-reader service and turns each SSIS row into an
 * SsisComponent keyed by file name and full name. Rows with a blank key, a bookkeeping subtype, or
 * a Technology other than Ssis are skipped and counted as excluded. A later row with the same key,
 * compared case-insensitively, replaces the earlier one. A failed read becomes an ASM0004 failure
 * result rather than an exception. Counts are logged, with a separate warning for rows of another
 * technology.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Etl;
using Snowflake.SnowConvert.Assessment.Models.Ssis;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Results;

/// <inheritdoc cref="ISsisElementsCsvLoader"/>
public sealed class SsisElementsCsvLoader : ISsisElementsCsvLoader
{
    // Bookkeeping element kinds that never become components, matched case-insensitively.
    private static readonly HashSet<string> ExcludedSubTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "Path",
        "Package",
        "PrecedenceConstraint",
    };

    private readonly IListReaderService _csvReader;
    private readonly ILogger<SsisElementsCsvLoader> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="SsisElementsCsvLoader"/> class.
    /// </summary>
    /// <param name="csvReader">Service for reading and parsing CSV files.</param>
    /// <param name="logger">Logger instance for diagnostic output.</param>
    public SsisElementsCsvLoader(IListReaderService csvReader, ILogger<SsisElementsCsvLoader> logger)
    {
        ArgumentNullException.ThrowIfNull(csvReader);
        ArgumentNullException.ThrowIfNull(logger);

        _csvReader = csvReader;
        _logger = logger;
    }

    /// <inheritdoc/>
    public Result<SsisElementsLoadResult> Load(string elementsCsvPath)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(elementsCsvPath);

        var readResult = _csvReader.ReadAll<SsisElementsCsvRow>(elementsCsvPath);
        if (!readResult.Ok)
        {
            // When the reader supplies no error, the message falls back to "unknown error".
            return Result<SsisElementsLoadResult>.Failure(
                "ASM0004",
                $"Failed to load ETL Elements CSV: {readResult.Error?.Message ?? "unknown error"}");
        }

        // An Ok result without data is treated as a broken reader contract and throws instead of
        // producing an empty load.
        var rows = readResult.Data
            ?? throw new InvalidOperationException("ReadAll returned Ok but Data is null");

        // Keys compare case-insensitively; a later row with the same (FileName, FullName)
        // replaces an earlier one.
        var dictionary = new Dictionary<(string FileName, string FullName), SsisComponent>(
            new EtlComponentKeyComparer());

        // excluded counts every skipped row. wrongTechnology counts only the subset skipped for
        // technology, which drives the warning below.
        int excluded = 0;
        int wrongTechnology = 0;
        foreach (var row in rows)
        {
            // The checks run in order and each ends with continue, so a row failing several of
            // them is counted only once. Blank keys are checked first.
            if (string.IsNullOrWhiteSpace(row.FileName)
                || string.IsNullOrWhiteSpace(row.FullName))
            {
                excluded++;
                continue;
            }

            if (ExcludedSubTypes.Contains(row.SubType))
            {
                excluded++;
                continue;
            }

            // Filter non-SSIS components from the combined ETL export
            if (!string.Equals(row.Technology, "Ssis", StringComparison.OrdinalIgnoreCase))
            {
                excluded++;
                wrongTechnology++;
                continue;
            }

            // Each component starts with its own empty issue counts.
            var component = new SsisComponent
            {
                FileName = row.FileName,
                FullName = row.FullName,
                Category = row.Category,
                SubType = row.SubType,
                Status = row.Status,
                EntryKind = row.EntryKind,
                CreationName = row.CreationName,
                AdditionalInfo = row.AdditionalInfo,
                IssueCounts = new EtlComponentIssueCounts(),
            };

            // Overwriting by indexer means duplicate rows are neither loaded twice nor counted as
            // excluded. For example, three rows sharing one key give a loaded count of 1 and add 0
            // to excluded.
            dictionary[(row.FileName, row.FullName)] = component;
        }

        _logger.LogInformation(
            "Total components loaded: {Loaded} (excluded: {Excluded})",
            dictionary.Count, excluded);

        if (wrongTechnology > 0)
        {
            _logger.LogWarning(
                "Excluded {Count} rows of {CsvPath} whose Technology is not {Technology}.",
                wrongTechnology, elementsCsvPath, "Ssis");
        }

        // The loaded count reported is the number of distinct keys, not the number of rows read.
        return Result<SsisElementsLoadResult>.Success(
            new SsisElementsLoadResult(dictionary, dictionary.Count, excluded));
    }

    private sealed class EtlComponentKeyComparer
        : IEqualityComparer<(string FileName, string FullName)>
    {
        public bool Equals(
            (string FileName, string FullName) x,
            (string FileName, string FullName) y)
        {
            // Ordinal (culture-agnostic), case-insensitive comparison of both key parts.
            return StringComparer.OrdinalIgnoreCase.Equals(x.FileName, y.FileName)
                && StringComparer.OrdinalIgnoreCase.Equals(x.FullName, y.FullName);
        }

        /// <summary>
        /// Hashes use the same case-insensitive comparer as Equals, so keys differing only in case
        /// land in the same bucket and compare equal.
        /// </summary>
        public int GetHashCode((string FileName, string FullName) obj)
        {
            return HashCode.Combine(
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.FileName),
                StringComparer.OrdinalIgnoreCase.GetHashCode(obj.FullName));
        }
    }
}
