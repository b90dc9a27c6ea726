/*
 * Turns SSIS flat-file and Excel source transformations into ingestion source descriptors that
 * tell a landing step which files to copy and where. Each accepted transformation is first
 * normalized into a private binding record by FromFlatFile or FromExcel. CreateSource then picks a
 * selection mode, destination key policy and resolution state, depending on whether there is a
 * parent Foreach file loop, a runtime connection expression, a file-name expression or only a
 * static connection string. A scoped identity string built from project scope, package and
 * connection manager is hashed into the source id, so transformations that share a connection
 * manager can share an id. Sources are sorted by id and by first consumer id before they are
 * passed to IngestionManifestMerger.
 */
using Snowflake.SnowConvert.EtlToDbt.Ingestion;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using System.Security.Cryptography;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

internal static class SsisIngestionSourceCollector
{
    /// <summary>
    /// Common shape for flat-file and Excel sources. FromFlatFile sets
    /// IncludeConnectionManagerInPrefix and AllowRuntimePathBinding to true, and FromExcel sets
    /// both to false. As a result, only flat-file sources put the connection manager name into the
    /// land prefix, and only they can take the runtime-path branch.
    /// </summary>
    private readonly record struct SsisIngestionBinding(
        string PackageName,
        string? PackagePath,
        string ConnectionManagerName,
        string? ConnectionManagerDtsId,
        string ProjectScope,
        bool IsProjectLevelConnection,
        bool IsResolvedConnection,
        string TransformationId,
        string ConnectionString,
        string? ConnectionStringExpression,
        string? ResolvedFileName,
        string? FileFormatName,
        bool IncludeConnectionManagerInPrefix,
        bool AllowRuntimePathBinding,
        IReadOnlyList<string> ObservedLocationCandidates,
        SsisFileNameExpression? FileNameExpression = null);

    /// <summary>
    /// Flat-file sources must pass IsEligible, while Excel sources are always kept. Any other
    /// transformation type is skipped. When parentForEachFile is given, it applies to every
    /// collected source and moves all of them onto the glob branch under the loop folder.
    /// </summary>
    internal static IReadOnlyList<IngestionSource> Collect(
        IEnumerable<Transformation> transformations,
        FileEnumeratorProperties? parentForEachFile = null)
    {
        var sources = new List<IngestionSource>();

        foreach (var transformation in transformations)
        {
            if (transformation is FlatFileSourceTransformation flatFileSource && IsEligible(flatFileSource))
            {
                sources.Add(CreateSource(FromFlatFile(flatFileSource), parentForEachFile));
                continue;
            }

            if (transformation is SsisExcelSourceTransformation excelSource)
            {
                sources.Add(CreateSource(FromExcel(excelSource), parentForEachFile));
            }
        }

        // Sorting before the merge makes the merged output independent of input order. Reading
        // Consumers[0] is safe because CreateSource always builds exactly one consumer.
        return Merge(sources
            .OrderBy(source => source.Id, StringComparer.Ordinal)
            .ThenBy(source => source.Consumers[0].Id, StringComparer.Ordinal));
    }

    internal static IReadOnlyList<IngestionSource> Merge(IEnumerable<IngestionSource> sources)
        => IngestionManifestMerger.MergeSources(sources).Sources;

    private const string MultiFlatFileCreationName = "MULTIFLATFILE";
    private const string UnknownPackageName = "unknown_package";
    private const string UnknownConnectionName = "connection_manager";

    /// <summary>
    /// Rejects multi-flat-file connection managers (name compared case-insensitively) and any
    /// format that SsisFixedWidthLayout does not treat as landable. A fixed-width format is
    /// accepted only when its column layout is complete. Other landable formats pass without a
    /// layout check.
    /// </summary>
    private static bool IsEligible(FlatFileSourceTransformation source)
    {
        return !string.Equals(
                source.ConnectionManagerCreationName,
                MultiFlatFileCreationName,
                StringComparison.OrdinalIgnoreCase) &&
            SsisFixedWidthLayout.IsLandableFormat(source.Format) &&
            (!SsisFixedWidthLayout.IsFixedWidthFormat(source.Format) ||
             SsisFixedWidthLayout.HasCompleteLayout(source.FlatFileColumns));
    }

