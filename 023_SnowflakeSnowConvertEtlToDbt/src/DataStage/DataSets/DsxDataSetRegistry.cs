using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.DataSets;

/// <summary>
/// Cross-job registry of <c>.ds</c> writers, keyed by the reader-identity key.
///
/// Every entry is a convertible write pin resolved through its Partner, plus its
/// declared column names for source-schema resolution. Writers of the same identity
/// are ordered by job identifier, then stage identifier; the first of them owns the
/// identity and any other writer is a non-owning one.
/// </summary>
public class DsxDataSetRegistry
{
    /// <summary>Registry identity -> qualifying writers in owner order.</summary>
    private readonly Dictionary<string, List<DsxDataSetWriter>> writersByIdentity;

    private DsxDataSetRegistry(Dictionary<string, List<DsxDataSetWriter>> writersByIdentity)
    {
        this.writersByIdentity = writersByIdentity;
    }

    /// <summary>The registry of a conversion without DataSet writers.</summary>
    public static DsxDataSetRegistry Empty { get; } = new(
        new Dictionary<string, List<DsxDataSetWriter>>(StringComparer.Ordinal));

    /// <summary>Indexes every convertible write pin of the loaded jobs.</summary>
    /// <param name="jobs">The loaded jobs (any subset of the conversion scope).</param>
    /// <param name="parameterSets">The loaded parameter sets, for <c>#Param#</c> segments.</param>
    public static DsxDataSetRegistry Build(
        IEnumerable<DsxJob> jobs,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets)
    {
        // Identities are compared ordinally, so paths differing only in case are kept as separate
        // datasets.
        var byIdentity = new Dictionary<string, List<DsxDataSetWriter>>(StringComparer.Ordinal);
        foreach (var job in jobs)
        {
            var jobId = job.Property("Identifier") ?? "NO_NAME";
            var records = job.Content.OfType<DsxRecord>().ToList();
            foreach (var stage in records)
            {
                if (!IsDataSetWriteStage(stage))
                {
                    continue;
                }
                // A write stage whose InputPins lists zero or several pins is skipped, since
                // FindPin resolves exactly one.
                var pin = FindPin(records, stage.Property("InputPins"));
                // The cast picks the collection overloads, which look up the partner by scanning
                // Identifier rather than using dictionary keys.
                if (pin is null || !DsxDataSetPinProperties.IsConvertibleWritePin(pin, (IReadOnlyCollection<DsxRecord>)records))
                {
                    continue;
                }
                var identity = DsxDataSetPath.BuildIdentity(DsxDataSetPinProperties.ReadDataSetPath(pin), job, parameterSets);
                // An empty identity cannot be looked up, since FindWriter rejects it, so such
                // writers are left out of the registry.
                if (identity.Length == 0)
                {
                    continue;
                }
                var writer = new DsxDataSetWriter(
                    jobId,
                    stage.Property("Identifier") ?? "NO_NAME",
                    DsxStagingModelNames.Sanitize(stage.Property("Name") ?? "NO_NAME"),
                    DsxDataSetPinProperties.ReadColumnNames(pin, records));
                if (!byIdentity.TryGetValue(identity, out var writers))
                {
                    writers = new List<DsxDataSetWriter>();
                    byIdentity[identity] = writers;
                }
                writers.Add(writer);
            }
        }
        // Sorting after all jobs are gathered makes the owner independent of the order in which
        // jobs were passed in.
        foreach (var writers in byIdentity.Values)
        {
            writers.Sort(CompareWriters);
        }
        return new DsxDataSetRegistry(byIdentity);
    }

    /// <summary>
    /// The writer owning an identity, or null when no job writes it. Exactly one
    /// writer is returned even when several stages write the identity.
    /// </summary>
    public DsxDataSetWriter? FindWriter(string identity)
    {
        // Every stored list holds at least one writer, because lists are created only just before
        // an add, so taking index zero is safe.
        if (identity.Length == 0 || !writersByIdentity.TryGetValue(identity, out var writers))
        {
            return null;
        }
        return writers[0];
    }

    /// <summary>
    /// True when the identity is unwritten or its owning writer is the given stage.
    /// </summary>
    public bool OwnsRelation(string identity, string jobIdentifier, string stageIdentifier)
    {
        var writer = FindWriter(identity);
        if (writer is null)
        {
            // An unwritten identity counts as owned by any caller, so stages still convert when no
            // registered writer exists.
            return true;
        }
        return string.Equals(writer.JobIdentifier, jobIdentifier, StringComparison.Ordinal)
            && string.Equals(writer.StageIdentifier, stageIdentifier, StringComparison.Ordinal);
    }

    private static int CompareWriters(DsxDataSetWriter left, DsxDataSetWriter right)
    {
        // Ordinal comparison of job identifier then stage identifier, for example job "A" stage
        // "S2" before job "B" stage "S1", decides which writer owns the identity.
        int byJob = string.CompareOrdinal(left.JobIdentifier, right.JobIdentifier);
        if (byJob != 0)
        {
            return byJob;
        }
        return string.CompareOrdinal(left.StageIdentifier, right.StageIdentifier);
    }

    /// <summary>A DataSet stage with input pins and no output pins.</summary>
    private static bool IsDataSetWriteStage(DsxRecord stage)
    {
        if (!DsxDataSetPinProperties.IsDataSetStage(stage))
        {
            return false;
        }
        // A stage with any output pin is treated as a reader or pass-through, not a writer, even
        // when it also has inputs.
        return !string.IsNullOrEmpty(stage.Property("InputPins"))
            && string.IsNullOrEmpty(stage.Property("OutputPins"));
    }

    /// <returns>
    /// The record identified by the single listed pin identifier, or null when the
    /// pins list is empty or names more than one pin.
    /// </returns>
    private static DsxRecord? FindPin(IReadOnlyCollection<DsxRecord> records, string? pinsProperty)
    {
        // Empty segments are dropped, so "P1|" still names a single pin.
        var pinIdentifiers = pinsProperty?.Split('|', StringSplitOptions.RemoveEmptyEntries) ?? Array.Empty<string>();
        if (pinIdentifiers.Length != 1)
        {
            return null;
        }
        return records.FirstOrDefault(record =>
            string.Equals(record.Property("Identifier"), pinIdentifiers[0], StringComparison.Ordinal));
    }
}
