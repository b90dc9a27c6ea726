/*
 * Keeps, for each package file path, a map from executable ref id to the conversion record emitted
 * for it, with both levels matched case-insensitively. Record replaces whatever was stored for a
 * ref id, while MergeOrchestrationTarget keeps the record already there and only folds the
 * incoming issues into it. Get and GetAllForPackage read the records back. Empty keys and null
 * records are ignored on write, and reads with empty keys come back empty.
 */
using System.ComponentModel.Composition;
using System.Collections.Concurrent;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Captures the output of SSIS executable conversion so callers
/// can later reference the actual emitted artifacts.
/// </summary>
[Export(typeof(ISsisExecutableOutputTracker))]
public class SsisExecutableOutputTracker : ISsisExecutableOutputTracker
{
    // Records keyed per package path, then per executable refId.
    private readonly ConcurrentDictionary<string, ConcurrentDictionary<string, SsisExecutableConversionRecord>> records =
        new(StringComparer.OrdinalIgnoreCase);

    /// <inheritdoc />
    public void Record(string packageFilePath, string executableRefId, SsisExecutableConversionRecord record)
    {
        // A blank path or ref id, or a null record, is dropped without error, so a later Get for
        // it returns null.
        if (string.IsNullOrEmpty(packageFilePath) || string.IsNullOrEmpty(executableRefId) || record == null)
            return;

        var packageRecords = records.GetOrAdd(
            packageFilePath,
            static _ => new ConcurrentDictionary<string, SsisExecutableConversionRecord>(StringComparer.OrdinalIgnoreCase));
        // Indexer assignment means the last Record call for a ref id wins over any earlier or
        // merged record.
        packageRecords[executableRefId] = record;
    }

    /// <inheritdoc />
    public void MergeOrchestrationTarget(
        string packageFilePath,
        string executableRefId,
        SsisExecutableConversionRecord record)
    {
        if (string.IsNullOrEmpty(packageFilePath) || string.IsNullOrEmpty(executableRefId) || record == null)
            return;

        var packageRecords = records.GetOrAdd(
            packageFilePath,
            static _ => new ConcurrentDictionary<string, SsisExecutableConversionRecord>(StringComparer.OrdinalIgnoreCase));
        // With no record stored, the incoming one is added as is; otherwise the existing target
        // format, path and model name stay and only Issues is replaced by the pooled list.
        packageRecords.AddOrUpdate(
            executableRefId,
            record,
            (_, existing) => existing with { Issues = UnionIssues(existing.Issues, record.Issues) });
    }

    // Pools the issues of both records, summing the counts per issue code.
    private static IReadOnlyList<SsisExecutableIssue> UnionIssues(
        IReadOnlyList<SsisExecutableIssue> existing,
        IReadOnlyList<SsisExecutableIssue> incoming)
    {
        // Null or empty incoming issues return the existing list instance unchanged, and the next
        // check does the same the other way round.
        if (incoming is not { Count: > 0 })
            return existing;
        if (existing is not { Count: > 0 })
            return incoming;

        // Codes match case-sensitively and severity comes from the first occurrence, which is the
        // existing record's. Example: existing [A, Warning, 2] plus incoming [A, Error, 1] and [B,
        // Error, 3] gives [A, Warning, 3] and [B, Error, 3].
        return existing.Concat(incoming)
            .GroupBy(issue => issue.Code, StringComparer.Ordinal)
            .Select(group => new SsisExecutableIssue(group.Key, group.First().Severity, group.Sum(issue => issue.Count)))
            .ToList();
    }

    /// <inheritdoc />
    public SsisExecutableConversionRecord? Get(string packageFilePath, string executableRefId)
    {
        if (string.IsNullOrEmpty(packageFilePath) || string.IsNullOrEmpty(executableRefId))
            return null;

        if (!records.TryGetValue(packageFilePath, out var packageRecords))
            return null;

        return packageRecords.TryGetValue(executableRefId, out var record) ? record : null;
    }

    /// <inheritdoc />
    public IReadOnlyDictionary<string, SsisExecutableConversionRecord> GetAllForPackage(string packageFilePath)
    {
        // An unknown or blank package yields an empty dictionary, never null.
        if (string.IsNullOrEmpty(packageFilePath) || !records.TryGetValue(packageFilePath, out var packageRecords))
            return new Dictionary<string, SsisExecutableConversionRecord>();

        // The copy is a snapshot, and it uses the default comparer, so lookups on it are
        // case-sensitive, unlike the stored map.
        return new Dictionary<string, SsisExecutableConversionRecord>(packageRecords);
    }
}