    private static SsisIngestionBinding FromFlatFile(FlatFileSourceTransformation source)
    {
        // When a connection-string property expression exists, it replaces the static connection
        // string as the only observed location. It also clears IsResolvedConnection below, even if
        // the connection manager itself was resolved.
        var dynamicConnection = SsisPathExpressionUtils.GetConnectionStringExpression(source.PropertyExpressions);
        var hasDynamicConnection = dynamicConnection != null;
        IReadOnlyList<string> observedLocations;
        if (hasDynamicConnection)
        {
            observedLocations = [dynamicConnection!];
        }
        else
        {
            observedLocations = [source.ConnectionString];
        }

        // ResolvedFileName is still taken from the static connection string when a dynamic
        // expression exists. CreateSource reads it only when IsResolvedConnection is true, and the
        // dynamic case turns that flag off.
        return new SsisIngestionBinding(
            source.LandPackageName,
            source.PackagePath,
            source.ConnectionManagerName,
            source.ConnectionManagerDtsId,
            source.ProjectScope,
            source.IsProjectLevelConnection,
            source.IsConnectionManagerResolved && !hasDynamicConnection,
            source.Id,
            source.ConnectionString,
            dynamicConnection,
            FlatFileStageHelper.ExtractFileName(source.ConnectionString),
            SsisFlatFileStageRead.BuildFileFormatName(source),
            true,
            true,
            observedLocations,
            source.FileNameExpression);
    }

    private static SsisIngestionBinding FromExcel(SsisExcelSourceTransformation source)
    {
        // Any non-blank expression counts as dynamic here, unlike the flat-file path, which asks
        // SsisPathExpressionUtils to find one.
        var hasDynamicConnection = !string.IsNullOrWhiteSpace(source.ConnectionStringExpression);
        var observedLocation = SsisNameUtilities.ExtractExcelDataSource(source.ConnectionString);
        // A missing package name is recovered from the component reference id.
        var packageName = string.IsNullOrWhiteSpace(source.PackageName)
            ? SsisNameUtilities.PackageNameFromComponentRefId(source.Id)
            : source.PackageName;
        // The file name is resolved in three steps: the component's FileName, then the data source
        // extracted from the connection string, then the fixed placeholder "excel_file.xlsx". This
        // guarantees a non-blank value.
        var resolvedFileName = FlatFileStageHelper.ExtractFileName(source.FileName);
        if (string.IsNullOrWhiteSpace(resolvedFileName))
        {
            resolvedFileName = FlatFileStageHelper.ExtractFileName(observedLocation);
        }

        if (string.IsNullOrWhiteSpace(resolvedFileName))
        {
            resolvedFileName = "excel_file.xlsx";
        }

        IReadOnlyList<string> observedLocations;
        // A successfully extracted data source is the sole candidate. Otherwise both the raw
        // connection string and FileName are kept, and ObservedLocations later drops whichever is
        // blank.
        if (observedLocation != null)
        {
            observedLocations = [observedLocation];
        }
        else
        {
            observedLocations = [source.ConnectionString, source.FileName];
        }

        // Excel bindings are never project-level and carry no file format name. They also leave
        // FileNameExpression at its default of null, so CreateSource never takes the
        // file-name-expression branch for them.
        return new SsisIngestionBinding(
            packageName,
            source.PackagePath,
            source.ConnectionManagerName,
            source.ConnectionManagerDtsId,
            source.ProjectScope,
            false,
            source.IsConnectionManagerResolved && !hasDynamicConnection,
            source.Id,
            source.ConnectionString,
            source.ConnectionStringExpression,
            resolvedFileName,
            null,
            false,
            false,
            observedLocations);
    }

