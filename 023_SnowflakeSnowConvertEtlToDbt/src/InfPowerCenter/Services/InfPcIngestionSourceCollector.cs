/*
 * Turns Informatica PowerCenter flat-file inputs into ingestion source records for one mapping.
 * Collect expands each transformation into candidate file sources through AsCandidates, builds one
 * record per candidate with CreateSource from the mapping's recorded sessions, drops candidates
 * that have no stage read, sorts them by source id and then by consumer id, and hands the list to
 * Merge. Merge flags every source id whose resolved exact copies disagree on location, then
 * delegates to IngestionManifestMerger. CreateSource writes recorded file values back onto the
 * flat-file source objects it is given, so collecting changes those objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Ingestion;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Converts every admissible Informatica source shape — a flat-file source or
/// a SQ/Lookup's inline file — into a generic ingestion source record, using
/// the file locations recorded in the mapping's sessions.
/// </summary>
internal static class InfPcIngestionSourceCollector
{
    /// <summary>
    /// Extension type that session lookups use for lookup consumers; every other consumer is looked
    /// up under "READER".
    /// </summary>
    private const string LookupExtensionType = "LOOKUPEXTENSION";

    /// <summary>
    /// Fixed-width slicing is passed on only for SourceQualifier consumers, even when the flag is
    /// true. Sorting by Consumers[0] is sound because CreateSource builds exactly one consumer per
    /// record, and the ordinal sort gives the same order on every run.
    /// </summary>
    internal static IReadOnlyList<IngestionSource> Collect(
        IEnumerable<Transformation> transformations,
        string folderName,
        string mappingName,
        IReadOnlyList<InfPcRecordedSession> sessions,
        bool sourceQualifiersSliceFixedWidth = false) =>
        Merge(
            transformations
                .SelectMany(AsCandidates)
                .Select(candidate => CreateSource(
                    candidate.Source,
                    candidate.Transformation,
                    folderName,
                    mappingName,
                    sessions,
                    sourceQualifiersSliceFixedWidth
                        && candidate.Transformation is SourceQualifier))
                .Where(source => source is not null)
                .Cast<IngestionSource>()
                .OrderBy(source => source.Id, StringComparer.Ordinal)
                .ThenBy(source => source.Consumers[0].Id, StringComparer.Ordinal)
                .ToList());

    internal static IReadOnlyList<IngestionSource> Merge(
        IEnumerable<IngestionSource> sources)
    {
        // The input is copied into a list so entries can be replaced in place while the loop runs.
        var sourceList = sources.ToList();
        // An id is divergent when its copies, for example one reading "/in/a.csv" and another
        // "/out/a.csv", are all resolved exact selections yet point at different files.
        var divergentSourceIds = sourceList
            .GroupBy(source => source.Id, StringComparer.Ordinal)
            .Where(HasDivergentResolvedLocations)
            .Select(group => group.Key)
            .ToHashSet(StringComparer.Ordinal);

        for (var index = 0; index < sourceList.Count; index++)
        {
            var source = sourceList[index];
            if (!divergentSourceIds.Contains(source.Id))
            {
                continue;
            }

            // Every copy of a divergent id is downgraded, so no single file is picked for that id
            // before merging.
            sourceList[index] = source with
            {
                ResolutionState = IngestionResolutionState.RequiresMapping
            };
        }

        return IngestionManifestMerger.MergeSources(sourceList).Sources;
    }

    private static bool HasDivergentResolvedLocations(
        IGrouping<string, IngestionSource> sourceGroup)
    {
        var sources = sourceGroup.ToList();
        // A lone source has nothing to disagree with.
        if (sources.Count < 2)
        {
            return false;
        }

        // Groups that contain any unresolved or non-exact copy are left unflagged.
        if (sources.Any(source =>
                source.ResolutionState != IngestionResolutionState.Resolved
                || source.Selection.Kind != IngestionSelectionKind.Exact))
        {
            return false;
        }

        var observedLocations = sources
            .SelectMany(source => source.OriginalLocations)
            .Select(NormalizeOriginalLocation)
            .Distinct(StringComparer.Ordinal);
        // Skip(1).Any() is true when at least two distinct normalized locations remain.
        return observedLocations.Skip(1).Any();
    }

    /// <summary>
    /// Normalization makes "C:\in\a.csv" and " C:/in/a.csv" count as one location.
    /// </summary>
    private static string NormalizeOriginalLocation(string location) =>
        location.Trim().Replace('\\', '/');

    /// <summary>
    /// The checks are not exclusive, so one transformation yields one pair for each pattern it
    /// matches. Qualifiers and lookups count only when they carry a flat-file source.
    /// </summary>
    private static IEnumerable<(InfPcFlatFileSource Source, Transformation Transformation)> AsCandidates(
        Transformation transformation)
    {
        if (transformation is InfPcFlatFileSource directSource)
        {
            yield return (directSource, transformation);
        }

        if (transformation is SourceQualifier { FlatFileSource: { } qualifierSource })
        {
            yield return (qualifierSource, transformation);
        }

        if (transformation is InfPcConnectedFlatFileLookup { FlatFileSource: { } connectedLookupSource })
        {
            yield return (connectedLookupSource, transformation);
        }

        if (transformation is InfPcUnconnectedLookup { FlatFileSource: { } lookupSource })
        {
            yield return (lookupSource, transformation);
        }
    }

    private static IngestionSource? CreateSource(
        InfPcFlatFileSource source,
        Transformation consumer,
        string folderName,
        string mappingName,
        IReadOnlyList<InfPcRecordedSession> sessions,
        bool slicesFixedWidth)
    {
        // The source name comes from TableName, falling back to Name. The folder falls back to the
        // mapping's folder, and the instance name falls back to the consumer's name.
        var sourceName = (source.TableName ?? source.Name).Trim();
        var sourceFolder = string.IsNullOrWhiteSpace(source.SourceFolderName)
            ? folderName.Trim()
            : source.SourceFolderName.Trim();
        var sourceInstanceName = string.IsNullOrWhiteSpace(source.SourceInstanceName)
            ? consumer.Name
            : source.SourceInstanceName;
        var isLookupConsumer = consumer is InfPcLookup;

        // Informatica may defer the single-file value, or a full FileName,
        // to $Source/$LookupFileName. Use only the value recorded in this
        // mapping's session; never infer a directory prefix for a resulting
        // basename.
        var recordedLocation = isLookupConsumer
            ? InfPcRecordedSessionExtractor.ResolveLookupFileExpression(sessions, sourceInstanceName)
            : InfPcRecordedSessionExtractor.ResolveSourceFileExpression(sessions, sourceInstanceName);
        // A recorded value that still holds a '$' cannot be used as a concrete location.
        var resolvedLocation = recordedLocation?.Contains('$', StringComparison.Ordinal) == true
            ? null
            : recordedLocation;
        // This must run before the read plan is built, so the plan sees the recorded file. Values
        // that are already set on the source are kept.
        source.SourceFileName ??= resolvedLocation;
        source.SourceFileExpression ??= recordedLocation;

        var readPlan = InfPcFlatFileReadPlan.For(source, mappingName, folderName, slicesFixedWidth);
        // Sources without a stage read produce no record, and Collect filters out the resulting
        // null.
        if (readPlan is not { HasStageRead: true })
        {
            return null;
        }

        var runtimePath = source.SourceFileExpression ?? recordedLocation;
        // The path is treated as variable only when no file name is known and the runtime path
        // still holds a '$' token.
        var variablePathSource = string.IsNullOrWhiteSpace(source.SourceFileName)
            && (runtimePath?.Contains('$', StringComparison.Ordinal) ?? false);
        var resolutionState = IngestionResolutionState.Resolved;
        // A location that is absent, still variable-backed, or a cloud URI
        // the local contract cannot resolve requires mapping.
        if (string.IsNullOrWhiteSpace(resolvedLocation)
            || LandStageNaming.IsExternalStorageUri(resolvedLocation))
        {
            resolutionState = IngestionResolutionState.RequiresMapping;
        }
        var observedLocations = GetObservedLocations(
            sessions,
            sourceInstanceName,
            isLookupConsumer ? LookupExtensionType : "READER");
        // Original locations are chosen in this order: the variable runtime path, then the
        // session-observed locations, then a descriptive placeholder.
        IReadOnlyList<string> originalLocations;
        if (variablePathSource)
        {
            originalLocations = [runtimePath!];
        }
        else if (observedLocations.Count > 0)
        {
            originalLocations = observedLocations;
        }
        else
        {
            originalLocations =
            [
                BuildUnresolvedLocation(
                    sourceFolder,
                    sourceName,
                    sourceInstanceName)
            ];
        }
        // For folder "SALES" and name "ORDERS" this gives "infpc:source:SALES:ORDERS". Other
        // mappings that read the same definition get the same id, so Merge can group them.
        var id = "infpc:source:" + sourceFolder + ":" + sourceName;
        var destinationPrefix = InfPcNameUtilities.BuildSourceLandPrefix(
            sourceFolder,
            sourceName);
        IngestionSelection selection;
        IngestionDestinationKeyPolicy destinationKeyPolicy;
        IngestionRuntimePathBinding? runtimePathBinding = null;

        if (variablePathSource)
        {
            // The variable tokens of the runtime path become the parameter
            // names of the runtime path binding.
            var tokens = SqlPlaceholderUtils.SubstituteVariableTokens(runtimePath!);
            // Token names are deduplicated without regard to case, so "$PMDir" and "$pmdir" become
            // a single parameter.
            var parameterNames = tokens.Item2
                .Select(token => token.Item2)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
            selection = new IngestionSelection(IngestionSelectionKind.RuntimePath, null, null, false);
            destinationKeyPolicy = IngestionDestinationKeyPolicy.RelativeFromRoot;
            runtimePathBinding = new IngestionRuntimePathBinding(
                runtimePath!,
                parameterNames,
                "@" + readPlan.StagePathName,
                IngestionRuntimePathNormalization.FilesystemHierarchy);
        }
        else
        {
            // An exact selection names only the basename, and the "UNKNOWN_FILE" fallback is used
            // when no file name can be extracted.
            var exactFileName = FlatFileStageHelper.ExtractFileName(resolvedLocation!)
                ?? "UNKNOWN_FILE";
            selection = new IngestionSelection(
                IngestionSelectionKind.Exact,
                exactFileName, null, false);
            destinationKeyPolicy = IngestionDestinationKeyPolicy.Basename;
        }

        return new IngestionSource(
            Id: id,
            Technology: IngestionTechnology.InformaticaPowerCenter,
            IdentityScope: IngestionIdentityScope.InformaticaSourceDefinition,
            PackageName: string.IsNullOrWhiteSpace(sourceFolder) ? "Shared" : sourceFolder,
            ConnectionName: sourceName,
            BoundPrefix: destinationPrefix,
            OriginalLocations: originalLocations,
            Selection: selection,
            DestinationKeyPolicy: destinationKeyPolicy,
            IngestionSourceParameters.CreateMigrationDefaults(),
            Consumers:
            [
                new IngestionConsumer(
                    Id: folderName + "." + mappingName + "." + consumer.Name,
                    FileFormatName: readPlan.FileFormatName)
            ],
            ResolutionState: resolutionState,
            Idempotency: new IngestionIdempotencyPolicy(
                IngestionIdempotencyMode.EtagThenSizeAndModifiedTime),
            RuntimePathBinding: runtimePathBinding);
    }

    private static IReadOnlyList<string> GetObservedLocations(
        IReadOnlyList<InfPcRecordedSession> sessions,
        string sourceInstanceName,
        string extensionType)
    {
        // Blank locations, "$$" parameter paths and basenames that start with '$' are removed. The
        // remaining locations are deduplicated and sorted ordinally so the results are the same on
        // every run.
        return sessions
            .SelectMany(session => InfPcRecordedSessionExtractor.FindExtension(
                session,
                sourceInstanceName,
                extensionType))
            .Select(InfPcRecordedSessionExtractor.ComposeSourceFileExpression)
            .Where(location => !string.IsNullOrWhiteSpace(location)
                && !ContainsParameterToken(location)
                && FlatFileStageHelper.ExtractFileName(location)?.StartsWith('$') != true)
            .Distinct(StringComparer.Ordinal)
            .OrderBy(location => location, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// A null location counts as having no parameter token.
    /// </summary>
    private static bool ContainsParameterToken(string location) =>
        location?.Contains("$$", StringComparison.Ordinal) ?? false;

    /// <summary>
    /// For folder F, definition D and instance SQ_X this gives "Informatica source definition F:D
    /// (instance SQ_X; source filename unresolved)".
    /// </summary>
    private static string BuildUnresolvedLocation(
        string owningFolderName,
        string definitionName,
        string sourceInstanceName) =>
        $"Informatica source definition {owningFolderName}:{definitionName} " +
        $"(instance {sourceInstanceName}; source filename unresolved)";
}
