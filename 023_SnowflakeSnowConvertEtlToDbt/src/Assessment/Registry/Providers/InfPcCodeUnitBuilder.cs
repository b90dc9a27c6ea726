/*
 * Builds code unit registry entries for Informatica PowerCenter workflows and mappings, both on
 * the source side and after conversion. Workflow entries get one part per task, and mapping
 * entries get one part per mapplet followed by one per transformation. Each part has a
 * deterministic id from PartIdFactory, which hashes length-prefixed key components into a GUID.
 * The target paths start from the source entry, or a bare entry for workflows without source. They
 * set the target type, the converted file and a NotApplicable conversion status, then copy
 * per-part target data and issues from a snapshot of conversion records keyed by part name.
 * BuildMappingForSource and BuildMappingForTarget are public static and are not reached from the
 * provider overrides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Miberia.Snow.Assessment.Providers;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry.Providers;

[Export(typeof(ICodeUnitBuilderProvider))]
public sealed class InfPcCodeUnitBuilder : CodeUnitBuilderProvider<InfPcCodeUnitItem>
{
    public override CodeUnitBuilderProviderKind ProviderKind =>
        CodeUnitBuilderProviderKind.InfPc;

    protected override CodeUnit BuildForSource(
        CodeUnitBuildContext context,
        InfPcCodeUnitItem item
    ) => BuildFullEntry(item);

    protected override CodeUnit BuildForTarget(
        CodeUnitBuildContext context,
        InfPcCodeUnitItem item,
        string convertedFilePath,
        bool includeSource
    )
    {
        // With includeSource false, the entry has no Source and no Parts, so ProjectPerPartData
        // below leaves it unchanged.
        var entry = includeSource ? BuildFullEntry(item) : BuildTargetOnlyEntry();
        // BuildFullEntry sets no Target, so this assigns Workflow there; the target-only entry
        // already carries the same value.
        entry.Target ??= new Target { ObjectType = ObjectType.Workflow };
        entry.Files ??= new Files();
        if (!string.IsNullOrEmpty(convertedFilePath))
        {
            entry.Files.Converted = new FileEntry { Path = convertedFilePath };
        }
        entry.CodeStatus ??= new CodeStatus();
        // Conversion is overwritten to NotApplicable in both branches, replacing Success on a full
        // entry.
        entry.CodeStatus.Conversion = new Conversion { Status = OperationStatus.NotApplicable };
        ProjectPerPartData(entry, item);
        return entry;
    }

    /// <summary>
    /// Each task becomes a part with an empty dependency list and no Issues list, keyed by workflow
    /// name, task type and task name.
    /// </summary>
    private static CodeUnit BuildFullEntry(InfPcCodeUnitItem item) =>
        new()
        {
            Kind = CodeUnitKind.Etl,
            Source = new Source
            {
                Name = item.Workflow.SourceName,
                Platform = SourcePlatform.InformaticaPowerCenter,
                ObjectType = ObjectType.Workflow,
            },
            Files = new Files { Source = new FileEntry { Path = item.FilePath } },
            CodeStatus = new CodeStatus
            {
                Assessment = new Snowflake.SnowConvert.CodeUnitRegistry.Assessment { Status = OperationStatus.Success },
                Conversion = new Conversion { Status = OperationStatus.Success },
                Stabilization = new Stabilization { Status = OperationStatus.Success },
                Registration = new Registration { Status = OperationStatus.NotApplicable },
            },
            Parts = item
                .Workflow.Tasks.Select(t => new Parts
                {
                    Id = PartIdFactory.FromStableKey(item.Workflow.SourceName, t.TaskType, t.Name),
                    Name = t.Name,
                    PartType = t.TaskType,
                    Dependencies = new Dependencies { DependsOn = new List<Dependency>() },
                })
                .ToList(),
        };

    /// <summary>
    /// Has no Source, no source file and no parts, and its CodeStatus holds no statuses until
    /// BuildForTarget sets Conversion.
    /// </summary>
    private static CodeUnit BuildTargetOnlyEntry() =>
        new()
        {
            Kind = CodeUnitKind.Etl,
            Target = new Target { ObjectType = ObjectType.Workflow },
            Files = new Files(),
            CodeStatus = new CodeStatus(),
        };

    public static CodeUnit BuildMappingForSource(InfPcMappingCodeUnitItem item) =>
        new()
        {
            Kind = CodeUnitKind.Etl,
            Source = new Source
            {
                Name = item.Mapping.SourceName,
                Platform = SourcePlatform.InformaticaPowerCenter,
                ObjectType = ObjectType.Mapping,
            },
            Files = new Files { Source = new FileEntry { Path = item.FilePath } },
            CodeStatus = new CodeStatus
            {
                Assessment = new Snowflake.SnowConvert.CodeUnitRegistry.Assessment { Status = OperationStatus.Success },
                Conversion = new Conversion { Status = OperationStatus.Success },
                Stabilization = new Stabilization { Status = OperationStatus.Success },
                Registration = new Registration { Status = OperationStatus.NotApplicable },
            },
            Parts = BuildMappingParts(item),
        };

    /// <summary>
    /// Mapplets come first, then transformations. Mapplet parts use the fixed part type "Mapplet"
    /// and carry an empty dependency list, while transformation parts carry an empty issue list
    /// instead.
    /// </summary>
    private static List<Parts> BuildMappingParts(InfPcMappingCodeUnitItem item)
    {
        var parts = new List<Parts>();
        foreach (var mapletName in item.Mapping.MappletParts)
        {
            parts.Add(new Parts
            {
                Id = PartIdFactory.FromStableKey(item.Mapping.SourceName, "Mapplet", mapletName),
                Name = mapletName,
                PartType = "Mapplet",
                Dependencies = new Dependencies { DependsOn = new List<Dependency>() },
            });
        }
        foreach (var transformation in item.Mapping.TransformationParts)
        {
            parts.Add(new Parts
            {
                Id = PartIdFactory.FromStableKey(item.Mapping.SourceName, transformation.PartType, transformation.Name),
                Name = transformation.Name,
                PartType = transformation.PartType,
                Issues = new List<Issue>(),
            });
        }
        return parts;
    }

    public static CodeUnit BuildMappingForTarget(
        InfPcMappingCodeUnitItem item,
        string convertedFilePath,
        string? packageTargetFolder = null
    )
    {
        var entry = BuildMappingForSource(item);
        var record = item.Record;
        // Procedure is chosen only when the record's TargetObjectType is exactly "procedure", an
        // ordinal, case-sensitive comparison; any other value, or a missing record, gives Mapping.
        entry.Target = new Target
        {
            ObjectType = record?.TargetObjectType == "procedure"
                ? ObjectType.Procedure
                : ObjectType.Mapping,
            Format = record?.TargetFormat,
        };
        entry.Files ??= new Files();
        if (!string.IsNullOrEmpty(convertedFilePath))
        {
            entry.Files.Converted = new FileEntry { Path = convertedFilePath };
        }
        entry.CodeStatus ??= new CodeStatus();
        entry.CodeStatus.Conversion = new Conversion { Status = OperationStatus.NotApplicable };
        // Issues are mapped the same way as in the DataStage builder: code and count are copied,
        // and severity is parsed with Info as the fallback.
        if (record?.Issues is { Count: > 0 })
        {
            entry.Issues = record.Issues
                .Select(i => new Issue
                {
                    Code = i.Code,
                    Severity = EtlCodeUnitIssueSeverity.Parse(i.Severity),
                    Count = i.Count,
                })
                .ToList();
        }

        // Mapping parts are matched against the mapplet records, with packageTargetFolder, null
        // unless given, used to resolve their paths.
        ProjectParts(entry, packageTargetFolder, item.MappletRecords);
        return entry;
    }

    /// <summary>
    /// Workflow parts are matched against the task records, using the item's own package target
    /// folder.
    /// </summary>
    private static void ProjectPerPartData(CodeUnit entry, InfPcCodeUnitItem item) =>
        ProjectParts(entry, item.PackageTargetFolder, item.TaskRecords);

    private static void ProjectParts(
        CodeUnit entry,
        string? packageTargetFolder,
        IReadOnlyDictionary<string, InfPcExecutableConversionRecord>? snapshot
    )
    {
        if (entry.Parts is null || entry.Parts.Count == 0)
        {
            return;
        }
        foreach (var part in entry.Parts)
        {
            // Parts are matched by Name, so parts with no name or no record keep their built
            // state, and two parts that share a name get the same record.
            if (string.IsNullOrEmpty(part.Name)
                || snapshot is null
                || !snapshot.TryGetValue(part.Name, out var r))
            {
                continue;
            }

            // Unlike the DataStage projection, any found record yields a target, whatever its
            // format.
            part.Target = new PartTarget
            {
                Path = EtlPartTargetPath.FromRecordedPath(packageTargetFolder, r.TargetPath),
                Format = r.TargetFormat,
                ModelName = r.ModelName,
                ObjectType = r.TargetObjectType,
            };

            // Issues are replaced only when the record has some, so transformation parts otherwise
            // keep their empty list.
            if (r.Issues is { Count: > 0 })
            {
                part.Issues = r.Issues
                    .Select(i => new Issue
                    {
                        Code = i.Code,
                        Severity = EtlCodeUnitIssueSeverity.Parse(i.Severity),
                        Count = i.Count,
                    })
                    .ToList();
            }
        }
    }

}

internal static class PartIdFactory
{
    /// <summary>
    /// Each component is written as its length, a colon and its text, so component boundaries
    /// cannot blur. For example, ("Job1", "Transformer", "T1") becomes "4:Job111:Transformer2:T1",
    /// while ("ab","c") and ("a","bc") give "2:ab1:c" and "1:a2:bc". A null component writes "-1:",
    /// which differs from the "0:" written for an empty string.
    /// </summary>
    internal static string FromStableKey(params string?[] keyComponents)
    {
        var builder = new StringBuilder();
        foreach (var component in keyComponents)
        {
            if (component is null)
            {
                builder.Append("-1:");
            }
            else
            {
                builder.Append(component.Length).Append(':').Append(component);
            }
        }

        // The UTF-8 bytes are hashed with SHA-256, and the first 16 of the 32 hash bytes form the
        // GUID. The same components therefore always give the same id string in the default
        // hyphenated format.
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(builder.ToString()));
        return new Guid(hash.AsSpan(0, 16)).ToString();
    }
}