    private static IngestionSource CreateSource(SsisIngestionBinding source, FileEnumeratorProperties? parentForEachFile)
    {
        // The connection manager name goes into the land prefix only for flat files. Excel
        // prefixes are built from package, scope and DtsId alone.
        var boundConnectionManagerName = source.IncludeConnectionManagerInPrefix
            ? source.ConnectionManagerName
            : null;
        var identityScope = source.IsProjectLevelConnection
            ? IngestionIdentityScope.SsisProjectConnectionManager
            : IngestionIdentityScope.SsisPackageConnectionManager;
        string landPrefix;
        IngestionSelection selection;
        IngestionDestinationKeyPolicy destinationKeyPolicy;
        IngestionResolutionState resolutionState;
        IReadOnlyList<string> observedLocations;
        IngestionRuntimePathBinding? runtimePathBinding = null;

        // Inside a Foreach file loop, the loop folder becomes the landing root and its file spec
        // becomes a glob. This branch always reports Resolved because the folder is known
        // statically.
        if (parentForEachFile != null)
        {
            landPrefix = SsisNameUtilities.BuildForEachLandPrefix(
                source.PackageName,
                boundConnectionManagerName,
                source.IsProjectLevelConnection,
                source.ConnectionManagerDtsId,
                source.ProjectScope,
                parentForEachFile.Folder);

            // An empty spec means every file, "*.*". Otherwise a trailing extension period is
            // stripped by the helper before the spec is used as the glob.
            var fileSpec = string.IsNullOrWhiteSpace(parentForEachFile.FileSpec)
                ? "*.*"
                : SsisForEachFileEnumeratorUtils.StripTrailingExtensionPeriod(parentForEachFile.FileSpec);
            selection = new IngestionSelection(
                IngestionSelectionKind.Glob,
                null,
                fileSpec,
                parentForEachFile.TraverseSubfolders);
            // A recursive loop keys destinations by path relative to the root, and a flat loop
            // keys them by basename alone.
            destinationKeyPolicy = parentForEachFile.TraverseSubfolders
                ? IngestionDestinationKeyPolicy.RelativeFromRoot
                : IngestionDestinationKeyPolicy.Basename;
            resolutionState = IngestionResolutionState.Resolved;
            // The loop folder is prepended to the candidates, but ObservedLocations sorts them
            // afterwards. The prepend therefore only guarantees the folder is included, not that
            // it comes first.
            observedLocations = ObservedLocations(
                source.ObservedLocationCandidates.Prepend(parentForEachFile.Folder),
                BuildUnresolvedLocation(source));
        }
        else
        {
            landPrefix = SsisNameUtilities.BuildLandPrefix(
                source.PackageName,
                boundConnectionManagerName,
                source.IsProjectLevelConnection,
                source.ConnectionManagerDtsId,
                source.ProjectScope);

            // Only flat-file bindings can reach this branch, and only when the helper can turn the
            // connection expression into a runtime land path. If it fails, the
            // file-name-expression and exact branches are tried in order.
            if (source.AllowRuntimePathBinding &&
                SsisPathExpressionUtils.TryBuildRuntimeLandPath(
                    source.ConnectionStringExpression,
                    landPrefix,
                    out var runtimeLandPath,
                    out var runtimeVariableName,
                    out var runtimeVariableTokens))
            {
                selection = new IngestionSelection(IngestionSelectionKind.RuntimePath, null, null, false);
                destinationKeyPolicy = IngestionDestinationKeyPolicy.RelativeFromRoot;
                resolutionState = IngestionResolutionState.RequiresMapping;
                observedLocations = ObservedLocations(
                    source.ObservedLocationCandidates,
                    BuildUnresolvedLocation(source));
                // The runtime target is the variable name returned by the helper, prefixed with
                // "@". The raw connection expression is passed along with its variable tokens.
                runtimePathBinding = new IngestionRuntimePathBinding(
                    source.ConnectionStringExpression!,
                    runtimeVariableTokens,
                    "@" + runtimeVariableName,
                    IngestionRuntimePathNormalization.FilesystemHierarchy);
            }
            else if (source.FileNameExpression is { } fileNameExpression)
            {
                resolutionState = IngestionResolutionState.RequiresMapping;
                observedLocations = ObservedLocations(
                    source.ObservedLocationCandidates,
                    BuildUnresolvedLocation(source));
                // A file-name expression that reduces to a fixed name becomes an exact selection
                // keyed by basename.
                if (fileNameExpression.StaticFileName is { } staticFileName)
                {
                    destinationKeyPolicy = IngestionDestinationKeyPolicy.Basename;
                    selection = new IngestionSelection(
                        IngestionSelectionKind.Exact,
                        staticFileName, null, false);
                }
                else
                {
                    destinationKeyPolicy = IngestionDestinationKeyPolicy.RelativeFromRoot;
                    selection = new IngestionSelection(IngestionSelectionKind.RuntimePath, null, null, false);
                    // Variable tokens are converted to dbt constant references before being stored
                    // with the binding.
                    var variableTokens = new List<string>();
                    variableTokens.AddRange(fileNameExpression.VariableTokens.Select(
                        SsisVariableReferenceUtils.ConvertToDbtConstantReference));
                    // The runtime target is built under the public landing stage as the land
                    // prefix followed directly by the expression's FileNameSource. For example,
                    // prefix "a/b/" with source "x.csv" gives "@public.landing_stage/a/b/x.csv".
                    runtimePathBinding = new IngestionRuntimePathBinding(
                        fileNameExpression.Expression,
                        variableTokens,
                        $"@public.landing_stage/{landPrefix}{fileNameExpression.FileNameSource}",
                        IngestionRuntimePathNormalization.FilesystemHierarchy);
                }
            }
            else
            {
                // The exact file name is trusted only for resolved connections. Otherwise
                // selection uses the placeholder "UNKNOWN_FILE", and because exactFileName is
                // null, the state becomes RequiresMapping.
                var exactFileName = source.IsResolvedConnection
                    ? source.ResolvedFileName
                    : null;
                selection = new IngestionSelection(
                    IngestionSelectionKind.Exact,
                    exactFileName ?? "UNKNOWN_FILE", null, false);
                destinationKeyPolicy = IngestionDestinationKeyPolicy.Basename;
                resolutionState = string.IsNullOrWhiteSpace(exactFileName)
                    ? IngestionResolutionState.RequiresMapping
                    : IngestionResolutionState.Resolved;
                observedLocations = ObservedLocations(
                    source.ObservedLocationCandidates,
                    BuildUnresolvedLocation(source));
            }
        }

        // Only the Foreach case adds the prefix, selection and key policy to the identity. Two
        // loops over different folders or file specs that share one connection manager therefore
        // get different ids. Non-loop sources on the same connection manager and scope hash to the
        // same id.
        string? stableForEachBoundPrefix = null;
        IngestionSelection? stableForEachSelection = null;
        if (parentForEachFile != null)
        {
            stableForEachBoundPrefix = landPrefix;
            stableForEachSelection = selection;
        }

        var scopedIdentity = BuildIdentity(
            source,
            stableForEachBoundPrefix,
            stableForEachSelection,
            destinationKeyPolicy);
        // The id takes the form "ssis:package-cm:" or "ssis:project-cm:" followed by the first 12
        // lowercase hex characters of the identity's SHA-256. The single consumer is named package
        // name, a dot, then the component name without its package part.
        return new IngestionSource(
            Id: $"ssis:{(source.IsProjectLevelConnection ? "project" : "package")}-cm:{Hash(scopedIdentity, 12)}",
            Technology: IngestionTechnology.Ssis,
            identityScope,
            PackageName: PackageDisplayName(source),
            ConnectionName: ConnectionDisplayName(source.ConnectionManagerName),
            BoundPrefix: landPrefix,
            OriginalLocations: observedLocations,
            Selection: selection,
            DestinationKeyPolicy: destinationKeyPolicy,
            SourceParameters: IngestionSourceParameters.CreateMigrationDefaults(),
            Consumers: [
                new IngestionConsumer(
                    source.PackageName + "." + SsisNameUtilities.GetComponentNameWithoutPackage(source.TransformationId),
                    source.FileFormatName)],
            ResolutionState: resolutionState,
            Idempotency: new IngestionIdempotencyPolicy(
                IngestionIdempotencyMode.EtagThenSizeAndModifiedTime),
            Mapping: null,
            RuntimePathBinding: runtimePathBinding);
    }

