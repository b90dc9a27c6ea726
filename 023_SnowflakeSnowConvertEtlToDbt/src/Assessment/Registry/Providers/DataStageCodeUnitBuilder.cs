/*
 * Turns a DataStage job item into a code unit registry entry, either as a source-side record or as
 * a target-side record after conversion. Both paths start from the same full entry. That entry has
 * one part per stage, in the job's stage order, each with a deterministic id from PartIdFactory.
 * The target path then adds the target type and format, the converted file path and the issues
 * from the item's conversion record. Last, it copies per-stage target data onto the parts by
 * pairing parts with stages by position. Shared-container jobs stop early, with conversion marked
 * not applicable and no target.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment.Providers;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry.Providers;

/// <summary>
/// Exported through MEF as an ICodeUnitBuilderProvider, and ProviderKind marks it as the DataStage
/// builder.
/// </summary>
[Export(typeof(ICodeUnitBuilderProvider))]
public sealed class DataStageCodeUnitBuilder : CodeUnitBuilderProvider<DataStageCodeUnitItem>
{
    public override CodeUnitBuilderProviderKind ProviderKind =>
        CodeUnitBuilderProviderKind.DataStage;

    /// <summary>
    /// The source entry is the full entry as built, with every status except Registration set to
    /// Success.
    /// </summary>
    protected override CodeUnit BuildForSource(
        CodeUnitBuildContext context,
        DataStageCodeUnitItem item
    ) => BuildFullEntry(item);

    protected override CodeUnit BuildForTarget(
        CodeUnitBuildContext context,
        DataStageCodeUnitItem item,
        string convertedFilePath,
        bool includeSource
    )
    {
        var entry = BuildFullEntry(item);
        // Shared containers keep the full source entry but get no Target, converted file or
        // issues; only the conversion status is replaced.
        if (item.Job.Kind == DataStageJobKind.SharedContainer)
        {
            entry.CodeStatus.Conversion = new Conversion
            {
                Status = OperationStatus.NotApplicable,
            };
            return entry;
        }

        var record = item.Record;
        // Format stays null when the item has no conversion record, and ObjectType uses the same
        // kind mapping as the source side, so a Sequence job targets a Sequence.
        entry.Target = new Target { ObjectType = ObjectTypeOf(item.Job.Kind), Format = record?.TargetFormat };
        // The ??= guards keep the source file entry that BuildFullEntry set, while still
        // tolerating a null Files or CodeStatus.
        entry.Files ??= new Files();
        if (!string.IsNullOrEmpty(convertedFilePath))
        {
            entry.Files.Converted = new FileEntry { Path = convertedFilePath };
        }
        entry.CodeStatus ??= new CodeStatus();
        // This overwrites the Success conversion status from BuildFullEntry, so every
        // non-shared-container target entry reports NotApplicable.
        entry.CodeStatus.Conversion = new Conversion { Status = OperationStatus.NotApplicable };
        // Entry-level issues are assigned only when the record has at least one; otherwise Issues
        // is left unassigned.
        if (record?.Issues is { Count: > 0 })
        {
            entry.Issues = ToIssues(record.Issues);
        }

        // Must run after the parts exist, because it only fills in the parts that BuildFullEntry
        // created.
        ProjectParts(entry, item);
        return entry;
    }

    /// <summary>
    /// Parts are created in the same order as job.Stages, and ProjectParts depends on that order
    /// when it zips the two sequences.
    /// </summary>
    private static CodeUnit BuildFullEntry(DataStageCodeUnitItem item)
    {
        var job = item.Job;
        return new CodeUnit
        {
            Kind = CodeUnitKind.Etl,
            Source = new Source
            {
                Name = job.SourceName,
                Platform = SourcePlatform.DataStage,
                ObjectType = ObjectTypeOf(job.Kind),
            },
            Files = new Files { Source = new FileEntry { Path = item.FilePath } },
            CodeStatus = new CodeStatus
            {
                Assessment = new Snowflake.SnowConvert.CodeUnitRegistry.Assessment { Status = OperationStatus.Success },
                Conversion = new Conversion { Status = OperationStatus.Success },
                Stabilization = new Stabilization { Status = OperationStatus.Success },
                Registration = new Registration { Status = OperationStatus.NotApplicable },
            },
            Parts = job
                .Stages.Select(stage => BuildPart(job, stage))
                .ToList(),
        };
    }

    private static Parts BuildPart(DataStageJobMetadata job, DataStageCodeUnitPart stage)
    {
        var part = new Parts
        {
            Id = PartIdFactory.FromStableKey(job.SourceName, stage.PartType, stage.Name),
            Name = stage.Name,
            PartType = stage.PartType,
        };
        // Non-parallel jobs get an empty dependency list, while parallel jobs leave Dependencies
        // unset.
        if (job.Kind != DataStageJobKind.Parallel)
        {
            part.Dependencies = new Dependencies { DependsOn = new List<Dependency>() };
        }
        // The empty Issues list is created only when the job kind is not the enum's zero value;
        // otherwise Issues stays unset.
        if (job.Kind != default)
        {
            part.Issues = new List<Issue>();
        }
        return part;
    }

    /// <summary>
    /// Any kind other than Sequence or SharedContainer, Parallel included, maps to Job.
    /// </summary>
    private static ObjectType ObjectTypeOf(DataStageJobKind kind) =>
        kind switch
        {
            DataStageJobKind.Sequence => ObjectType.Sequence,
            DataStageJobKind.SharedContainer => ObjectType.SharedContainer,
            _ => ObjectType.Job,
        };

    private static void ProjectParts(CodeUnit entry, DataStageCodeUnitItem item)
    {
        var snapshot = item.Record?.Stages;
        // Returns without changes when the item has no stage snapshot or the entry has no parts.
        if (snapshot is null || entry.Parts is null)
        {
            return;
        }

        // Pairs each part with the stage at the same index, and Zip stops at the shorter sequence,
        // so any surplus parts or stages are skipped.
        foreach (var (part, stage) in entry.Parts.Zip(item.Job.Stages))
        {
            // Records are keyed by StageId, not by name; stages missing from the snapshot keep
            // their parts as built.
            if (!snapshot.TryGetValue(stage.StageId, out var record))
            {
                continue;
            }

            // A part gets a target only when its record has a format, with the path resolved
            // against the item's target folder.
            if (record.TargetFormat.HasValue)
            {
                part.Target = new PartTarget
                {
                    Path = EtlPartTargetPath.FromRecordedPath(item.TargetFolder, record.TargetPath),
                    Format = record.TargetFormat,
                    ModelName = record.ModelName,
                    ObjectType = record.TargetObjectType,
                };
            }

            // Issues are replaced only when the record has some, so other parts keep the empty
            // list or unset value from BuildPart.
            if (record.Issues.Count > 0)
            {
                part.Issues = ToIssues(record.Issues);
            }
        }
    }

    /// <summary>
    /// Maps issues one-to-one, copying code and count and parsing the severity text.
    /// </summary>
    private static List<Issue> ToIssues(System.Collections.Generic.IEnumerable<DataStageIssue> issues) =>
        issues
            .Select(issue => new Issue
            {
                Code = issue.Code,
                Severity = EtlCodeUnitIssueSeverity.Parse(issue.Severity),
                Count = issue.Count,
            })
            .ToList();
}

internal static class EtlCodeUnitIssueSeverity
{
    /// <summary>
    /// Matching ignores case, and numeric text is also accepted by Enum.TryParse; null or
    /// unrecognised text falls back to Info.
    /// </summary>
    public static IssueSeverity Parse(string raw) =>
        System.Enum.TryParse<IssueSeverity>(raw, ignoreCase: true, out var severity)
            ? severity
            : IssueSeverity.Info;
}
