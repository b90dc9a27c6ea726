/*
 * Turns each SSIS package item into a code-unit registry entry for either the source side or the
 * converted target side. The full entry takes the package name from the file path, sets
 * assessment, conversion and stabilization to Ready and registration to Processed, and adds one
 * part per executable, keyed by its RefId. The target side starts from that full entry or from a
 * bare stub. It then fills in the target, file and status data and marks conversion as Processed.
 * Finally it joins the per-executable conversion records onto the parts by RefId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Common.AgentJob;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry.Providers;

/// <summary>
/// Builds <see cref="CodeUnit"/> entries for SSIS package code units.
/// Each SSIS package becomes a CodeUnit with its executables as parts.
/// </summary>
[Export(typeof(ICodeUnitBuilderProvider))]
public sealed class SsisCodeUnitBuilder : CodeUnitBuilderProvider<SsisCodeUnitItem>
{
    /// <inheritdoc/>
    public override CodeUnitBuilderProviderKind ProviderKind => CodeUnitBuilderProviderKind.Ssis;

    /// <inheritdoc/>
    protected override CodeUnit BuildForSource(
        CodeUnitBuildContext context,
        SsisCodeUnitItem item)
    {
        // The build context is not used, so the source entry depends only on the item.
        return BuildFullEntry(item);
    }

    /// <inheritdoc/>
    protected override CodeUnit BuildForTarget(
        CodeUnitBuildContext context,
        SsisCodeUnitItem item,
        string convertedFilePath,
        bool includeSource)
    {
        // Without includeSource a minimal stub is built; with it, the entry
        // has the same shape as the source path.
        var entry = includeSource ? BuildFullEntry(item) : BuildTargetOnlyEntry();

        // The full entry sets no Target, so one is created here; the stub's existing Target and
        // Files are kept by the null-coalescing assignments.
        entry.Target ??= new Target { ObjectType = ObjectType.SsisPackage };
        entry.Files ??= new Files();

        // A null or empty converted path leaves Files.Converted unset.
        if (!string.IsNullOrEmpty(convertedFilePath))
        {
            entry.Files.Converted = new FileEntry { Path = convertedFilePath };
        }

        entry.CodeStatus ??= new Snowflake.SnowConvert.CodeUnitRegistry.CodeStatus();
        // This replaces the Ready conversion status that the full entry starts with.
        entry.CodeStatus.Conversion = new Conversion { Status = OperationStatus.Processed };

        // Per-part data can only land on parts created by the full entry, because the stub adds
        // none.
        ProjectPerExecutableData(entry, item);

        return entry;
    }

    private static CodeUnit BuildFullEntry(SsisCodeUnitItem item)
    {
        string packageName = SsisCommandPackageExtractor.ExtractNameFromPath(item.FilePath);
        // Part ids come from the file path plus RefId, so the same executable keeps the same id
        // across runs.
        return new CodeUnit
        {
            Kind = CodeUnitKind.Etl,
            Source = new Source
            {
                Name = packageName,
                CanonicalName = packageName,
                ObjectType = ObjectType.SsisPackage,
                Platform = SourcePlatform.Ssis
            },
            Files = new Files
            {
                Source = new FileEntry { Path = item.FilePath }
            },
            CodeStatus = new CodeStatus
            {
                Assessment = new Snowflake.SnowConvert.CodeUnitRegistry.Assessment { Status = OperationStatus.Ready },
                Conversion = new Conversion { Status = OperationStatus.Ready },
                Stabilization = new Snowflake.SnowConvert.CodeUnitRegistry.Stabilization { Status = OperationStatus.Ready },
                Registration = new Registration { Status = OperationStatus.Processed }
            },
            Parts = (from e in item.Package.Executables
                     select new Parts
                     {
                         // SSIS components are addressed by their DTSRefId.
                         Id = PartIdFactory.FromStableKey(item.FilePath, e.RefId),
                         Name = e.RefId,
                         PartType = e.ExecutableType
                     }).ToList()
        };
    }

    private static CodeUnit BuildTargetOnlyEntry()
    {
        return new CodeUnit
        {
            Kind = CodeUnitKind.Etl,
            Target = new Target { ObjectType = ObjectType.SsisPackage },
            Files = new Files(),
            CodeStatus = new CodeStatus()
        };
    }

    /// <summary>
    /// Joins the per-executable conversion records onto the entry's <see cref="Parts"/>
    /// (matched by DTSRefId via <see cref="Parts.Name"/>), populating per-part
    /// Target + Issues. No-op when the item carries no conversion data
    /// or when the entry has no parts.
    /// </summary>
    private static void ProjectPerExecutableData(CodeUnit entry, SsisCodeUnitItem item)
    {
        // Records are keyed by DTSRefId, which matches Parts.Name as set in the full entry.
        IReadOnlyDictionary<string, SsisExecutableConversionRecord> conversion = item.PerExecutableConversion;
        if (conversion is null || entry.Parts is null || entry.Parts.Count == 0)
        {
            return;
        }

        string packageTargetFolder = item.PackageTargetFolder;

        foreach (Parts part in entry.Parts)
        {
            // A part with no name or no matching record is left exactly as built.
            if (string.IsNullOrEmpty(part.Name)
                || !conversion.TryGetValue(part.Name, out SsisExecutableConversionRecord? record))
            {
                continue;
            }

            // Microsoft.Package containers don't produce their own artifact.
            bool isContainer = string.Equals(part.PartType, "Microsoft.Package", StringComparison.Ordinal);
            // Container parts skip only the Target; their issues are still copied below.
            if (!isContainer)
            {
                // The recorded target path is resolved against the package's target folder.
                part.Target = new PartTarget
                {
                    Path = EtlPartTargetPath.FromRecordedPath(packageTargetFolder, record.TargetPath),
                    Format = record.TargetFormat,
                    ModelName = record.ModelName,
                    ObjectType = record.TargetObjectType
                };
            }

            // A null or empty issue list leaves part.Issues untouched rather than clearing it.
            if (record.Issues is IReadOnlyList<SsisExecutableIssue> { Count: > 0 } issues)
            {
                // Each issue's severity string is parsed into the registry's severity type, and
                // its code and count are copied over unchanged.
                part.Issues = issues.Select(i => new Snowflake.SnowConvert.CodeUnitRegistry.Issue
                {
                    Code = i.Code,
                    Severity = EtlCodeUnitIssueSeverity.Parse(i.Severity),
                    Count = i.Count
                }).ToList();
            }
        }
    }
}