    /// <summary>
    /// Joins the identity fields with NUL separators so that adjacent values cannot run together. A
    /// project-level source uses only scope and target key, for example "P\0{A}" for scope "P" and
    /// DtsId "{A}", so the same shared connection manager yields one identity across packages. A
    /// blank DtsId falls back to "unresolved:" plus the transformation id, which keeps unresolved
    /// connection managers from different transformations apart.
    /// </summary>
    private static string BuildIdentity(
        SsisIngestionBinding source,
        string? forEachBoundPrefix,
        IngestionSelection? forEachSelection,
        IngestionDestinationKeyPolicy destinationKeyPolicy)
    {
        var targetKey = string.IsNullOrWhiteSpace(source.ConnectionManagerDtsId)
            ? "unresolved:" + source.TransformationId
            : source.ConnectionManagerDtsId;
        var packageOrSharedScope = source.IsProjectLevelConnection
            ? source.ProjectScope + "\0" + targetKey
            : source.ProjectScope + "\0" + PackageIdentity(source) + "\0" + targetKey;
        if (forEachBoundPrefix == null || forEachSelection == null)
        {
            return packageOrSharedScope;
        }

        return $"{packageOrSharedScope}\0{forEachBoundPrefix}\0{forEachSelection.Kind}\0{forEachSelection.FileName}\0{forEachSelection.FileSpec}\0{forEachSelection.Recurse}\0{destinationKeyPolicy}";
    }

    /// <summary>
    /// A package name containing '/' is used as is. Otherwise the file name from PackagePath is
    /// used without its last extension: if ExtractFileName yields "Load.dtsx", the identity is
    /// "Load". The check extensionIndex &gt; 0 keeps a name such as ".dtsx" whole, and a blank path
    /// falls back to the package name.
    /// </summary>
    private static string PackageIdentity(SsisIngestionBinding source)
    {
        if (source.PackageName.Contains('/', StringComparison.Ordinal))
        {
            return source.PackageName;
        }

        var packageFileName = FlatFileStageHelper.ExtractFileName(source.PackagePath);
        if (string.IsNullOrWhiteSpace(packageFileName))
        {
            return source.PackageName;
        }

        var extensionIndex = packageFileName.LastIndexOf('.');
        return extensionIndex > 0
            ? packageFileName.Substring(0, extensionIndex)
            : packageFileName;
    }

    /// <summary>
    /// Removes blank entries, removes duplicates by ordinal comparison and sorts the rest
    /// ordinally. The fallback is returned only when nothing remains.
    /// </summary>
    private static IReadOnlyList<string> ObservedLocations(IEnumerable<string?> locations, string fallback)
    {
        var observed = locations
            .Where(location => !string.IsNullOrWhiteSpace(location))
            .Distinct(StringComparer.Ordinal)
            .OrderBy(location => location, StringComparer.Ordinal)
            .ToList();
        return observed.Count == 0 ? [fallback] : observed;
    }

    /// <summary>
    /// This human-readable placeholder is used as the observed location when every candidate was
    /// blank.
    /// </summary>
    private static string BuildUnresolvedLocation(SsisIngestionBinding source)
    {
        return $"SSIS connection manager {source.PackageName}:{source.ConnectionManagerName} (connection string unresolved)";
    }

    private static string PackageDisplayName(SsisIngestionBinding source)
    {
        // Project-level connections are displayed under "Shared" rather than under any single
        // package.
        if (source.IsProjectLevelConnection)
        {
            return "Shared";
        }

        return string.IsNullOrWhiteSpace(source.PackageName)
            ? UnknownPackageName
            : source.PackageName;
    }

    private static string ConnectionDisplayName(string connectionManagerName)
    {
        return string.IsNullOrWhiteSpace(connectionManagerName)
            ? UnknownConnectionName
            : connectionManagerName;
    }

    /// <summary>
    /// Returns the lowercase hex of the SHA-256 of the UTF-8 bytes, cut to hexLength characters.
    /// The digest is 64 hex characters, so a larger hexLength throws. A length of 12 keeps 48 bits.
    /// </summary>
    private static string Hash(string value, int hexLength)
    {
        var bytes = SHA256.HashData(Encoding.UTF8.GetBytes(value));
        return Convert.ToHexString(bytes).ToLowerInvariant()[..hexLength];
    }


}
