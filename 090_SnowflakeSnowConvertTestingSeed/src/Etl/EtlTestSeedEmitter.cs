/*
 * Turns the registry's ETL code units into one test-config YAML each. EmitAsync resolves the
 * requested target adapter and reads the project settings once, then hands each unit to
 * EmitUnitAsync, which filters and routes the unit's parts and walks its dependency graph
 * breadth-first for write edges. Each written table becomes a comparison entry: keys, renames and
 * excluded columns come from the table's signature, recorded manifests, and a regex scan of DDL
 * and UPDATE/MERGE SQL for clock-valued columns. The config is then built, rendered under a
 * comment header, merged with an existing file under --append, and written. A failed check returns
 * a skip reason instead of writing.
 */
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Abstractions;
using Snowflake.SnowConvert.Testing.Seed.Etl.Platforms;
using Snowflake.SnowConvert.Testing.Seed.Etl.Targets;
using Snowflake.SnowConvert.Testing.Seed.Models;
using Snowflake.SnowConvert.Testing.Seed.Registry;
using Snowflake.SnowConvert.Testing.Seed.Utils;
using YamlDotNet.Core;
using static Snowflake.SnowConvert.Testing.Seed.Etl.EtlPartObjectTypes;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// Seeds ETL test-config YAMLs from the CUR: walks each ETL code unit's
/// dependency graph for data writes (<c>INSERT</c>/<c>UPDATE</c>/<c>MERGE</c>/
/// <c>DELETE</c>/<c>TRUNCATE</c>/<c>writes</c>), transitively for unfetched
/// dependencies, and emits one file per unit under the conversion artifacts'
/// <c>etl-test/</c> folder.
/// <para>
/// Each source platform's shape — the executor and the comparison side — comes
/// from an <see cref="IEtlSeedPlatform"/> adapter. With an external command that
/// replaces the source side, the seeded file runs the original pipeline through
/// that command instead, and a source that writes to Snowflake is compared through
/// the dependency's physical Snowflake name.
/// </para>
/// </summary>
internal sealed partial class EtlTestSeedEmitter
{
    /// <summary>
    /// Schema used for a root task whose CREATE TASK name has no schema, or only a placeholder one.
    /// For example, a task declared as ROOT_TASK under database DB becomes DB.PUBLIC.ROOT_TASK.
    /// </summary>
    private const string DefaultTaskSchema = "PUBLIC";
    /// <summary>
    /// Holds "source" and serves three roles: the external_command side name, the key read under
    /// execution: in an existing file, and the target_prestate value written for an in-place write
    /// compared on a Snowflake source.
    /// </summary>
    private const string TargetPrestateSource = "source";

    /// <summary>
    /// One SQL identifier segment in one of three forms. It can be a bracketed name, with ]] as an
    /// escaped bracket. It can be a double-quoted name, with "" as an escaped quote. Or it can be a
    /// bare name that starts with a letter or underscore and may go on with digits, $, # and @.
    /// </summary>
    private const string ClockIdentifier = @"(?:\[(?:[^\]]|\]\])+\]|""(?:[^""]|"""")+""|[A-Za-z_][A-Za-z0-9_$#@]*)";
    /// <summary>
    /// One to four identifier segments joined by dots, with optional whitespace around each dot,
    /// e.g. [db] . dbo.Orders or "Sales".Orders.
    /// </summary>
    private const string ClockIdentifierChain = ClockIdentifier + @"(?:\s*\.\s*" + ClockIdentifier + @"){0,3}";
    /// <summary>
    /// The same segment pattern captured as the named group col; the DDL and assignment scans read
    /// the column name from that group.
    /// </summary>
    private const string ClockColumnName = @"(?<col>" + ClockIdentifier + @")";
    /// <summary>
    /// A clock call inside any number of wrapping parentheses: GETDATE(), SYSDATETIME(), or
    /// CURRENT_TIMESTAMP with or without (). The parenthesis runs let a default written as
    /// ((getdate())) still match. The leading and trailing runs are matched independently and need
    /// not balance.
    /// </summary>
    private const string ClockCall = @"(?:\(\s*)*(?:(?:GETDATE|SYSDATETIME)\s*\(\s*\)|CURRENT_TIMESTAMP\b(?:\s*\(\s*\))?)(?:\s*\))*";

    /// <summary>
    /// Part type compared case-insensitively when choosing the root task part among several task
    /// parts.
    /// </summary>
    private const string ControlFlowPartType = "controlFlow";
    /// <summary>
    /// Literal written as project_dir when no single dbt project directory can be derived; the
    /// accompanying warnings tell the user to replace it before validating.
    /// </summary>
    private const string TodoEtlProjectDir = "TODO_ETL_PROJECT_DIR";
    /// <summary>
    /// Wait used for external_command when wait_seconds is absent or is not a positive integer.
    /// </summary>
    private const int DefaultExternalWaitSeconds = 300;
    /// <summary>
    /// Source binding key picked, ignoring case, when the bindings file's source section names more
    /// than one database.
    /// </summary>
    private const string DefaultSourceDatabaseToken = "defaultdb";

    private readonly IScaiLogger _logger;
    private readonly ICodeUnitRegistryService _registryService;
    private readonly System.IO.Abstractions.IFileSystem _fileSystem;
    private readonly ITelemetryService _telemetry;
    /// <summary>
    /// Resolves the dbt project shape that a root part declares; used only when a unit has such a
    /// root part.
    /// </summary>
    private readonly EtlDbtProjectShapeResolver _dbtShapeResolver;
    private readonly EtlTestYamlMerger _yamlMerger;
    private readonly DeployedOrchestrationSql _deployedOrchestrationSql;
    /// <summary>
    /// Platform adapters keyed case-insensitively by wire name. EmitAsync derives run-scoped copies
    /// from them, so these shared instances are never handed to a unit directly.
    /// </summary>
    private readonly Dictionary<string, IEtlSeedPlatform> _platformsByName;
    /// <summary>
    /// Target adapters keyed case-insensitively by name; the requested one is looked up before any
    /// unit is touched.
    /// </summary>
    private readonly Dictionary<string, IEtlSeedTarget> _targetsByName;
    /// <summary>
    /// Readers for the load-time columns, manifest clock columns and sink-write records of
    /// dependency tables. The clock and sink readers each get their own manifest reader.
    /// </summary>
    private readonly TestbedLoadTimeColumnReader _loadTimeColumns;
    private readonly EtlClockColumnReader _clockColumns;
    private readonly EtlSinkWriteReader _sinkWrites;

    /// <summary>
    /// Names as registered, exposed through the case-insensitive dictionary's key collection.
    /// </summary>
    internal IReadOnlyCollection<string> TargetNames => _targetsByName.Keys;

    /// <summary>Whether a seed target adapter is registered under <paramref name="name"/>.</summary>
    internal bool HasTarget(string name) => name is not null && _targetsByName.ContainsKey(name);

    /// <summary>
    /// Builds the helper readers from the injected file system and logger, and indexes the platform
    /// and target adapters by name.
    /// </summary>
    public EtlTestSeedEmitter(
        IScaiLogger logger,
        ICodeUnitRegistryService registryService,
        System.IO.Abstractions.IFileSystem fileSystem,
        ITelemetryService telemetry,
        IEnumerable<IEtlSeedPlatform> platforms,
        IEnumerable<IEtlSeedTarget> targets
    )
    {
        _logger = logger;
        _registryService = registryService;
        _fileSystem = fileSystem;
        _telemetry = telemetry;
        _dbtShapeResolver = new EtlDbtProjectShapeResolver(logger, registryService, fileSystem);
        _yamlMerger = new EtlTestYamlMerger(logger);
        _deployedOrchestrationSql = new(fileSystem);

        // Platform names, and on the next line target names, must be unique ignoring case:
        // ToDictionary throws ArgumentException on a duplicate key, so "SSIS" and "ssis" cannot
        // both be registered.
        _platformsByName = platforms.ToDictionary(p => p.Platform, StringComparer.OrdinalIgnoreCase);
        _targetsByName = targets.ToDictionary(t => t.Name, StringComparer.OrdinalIgnoreCase);
        _loadTimeColumns = new TestbedLoadTimeColumnReader(fileSystem, logger);
        _clockColumns = new EtlClockColumnReader(new ConvertedManifestReader(fileSystem, logger));
        _sinkWrites = new EtlSinkWriteReader(new ConvertedManifestReader(fileSystem, logger));
    }

    /// <summary>
    /// Seeds every ETL unit the registry enumerates and returns the written paths plus the skipped
    /// units with their reasons. Settings are read once before the loop, so every unit in a run
    /// sees the same database, external_command and bindings. A unit's skip never stops the loop;
    /// only an unknown etlTarget throws, before any file is touched.
    /// </summary>
    public async Task<EtlSeedResult> EmitAsync(
        string projectRoot,
        bool append,
        ISourceQueryRunner? sourceQueryRunner = null,
        string? targetDatabase = null,
        string etlTarget = "dbt_cloud",
        CancellationToken cancellationToken = default
    )
    {
        // Resolve the target adapter once, up front: an unknown name is not a per-unit skip, it means
        // every unit would be seeded against the wrong thing.
        if (!_targetsByName.TryGetValue(etlTarget, out var outOfBandTarget))
        {
            throw new ArgumentException(
                $"Unknown ETL seed target '{etlTarget}'; registered: {string.Join(", ", _targetsByName.Keys)}",
                nameof(etlTarget)
            );
        }

        EtlSeedResult result = new();
        var sw = System.Diagnostics.Stopwatch.StartNew();
        // targetDatabase only stands in when test_config.yaml names no validation_database; the
        // settings also carry the external command, bindings and the parsed config for the whole
        // run.
        var settings = ReadProjectSettings(projectRoot, targetDatabase);

        // Each run builds fresh per-source adapters from the shared singletons, so the
        // dictionary is rebuilt here.
        var runPlatforms = _platformsByName.ToDictionary(p => p.Key, p => p.Value.ForRun(sourceQueryRunner), StringComparer.OrdinalIgnoreCase);

        // Units are processed one at a time, in the order the registry yields them, and each
        // unit's file write completes before the next unit starts.
        foreach (var c in _registryService.EnumerateEtlUnits())
        {
            var unitId = c.Id;
            // A unit without an ID cannot go into result.Skipped, whose entries lead with the ID,
            // so it is reported to telemetry and the log instead and no result entry is added.
            if (unitId is null)
            {
                var ex = new InvalidOperationException($"ETL code unit has no ID (source: {c.Files?.Source?.Path})");
                _telemetry.TrackException(ex, new { FilePath = c.Files?.Source?.Path });
                _logger.Error($"Skipping ETL code unit with no ID (source: {c.Files?.Source?.Path})");
                continue;
            }

            var sourcePath = c.Files?.Source?.Path;
            if (sourcePath is null)
            {
                _logger.Error($"Unit {unitId}: no source file path recorded in CUR; using ID as filename");
            }

            // The ID stands in so the skip record still names a file. For example, unit U1 with no
            // source path is reported as (U1, U1, reason).
            sourcePath ??= unitId;

            var outcome = await EmitUnitAsync(c, projectRoot, append, runPlatforms, settings, outOfBandTarget, cancellationToken);
            // An outcome is either a skip with a reason or a written path, never both, because
            // only the two EmitOutcome factories build it; the null-forgiving reads rely on that.
            if (outcome.Skipped)
            {
                result.Skipped.Add((unitId, sourcePath, outcome.SkipReason!.Value));
            }
            else
            {
                result.Written.Add(outcome.FilePath!);
            }
        }

        // Reports totals and a per-reason summary of skips rather than a per-unit list; the
        // duration covers settings reading and every unit.
        _telemetry.TrackEvent(
            "etlEmissionCompleted",
            new
            {
                DurationMs = sw.ElapsedMilliseconds,
                Written = result.Written.Count,
                Skipped = result.Skipped.Count,
                SkipReasons = result.Skipped.SummarizeByReason(),
            }
        );

        return result;
    }

    /// <summary>
    /// Runs the whole seed for one unit and stops at the first failed check. The checks run in this
    /// order: artifacts path, platform, eligible parts, formats, route, dbt project, platform veto,
    /// dependencies, tables, and hand edits that cannot be migrated. Nothing is written to disk
    /// until all of them pass, so a skipped unit leaves any existing file untouched.
    /// </summary>
    private async Task<EmitOutcome> EmitUnitAsync(
        CodeUnit unit,
        string projectRoot,
        bool append,
        IReadOnlyDictionary<string, IEtlSeedPlatform> runPlatforms,
        SeedProjectSettings settings,
        IEtlSeedTarget outOfBandTarget,
        CancellationToken cancellationToken
    )
    {
        var configuredDatabase = settings.ConfiguredDatabase;
        var externalExecutor = settings.ExternalExecutor;
        string? artifactsPath = unit.Files?.Artifacts?.Path;
        // Without an artifacts folder there is nowhere to place etl-test/, so the unit is skipped
        // and logged through the shared skipped-unit format.
        if (string.IsNullOrEmpty(artifactsPath))
        {
            SkippedCodeUnitLog.Warn(_logger, new(unit.Id, unit.Files?.Source?.Path ?? unit.Id, SeedSkipReason.NoArtifactsPath.ToReasonCode()));
            return EmitOutcome.Skip(SeedSkipReason.NoArtifactsPath);
        }

        var sourceFilePath = unit.Files?.Source?.Path;
        // The file name follows the source file's stem, so re-seeding the same source always
        // targets the same YAML; the unit ID is the name when no source path is recorded.
        var baseName = sourceFilePath is not null
            ? EtlPartPaths.SourceStem(sourceFilePath)
            : unit.Id;

        // The conversion artifacts path is project-root-relative (matching CUR File.SourcePath
        // convention), so compute the absolute output directory explicitly.
        string absoluteArtifactsDir = Path.Combine(
            projectRoot,
            artifactsPath.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar));
        string outputDir = Path.Combine(absoluteArtifactsDir, "etl-test");
        // Both slash kinds in the artifacts path were turned into the platform separator above. So
        // an artifacts path out/pkg gives <projectRoot>/out/pkg/etl-test/<stem>.yml on any OS.
        string outputPath = Path.Combine(outputDir, $"{baseName}.yml");

        // The wire name is both the platform lookup key and the platform: value written into the
        // file and the header.
        var sourceWireName = ToWireName(EtlUnitPlatform.Resolve(unit));
        IEtlSeedPlatform? platform = runPlatforms.GetValueOrDefault(sourceWireName);

        // An external command that replaces the source side runs the original pipeline itself,
        // so a platform with no native executor can still be seeded then.
        var replacesSource = externalExecutor?.ReplacesSource == true;
        if (platform is null && !replacesSource)
        {
            _logger.Warning(
                $"Unit {unit.Id} ({unit.Files?.Source?.Path}): " +
                $"source.platform={sourceWireName} has no native executor (no seed adapter claims it); skipping. " +
                "To test it, add an external_command section with side: source and a launcher command: to .scai/settings/test_config.yaml, then re-run with --append");
            return EmitOutcome.Skip(SeedSkipReason.UnsupportedPlatform);
        }

        // Platforms whose storage differs from their logical model translate the CUR parts here;
        // a platform only ever changes what is read, nothing is written back.
        var rawParts = unit.Parts?.ToList() ?? [];
        // The mapped list, not the raw one, feeds every later step, including the platform
        // context's AllParts.
        var allParts = platform is null ? rawParts : platform.MapParts(unit, rawParts, projectRoot);

        // Only parts with a target format can be routed. Parts the platform calls scaffolding are
        // dropped, except a Snowflake dbt root part, which IsScaffoldingPart always keeps.
        var routable = allParts
            .Where(p => p.Target?.Format is not null)
            .Where(p => !IsScaffoldingPart(p, platform))
            .ToList();
        if (routable.Count == 0)
        {
            return EmitOutcome.Skip(SeedSkipReason.NoEligibleParts);
        }

        // Distinct formats of the routable parts drive the next checks; for example, parts in
        // DbtProject and SnowflakeSQL give a two-entry set.
        var formatSet = routable.Select(p => p.Target.Format!.Value).Distinct().ToList();

        // A format the emitter has never seen is a skip, not a silent mis-route.
        if (formatSet.Any(f => !KnownFormats.Contains(f)))
        {
            return EmitOutcome.Skip(SeedSkipReason.UnknownFormat);
        }

        // Pending targets have no generated code yet: their artifacts hold the raw original
        // source, and the testbed has no job it can run them as.
        if (formatSet.All(f => f == TargetFormat.SnowflakeSQLTask))
        {
            return EmitOutcome.Skip(SeedSkipReason.PendingFormat);
        }

        // Pending task-format parts are dropped once at least one other format exists, so they
        // neither affect the route nor get compared. The set is recomputed for the remaining parts
        // and cannot be empty here, because the all-pending case returned above.
        routable = routable.Where(p => p.Target.Format!.Value != TargetFormat.SnowflakeSQLTask).ToList();
        formatSet = routable.Select(p => p.Target.Format!.Value).Distinct().ToList();

        // A part that declares the dbt project target shape is a root part; when one exists it
        // alone decides the route, even if other formats are present.
        var rootParts = EtlDbtProjectShapeResolver.FindRootParts(routable);
        var rootPart = rootParts.FirstOrDefault();
        if (rootParts.Count > 1)
        {
            var context = LogContext(unit);
            context["rootPartIds"] = string.Join(", ", rootParts.Select(p => p.Id ?? string.Empty));
            _logger.Warning(
                "ETL seed: more than one part declares the dbt-project target shape, but a unit has " +
                "exactly one orchestration root; using the first part in CUR order. The extra parts are " +
                "either a duplicate record or a second project that needs its own code unit",
                context);
        }

        // Examples: routable parts all in SnowflakeSQL route as SnowflakeSQL; any task part routes
        // as SnowflakeSQL whatever else is present; DbtProject plus SnowflakeSQL with neither a
        // task part nor a root part is a MixedFormat skip.
        TargetFormat routeFormat;
        if (rootPart is not null)
        {
            routeFormat = TargetFormat.DbtProject;
        }
        else if (!TryResolveRouteFormat(routable, formatSet, out routeFormat))
        {
            return EmitOutcome.Skip(SeedSkipReason.MixedFormat);
        }

        // The dbt project the root part declares is the one the converted pipeline builds.
        var dbtShape = rootPart is not null
            ? _dbtShapeResolver.TryResolve(unit, rootPart, projectRoot)
            : null;
        // A root part whose project cannot be resolved is a skip rather than a fallback to another
        // route, because that project is what the converted pipeline builds.
        if (rootPart is not null && dbtShape is null)
        {
            return EmitOutcome.Skip(SeedSkipReason.UnresolvableDbtProject);
        }

        // With --append the file already on disk is input here, not stale to overwrite: the user's
        // edits in it are merged into the freshly rendered file below.
        string? existingYaml = append && _fileSystem.File.Exists(outputPath)
            ? await _fileSystem.File.ReadAllTextAsync(outputPath, cancellationToken)
            : null;

        // The task name is passed as a delegate, so ResolveTaskName, which may read orchestration
        // SQL and log warnings, runs only when the context invokes it. Its database override comes
        // from the same resolver the dependency targets use. Only the execution.source block of an
        // existing file is handed to the platform, and a file that does not parse as YAML gives
        // null there.
        var platformContext = new EtlSeedUnitContext(() => ResolveTaskName(unit, routable, ResolveDatabaseOverride(unit, configuredDatabase, settings.SnowBindings), projectRoot)) {
            Unit = unit,
            BaseName = baseName,
            SourceFilePath = sourceFilePath,
            AllParts = allParts,
            HasTaskDag = HasTaskPart(routable),
            DbtShape = dbtShape,
            OutOfBandTarget = outOfBandTarget,
            TestConfig = settings.TestConfig,
            ExistingSource = existingYaml is null ? null : ExistingSourceOf(existingYaml),
        };

        // The platform decides whether it can seed this unit at all, unless an external command
        // replaces its source side.
        if (!replacesSource)
        {
            // platform is non-null here: the earlier check returned for a null platform unless an
            // external command replaces the source, and this branch runs only when none does.
            var preSkipReason = platform!.FindSkipReason(platformContext);
            if (preSkipReason is { } reason)
            {
                // A prior seed may have left a file for this unit; a re-run that skips it would otherwise
                // leave that file behind and etl-validate would still pick it up.
                if (_fileSystem.File.Exists(outputPath))
                {
                    var context = LogContext(unit);
                    context["stalePath"] = outputPath;
                    context["skipReason"] = reason.ToString();
                    _logger.Warning(
                        "A previously seeded ETL test file remains at '" + outputPath + "' for this unit, which is now " +
                        "skipped. `scai test etl-validate` will still discover and fail on it. Delete it before the next validation run.",
                        context);
                }

                // The platform's own reason is reported as the skip reason, so the caller's
                // summary groups it apart from the emitter's reasons.
                return EmitOutcome.Skip(reason);
            }
        }

        // A unit routed as a task DAG that records task parts executes the DAG even when no
        // comparison table resolves.
        var hasTaskNodes = routeFormat == TargetFormat.SnowflakeSQL && HasTaskPart(routable);

        // Track transitive dependencies: start with direct write dependencies, then follow
        // every dependency the registry can fetch (cycle-safe via the fetched IDs).
        var (writeDeps, hasShapeChangeEdge, unfollowedEdgeDepIds, writeRelationFamilies) = CollectTransitiveWriteDeps(unit);

        // When the original pipeline writes to Snowflake, the comparison source is the
        // dependency's physical Snowflake table.
        var targetIsSnowflake =
            (externalExecutor?.SourceReadOnSnowflake == true);

        // Comparison entries in dependency order; an entry is added only when both FQNs resolve
        // for a registered, tabular dependency.
        var tables = new List<TablePair>();
        // Dependencies dropped only because the unit still has task nodes to run; any other
        // unresolved dependency skips the whole unit.
        var unresolvedDepIds = new List<string>();
        // Every database a registered dependency could be seeded against, collected
        // case-insensitively for the YAML merger.
        var seedableTargetDatabases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // Manifests and SQL read once per unit, only when a dependency needs them.
        var sinkWriteManifest = new Lazy<ConvertedManifest?>(() => _sinkWrites.Load(unit, projectRoot));
        var clockDdlManifest = new Lazy<ConvertedManifest?>(() => _clockColumns.Load(unit, projectRoot));
        // The unit's source, converted and per-part orchestration SQL are read at most once and
        // shared by every dependency's clock scan. A part with no readable .sql gives an empty
        // string, so the array stays the same length as routable.
        var packageClockSql = new Lazy<(string Source, string Converted, string[] Orchestration)>(() => (
            ReadClockSql(unit.Files?.Source?.Path, projectRoot),
            ReadClockSql(unit.Files?.Converted?.Path, projectRoot),
            routable.Select(part => TryReadOrchestrationSql(part, projectRoot) ?? string.Empty).ToArray()));

        // The write dependencies come from a breadth-first walk of the graph. The same walk also
        // reports whether any edge changes a table's shape, which edges could not be followed, and
        // the relation families seen on each write target.
        foreach (var dep in writeDeps)
        {
            // A write edge without an ID cannot be looked up, so the whole unit is skipped rather
            // than seeded with a silent gap.
            if (dep.Id is null)
            {
                _logger.Warning(
                    $"Unit {unit.Id} ({unit.Files?.Source?.Path}) has a write dependency with no ID; skipping package");
                return EmitOutcome.Skip(SeedSkipReason.MissingDependency);
            }

            var dependencyUnit = _registryService.GetById(dep.Id);
            // A write edge to a registered unit that is neither a table nor a view, such as a
            // callee, is passed over with a debug log. An unregistered dependency is kept here and
            // handled below.
            if (dependencyUnit is not null && !IsTabular(dependencyUnit))
            {
                var context = LogContext(unit);
                context["dependencyId"] = dep.Id;
                context["objectType"] = dependencyUnit.Source?.ObjectType?.ToString() ?? string.Empty;
                _logger.Debug("Skipping non-tabular write dependency", context);
                continue;
            }

            // When the original run writes to Snowflake, the source FQN is rebuilt from the
            // dependency's Snowflake location. Otherwise it is the dependency's canonical source
            // name exactly as recorded.
            var sourceFqn = targetIsSnowflake && dependencyUnit is not null
                ? SnowflakeSourceFqn(dependencyUnit, settings.SourceDatabaseToken, settings.ExternalExecutor?.SourceDatabase, unit)
                : dependencyUnit?.Source?.CanonicalName;
            var targetFqn = dependencyUnit is null
                ? null
                : ResolveDependencyTargetFqn(dependencyUnit, unit, configuredDatabase, settings.SnowBindings);

            if (dependencyUnit is not null)
            {
                // Collected for every registered dependency, including ones later dropped, and
                // passed to MergePreservingUserEdits as the databases a seeded target may name.
                seedableTargetDatabases.UnionWith(SeedableTargetDatabases(dependencyUnit, unit, configuredDatabase, settings.SnowBindings));
            }

            // An unresolvable dependency only drops out when the unit has task nodes that still
            // run. Otherwise the unit is skipped: as a missing dependency when it is unregistered,
            // and as a missing canonical name when either FQN is empty.
            if (dependencyUnit is null || string.IsNullOrEmpty(sourceFqn) || string.IsNullOrEmpty(targetFqn))
            {
                if (hasTaskNodes)
                {
                    var context = LogContext(unit);
                    context["dependencyId"] = dep.Id;
                    context["isMissing"] = dep.IsMissing ?? false;
                    context["registered"] = dependencyUnit is not null;
                    _logger.Debug(
                        "Omitting unresolvable write dependency from the comparison tables",
                        context);
                    unresolvedDepIds.Add(dep.Id);
                }
                else if (dependencyUnit is null)
                {
                    _logger.Warning(
                        $"Unit {unit.Id} ({unit.Files?.Source?.Path}): write dependency {dep.Id} could not be resolved to a registered code unit; skipping package");
                    return EmitOutcome.Skip(SeedSkipReason.MissingDependency);
                }
                else
                {
                    _logger.Error(
                        $"Unit {unit.Id} ({unit.Files?.Source?.Path}): dependency {dep.Id} has empty canonical name (source: '{sourceFqn}', target: '{targetFqn}'); skipping package");
                    return EmitOutcome.Skip(SeedSkipReason.MissingCanonicalName);
                }
                // Reached only from the task-node branch; the other two branches have already
                // returned.
                continue;
            }

            // When the sink manifest records KeepsExistingRows for this table, that decides
            // inPlaceWrite. Otherwise any UPDATE, MERGE or DELETE family recorded on edges to this
            // dependency does: families {INSERT, MERGE} give true, {INSERT} alone gives false.
            // Without a Snowflake-side original run inPlaceWrite is always false.
            var sink = EtlSinkWriteReader.Read(sinkWriteManifest.Value, dependencyUnit);

            // An in-place write (UPDATE/MERGE/DELETE) on a Snowflake source keeps existing rows, so
            // the target's pre-state comes from the source side.
            bool inPlaceWrite = targetIsSnowflake &&
                (sink?.KeepsExistingRows ??
                 writeRelationFamilies.TryGetValue(dep.Id, out var families) &&
                 families.Overlaps(InPlaceWriteRelationTypes));
            // The signature's pairing of source and target column names feeds keys, renames and
            // clock exclusions alike.
            var signatureColumns = new SignatureColumnPairing(dependencyUnit.Signature?.Columns ?? []);
            WarnOnAmbiguousRenames(unit, dep.Id, signatureColumns);
            // Clock columns come back as two index-aligned lists, source spelling and target
            // spelling, and BuildTablePair pairs them by position.
            var (clockSourceColumns, clockTargetColumns) = ClockExcludedColumns(
                unit, dependencyUnit, signatureColumns, projectRoot, packageClockSql);
            // Load-time and manifest clock columns are excluded by source name only, while the
            // scanned clock columns also carry their target spelling. The sink's write keys are
            // used only when the signature marks no key.
            tables.Add(BuildTablePair(
                sourceFqn,
                targetFqn,
                dependencyUnit.Target?.Schema,
                signatureColumns,
                ExcludedValueColumns(dependencyUnit, clockDdlManifest.Value, projectRoot),
                clockSourceColumns,
                clockTargetColumns,
                targetIsSnowflake,
                inPlaceWrite,
                sink?.Keys ?? []));
        }

        // Partial coverage can only arise on the task-node path, since every other unresolved
        // dependency returned a skip above.
        if (tables.Count > 0 && unresolvedDepIds.Count > 0)
        {
            var droppedIds = string.Join(", ", unresolvedDepIds);
            var context = LogContext(unit);
            context["droppedDependencyIds"] = droppedIds;
            context["resolvedTableCount"] = tables.Count;
            context["droppedDependencyCount"] = unresolvedDepIds.Count;
            _logger.Warning(
                $"Unit {unit.Id} ({unit.Files?.Source?.Path}): only {tables.Count} of {tables.Count + unresolvedDepIds.Count} write dependencies resolved to a comparison table; " +
                $"emitting PARTIAL coverage — {unresolvedDepIds.Count} table(s) will not be validated: {droppedIds}",
                context);
        }

        // With no table to compare and no task DAG to run, etl-validate would have nothing to
        // execute or check.
        if (tables.Count == 0 && !hasTaskNodes)
        {
            return EmitOutcome.Skip(SeedSkipReason.NoWriteDependencies);
        }

        // No table the unit writes resolves into comparison.tables, and its dependency graph holds no
        // edge that could not be followed: declare that it writes no table instead of emitting an empty
        // list. Deliberately not while an edge was unfollowed: that edge may still write a table.
        var sinkNone = tables.Count == 0 && unresolvedDepIds.Count == 0 && !hasShapeChangeEdge && unfollowedEdgeDepIds.Count == 0;

        // Warns for exactly the case where unfollowed edges alone block sink: none. A unit whose
        // only edges are SELECT reads gets sink: none. One unregistered edge that is not read-only
        // keeps it off and triggers this warning. One CREATE edge also keeps it off, but without
        // this warning.
        if (tables.Count == 0 && unresolvedDepIds.Count == 0 && !hasShapeChangeEdge && unfollowedEdgeDepIds.Count > 0)
        {
            var unfollowedIds = string.Join(", ", unfollowedEdgeDepIds);
            var context = LogContext(unit);
            context["unfollowedDependencyIds"] = unfollowedIds;
            _logger.Warning(
                $"Unit {unit.Id} ({unit.Files?.Source?.Path}): no write dependency found, but the dependency walk could " +
                $"not follow {unfollowedEdgeDepIds.Count} edge(s) the CUR does not resolve ({unfollowedIds}), which may " +
                "write tables; not declaring sink: none. List the unit's tables, or declare sink: none if it writes none.",
                context);
        }

        // BuildConfigAsync can still decline sink: none for this execution; sinkNone only says the
        // unit writes no known table.
        var config = await BuildConfigAsync(
            platformContext,
            platform!,
            sourceWireName,
            sourceFilePath,
            routeFormat,
            routable,
            tables,
            configuredDatabase,
            projectRoot,
            externalExecutor,
            sinkNone,
            cancellationToken);

        // Hybrid units: the execution target is the task DAG, and the dbt project parts run as
        // steps the DAG invokes — never as the execution target.
        var dbtPartCount = routable.Count(p => p.Target?.Format == TargetFormat.DbtProject);
        // Logged for information only; the task DAG route was already settled because
        // TryResolveRouteFormat prefers task parts.
        if (routeFormat == TargetFormat.SnowflakeSQL && dbtPartCount > 0)
        {
            var context = LogContext(unit);
            context["dbtPartCount"] = dbtPartCount;
            _logger.Info(
                "Hybrid ETL unit: emitting the snowflakeSQL task DAG as the execution target; " +
                "its dbt project parts run as steps the DAG invokes", context);
        }

        if (tables.Count == 0)
        {
            _logger.Info(
                "No write dependency resolved to an in-scope table; emitting comparison.tables as an empty list — etl-validate will execute the task DAG but compare no data until tables are filled in",
                LogContext(unit));
        }

        if (config.OmitsTaskName)
        {
            _logger.Info(
                "No task_name resolved for this ETL unit; omitting it — the test-runner will derive the root task from the CUR",
                LogContext(unit));
        }

        // Rendered before the merge, so the merger compares the fresh content, header included,
        // against the user's file.
        var content = Render(config, baseName, sourceFilePath, platform, sourceWireName, outOfBandTarget, externalExecutor, dbtShape);
        if (existingYaml is not null)
        {
            // A hand edit the new schema cannot hold keeps the old file untouched and returns a
            // distinct skip reason, so the user's work is not overwritten.
            var unmigratablePath = EtlTestYamlMerger.FindUnmigratableUserEdit(existingYaml);
            if (unmigratablePath is not null)
            {
                var context = LogContext(unit);
                context["keptPath"] = outputPath;
                _logger.Warning(
                    $"Keeping '{outputPath}' unchanged: its {unmigratablePath} was edited by hand, and " +
                    "the execution:/comparison: schema this unit is now seeded in has no equivalent, so re-seeding would " +
                    "delete it. Delete the file, or migrate it to that schema yourself, to regenerate it.",
                    context);
                return EmitOutcome.Skip(SeedSkipReason.UnmigratableUserEditsPreserved);
            }

            // The merger gets the unresolved count, the shape-change flag and the unfollowed
            // count, the same inputs that decided sinkNone above, along with the seedable
            // databases.
            content = _yamlMerger.MergePreservingUserEdits(
                content,
                existingYaml,
                platform!,
                unit.Id!,
                new EtlTestYamlMerger.SinkNoneDeclined(unresolvedDepIds.Count, hasShapeChangeEdge, unfollowedEdgeDepIds.Count),
                seedableTargetDatabases);
        }

        // The directory is created only after every check and the merge have passed, so a skipped
        // unit leaves no empty etl-test folder behind.
        _fileSystem.Directory.CreateDirectory(outputDir);
        await _fileSystem.File.WriteAllTextAsync(outputPath, content, Encoding.UTF8);

        return EmitOutcome.Written(outputPath);
    }

    /// <summary>
    /// Result of one unit: a skip carries its reason and no path, a write carries its path and no
    /// reason.
    /// </summary>
    private readonly record struct EmitOutcome(bool Skipped, SeedSkipReason? SkipReason, string? FilePath)
    {
        internal static EmitOutcome Skip(SeedSkipReason reason) => new(Skipped: true, SkipReason: reason, FilePath: null);

        internal static EmitOutcome Written(string path) => new(Skipped: false, SkipReason: null, FilePath: path);
    }

    /// <summary>
    /// A unit with no recorded object type counts as tabular, so an unknown dependency is compared
    /// rather than passed over.
    /// </summary>
    private static bool IsTabular(CodeUnit unit) =>
        unit.Source?.ObjectType is not { } objectType || TabularObjectTypes.Contains(objectType);

    /// <summary>
    /// Walks the unit's dependency graph breadth-first: every write-capable edge becomes a write
    /// dependency, every fetchable dependency outside the unit's own parts is followed, and edges
    /// that could not be followed (and may write) are reported by ID.
    /// </summary>
    private (List<Dependency> WriteDeps, bool HasShapeChangeEdge, List<string> UnfollowedEdgeDepIds, Dictionary<string, HashSet<string>> WriteRelationFamilies) CollectTransitiveWriteDeps(CodeUnit unit)
    {
        // The visited set starts with the unit itself, so an edge back to it is never enqueued
        // again. Write edges are gathered across every unit reached. Edges that could not be
        // followed and may write are reported as IDs, or as descriptions when they have no ID.
        var fetchedIds = new HashSet<string>(StringComparer.Ordinal);
        var queue = new Queue<CodeUnit>();
        queue.Enqueue(unit);
        if (unit.Id is not null)
        {
            fetchedIds.Add(unit.Id);
        }

        // writeDepIds keeps one entry per ID in first-seen order; write edges without an ID bypass
        // it, and each of those is kept.
        var writeDeps = new List<Dependency>();
        var writeDepIds = new HashSet<string>(StringComparer.Ordinal);
        var hasShapeChangeEdge = false;
        var unfollowedEdgeDepIds = new List<string>();
        var unfollowedIds = new HashSet<string>(StringComparer.Ordinal);
        var writeRelationFamilies = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();
            // IDs of the visited unit's own parts. An edge to one of them is recorded but not
            // fetched, because EnumerateDependencies already yields that part's edges with its
            // owner's.
            var ownPartIds = (current.Parts ?? new List<Parts>())
                .Select(p => p.Id)
                .OfType<string>()
                .ToHashSet(StringComparer.Ordinal);

            foreach (var dependency in EnumerateDependencies(current))
            {
                // Each relation type is reduced to its family first, so an INSERT-SELECT type
                // counts as INSERT; blank entries are dropped before that.
                var relationTypes = dependency.RelationTypes ?? new List<string>();
                var families = relationTypes
                    .Where(r => !string.IsNullOrWhiteSpace(r))
                    .Select(RelationFamily)
                    .ToList();
                // A mixed edge, such as SELECT plus UPDATE, is still a write; a CREATE, DROP or
                // ALTER on any edge sets the shape-change flag for the whole walk.
                var isWrite = families.Any(WriteRelationTypes.Contains);
                hasShapeChangeEdge |= families.Any(ShapeChangeRelationTypes.Contains);

                // An edge without an ID cannot be fetched. A write edge is still kept so
                // EmitUnitAsync can skip on it; any other edge that is not read-only is reported
                // with a readable description.
                if (dependency.Id is null)
                {
                    if (isWrite)
                    {
                        writeDeps.Add(dependency);
                    }
                    else if (!IsReadOnly(families))
                    {
                        // For example, relation types [EXEC] on an ID-less edge from unit P1 are
                        // reported as "a EXEC with no id from P1".
                        unfollowedEdgeDepIds.Add("a " + string.Join("/", relationTypes) + " with no id from " + current.Id);
                    }

                    continue;
                }

                // Add returns false for a repeated ID, so each write target appears once however
                // many edges reach it.
                if (isWrite && writeDepIds.Add(dependency.Id))
                {
                    writeDeps.Add(dependency);
                }

                // Families are unioned across every write edge to the same ID. An UPDATE on one
                // edge and an INSERT on another therefore both count when deciding whether the
                // write is in-place.
                if (isWrite)
                {
                    if (!writeRelationFamilies.TryGetValue(dependency.Id, out var recorded))
                    {
                        writeRelationFamilies[dependency.Id] = recorded = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    }

                    recorded.UnionWith(families);
                }

                if (ownPartIds.Contains(dependency.Id))
                {
                    continue;
                }

                // A dependency that is unregistered, or a missing non-tabular stub with no edges
                // of its own, cannot be walked through.
                var dependencyUnit = _registryService.GetById(dependency.Id);
                if (dependencyUnit is null || IsOpaqueMissingStub(dependencyUnit))
                {
                    // For a write edge, only a registered stub is reported, because an
                    // unregistered write target already makes EmitUnitAsync skip. For any other
                    // edge, anything not read-only is reported. Each ID is reported once.
                    if ((isWrite ? dependencyUnit is not null : !IsReadOnly(families)) && unfollowedIds.Add(dependency.Id))
                    {
                        unfollowedEdgeDepIds.Add(dependency.Id);
                    }
                }
                else if (fetchedIds.Add(dependency.Id))
                {
                    // fetchedIds makes the walk cycle-safe: a unit reachable along several paths
                    // is enqueued only the first time it is seen.
                    queue.Enqueue(dependencyUnit);
                }
            }
        }

        return (writeDeps, hasShapeChangeEdge, unfollowedEdgeDepIds, writeRelationFamilies);
    }

    /// <summary>
    /// An edge with no relation families is not read-only, so an untyped edge still counts as one
    /// that may write.
    /// </summary>
    private static bool IsReadOnly(List<string> families) =>
        families.Count > 0 && families.All(ReadRelationTypes.Contains);

    /// <summary>A missing, non-tabular stub with no dependencies of its own: nothing to follow through it.</summary>
    private static bool IsOpaqueMissingStub(CodeUnit unit) =>
        unit.IsMissing == true && !IsTabular(unit) && !EnumerateDependencies(unit).Any();

    /// <summary>The relation type up to its first '-', with runs of whitespace collapsed.</summary>
    private static string RelationFamily(string relationType)
    {
        // Cuts the type at its first dash, then splitting on null trims the rest and collapses its
        // whitespace. For example, " INSERT-SELECT" gives INSERT and "writes  data" gives "writes
        // data".
        var dash = relationType.IndexOf('-');
        var family = dash >= 0 ? relationType.Substring(0, dash) : relationType;
        return string.Join(' ', family.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// Shared with the platform context, so every log line carries the same unit fields.
    /// </summary>
    private static Dictionary<string, object> LogContext(CodeUnit unit) => EtlSeedUnitContext.LogContextFor(unit);

    /// <summary>
    /// Unit-level edges come first, then each part's edges in part order; the same dependency can
    /// be yielded more than once.
    /// </summary>
    private static IEnumerable<Dependency> EnumerateDependencies(CodeUnit unit) =>
        (unit.Dependencies?.DependsOn ?? new List<Dependency>())
            .Concat((unit.Parts ?? new List<Parts>()).SelectMany(p => p.Dependencies?.DependsOn ?? new List<Dependency>()));

    /// <summary>
    /// The target FQN for a dependency: the resolved target database with the dependency's
    /// target schema and name when all three are emittable, else its canonical name with the
    /// database replaced and the schema normalized.
    /// </summary>
    private static string? ResolveDependencyTargetFqn(
        CodeUnit depUnit,
        CodeUnit etlUnit,
        string? configuredDatabase,
        IReadOnlyDictionary<string, string> snowBindings)
    {
        // Only the resolved database is used; the resolver's second value, which says where the
        // database came from, is ignored here.
        var (database, _) = EtlTargetDatabaseResolver.Resolve(depUnit, etlUnit, configuredDatabase, snowBindings);
        var schema = NormalizeSnowflakeSchema(depUnit.Target?.Schema);
        var name = depUnit.Target?.Name;
        // Example: database ANALYTICS, target schema dbo and name Orders give
        // ANALYTICS.DBO.Orders. A name with a space fails the unquoted check and takes the
        // canonical-name path instead.
        if (!string.IsNullOrWhiteSpace(database) && !string.IsNullOrWhiteSpace(schema) && !string.IsNullOrWhiteSpace(name)
            && IsEmittableDatabaseSegment(database) && IsSafeUnquotedIdentifier(schema) && IsSafeUnquotedIdentifier(name))
        {
            return $"{database}.{schema}.{name}";
        }

        // A blank canonical name is returned unchanged, and EmitUnitAsync then treats the
        // dependency as unresolved.
        var canonicalName = depUnit.Target?.CanonicalName;
        if (string.IsNullOrWhiteSpace(canonicalName))
        {
            return canonicalName;
        }

        // Example: canonical src.dbo.orders with no resolved database gives src.DBO.orders, and
        // with database TEST it gives TEST.DBO.orders. A name with other than three dot segments
        // passes through unchanged, database included.
        var segments = canonicalName.Split('.');
        if (segments.Length != 3)
        {
            return canonicalName;
        }

        var canonicalSchema = NormalizeSnowflakeSchema(segments[1]) ?? segments[1];
        return $"{database ?? segments[0]}.{canonicalSchema}.{segments[2]}";
    }

    /// <summary>
    /// The target databases a dependency can be seeded against: the resolver's candidates plus
    /// the database of a three-part canonical name.
    /// </summary>
    private static IEnumerable<string> SeedableTargetDatabases(
        CodeUnit depUnit,
        CodeUnit etlUnit,
        string? configuredDatabase,
        IReadOnlyDictionary<string, string> snowBindings)
    {
        // Candidates can repeat; the caller unions them into a case-insensitive set, so duplicates
        // are harmless.
        var candidates = EtlTargetDatabaseResolver.CandidateDatabases(depUnit, etlUnit, configuredDatabase, snowBindings);
        var segments = depUnit.Target?.CanonicalName?.Split('.');
        IEnumerable<string> canonicalDatabase = segments is { Length: 3 } && !string.IsNullOrWhiteSpace(segments[0])
            ? [segments[0]]
            : [];
        return candidates.Concat(canonicalDatabase);
    }

    /// <summary>
    /// The tabular objects chased for write dependencies; a code-execution callee
    /// stands for a unit seeded under its own name.
    /// </summary>
    private static readonly HashSet<ObjectType> TabularObjectTypes =
    [
        ObjectType.Table,
        ObjectType.MaterializedView,
        ObjectType.View,
    ];

    /// <summary>Relation families that count as a data write on a dependency edge.</summary>
    private static readonly HashSet<string> WriteRelationTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "INSERT",
        "UPDATE",
        "MERGE",
        "DELETE",
        "TRUNCATE",
        "writes",
    };

    /// <summary>Relation families that change the dependency's shape (DDL).</summary>
    private static readonly HashSet<string> ShapeChangeRelationTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "CREATE",
        "DROP",
        "ALTER",
    };

    /// <summary>
    /// Formats the emitter can route; any other format on a routable part skips the unit as
    /// UnknownFormat before routing.
    /// </summary>
    private static readonly HashSet<TargetFormat> KnownFormats =
    [
        TargetFormat.DbtProject,
        TargetFormat.SnowflakeSQL,
        TargetFormat.SnowflakeSQLTask,
    ];

    /// <summary>
    /// The read side of <see cref="WriteRelationTypes"/>: a dependency referenced only
    /// through these is a source read, never a write.
    /// </summary>
    private static readonly HashSet<string> ReadRelationTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT",
        "reads",
    };

    /// <summary>
    /// Write families that leave existing target rows standing; INSERT stays out of this set.
    /// </summary>
    private static readonly HashSet<string> InPlaceWriteRelationTypes = new(StringComparer.OrdinalIgnoreCase) { "UPDATE", "MERGE", "DELETE" };

    /// <summary>
    /// Builds one comparison entry: the key columns (signature primary keys, else the sink's write
    /// keys when every one of them names a signature column), the target-side key spelling, the
    /// column renames, and the excluded load-time/clock columns on both sides. Excluded columns
    /// never include a key column or a renamed column.
    /// </summary>
    /// <param name="loadTimeValueColumns">
    /// Load-time columns the testbed and the converted DDL record for this table.
    /// </param>
    private static TablePair BuildTablePair(
        string sourceFqn,
        string targetFqn,
        string? targetSchema,
        SignatureColumnPairing signatureColumns,
        IReadOnlyList<string> loadTimeValueColumns,
        List<string> clockSourceColumns,
        List<string> clockTargetColumns,
        bool snowflakeSource = false,
        bool inPlaceWrite = false,
        IReadOnlyList<string>? writeKeys = null)
    {
        // Only named columns take part, and their order is the order keys and mappings are emitted
        // in.
        var columns = signatureColumns.NamedColumns;
        var primaryKey = columns.Where(c => c.IsPrimaryKey).ToList();

        // No marked key: fall back to the keys the sink write records, when all of them are known columns.
        if (primaryKey.Count == 0 && writeKeys is { Count: > 0 })
        {
            // Each write key must equal some column's match key, ignoring case. One unmatched key
            // discards them all and the entry has no keys: write keys [ID, REGION] against a
            // signature holding only ID give none.
            var fromWrite = writeKeys.Select(k =>
                columns.FirstOrDefault(c => string.Equals(EtlYaml.ColumnMatchKey(c.Name), k, StringComparison.OrdinalIgnoreCase))).ToList();
            if (fromWrite.All(c => c is not null))
            {
                primaryKey = fromWrite.OfType<PairedColumn>().ToList();
            }
        }

        // Source-side spelling of a signature column: its match key for a Snowflake source, the
        // recorded name otherwise. Keys, mappings and exclusions all use it.
        string FromSource(string name)
        {
            // A Snowflake source is addressed by the column's match key.
            return snowflakeSource ? EtlYaml.ColumnMatchKey(name) : name;
        }

        var keyColumns = primaryKey.Select(c => FromSource(c.Name)).ToList();
        // Target key spelling is a differing recorded target name, else the name uppercased when
        // it is a safe unquoted identifier, else the name as is. For example, key order_id with no
        // target gives ORDER_ID, and key Order Id stays Order Id.
        var targetKeyColumns = primaryKey
            .Select(c => c.TargetName is { } target && !string.Equals(c.Name, target, StringComparison.Ordinal)
                ? target
                : (IsSafeUnquotedIdentifier(c.Name) ? c.Name.ToUpperInvariant() : c.Name))
            .ToList();
        // When both sides spell the keys identically, the target list is cleared so the YAML omits
        // it: key ID gives [ID] on both sides and is cleared.
        if (keyColumns.SequenceEqual(targetKeyColumns, StringComparer.Ordinal))
        {
            targetKeyColumns = [];
        }

        // Only real renames become mappings. GroupBy keeps the first target name when two columns
        // share a source spelling, so ToDictionary never meets a duplicate key.
        var columnMappings = columns
            .Where(c => c.TargetName is not null
                && !string.Equals(c.Name, c.TargetName, StringComparison.Ordinal)
                // A Snowflake source stores a column whose names differ only by case folding under
                // the same name, so no mapping is needed for it.
                && !(snowflakeSource && IsSameSnowflakeColumn(FromSource(c.Name), c.TargetName)))
            .GroupBy(c => FromSource(c.Name), StringComparer.Ordinal)
            .ToDictionary(g => g.Key, g => g.First().TargetName!, StringComparer.Ordinal);

        var keyMatchKeys = keyColumns.Select(EtlYaml.ColumnMatchKey).ToList();
        var seenMatchKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Excluded columns are first de-duplicated by match key over both inputs; the ToList
        // finishes that pass before the later filters run. Any key column is then dropped, and so
        // is any column on either side of a rename whose match keys differ. For example, load-time
        // [LoadDate] plus clock [loaddate, ModDate] with key ModDate give [LoadDate].
        var excludedColumns = loadTimeValueColumns
            .Concat(clockSourceColumns)
            .Where(c => seenMatchKeys.Add(EtlYaml.ColumnMatchKey(c)))
            .ToList()
            .Where(c => !keyMatchKeys.Contains(EtlYaml.ColumnMatchKey(c), StringComparer.OrdinalIgnoreCase))
            .Where(c => !columnMappings.Any(m =>
                !string.Equals(EtlYaml.ColumnMatchKey(m.Key), EtlYaml.ColumnMatchKey(m.Value), StringComparison.OrdinalIgnoreCase)
                && (string.Equals(EtlYaml.ColumnMatchKey(m.Key), EtlYaml.ColumnMatchKey(c), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(EtlYaml.ColumnMatchKey(m.Value), EtlYaml.ColumnMatchKey(c), StringComparison.OrdinalIgnoreCase))))
            .ToList();

        var excludedMatchKeys = excludedColumns.Select(EtlYaml.ColumnMatchKey).ToHashSet(StringComparer.OrdinalIgnoreCase);
        // Target-side exclusions come only from the clock lists, paired by index, and are kept
        // just when their source column survived the filters above; load-time columns add none
        // here.
        var excludedTargetColumns = clockSourceColumns
            .Select((column, i) => (Source: column, Target: clockTargetColumns[i]))
            .Where(pair => excludedMatchKeys.Contains(EtlYaml.ColumnMatchKey(pair.Source)))
            .Select(pair => pair.Target)
            .ToList();

        // TargetPrestateFromSource holds only for an in-place write compared on a Snowflake
        // source; everywhere else the field stays false and the YAML omits it.
        var tablePair = new TablePair(
            sourceFqn,
            targetFqn,
            NormalizeSnowflakeSchema(targetSchema),
            keyColumns,
            targetKeyColumns,
            columnMappings,
            excludedColumns,
            excludedTargetColumns,
            TargetPrestateFromSource: snowflakeSource && inPlaceWrite);
        return tablePair;
    }

    private static bool IsSameSnowflakeColumn(string source, string target)
    {
        // Snowflake folds unquoted identifiers to uppercase, so 'ans' and ANS are the same column.
        var normalizedTarget = EtlYaml.ColumnMatchKey(target);
        // For example, source ans and target ANS compare equal ignoring case because both are safe
        // unquoted identifiers. If either side needs quoting, the two spellings must match
        // exactly.
        return IsSafeUnquotedIdentifier(source) && IsSafeUnquotedIdentifier(normalizedTarget)
            ? string.Equals(source, normalizedTarget, StringComparison.OrdinalIgnoreCase)
            : string.Equals(source, normalizedTarget, StringComparison.Ordinal);
    }

    /// <summary>
    /// Columns whose value is a clock reading (GETDATE()/SYSDATETIME()/CURRENT_TIMESTAMP): declared
    /// with a clock default in the dependency's own DDL, or assigned a clock value by the dependency's
    /// or the unit's SQL. The converted pipeline writes the time it ran, which can never equal the
    /// original run's value. Only scanned for SSIS units (or units without a source platform).
    /// </summary>
    private (List<string> Source, List<string> Target) ClockExcludedColumns(
        CodeUnit unit,
        CodeUnit dependencyUnit,
        SignatureColumnPairing signatureColumns,
        string projectRoot,
        Lazy<(string Source, string Converted, string[] Orchestration)> packageClockSql)
    {
        // A unit whose platform is anything other than SSIS gets no scanned clock columns; a unit
        // with no recorded platform is scanned.
        if (unit.Source?.Platform != null && unit.Source.Platform != SourcePlatform.SSIS)
        {
            return ([], []);
        }

        // Signature column names, compared ignoring case; columns only a DDL declares are handled
        // separately below.
        var declared = new HashSet<string>(signatureColumns.NamedColumns.Select(c => c.Name), StringComparer.OrdinalIgnoreCase);

        var sourceSql = ReadClockSql(dependencyUnit.Files?.Source?.Path, projectRoot);
        var convertedSql = ReadClockSql(dependencyUnit.Files?.Converted?.Path, projectRoot);

        // The dependency's DDL is scanned in both its source SQL and its converted Snowflake SQL,
        // and the two results are unioned. A missing file contributes nothing.
        var sourceDdl = ScanTableDdl(sourceSql, dependencyUnit);
        var convertedDdl = ScanTableDdlBody(convertedSql, dependencyUnit, snowflakeSql: true);
        var ddlDeclared = new HashSet<string>(sourceDdl.Declared, StringComparer.OrdinalIgnoreCase);
        ddlDeclared.UnionWith(convertedDdl.Declared);
        var clockDefaults = new HashSet<string>(sourceDdl.ClockDefaults, StringComparer.OrdinalIgnoreCase);
        clockDefaults.UnionWith(convertedDdl.ClockDefaults);
        // A clock default counts only for a column that the signature or one of the scanned DDLs
        // declares. This drops an ALTER ... DEFAULT ... FOR on a column declared nowhere.
        clockDefaults.IntersectWith(declared.Concat(ddlDeclared));

        // Assignments are matched in the dependency's own files, with T-SQL quoting rules for the
        // source file and Snowflake quoting rules for the converted one.
        var assigned = MatchClockAssignments(sourceSql, dependencyUnit, snowflakeSql: false);
        assigned.UnionWith(MatchClockAssignments(convertedSql, dependencyUnit, snowflakeSql: true));

        // The unit's own source, converted and orchestration SQL can assign a clock value to the
        // dependency's columns too.
        var loadedOrchestration = packageClockSql.Value;
        var packagedMatched = MatchClockAssignments(loadedOrchestration.Source, dependencyUnit, snowflakeSql: false);
        packagedMatched.UnionWith(MatchClockAssignments(loadedOrchestration.Converted, dependencyUnit, snowflakeSql: true));
        foreach (var orchestrationSql in loadedOrchestration.Orchestration)
        {
            if (!string.IsNullOrEmpty(orchestrationSql))
            {
                packagedMatched.UnionWith(MatchClockAssignments(orchestrationSql, dependencyUnit, snowflakeSql: true));
            }
        }

        var matchedClockColumns = new List<string>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Signature order is kept, and each name is taken only once, ignoring case.
        foreach (var column in signatureColumns.NamedColumns)
        {
            var name = column.Name;
            if (!seen.Add(name))
            {
                continue;
            }

            var isAssigned = assigned.Contains(name) || packagedMatched.Contains(name);
            // A column qualifies through a clock default or a clock assignment. For example,
            // UPDATE dbo.Orders SET ModifiedAt = GETDATE() in the unit's SQL excludes ModifiedAt
            // from comparing dbo.Orders.
            if (clockDefaults.Contains(name) || (isAssigned && declared.Contains(name)))
            {
                matchedClockColumns.Add(name);
            }
        }

        // Clock-defaulted columns the DDL declares but the signature does not carry.
        foreach (var name in clockDefaults)
        {
            // seen already holds every signature name, so only clock-default columns declared in
            // DDL alone are appended here, after the signature ones.
            if (seen.Add(name))
            {
                matchedClockColumns.Add(name);
            }
        }

        // Each source name is paired with its Snowflake spelling at the same index; BuildTablePair
        // relies on the two lists having equal length.
        var targetExcluded = matchedClockColumns
            .Select(name => SnowflakeColumnName(name, signatureColumns))
            .ToList();
        return (matchedClockColumns, targetExcluded);
    }

    /// <summary>
    /// CREATE TABLE column definitions, ALTER TABLE ... ADD column definitions and
    /// ALTER TABLE ... ADD DEFAULT ... FOR clock defaults for the dependency's table.
    /// </summary>
    private static (HashSet<string> Declared, List<string> ClockDefaults) ScanTableDdl(string sql, CodeUnit depUnit)
        => ScanTableDdlBody(sql, depUnit, snowflakeSql: false);

    /// <summary>
    /// Collects the columns the DDL declares for the dependency's table and the ones with a clock
    /// default. It reads CREATE TABLE bodies, ALTER TABLE ADD column clauses, and ALTER TABLE ADD
    /// DEFAULT ... FOR clauses. Only statements whose table reference passes NamesTable count.
    /// </summary>
    private static (HashSet<string> Declared, List<string> ClockDefaults) ScanTableDdlBody(
        string sql,
        CodeUnit depUnit,
        bool snowflakeSql)
    {
        var declared = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var clockDefaults = new List<string>();
        // Names pass through UnquoteIdentifier before they are stored; a clock flag adds the name
        // to clockDefaults at most once, ignoring case.
        void Declare(string name, bool clock)
        {
            name = UnquoteIdentifier(name);
            declared.Add(name);
            if (clock && !clockDefaults.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                clockDefaults.Add(name);
            }
        }

        // A missing or unreadable file arrives as an empty string and yields two empty results.
        if (string.IsNullOrEmpty(sql))
        {
            return (declared, clockDefaults);
        }

        // Comments are blanked first, then string literals, while quoted identifiers are kept so
        // table and column names stay readable. tokenSql blanks the quoted identifiers as well.
        // Blanking swaps characters for spaces, so every index means the same position in both
        // strings.
        sql = WithoutQuotedSql(WithoutSqlComments(sql, snowflakeSql), snowflakeSql, preserveIdentifiers: true);
        var tokenSql = WithoutQuotedSql(sql, snowflakeSql, preserveIdentifiers: false);
        foreach (Match header in CreateTableHeader.Matches(sql))
        {
            // A match whose first character differs between the two strings starts inside a quoted
            // identifier. It is therefore not a real CREATE TABLE and is skipped.
            if (tokenSql[header.Index] != sql[header.Index]
                || !NamesTable(header.Groups["table"].Value, depUnit))
            {
                continue;
            }

            // Items start right after the header's opening parenthesis, which the header pattern
            // consumes, and stop at its matching close.
            foreach (var item in TopLevelItems(sql, header.Index + header.Length, snowflakeSql))
            {
                var col = ColumnDefinitionStart.Match(item);
                // Table-level constraint and index lines begin with a keyword the column pattern
                // would read as a name, so they are rejected by that first word.
                if (!col.Success || ColumnDefinitionRejects.Contains(col.Groups["col"].Value))
                {
                    continue;
                }

                // The clock check runs on the item with identifiers blanked too, so a quoted
                // column named like a clock function does not count. For example, CreatedAt
                // DATETIME DEFAULT (getdate()) declares CreatedAt as a clock default.
                Declare(col.Groups["col"].Value, ClockDefaultClause.IsMatch(WithoutQuotedSql(item, snowflakeSql, preserveIdentifiers: false)));
            }
        }

        // ALTER TABLE ... ADD col type declares a column. Its definition is read up to the first
        // semicolon, comma or line break, and only that text is checked for a clock default.
        foreach (Match add in AlterAddColumn.Matches(sql))
        {
            if (tokenSql[add.Index] != sql[add.Index]
                || !NamesTable(add.Groups["table"].Value, depUnit))
            {
                continue;
            }

            Declare(
                add.Groups["col"].Value,
                ClockDefaultClause.IsMatch(WithoutQuotedSql(add.Groups["definition"].Value, snowflakeSql, preserveIdentifiers: false)));
        }

        // This form only adds a clock default. The column must be declared by the signature or a
        // DDL to survive the intersection in ClockExcludedColumns, and a name already listed is
        // not added twice.
        foreach (Match alter in AlterDefaultFor.Matches(sql))
        {
            var col = UnquoteIdentifier(alter.Groups["col"].Value);
            if (tokenSql[alter.Index] != sql[alter.Index]
                || !NamesTable(alter.Groups["table"].Value, depUnit)
                || clockDefaults.Contains(col, StringComparer.OrdinalIgnoreCase))
            {
                continue;
            }

            clockDefaults.Add(col);
        }

        return (declared, clockDefaults);
    }

    /// <summary>
    /// Splits a parenthesised list at top-level commas, starting just inside the opening
    /// parenthesis and stopping at the matching close. Quoted tokens are skipped whole, so commas
    /// and parentheses inside them do not count. For example, "a INT, b DECIMAL(10,2))" yields "a
    /// INT" and " b DECIMAL(10,2)". Text after the last comma is not yielded when no closing
    /// parenthesis is found.
    /// </summary>
    private static IEnumerable<string> TopLevelItems(string sql, int start, bool snowflakeSql)
    {
        var depth = 0;
        var itemStart = start;
        for (var index = start; index < sql.Length; index++)
        {
            switch (sql[index])
            {
                case '"' or '\'' or '[':
                    index = QuotedTokenEnd(sql, index, snowflakeSql);
                    break;
                // $$ opens a quoted block only in Snowflake SQL; in T-SQL a dollar sign is an
                // ordinary character.
                case '$' when snowflakeSql && IsDollarQuoteStart(sql, index):
                    index = QuotedTokenEnd(sql, index, snowflakeSql);
                    break;
                case '(':
                    depth++;
                    break;
                case ')':
                    // Depth zero means this ) closes the list itself, so the last item is yielded
                    // and the scan ends.
                    if (depth == 0)
                    {
                        yield return sql[itemStart..index];
                        yield break;
                    }

                    depth--;
                    break;
                case ',' when depth == 0:
                    yield return sql[itemStart..index];
                    itemStart = index + 1;
                    break;
            }
        }
    }

    /// <summary>
    /// $$ counts as an opener only when the character before it is not a letter, digit, $ or _, so
    /// a$$ or x_$$ inside a name is not taken as a dollar quote.
    /// </summary>
    private static bool IsDollarQuoteStart(string sql, int start)
    {
        return start + 1 < sql.Length
            && sql[start] == '$'
            && sql[start + 1] == '$'
            && (start == 0 || (!char.IsLetterOrDigit(sql[start - 1]) && sql[start - 1] != '$' && sql[start - 1] != '_'));
    }

    /// <summary>
    /// Returns the index of the token's last character, or sql.Length when it never closes. A
    /// doubled closer is an escape, as in it''s, "a""b" or [a]]b]. In Snowflake SQL a backslash
    /// also escapes the next character inside a single-quoted string. For example, $$abc$$ starting
    /// at 0 returns 6, the second closing $.
    /// </summary>
    private static int QuotedTokenEnd(string sql, int start, bool snowflakeSql)
    {
        if (snowflakeSql && sql[start] == '$')
        {
            var end = sql.IndexOf("$$", start + 2, StringComparison.Ordinal);
            return end < 0 ? sql.Length : end + 1;
        }

        var closing = sql[start] == '[' ? ']' : sql[start];
        for (var index = start + 1; index < sql.Length; index++)
        {
            if (snowflakeSql && closing == '\'' && sql[index] == '\\')
            {
                index++;
                continue;
            }

            if (sql[index] != closing)
            {
                continue;
            }

            if (index + 1 < sql.Length && sql[index + 1] == closing)
            {
                index++;
                continue;
            }

            return index;
        }

        return sql.Length;
    }

    /// <summary>
    /// Blanks string literals, plus $$ blocks in Snowflake SQL, and also bracketed and
    /// double-quoted identifiers unless preserveIdentifiers is set. Each blanked character becomes
    /// a space except line breaks, so the result keeps the input's length and line positions.
    /// </summary>
    private static string WithoutQuotedSql(string sql, bool snowflakeSql, bool preserveIdentifiers)
    {
        var chars = sql.ToCharArray();
        for (var index = 0; index < sql.Length; index++)
        {
            var identifier = sql[index] is '"' or '[';
            var text = sql[index] == '\'' || (snowflakeSql && IsDollarQuoteStart(sql, index));
            if (!identifier && !text)
            {
                continue;
            }

            var end = QuotedTokenEnd(sql, index, snowflakeSql);
            if (!identifier || !preserveIdentifiers)
            {
                for (var blank = index; blank <= end && blank < sql.Length; blank++)
                {
                    if (sql[blank] is not '\r' and not '\n')
                    {
                        chars[blank] = ' ';
                    }
                }
            }

            // Scanning resumes after the token's last character; a token that never closes blanks
            // everything to the end.
            index = end;
        }

        return new string(chars);
    }

    private static string WithoutSqlComments(string sql, bool snowflakeSql)
    {
        var chars = sql.ToCharArray();
        for (var index = 0; index < sql.Length; index++)
        {
            if (sql[index] is '"' or '\'' or '['
                || (snowflakeSql && IsDollarQuoteStart(sql, index)))
            {
                index = QuotedTokenEnd(sql, index, snowflakeSql);
                continue;
            }

            var end = SqlCommentEnd(sql, index);
            for (var blank = index; blank < end; blank++)
            {
                if (sql[blank] is not '\r' and not '\n')
                {
                    chars[blank] = ' ';
                }
            }

            // end exceeds index only when a comment started here, and the loop's increment then
            // resumes right after it.
            if (end > index)
            {
                index = end - 1;
            }
        }

        return new string(chars);
    }

    /// <summary>
    /// Returns the index just after a comment starting at start, or start itself when none does. A
    /// line comment ends before its line break, so the break survives.
    /// </summary>
    private static int SqlCommentEnd(string sql, int start)
    {
        if (start + 1 >= sql.Length)
        {
            return start;
        }

        if (sql[start] == '-' && sql[start + 1] == '-')
        {
            var lineEnd = sql.IndexOfAny(['\r', '\n'], start + 2);
            return lineEnd < 0 ? sql.Length : lineEnd;
        }

        return sql[start] == '/' && sql[start + 1] == '*'
            ? BlockCommentEnd(sql, start + 2)
            : start;
    }

    private static int BlockCommentEnd(string sql, int start)
    {
        var depth = 1;
        for (var index = start; index + 1 < sql.Length; index++)
        {
            if (sql[index] == '/' && sql[index + 1] == '*')
            {
                depth++;
                index++;
            }
            else if (sql[index] == '*' && sql[index + 1] == '/')
            {
                depth--;
                if (depth == 0)
                {
                    return index + 2;
                }

                index++;
            }
        }

        return sql.Length;
    }

    /// <summary>
    /// True when a one- to three-part reference names the dependency at its source or its target
    /// location. The last part must equal the unit's name. A schema in the reference must match
    /// unless the unit has none. A database in the reference must match and needs the unit to
    /// record one. For example, dbo.Orders matches schema dbo and name Orders, while
    /// other.dbo.Orders also needs database other.
    /// </summary>
    private static bool NamesTable(string reference, CodeUnit depUnit)
    {
        var parts = SplitIdentifierChain(reference);
        if (parts.Count is > 3 or 0)
        {
            return false;
        }

        var schema = parts.Count >= 2 ? parts[^2] : null;
        var database = parts.Count >= 3 ? parts[^3] : null;
        return NamesTable(depUnit.Source?.Database, depUnit.Source?.Schema, depUnit.Source?.Name)
            || NamesTable(depUnit.Target?.Database, depUnit.Target?.Schema, depUnit.Target?.Name);

        bool NamesTable(string? unitDatabase, string? unitSchema, string? unitName)
        {
            return !string.IsNullOrWhiteSpace(unitName)
                && string.Equals(parts[^1], UnquoteIdentifier(unitName), StringComparison.OrdinalIgnoreCase)
                && (schema is null
                    || string.IsNullOrWhiteSpace(unitSchema)
                    || string.Equals(schema, UnquoteIdentifier(unitSchema), StringComparison.OrdinalIgnoreCase))
                && (database is null
                    || (!string.IsNullOrWhiteSpace(unitDatabase)
                        && string.Equals(database, UnquoteIdentifier(unitDatabase), StringComparison.OrdinalIgnoreCase)));
        }
    }

    /// <summary>
    /// Each matched segment passes through UnquoteIdentifier. An empty string yields no segments,
    /// which NamesTable rejects.
    /// </summary>
    private static List<string> SplitIdentifierChain(string chain)
    {
        return IdentifierPart.Matches(chain).Select(match => UnquoteIdentifier(match.Value)).ToList();
    }

    private static string UnquoteIdentifier(string identifier) => EtlYaml.ColumnMatchKey(identifier);

    /// <summary>
    /// Columns an UPDATE ... SET or MERGE ... SET on the dependency's table assigns a clock value to.
    /// An UPDATE through a FROM/JOIN alias is resolved to the aliased table first.
    /// </summary>
    private static HashSet<string> MatchClockAssignments(string sql, CodeUnit depUnit, bool snowflakeSql)
    {
        // Finds UPDATE ... SET and MERGE ... SET statements aimed at the dependency's table and
        // returns the columns set to a clock call. Empty SQL gives an empty set.
        var assigned = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (string.IsNullOrEmpty(sql))
        {
            return assigned;
        }

        // Entities such as &lt; are decoded before comments are blanked, so SQL stored in
        // entity-escaped form is scanned as plain SQL.
        sql = WithoutSqlComments(WebUtility.HtmlDecode(sql), snowflakeSql);
        // Two same-length views: tokenSql keeps quoted identifiers and rawTokenSql blanks them
        // too; literals are blank in both.
        var tokenSql = WithoutQuotedSql(sql, snowflakeSql, preserveIdentifiers: true);
        var rawTokenSql = WithoutQuotedSql(sql, snowflakeSql, preserveIdentifiers: false);
        foreach (Match statement in ClockAssignmentTarget.Matches(tokenSql))
        {
            // A statement match that starts inside a quoted identifier is skipped by the same
            // first-character check the DDL scan uses.
            if (rawTokenSql[statement.Index] != tokenSql[statement.Index])
            {
                continue;
            }

            var setStart = statement.Index + statement.Length;
            // The SET region ends at the next semicolon or statement keyword, or at the end of the
            // text. UPDATE followed by SET is not a boundary, so a MERGE's WHEN MATCHED THEN
            // UPDATE SET stays inside the region.
            var boundary = AssignmentStatementBoundary.Match(rawTokenSql, setStart);
            var end = boundary.Success ? boundary.Index : sql.Length;
            var targetName = statement.Groups["target"].Value;
            // A one-part UPDATE target may be an alias. For example, UPDATE o SET ... FROM
            // dbo.Orders o resolves to dbo.Orders before the table check.
            if (statement.Groups["update"].Success && SplitIdentifierChain(targetName).Count == 1)
            {
                targetName = ResolveClockUpdateTarget(targetName, tokenSql, rawTokenSql, setStart, end);
            }

            if (!NamesTable(targetName, depUnit))
            {
                continue;
            }

            // For UPDATE the statement match already consumed SET, so the scan backs up its three
            // letters to let SetListPattern find it. A MERGE match stops at the target, and its
            // SET comes later in the region.
            var listStart = statement.Groups["update"].Success ? setStart - 3 : setStart;
            // Each SET list runs up to the next clause keyword or semicolon, so a MERGE with
            // several WHEN branches yields one list per SET.
            foreach (Match setList in SetListPattern.Matches(rawTokenSql[listStart..end]))
            {
                var listGroup = setList.Groups["list"];
                var listBase = listStart + listGroup.Index;
                foreach (Match pair in ClockAssignmentPattern.Matches(tokenSql.Substring(listBase, listGroup.Length)))
                {
                    var callGroup = pair.Groups["call"];
                    // The call's first character must also be present in rawTokenSql, so a clock
                    // name inside a quoted identifier is not taken as a call.
                    if (rawTokenSql[listBase + callGroup.Index] == callGroup.Value[0])
                    {
                        assigned.Add(UnquoteIdentifier(pair.Groups["col"].Value));
                    }
                }
            }
        }

        return assigned;
    }

    /// <summary>
    /// Looks through the FROM and JOIN sources between SET and the statement end for the alias.
    /// Only sources at parenthesis depth zero count, so an alias inside a subquery is ignored. The
    /// alias itself comes back when no source matches. An empty string, which names no table, comes
    /// back when the alias maps to two different tables.
    /// </summary>
    private static string ResolveClockUpdateTarget(
        string target,
        string identifierSql,
        string executableSql,
        int start,
        int end)
    {
        var alias = UnquoteIdentifier(target);
        var cursor = start;
        var depth = 0;
        string? resolved = null;
        foreach (Match source in AssignmentTargetAlias.Matches(identifierSql[start..end]))
        {
            var index = start + source.Index;
            // cursor only moves forward, so depth is counted once over the text between successive
            // matches.
            for (; cursor < index; cursor++)
            {
                if (executableSql[cursor] == '(')
                    depth++;
                else if (executableSql[cursor] == ')')
                    depth--;
            }

            // The source must start outside a quoted identifier, and its alias must match ignoring
            // case.
            if (depth != 0
                || executableSql[index] != source.Value[0]
                || !string.Equals(UnquoteIdentifier(source.Groups["alias"].Value), alias, StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var sourceTable = source.Groups["table"].Value;
            if (resolved is not null && !string.Equals(resolved, sourceTable, StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }

            resolved = sourceTable;
        }

        return resolved ?? target;
    }

    /// <summary>
    /// The target-side spelling of a source column: its recorded target name when it differs,
    /// else the name folded to uppercase when it is a safe unquoted identifier.
    /// </summary>
    private static string SnowflakeColumnName(string sourceName, SignatureColumnPairing signatureColumns)
    {
        // For example, ModDate with target MOD_DATE gives MOD_DATE, and ModDate with no target
        // gives MODDATE. A column absent from the signature keeps its given name, uppercased when
        // it is safe.
        var column = signatureColumns.Find(sourceName);
        var target = column?.TargetName;
        if (target is not null && !string.Equals(target, column!.Name, StringComparison.Ordinal))
        {
            return target;
        }

        var name = column?.Name ?? sourceName;
        return IsSafeUnquotedIdentifier(name) ? name.ToUpperInvariant() : name;
    }

    /// <summary>
    /// Relative paths are taken under projectRoot. A blank path, a missing file or a read error all
    /// give an empty string, which the scans treat as nothing found; errors are logged, not thrown.
    /// </summary>
    private string ReadClockSql(string? relativePath, string projectRoot)
    {
        if (string.IsNullOrWhiteSpace(relativePath))
        {
            return string.Empty;
        }

        var path = _fileSystem.Path.IsPathRooted(relativePath)
            ? relativePath
            : _fileSystem.Path.Combine(projectRoot, relativePath);
        try
        {
            if (!_fileSystem.File.Exists(path))
            {
                return string.Empty;
            }

            return _fileSystem.File.ReadAllText(path);
        }
        catch (Exception ex)
        {
            _logger.Error("ETL seed: could not read '" + path + "' while scanning clock columns", ex);
            return string.Empty;
        }
    }

    /// <summary>
    /// Union of the testbed's load-time columns and the manifest's clock columns for the table,
    /// de-duplicated ignoring case in first-seen order.
    /// </summary>
    private IReadOnlyList<string> ExcludedValueColumns(CodeUnit depUnit, ConvertedManifest? clockManifest, string projectRoot)
    {
        return _loadTimeColumns.Read(depUnit, projectRoot)
            .Concat(EtlClockColumnReader.Read(clockManifest, depUnit))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// The comparison source FQN on Snowflake: the dependency's database (or the bindings file's
    /// source database token), schema and name, quoted where Snowflake identifier rules require it.
    /// </summary>
    private string? SnowflakeSourceFqn(
        CodeUnit depUnit,
        string? sourceDatabaseToken,
        string? configuredSourceDatabase,
        CodeUnit etlUnit)
    {
        // The source FQN is built from the dependency's database, schema and name. Without both a
        // schema and a name no such FQN can be built, so the canonical source name is used as
        // recorded.
        var depSchema = depUnit.Source?.Schema;
        var depName = depUnit.Source?.Name;
        if (string.IsNullOrWhiteSpace(depSchema) || string.IsNullOrWhiteSpace(depName))
        {
            return depUnit.Source?.CanonicalName;
        }

        // The dependency's own database precedes the project default.
        var database = string.IsNullOrWhiteSpace(depUnit.Source?.Database)
            ? sourceDatabaseToken
            : depUnit.Source.Database;
        // Each segment is written unquoted when safe and double-quoted otherwise; a name with a
        // space, such as Order Details, comes out as "Order Details".
        var name = SnowflakeIdentifier(depSchema) + "." + SnowflakeIdentifier(depName);
        // With neither a dependency database nor a bindings token, the two-part name is returned.
        // A configured source_database makes that expected, so only its absence draws a warning.
        if (database is not null)
        {
            return $"{database}.{name}";
        }

        var context = LogContext(etlUnit);
        context["dependencyId"] = depUnit.Id ?? string.Empty;
        if (!string.IsNullOrWhiteSpace(configuredSourceDatabase))
        {
            _logger.Debug(
                $"Unit {etlUnit.Id}: the comparison source {name} has no database; etl-validate " +
                $"qualifies it with external_command.source_database",
                context);
        }
        else
        {
            _logger.Warning(
                $"Unit {etlUnit.Id}: the comparison source {name} has no database, and " +
                $".scai/bindings/database-bindings.yaml names no single source database to qualify it with; etl-validate cannot " +
                $"find it on Snowflake. Set external_command.source_database in .scai/settings/test_config.yaml to the Snowflake " +
                $"database the original pipeline writes, or add the source database to the bindings file and re-seed with --append.",
                context);
        }
        return name;
    }

    /// <summary>
    /// A segment's match key, double-quoted (with embedded quotes doubled) when it is not a
    /// safe unquoted Snowflake identifier.
    /// </summary>
    private static string SnowflakeIdentifier(string segment)
    {
        // For example, a match key Order Details gives "Order Details", and an embedded double
        // quote inside it is doubled.
        var identifier = EtlYaml.ColumnMatchKey(segment);
        return IsSafeUnquotedIdentifier(identifier)
            ? identifier
            : "\"" + identifier.Replace("\"", "\"\"", StringComparison.Ordinal) + "\"";
    }

    /// <summary>
    /// Warns for each rename the signature pairing reports as ambiguous: the next column has no
    /// target name of its own, so the rename may belong to it.
    /// </summary>
    private void WarnOnAmbiguousRenames(CodeUnit unit, string tableId, SignatureColumnPairing signatureColumns)
    {
        // One warning per ambiguous rename, each carrying the table ID and both names in its log
        // context.
        foreach (var rename in signatureColumns.AmbiguousRenames)
        {
            var context = LogContext(unit);
            context["dependencyId"] = tableId;
            context["column"] = rename.Name;
            context["targetName"] = rename.TargetName;
            _logger.Warning(
                $"Unit {unit.Id}: table {tableId} records {rename.Name} renamed to {rename.TargetName}, but the next " +
                $"column has no target name of its own, so the rename may belong to it (a computed column shifts the registry's target names by one). Check this table's column_mappings.",
                context);
        }
    }

    /// <summary>
    /// Builds the test config: the execution source and target (an external command replaces the
    /// side it names), and the comparison — either the table list or, when the unit writes no table
    /// and the execution allows it, <c>sink: none</c>.
    /// </summary>
    private async Task<EtlTestConfigV2> BuildConfigAsync(
        EtlSeedUnitContext context,
        IEtlSeedPlatform platform,
        string platformName,
        string? sourceFilePath,
        TargetFormat targetFormat,
        List<Parts> routable,
        List<TablePair> tables,
        string? configuredDatabase,
        string projectRoot,
        ExternalExecutorSettings? externalExecutor,
        bool writesNoTable,
        CancellationToken cancellationToken
    )
    {
        // An external source replaces the platform's source entirely; the platform is asked to
        // build one only when no external command names the source side.
        IEtlSource externalSource = externalExecutor is { ReplacesSource: true } source
            ? BuildExternalCommandSource(source, sourceFilePath)
            : await platform.BuildSourceAsync(context, cancellationToken);

        // The platform builds the converted pipeline's record unless an external executor
        // named the target side; without a platform target the shared target is used.
        IEtlTarget externalTarget = externalExecutor is { ReplacesTarget: true } target
            ? new ExternalCommandTarget { WaitSeconds = target.WaitSeconds }
            : platform?.BuildTarget(context)
                ?? BuildSharedTarget(context, sourceFilePath, targetFormat, routable, tables, configuredDatabase, projectRoot);

        // The execution block pairs the chosen source and target; the sink check below reads this
        // block back through YAML.
        var execution = new EtlExecutionV2
        {
            Source = externalSource,
            Target = externalTarget,
        };

        // A unit that writes no table declares sink: none, unless the runner would refuse it
        // for this execution.
        var refusal = writesNoTable ? EtlNoSinkRule.RefusalReason(AsGenericYaml(execution)) : null;
        // If the unit writes no table and nothing refuses, the config gets sink: none and no
        // tables key. If a refusal comes back, it gets an empty tables list and a warning instead.
        var declaresNoSink = writesNoTable && refusal is null;
        if (refusal is not null)
        {
            _logger.Warning(
                $"The unit writes no table, but {refusal}; not declaring sink: none (the runner " +
                $"refuses it there). Seeding an empty comparison.tables, which etl-validate fails " +
                $"until the tables to compare are listed.", LogContext(context.Unit));
        }

        // Each table's empty lists and mappings become null so the serializer leaves them out.
        // Excluded columns are written as a column selection list on each side.
        return new EtlTestConfigV2
        {
            Package = context.BaseName!,
            Platform = platformName,
            Execution = execution,
            Comparison = new EtlComparisonV2
            {
                Sink = declaresNoSink ? "none" : null,
                Tables = declaresNoSink ? null : tables.Select(t => new EtlTableEntryV2
                {
                    Source = t.SourceFqn,
                    Target = t.TargetFqn,
                    // Empty lists are omitted from the emitted YAML rather than written as [].
                    IndexColumns = t.IndexColumns.Count > 0 ? t.IndexColumns : null,
                    TargetIndexColumns = t.TargetIndexColumns.Count > 0 ? t.TargetIndexColumns : null,
                    ColumnMappings = t.ColumnMappings.Count > 0 ? t.ColumnMappings : null,
                    SourceColumns = t.ExcludedColumns.Count > 0 ? new EtlColumnSelectionV2 { List = t.ExcludedColumns } : null,
                    TargetColumns = t.ExcludedTargetColumns.Count > 0 ? new EtlColumnSelectionV2 { List = t.ExcludedTargetColumns } : null,
                    TargetPrestate = t.TargetPrestateFromSource ? TargetPrestateSource : null,
                }).ToList(),
            },
        };
    }

    /// <summary>
    /// Three shapes are tried in order: a resolved dbt project shape, a dbt route derived from part
    /// paths, else a task DAG run by its root task name.
    /// </summary>
    private EtlTargetV2 BuildSharedTarget(
        EtlSeedUnitContext context,
        string? sourceFilePath,
        TargetFormat targetFormat,
        List<Parts> routable,
        List<TablePair> tables,
        string? configuredDatabase,
        string projectRoot)
    {
        var unit = context.Unit;
        // A resolved dbt project shape builds that project with a full (non-refresh) dbt run.
        if (context.DbtShape is { } shape)
        {
            return new EtlTargetV2
            {
                ProjectDir = shape.ProjectDir,
                Select = shape.Select,
                Profile = shape.Profile,
                FullRefresh = false,
                TimeoutSeconds = 1800
            };
        }

        // Without a resolved shape, the dbt project directory, selector and schema are all derived
        // from the CUR parts and the comparison tables.
        if (targetFormat == TargetFormat.DbtProject)
        {
            var projectDir = ResolveDbtProjectDir(unit, routable);
            return new EtlTargetV2
            {
                ProjectDir = projectDir,
                Select = ResolveDbtSelector(unit.Id!, sourceFilePath, routable, projectDir, projectRoot),
                Schema = ResolveDbtTargetSchema(unit, tables),
            };
        }

        // Task DAGs run the root task resolved for the unit.
        return new EtlTargetV2
        {
            TaskName = context.ResolveRootTaskName(),
            TimeoutSeconds = 1800,
            PollIntervalSeconds = 10
        };
    }

    /// <summary>
    /// The unit's own target schema wins. Otherwise the tables' target schemas are used only when
    /// they agree: tables in DBO and DBO give DBO, while DBO and STAGE give null.
    /// </summary>
    private static string? ResolveDbtTargetSchema(CodeUnit unit, List<TablePair> tables)
    {
        var unitSchema = NormalizeSnowflakeSchema(unit.Target?.Schema);
        if (unitSchema is not null)
        {
            return unitSchema;
        }

        var tableSchemas = tables
            .Select(table => table.TargetSchema)
            .Where(schema => schema is not null)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        return tableSchemas.Count == 1 ? tableSchemas[0] : null;
    }

    // YOUR_SCHEMA is the CUR's unresolved template marker; a plain identifier is folded to
    // uppercase the way Snowflake folds it.
    private static string? NormalizeSnowflakeSchema(string? schema)
    {
        // For example, dbo gives DBO and my-schema stays as is, while a blank value or YOUR_SCHEMA
        // gives null.
        if (string.IsNullOrWhiteSpace(schema)
            || schema.Equals("YOUR_SCHEMA", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        return schema.All(character => char.IsLetterOrDigit(character) || character == '_')
            ? schema.ToUpperInvariant()
            : schema;
    }

    /// <summary>
    /// The wire name of a platform used for the seed file's <c>platform:</c> value and the
    /// emitted header: the enum name with a lowercase first letter, <c>ssis</c> when unknown.
    /// </summary>
    private static string ToWireName(SourcePlatform? platform) => platform is { } p
        ? char.ToLowerInvariant(p.ToString()[0]) + p.ToString()[1..]
        : "ssis";

    /// <summary>
    /// Prefers paths that contain a /models/ segment and takes everything before it as the project.
    /// For example, conv/proj/models/a.sql and conv/proj/models/b.sql give conv/proj/. Several
    /// distinct projects, or none derivable, give the placeholder with a warning.
    /// </summary>
    private string ResolveDbtProjectDir(CodeUnit unit, List<Parts> routable)
    {
        var dbtPaths = routable.Where(p => p.Target?.Format == TargetFormat.DbtProject)
            .Select(p => EtlPartPaths.NormalizeSeparators(p.Target?.Path))
            .Where(p => p is not null)
            .Select(p => p!)
            .ToList();

        // Only the first /models/ occurrence in a path is used to cut out the project directory.
        var markedProjects = dbtPaths.Where(path => path.Contains("/models/", StringComparison.Ordinal))
            .Select(path => path[..path.IndexOf("/models/", StringComparison.Ordinal)])
            .Distinct(StringComparer.Ordinal)
            .ToList();
        if (markedProjects.Count > 1)
        {
            return WarnSeveralProjects(unit, markedProjects, dbtPaths);
        }

        // At most one marked project reaches this line, so its directory is the prefix when there
        // is one; an empty result means no path had a /models/ segment.
        var common = EtlPartPaths.LongestCommonDirPrefix(markedProjects);
        if (common.Length > 0)
        {
            return common + "/";
        }

        // No model markers: fall back to the project directory component of each path.
        var rootMarked = dbtPaths.Where(path => !path.Contains("/models/", StringComparison.Ordinal))
            .Select(EtlPartPaths.ProjectDirComponent)
            .Where(dir => dir.Length > 0)
            .Distinct(StringComparer.Ordinal)
            .ToList();
        // Paths without /models/ fall back to their project directory component; exactly one
        // distinct component is accepted.
        if (rootMarked.Count == 1)
        {
            return rootMarked[0] + "/";
        }

        if (rootMarked.Count > 1)
        {
            return WarnSeveralProjects(unit, rootMarked, dbtPaths);
        }

        var context = LogContext(unit);
        context["partPaths"] = string.Join(", ", dbtPaths);
        _logger.Warning(
            $"ETL seed: could not derive a dbt project_dir from the part paths; " +
            $"emitting {TodoEtlProjectDir} placeholder — fill it in before running etl-validate",
            context);
        return TodoEtlProjectDir;
    }

    /// <summary>
    /// More than one dbt project in this unit's CUR target paths: no single project_dir
    /// could represent them, so the placeholder is emitted and every candidate is named
    /// in the warning.
    /// </summary>
    private string WarnSeveralProjects(CodeUnit unit, List<string> projectDirs, List<string> dbtPaths)
    {
        var context = LogContext(unit);
        context["projectDirs"] = string.Join(", ", projectDirs.Select(dir => dir + "/"));
        context["partPaths"] = string.Join(", ", dbtPaths);
        _logger.Warning(
            $"ETL seed: the dbt parts convert to several separate dbt projects; a single " +
            $"project_dir cannot represent them and their shared parent holds no " +
            $"dbt_project.yml, so emitting {TodoEtlProjectDir} — split the unit or fill it in " +
            $"before running etl-validate",
            context);
        return TodoEtlProjectDir;
    }

    /// <summary>
    /// The CUR's model names are used when the models directory is missing, or when every name has
    /// a .sql file there. Otherwise terminal models, which no model file refs, are selected with
    /// their upstream closure via dbt's + prefix. For example, if a.sql refs b and b.sql refs
    /// nothing, the selector is +a.
    /// </summary>
    private string ResolveDbtSelector(
        string unitId,
        string? sourcePath,
        List<Parts> routable,
        string projectDir,
        string projectRoot)
    {
        var curModelNames = routable.Select(part => part.Target?.ModelName)
            .Where(modelName => !string.IsNullOrWhiteSpace(modelName))
            .Select(modelName => modelName!)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();
        var modelsDir = Path.Combine(ToAbsoluteProjectPath(projectDir, projectRoot), "models");
        if (!_fileSystem.Directory.Exists(modelsDir))
        {
            return string.Join(" ", curModelNames);
        }

        // Every .sql file under models, at any depth, counts as a model named by its file name
        // without extension.
        var modelFiles = _fileSystem.Directory.EnumerateFiles(modelsDir, "*.sql", SearchOption.AllDirectories).ToList();
        var materializedModels = modelFiles
            .Select(System.IO.Path.GetFileNameWithoutExtension)
            .Where(modelName => !string.IsNullOrWhiteSpace(modelName))
            .Select(modelName => modelName!)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        // Every CUR name materializes: the selector is exactly the CUR's model set.
        if (curModelNames.Count > 0 && curModelNames.All(materializedModels.Contains))
        {
            return string.Join(" ", curModelNames);
        }

        // Otherwise select the terminal models (no other model refs them) with their upstream
        // closure.
        var referencedModels = modelFiles
            .SelectMany(path => DbtRefRegex.Matches(_fileSystem.File.ReadAllText(path))
                .Select(match => match.Groups["name"].Value))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // Sorted by name ignoring case so the selector is stable across runs. When every model is
        // referenced there is no terminal model, and the CUR names are used instead.
        var terminalModels = materializedModels
            .Where(modelName => !referencedModels.Contains(modelName))
            .OrderBy(modelName => modelName, StringComparer.OrdinalIgnoreCase)
            .ToList();
        if (terminalModels.Count == 0)
        {
            return string.Join(" ", curModelNames);
        }

        var selector = string.Join(" ", terminalModels.Select(modelName => "+" + modelName));
        _logger.Warning(
            $"Unit {unitId} ({sourcePath}): CUR dbt model names " +
            $"({string.Join(", ", curModelNames)}) do not identify models in {projectDir}; " +
            $"using terminal-model selector {selector}");
        return selector;
    }

    /// <summary>
    /// Relative project paths are resolved under the project root; already-absolute paths
    /// pass through.
    /// </summary>
    internal static string ToAbsoluteProjectPath(string path, string projectRoot)
    {
        // For example, out/dbt/ under /repo gives /repo/out/dbt/ on Unix, with both slash kinds
        // turned into the platform separator first.
        var normalized = path.Replace('/', System.IO.Path.DirectorySeparatorChar).Replace('\\', System.IO.Path.DirectorySeparatorChar);
        return System.IO.Path.IsPathRooted(normalized)
            ? normalized
            : System.IO.Path.Combine(projectRoot, normalized);
    }

    /// <summary>
    /// With no platform, nothing except what the platform would name is dropped, so every part with
    /// a format stays routable.
    /// </summary>
    private static bool IsScaffoldingPart(Parts part, IEtlSeedPlatform? platform)
    {
        // The Snowflake dbt project's root part is the unit's task DAG, so it must NOT be dropped.
        if (EtlDbtProjectShapeResolver.IsSnowflakeDbtRootPart(part))
        {
            return false;
        }

        if (platform is null)
        {
            return false;
        }
        return platform.IsScaffoldingPart(part);
    }

    /// <summary>
    /// Renders the seeded file: a commented header describing the defaults and usage, then the
    /// serialized config.
    /// </summary>
    private static string Render(
        EtlTestConfigV2 config,
        string baseName,
        string? sourceFilePath,
        IEtlSeedPlatform platform,
        string platformName,
        IEtlSeedTarget outOfBandTarget,
        ExternalExecutorSettings? externalExecutor = null,
        DbtProjectShape? dbtShape = null)
    {
        // The header names the source file, or the base name when no source path was recorded.
        var sourceFileName = string.IsNullOrEmpty(sourceFilePath) ? baseName : Path.GetFileName(sourceFilePath);

        var sb = new StringBuilder();
        sb.AppendLine($"# Test configuration for {sourceFileName}");
        sb.AppendLine("# Generated by scai test seed");
        sb.AppendLine($"# Code Unit link: implicit from filename ({baseName})");
        sb.AppendLine("# Schema reference: the etl-seed skill (migrate-objects/etl-flow-validate/etl-seed/SKILL.md)");
        sb.AppendLine("#");

        var replacesSource = externalExecutor is { ReplacesSource: true };
        var replacesTarget = externalExecutor is { ReplacesTarget: true };
        sb.AppendLine("# Defaults:");
        // The source note comes from the external command when it replaces the source, else from
        // the platform; the target adapter's notes always follow.
        if (replacesSource)
        {
            AppendExternalCommandNote(sb, "execution", TargetPrestateSource, externalExecutor!.IsLauncher);
        }
        else
        {
            foreach (var line in platform.SourceHeaderNotes(config.Execution.Source as IEtlSource))
            {
                sb.AppendLine(line);
            }
        }
        foreach (var line in outOfBandTarget.HeaderNotes(config.Execution?.Target as IEtlTarget, "execution"))
        {
            sb.AppendLine(line);
        }
        // A dbt note is added for a DbtProjectTarget, or for a native target carrying a project
        // dir when a dbt shape was resolved.
        switch (config.Execution?.Target)
        {
            case DbtProjectTarget dbt:
                AppendDbtProjectNote(sb, "execution", dbt.ProjectDir, dbt.Select);
                break;
            case EtlTargetV2 { ProjectDir: { } dir } native when dbtShape is not null:
                // A resolved dbt project shape runs as a dbt-core build of that project.
                AppendDbtProjectNote(sb, "execution", dir, native.Select);
                break;
        }
        if (replacesTarget)
        {
            AppendExternalCommandNote(sb, "execution", "target", false);
        }

        sb.AppendLine("#");
        sb.AppendLine("# Usage:");
        sb.AppendLine("#   1. (optional) Add index_columns / tolerance per comparison.tables entry.");
        sb.AppendLine("#      Skip non-deterministic columns (identity, GETDATE(), NEWID()) with");
        sb.AppendLine("#      source_columns / target_columns, e.g.");
        sb.AppendLine("#        source_columns: { mode: exclude, list: [SalesId, CreatedDate] }");
        sb.AppendLine("#      Columns the testbed records as load-time defaults or identities are");
        sb.AppendLine("#      excluded already.");
        // Shown only when the wire name equals ssis exactly, compared case-sensitively.
        if (platformName == "ssis")
        {
            sb.AppendLine("#        The seeder writes those keys when a column default or assignment is GETDATE(), CURRENT_TIMESTAMP, or SYSDATETIME().");
        }

        sb.AppendLine("#   2. scai test seed --append   # preserves your per-table edits on re-seed");
        sb.AppendLine($"#   3. test-runner etl-validate --platform {platformName}");
        sb.AppendLine();

        // The serialized config follows a blank line after the header and uses the same serializer
        // as the sink check.
        sb.Append(EtlYaml.CreateSerializer().Serialize(config));
        return sb.ToString();
    }

    /// <summary>
    /// A null select notes that the whole project is built; any non-null value, even an empty one,
    /// is printed as the selector.
    /// </summary>
    private static void AppendDbtProjectNote(StringBuilder sb, string schemaKey, string projectDir, string? select)
    {
        sb.AppendLine($"#   {schemaKey}.target.project_dir: {projectDir}");
        sb.AppendLine("#     The converted pipeline is a local dbt-core project: the run is");
        sb.AppendLine("#     `dbt run --project-dir <project_dir>` using the `dbt` on PATH, with no dbt");
        sb.AppendLine("#     Cloud account and no Airflow environment involved. project_dir is the");
        sb.AppendLine("#     directory of the converted dbt_project.yml recorded in the CUR.");
        switch (select)
        {
            case { } names:
                sb.AppendLine($"#   {schemaKey}.target.select: {names}");
                sb.AppendLine("#     One selector per dbt model the converted pipeline builds, taken from the");
                sb.AppendLine("#     CUR. NOTE: dbt exits 0 when a selector matches nothing, so a hand-edited");
                sb.AppendLine("#     select: that no longer matches makes this test pass having built no");
                sb.AppendLine("#     models. Remove the key entirely to build the whole project instead.");
                break;
            default:
                sb.AppendLine($"#   {schemaKey}.target.select: (omitted -- the whole project is built)");
                sb.AppendLine("#     The CUR did not record which models this pipeline builds, so no selector");
                sb.AppendLine("#     could name all of them; building everything is coarse but correct. A");
                sb.AppendLine("#     partial select: would be worse: dbt exits 0 when a selector matches");
                sb.AppendLine("#     nothing, so it would pass having built less than the pipeline does.");
                break;
        }
    }

    /// <summary>
    /// The header note for an external_command side; a launcher's exit is read, a plain wait's is not.
    /// </summary>
    private static void AppendExternalCommandNote(StringBuilder sb, string schemaKey, string side, bool isLauncher)
    {
        sb.AppendLine($"#   {schemaKey}.{side}.type: external_command");
        if (isLauncher)
        {
            sb.AppendLine("#     command / working_dir / env come from the external_command: section of");
            sb.AppendLine("#     .scai/settings/test_config.yaml; job, params and timeout_seconds are per-unit.");
            sb.AppendLine("#     The command is a launcher: the run waits for it to exit (at most");
            sb.AppendLine("#     timeout_seconds) and fails on a non-zero exit or a missing status file,");
            sb.AppendLine("#     so the table comparison below only runs after a job that completed.");
        }
        else
        {
            sb.AppendLine("#     command / working_dir / env come from the external_command: section of");
            sb.AppendLine("#     .scai/settings/test_config.yaml; only wait_seconds is per-unit here.");
            sb.AppendLine("#     wait_seconds is a plain wait, not a poll: the exit code is never read, so");
            sb.AppendLine("#     the table comparison below is what decides pass or fail. Raise it if the");
            sb.AppendLine("#     pipeline can take longer than this to land its data.");
        }
    }

    /// <summary>
    /// Round-trips one block through the emitted YAML text, so checks on it see exactly what the
    /// file will contain.
    /// </summary>
    private static Dictionary<object, object>? AsGenericYaml(object block) =>
        EtlYaml.GenericDeserializer.Deserialize<Dictionary<object, object>>(EtlYaml.CreateSerializer().Serialize(block));

    /// <summary>
    /// The execution.source block of an existing file, or null when it has none or does not parse.
    /// </summary>
    private static Dictionary<object, object>? ExistingSourceOf(string existingYaml)
    {
        // Only YamlException is caught, so other failures reach the caller.
        try
        {
            var doc = EtlYaml.GenericDeserializer.Deserialize<Dictionary<object, object>>(existingYaml);
            var execution = doc is null ? null : EtlYaml.GetNestedDict(doc, "execution");
            // TargetPrestateSource is used here simply as the key "source" under execution.
            return execution is null ? null : EtlYaml.GetNestedDict(execution, TargetPrestateSource);
        }
        catch (YamlException)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns null when the unit has no task parts, so units without a DAG carry no task name.
    /// </summary>
    private string? ResolveTaskName(
        CodeUnit unit,
        List<Parts> routable,
        string? databaseOverride,
        string projectRoot
    )
    {
        var taskParts = routable.Where(IsTaskPart).ToList();
        if (taskParts.Count == 0)
        {
            return null;
        }
        var rootPart = FindRootTaskPart(taskParts);
        // A database override from the resolver beats the CUR target database.
        var database = databaseOverride ?? unit.Target?.Database;

        // The root task's own CREATE TASK name from the converted orchestration SQL is preferred;
        // then the CUR target name combined with the database and schema; then the part path.
        var resolvedFromFile = ResolveTaskNameFromOrchestrationSql(unit, rootPart, projectRoot, database);
        if (resolvedFromFile is not null)
        {
            return resolvedFromFile;
        }

        var taskNameDdl = CurTargetTaskName(unit);
        // The CUR target name is used only with a known database and schema; for example, DB, ETL
        // and ROOT_TASK give DB.ETL.ROOT_TASK.
        if (taskNameDdl is not null && database is not null)
        {
            var databaseSegment = database;
            var schema = unit.Target?.Schema;
            if (schema is not null && IsEmittableDatabaseSegment(databaseSegment)
                && IsSafeUnquotedIdentifier(schema))
            {
                return $"{databaseSegment}.{schema}.{taskNameDdl}";
            }
        }

        return ResolveTaskNameFromPath(rootPart, database);
    }

    /// <summary>
    /// Captures the name after CREATE OR REPLACE TASK: either one double-quoted run, or letters,
    /// digits, _, $ and dots. A CREATE TASK without OR REPLACE does not match.
    /// </summary>
    private static readonly Regex CreateTaskNameRegex = new(
        @"CREATE\s+OR\s+REPLACE\s+TASK\s+(?<name>(?:""[^""]+""|[A-Za-z0-9_$.]+))",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// An AFTER clause at the start of a line, with its predecessor list running to the line end.
    /// </summary>
    private static readonly Regex TaskAfterClauseRegex = new(
        @"^\s*AFTER\s+(?<list>[^\r\n]+)",
        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

    /// <summary>
    /// One dotted task reference inside an AFTER list, each segment either bare or double-quoted.
    /// </summary>
    private static readonly Regex TaskReferenceRegex = new(
        @"(?:""[^""]+""|[A-Za-z0-9_$]+)(?:\s*\.\s*(?:""[^""]+""|[A-Za-z0-9_$]+))*",
        RegexOptions.Compiled);

    /// <summary>
    /// Captures the model name of a single-argument dbt ref('name') or ref("name").
    /// </summary>
    private static readonly Regex DbtRefRegex = new(
        @"\bref\s*\(\s*['""](?<name>[^'""]+)['""]\s*\)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// DEFAULT followed by a clock call, such as DEFAULT ((getdate())) or DEFAULT
    /// CURRENT_TIMESTAMP.
    /// </summary>
    private static readonly Regex ClockDefaultClause = new(
        @"\bDEFAULT\b\s*" + ClockCall,
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// CREATE [OR REPLACE] [TRANSIENT] TABLE [IF NOT EXISTS] name (. The match ends just after the
    /// opening parenthesis, where TopLevelItems starts.
    /// </summary>
    private static readonly Regex CreateTableHeader = new(
        @"\bCREATE\s+(?:OR\s+REPLACE\s+)?(?:TRANSIENT\s+)?TABLE\s+(?:IF\s+NOT\s+EXISTS\s+)?(?<table>" + ClockIdentifierChain + @")\s*\(",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// A name followed by at least one more non-space token, so a lone word is not read as a column
    /// definition.
    /// </summary>
    private static readonly Regex ColumnDefinitionStart = new(
        @"^\s*" + ClockColumnName + @"\s+\S",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// ALTER TABLE t ADD [COLUMN] col definition, excluding ADD CONSTRAINT; the definition stops at
    /// a semicolon, comma or line break.
    /// </summary>
    private static readonly Regex AlterAddColumn = new(
        @"\bALTER\s+TABLE\s+(?<table>" + ClockIdentifierChain + @")\s+ADD\s+(?:COLUMN\s+)?(?!CONSTRAINT\b)" + ClockColumnName + @"\s+(?<definition>[^;,\r\n]*)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// ALTER TABLE t [WITH CHECK|NOCHECK] ADD [CONSTRAINT c] DEFAULT clock FOR col, the T-SQL way
    /// to add a default to an existing column.
    /// </summary>
    private static readonly Regex AlterDefaultFor = new(
        @"\bALTER\s+TABLE\s+(?<table>" + ClockIdentifierChain + @")\s+(?:WITH\s+(?:NO)?CHECK\s+)?ADD\s+(?:CONSTRAINT\s+" + ClockIdentifier + @"\s+)?DEFAULT\b\s*" + ClockCall + @"\s*FOR\s+" + ClockColumnName,
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Leading words of table-level items in a CREATE TABLE body that are not column names.
    /// </summary>
    private static readonly HashSet<string> ColumnDefinitionRejects = new(StringComparer.OrdinalIgnoreCase)
    {
        "CONSTRAINT",
        "PRIMARY",
        "UNIQUE",
        "FOREIGN",
        "CHECK",
        "INDEX",
        "PERIOD",
    };

    /// <summary>
    /// SET and the assignment list after it, up to a keyword that starts another clause or
    /// statement, or up to a semicolon.
    /// </summary>
    private static readonly Regex SetListPattern = new(
        @"\bSET\b(?<list>(?:(?!\b(?:WHERE|FROM|OUTPUT|OPTION|SELECT|INSERT|UPDATE|DELETE|MERGE|VALUES|WHEN)\b)[^;])*)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

    /// <summary>
    /// UPDATE [TOP(n)] target SET, or MERGE [TOP(n)] [INTO] target. The conditional group demands
    /// SET only when the update branch matched.
    /// </summary>
    private static readonly Regex ClockAssignmentTarget = new(
        @"\b(?:(?<update>UPDATE)\s+(?:TOP\s*\([^)]*\)\s*)?|MERGE\s+(?:TOP\s*\([^)]*\)\s*)?(?:INTO\s+)?)(?<target>" + ClockIdentifierChain + @")(?(update)\s+SET\b)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Ends an assignment region: a semicolon, or the start of another data or DDL statement.
    /// </summary>
    private static readonly Regex AssignmentStatementBoundary = new(
        @";|\b(?:UPDATE\b(?!\s+SET\b)|MERGE\b|INSERT\b|DELETE\b|CREATE\b|ALTER\b)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// FROM or JOIN table [AS] alias, where the alias may not be a join or clause keyword. So FROM
    /// dbo.Orders JOIN ... does not read JOIN as an alias.
    /// </summary>
    private static readonly Regex AssignmentTargetAlias = new(
        @"\b(?:FROM|JOIN)\s+(?<table>" + ClockIdentifierChain + @")\s+(?:AS\s+)?(?!(?:JOIN|INNER|LEFT|RIGHT|FULL|CROSS|OUTER|ON|WHERE|SET|GROUP|ORDER|HAVING|UNION|WITH)\b)(?<alias>" + ClockIdentifier + @")",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// One col = clock pair, either at the start of a SET list or after a comma, with an optional
    /// one-part alias prefix, as in o.ModifiedAt = GETDATE().
    /// </summary>
    private static readonly Regex ClockAssignmentPattern = new(
        @"(?:^|,)\s*(?:" + ClockIdentifier + @"\.)?" + ClockColumnName + @"\s*=\s*(?<call>" + ClockCall + @")",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Matches each segment of a dotted chain; NamesTable uses it to split references into at most
    /// three parts.
    /// </summary>
    private static readonly Regex IdentifierPart = new(
        ClockIdentifier,
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// A whole value written as &lt;%name%&gt;, accepted as an emittable database segment.
    /// </summary>
    private static readonly Regex SnowflakeBindingToken = new(@"^<%([^%>]+)%>$", RegexOptions.Compiled);

    /// <summary>
    /// A whole value written as ${name}, the form SourceDatabaseTokenFrom produces.
    /// </summary>
    private static readonly Regex SourceBindingToken = new(@"^\$\{([^}]+)\}$", RegexOptions.Compiled);

    /// <summary>
    /// For example, DB.SCH."Root" gives Root, and ROOT_TASK gives ROOT_TASK.
    /// </summary>
    private static string TaskShortName(string name)
    {
        var segments = name.Trim().Split('.');
        return segments[^1].Trim('"');
    }

    /// <summary>
    /// The qualified root task name read from one part's own orchestration SQL, or null.
    /// </summary>
    private string? ResolveTaskNameFromOrchestrationSql(CodeUnit unit, Parts part, string projectRoot,
        string? database)
        => TryReadOrchestrationSql(part, projectRoot) is { } sql
            ? ResolveTaskNameFromSql(unit, sql, part.Id, part.Target?.Path ?? string.Empty, database)
            : null;

    /// <summary>
    /// Builds a three-part root task name from one part's orchestration SQL. It returns null, with
    /// a log, when the SQL has no root task, the name is quoted, or a segment cannot be written
    /// unquoted.
    /// </summary>
    private string? ResolveTaskNameFromSql(CodeUnit unit, string sql, string? partId, string sqlPath, string? database)
    {
        // Null means no CREATE OR REPLACE TASK was found, or every declared task runs AFTER
        // another declared one.
        var ddlName = FindRootTaskDdlName(sql);
        if (ddlName is null)
        {
            _logger.Warning(
                $"ETL seed: orchestration SQL contains no root CREATE TASK (none without an AFTER clause); omitting task_name",
                new Dictionary<string, object>
                {
                    ["unitId"] = unit.Id ?? string.Empty,
                    ["partId"] = partId ?? string.Empty,
                    ["partPath"] = sqlPath,
                });
            return null;
        }

        // Quoted names are skipped because the result is written as an unquoted three-part name.
        if (ddlName.Contains('"'))
        {
            _logger.Debug($"ETL seed: task '{ddlName}' in {sqlPath} needs a quoted identifier; omitting task_name for {unit.Id}");
            return null;
        }

        var segments = ddlName.Split('.');
        var taskName = segments[^1];
        // Template placeholders in the declared name do not count as a schema or database.
        var ddlSchema = segments.Length >= 2 ? NullIfPlaceholder(segments[^2]) : null;
        var ddlDatabase = segments.Length >= 3 ? NullIfPlaceholder(segments[^3]) : null;

        // The unit's database wins; the declared one is used only when the unit names none.
        database ??= ddlDatabase;
        // For example, YOUR_DB.YOUR_SCHEMA.ROOT_TASK with unit database ANALYTICS gives
        // ANALYTICS.PUBLIC.ROOT_TASK. A bare ROOT_TASK with no database anywhere is omitted.
        ddlSchema ??= DefaultTaskSchema;
        if (database is null || taskName.Length == 0
            || !IsEmittableDatabaseSegment(database) || !IsSafeUnquotedIdentifier(ddlSchema)
            || !IsSafeUnquotedIdentifier(taskName))
        {
            _logger.Warning(
                $"ETL seed: the root task's FQN is not emittable as an unquoted 3-part name; omitting task_name",
                new Dictionary<string, object>
                {
                    ["unitId"] = unit.Id ?? string.Empty,
                    ["partPath"] = sqlPath,
                    ["rootTaskDdlName"] = ddlName,
                    ["database"] = database ?? string.Empty,
                    ["schema"] = ddlSchema,
                    ["name"] = taskName,
                });
            return null;
        }

        return $"{database}.{ddlSchema}.{taskName}";
    }

    /// <summary>
    /// The CUR's unresolved template markers (YOUR_DB, YOUR_SCHEMA) are not real segments.
    /// </summary>
    private static string? NullIfPlaceholder(string segment)
    {
        return segment.Equals("YOUR_DB", StringComparison.OrdinalIgnoreCase)
            || segment.Equals("YOUR_SCHEMA", StringComparison.OrdinalIgnoreCase)
            ? null
            : segment;
    }

    /// <summary>
    /// Reads the orchestration SQL CUR's part paths point at; null when no candidate resolves (the
    /// unit then resolves without a task name).
    /// </summary>
    private string? TryReadOrchestrationSql(Parts part, string projectRoot)
    {
        // Only .sql part paths are read; any other path, or none, yields null without a warning.
        var relativePath = part.Target?.Path;
        if (string.IsNullOrWhiteSpace(relativePath)
            || !relativePath.EndsWith(".sql", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        // Candidates are tried in order and the first existing file wins; reading from any
        // candidate but the first is logged as a warning.
        var candidates = EtlPartPaths.EnumeratePartPathCandidates(relativePath, projectRoot).ToList();
        for (var i = 0; i < candidates.Count; i++)
        {
            var candidate = candidates[i];
            try
            {
                if (!_fileSystem.File.Exists(candidate))
                {
                    continue;
                }

                var sql = _fileSystem.File.ReadAllText(candidate);
                if (i > 0)
                {
                    _logger.Warning(
                        $"ETL seed: the recorded part path does not exist; read orchestration SQL from the _etl-rooted candidate instead (the CUR omits the _etl root, SNOW-3899471)",
                        new Dictionary<string, object>
                        {
                            ["partPath"] = relativePath,
                            ["resolvedCandidate"] = candidate,
                        });
                }

                // A deployed copy of this orchestration file, when the reader returns one, takes
                // precedence over the file just read.
                return _deployedOrchestrationSql.ReadCurrent(candidate, sql) ?? sql;
            }
            catch (Exception ex) when (ex is not InvalidDataException)
            {
                // Read failures are logged and the next candidate is tried; an
                // InvalidDataException is not caught and propagates to the caller.
                _logger.Error(
                    $"ETL seed: could not read an orchestration SQL candidate; continuing to the next location",
                    ex,
                    new Dictionary<string, object>
                    {
                        ["partPath"] = relativePath,
                        ["candidate"] = candidate,
                    });
            }
        }

        _logger.Warning(
            $"ETL seed: orchestration SQL not found at any candidate location; omitting task_name",
            new Dictionary<string, object>
            {
                ["partPath"] = relativePath,
                ["candidates"] = candidates,
            });
        return null;
    }

    /// <summary>
    /// Picks the root task: the first CREATE TASK whose own AFTER clauses reference no other
    /// declared task. Short names are compared case-insensitively.
    /// </summary>
    private static string? FindRootTaskDdlName(string sql)
    {
        // For example, if task A is declared with no AFTER and task B runs AFTER A, A is the root.
        // AFTER references to tasks not declared in this SQL are ignored, so a task that follows
        // only an outside task can still be the root.
        var tasks = CreateTaskNameRegex.Matches(sql);
        if (tasks.Count == 0)
        {
            return null;
        }

        var declared = tasks.Select(match => TaskShortName(match.Groups["name"].Value))
            .ToHashSet(StringComparer.OrdinalIgnoreCase);

        for (var i = 0; i < tasks.Count; i++)
        {
            // Each task's body runs to the next CREATE match, so only its own AFTER lines are
            // checked.
            var end = i + 1 < tasks.Count ? tasks[i + 1].Index : sql.Length;
            var body = sql[tasks[i].Index..end];
            var hasDeclaredAfter = TaskAfterClauseRegex.Matches(body)
                .SelectMany(after => TaskReferenceRegex.Matches(after.Groups["list"].Value))
                .Any(reference => declared.Contains(TaskShortName(reference.Value)));
            if (!hasDeclaredAfter)
            {
                return tasks[i].Groups["name"].Value.Trim();
            }
        }

        return null;
    }

    /// <summary>
    /// The target name is preferred; otherwise the last dotted segment of the canonical name is
    /// used. Either is accepted only as a safe unquoted identifier.
    /// </summary>
    private static string? CurTargetTaskName(CodeUnit unit)
    {
        var taskName = unit.Target?.Name;
        if (taskName is not null && IsSafeUnquotedIdentifier(taskName))
        {
            return taskName;
        }

        var canonicalName = unit.Target?.CanonicalName;
        var fallbackName = canonicalName?.Split('.') is { } parts ? parts.LastOrDefault() : null;
        return fallbackName is not null && IsSafeUnquotedIdentifier(fallbackName) ? fallbackName : null;
    }

    /// <summary>
    /// Reads the part's target path as a dotted task name. For example, SCH.ROOT with database DB
    /// gives DB.SCH.ROOT, and DB0.SCH.ROOT with no database stays as is. x/y.sql fails the
    /// identifier check and gives null.
    /// </summary>
    private static string? ResolveTaskNameFromPath(Parts part, string? database)
    {
        var canonicalName = part.Target?.Path;
        if (string.IsNullOrWhiteSpace(canonicalName))
        {
            return null;
        }

        var segments = canonicalName.Split('.');
        // Only the last two segments must be safe identifiers; a three-part path's first segment
        // may instead be a binding token.
        var accountSegments = segments.Length >= 2 ? segments[^2..] : segments;
        if (!accountSegments.All(IsSafeUnquotedIdentifier))
        {
            return null;
        }

        if (segments.Length == 3 && !IsEmittableDatabaseSegment(segments[0]))
        {
            return null;
        }

        var databaseSegment = !string.IsNullOrWhiteSpace(database) && IsEmittableDatabaseSegment(database) ? database : null;
        // A single segment, two segments without a usable database, or four or more segments give
        // null.
        return segments.Length switch
        {
            2 when databaseSegment is not null => $"{databaseSegment}.{canonicalName}",
            3 when databaseSegment is null => canonicalName,
            3 => $"{databaseSegment}.{segments[1]}.{segments[2]}",
            _ => null,
        };
    }

    /// <summary>
    /// For example, _a$1 passes, while 1abc, a-b and the empty string fail; only ASCII letters and
    /// digits count.
    /// </summary>
    private static bool IsSafeUnquotedIdentifier(string segment) =>
        segment.Length > 0
        && (char.IsAsciiLetter(segment[0]) || segment[0] == '_')
        && segment.All(c => char.IsAsciiLetterOrDigit(c) || c == '_' || c == '$');

    private static bool IsDatabaseBindingToken(string value) =>
        !string.IsNullOrWhiteSpace(value)
        && (SnowflakeBindingToken.IsMatch(value) || SourceBindingToken.IsMatch(value));

    /// <summary>
    /// A database segment may be a plain identifier or a whole binding token such as ${name} or
    /// &lt;%name%&gt;.
    /// </summary>
    private static bool IsEmittableDatabaseSegment(string segment) =>
        IsSafeUnquotedIdentifier(segment) || IsDatabaseBindingToken(segment);

    /// <summary>
    /// The database the task name is qualified with: the resolver's pick, unless that pick is
    /// just the CUR target database (which the task name resolution reads on its own).
    /// </summary>
    private static string? ResolveDatabaseOverride(
        CodeUnit unit,
        string? configuredDatabase,
        IReadOnlyDictionary<string, string> snowBindings)
    {
        // The unit itself is resolved as the dependency here, and no ETL unit is passed.
        var (resolved, source) = EtlTargetDatabaseResolver.Resolve(unit, null, configuredDatabase, snowBindings);
        // "cur_target" means the resolver only echoed the CUR target database, which
        // ResolveTaskName already falls back to.
        return source == "cur_target" ? null : resolved;
    }

    /// <summary>
    /// The external_command source block: a launcher carries its timeout and the job (the unit's
    /// source file path), a plain external execution only its wait.
    /// </summary>
    private static ExternalCommandSource BuildExternalCommandSource(ExternalExecutorSettings settings, string? sourceFilePath) => settings.IsLauncher
        ? new ExternalCommandSource
        {
            TimeoutSeconds = settings.TimeoutSeconds,
            Job = string.IsNullOrWhiteSpace(sourceFilePath) ? null : EtlPartPaths.NormalizeSeparators(sourceFilePath),
        }
        : new ExternalCommandSource { WaitSeconds = settings.WaitSeconds };

    /// <summary>
    /// The external_command section of the project's test config, or null when it is absent,
    /// names no valid side, or has no usable command.
    /// </summary>
    private ExternalExecutorSettings? ExternalExecutorFrom(Dictionary<object, object>? doc, string configPath)
    {
        // A missing external_command section, or one that is not a mapping, yields null without a
        // warning and the native executor is seeded.
        if (!(doc?.TryGetValue("external_command", out var raw) == true) || raw is not Dictionary<object, object> section)
        {
            return null;
        }

        // side is trimmed and lowercased, so " Source " and TARGET are both accepted.
        var side = ReadScalar(section, "side")?.Trim().ToLowerInvariant();
        if (side != TargetPrestateSource && side != "target")
        {
            _logger.Warning(
                $"external_command in {configPath} has side='{side}'; expected " +
                $"'{TargetPrestateSource}' or 'target' — " +
                "ignoring the section and seeding the native executor");
            return null;
        }

        if (!HasUsableCommand(section))
        {
            _logger.Warning(
                $"external_command in {configPath} has side='{side}' but no non-empty command: list " +
                "— ignoring the section and seeding the native executor. Add command: [/path/to/run.sh, --args] " +
                "to activate the external executor.");
            return null;
        }

        // For example, wait_seconds 120 gives 120, while 0, -5 or abc give 300 with a warning; an
        // absent value gives 300 silently.
        var waitSeconds = DefaultExternalWaitSeconds;
        if (ReadScalar(section, "wait_seconds") is { } rawWait)
        {
            if (int.TryParse(rawWait, out var parsed) && parsed > 0)
            {
                waitSeconds = parsed;
            }
            else
            {
                _logger.Warning($"external_command.wait_seconds='{rawWait}' in {configPath} is not a positive integer; seeding {DefaultExternalWaitSeconds}");
            }
        }

        // writes_to is lowercased, so Snowflake matches the snowflake constant; missing writes_to
        // and source_database become empty strings.
        return new ExternalExecutorSettings(
            side,
            waitSeconds,
            ReadLauncherTimeout(section, side, configPath),
            ReadScalar(section, "writes_to")?.Trim().ToLowerInvariant() ?? "",
            ReadScalar(section, "source_database")?.Trim() ?? "");
    }

    /// <summary>
    /// The user-edited settings seeding needs from the project, read once at the top of a run.
    /// <paramref name="hostDatabase"/> is the CLI host: it only stands in when the project names no
    /// <c>validation_database</c>.
    /// </summary>
    private SeedProjectSettings ReadProjectSettings(string projectRoot, string? hostDatabase)
    {
        // Reads test_config.yaml and the bindings once per run; the bindings' source token is
        // looked up only when the original run writes to Snowflake.
        var configPath = Path.Combine(projectRoot, ".scai", "settings", "test_config.yaml");
        var testConfig = ReadTestConfig(configPath);
        var externalExecutor = ExternalExecutorFrom(testConfig, configPath);
        var bindings = ReadBindings(projectRoot);

        return new SeedProjectSettings(
            ConfiguredDatabaseFrom(testConfig, hostDatabase),
            externalExecutor,
            new EtlSeedTestConfig(configPath, testConfig),
            SnowBindingsFrom(bindings),
            // Only a source that writes to Snowflake needs the bindings' source database token.
            externalExecutor?.SourceReadOnSnowflake == true
                ? SourceDatabaseTokenFrom(bindings)
                : null);
    }

    /// <summary>
    /// The bindings file's <c>snow</c> section as canonical binding name to database; entries
    /// whose value is not a bare identifier are ignored with a warning.
    /// </summary>
    private IReadOnlyDictionary<string, string> SnowBindingsFrom(Dictionary<object, object>? bindings)
    {
        // For example, snow: { prod: ANALYTICS, dev: my-db } keeps prod to ANALYTICS and drops dev
        // with a warning. Keys go through BindingToken.Canonical, and a later entry overwrites an
        // earlier one with the same name ignoring case.
        var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        if (!(bindings?.GetValueOrDefault("snow") is Dictionary<object, object> snow))
        {
            return result;
        }

        foreach (var (rawKey, rawValue) in snow)
        {
            var name = BindingToken.Canonical(rawKey?.ToString())?.Trim();
            var target = rawValue?.ToString()?.Trim();
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(target))
            {
                continue;
            }

            if (!IsSafeUnquotedIdentifier(target))
            {
                _logger.Warning(
                    "ETL seed: snow binding is not a bare identifier; ignoring it",
                    new Dictionary<string, object> { ["name"] = name, ["value"] = target });
                continue;
            }

            result[name] = target;
        }

        return result;
    }

    /// <summary>
    /// The source database the bindings file names, as the <c>${...}</c> token the test-runner
    /// expands: the only one, else the default one when several are named.
    /// </summary>
    private static string? SourceDatabaseTokenFrom(Dictionary<object, object>? doc)
    {
        // For example, source keys {prod} give ${prod}, {a, b} give null, and {a, DefaultDB} give
        // ${DefaultDB}.
        if (!(doc?.GetValueOrDefault("source") is Dictionary<object, object> section))
        {
            return null;
        }

        var names = section.Keys.Select(key => key?.ToString()?.Trim())
            .OfType<string>().Where(key => key.Length > 0).ToList();
        var name = names.Count == 1
            ? names[0]
            : names.FirstOrDefault(key => key.Equals(DefaultSourceDatabaseToken, StringComparison.OrdinalIgnoreCase));
        return name is not null ? "${" + name + "}" : null;
    }

    /// <summary>
    /// Reads .scai/settings/test_config.yaml: missing → null, unreadable → null, logged.
    /// </summary>
    private Dictionary<object, object>? ReadTestConfig(string configPath)
    {
        // A read or parse error is logged and treated as no config, so seeding continues with
        // defaults rather than failing the run.
        try
        {
            return _fileSystem.File.Exists(configPath)
                ? EtlYaml.GenericDeserializer.Deserialize<Dictionary<object, object>>(_fileSystem.File.ReadAllText(configPath))
                : null;
        }
        catch (Exception ex)
        {
            _logger.Error("Could not read " + configPath + "; seeding without its validation_database, external_command and platform settings", ex);
            return null;
        }
    }

    /// <summary>
    /// The launcher timeout: only honored on the source side and when it is a positive integer;
    /// zero otherwise, which selects the plain wait.
    /// </summary>
    private int ReadLauncherTimeout(Dictionary<object, object> section, string side, string configPath)
    {
        // For example, side source with timeout_seconds 600 gives 600, which makes IsLauncher
        // true. Side target, or a non-positive or non-numeric value, logs a warning and gives 0.
        var rawTimeout = ReadScalar(section, "timeout_seconds");
        if (rawTimeout is null)
        {
            return 0;
        }

        if (side != TargetPrestateSource)
        {
            _logger.Warning($"external_command.timeout_seconds in {configPath} applies only to side: source; seeding side '{side}' in settle mode");
            return 0;
        }

        if (int.TryParse(rawTimeout, out var parsed) && parsed > 0)
        {
            return parsed;
        }

        _logger.Warning($"external_command.timeout_seconds='{rawTimeout}' in {configPath} is not a positive integer; seeding settle mode (wait_seconds)");
        return 0;
    }

    /// <summary>
    /// Returns null only when the key is absent or its value is null; any other value is read
    /// through ToString.
    /// </summary>
    private static string? ReadScalar(Dictionary<object, object> section, string key)
    {
        return section.TryGetValue(key, out var value) ? value?.ToString() : null;
    }

    /// <summary>
    /// A string is an IEnumerable of chars, so it is excluded explicitly; only a list with at least
    /// one non-blank entry counts. For example, [run.sh] passes, while "run.sh" and [""] fail.
    /// </summary>
    private static bool HasUsableCommand(Dictionary<object, object> section)
    {
        return section.TryGetValue("command", out var raw)
            && raw is System.Collections.IEnumerable entries
            && raw is not string
            && entries.Cast<object>().Any(entry => !string.IsNullOrWhiteSpace(entry?.ToString()));
    }

    /// <summary>
    /// validation_database wins over the CLI host database; a blank value in either place counts as
    /// absent.
    /// </summary>
    private static string? ConfiguredDatabaseFrom(Dictionary<object, object>? doc, string? hostDatabase)
    {
        if (doc?.TryGetValue("validation_database", out var raw) == true
            && raw?.ToString() is { } configured
            && !string.IsNullOrWhiteSpace(configured))
        {
            return configured;
        }

        return string.IsNullOrWhiteSpace(hostDatabase) ? null : hostDatabase;
    }

    /// <summary>
    /// The root task part: the only one, else the only package part, else the only control-flow
    /// part, else the first part that depends on no other task part.
    /// </summary>
    private static Parts FindRootTaskPart(List<Parts> taskParts)
    {
        // Four rules apply in turn; when every part depends on another task part, the first part
        // is returned.
        if (taskParts.Count == 1)
        {
            return taskParts[0];
        }

        var packageParts = taskParts.Where(EtlPartPaths.IsPackagePart).ToList();
        if (packageParts.Count == 1)
        {
            return packageParts[0];
        }

        var controlFlowParts = taskParts
            .Where(p => string.Equals(p.PartType, ControlFlowPartType, StringComparison.OrdinalIgnoreCase))
            .ToList();
        if (controlFlowParts.Count == 1)
        {
            return controlFlowParts[0];
        }

        // Only dependencies on other task parts matter; the first part in list order with none of
        // them is the root.
        var taskIds = taskParts.Select(p => p.Id).OfType<string>().ToHashSet(StringComparer.Ordinal);
        foreach (var part in taskParts)
        {
            if (!(part.Dependencies?.DependsOn ?? new List<Dependency>()).Any(d => d.Id is not null && taskIds.Contains(d.Id)))
            {
                return part;
            }
        }

        return taskParts[0];
    }

    /// <summary>
    /// Task parts route the unit as a task DAG; otherwise all routable parts must share one format.
    /// </summary>
    private static bool TryResolveRouteFormat(List<Parts> routable, List<TargetFormat> routeFormats, out TargetFormat format)
    {
        // Any task part routes the unit as SnowflakeSQL whatever else is present. Otherwise format
        // is set to the first entry even on failure, and success needs exactly one format, so
        // routeFormats must not be empty.
        if (HasTaskPart(routable))
        {
            format = TargetFormat.SnowflakeSQL;
            return true;
        }

        format = routeFormats[0];
        return routeFormats.Count == 1;
    }

    private static bool HasTaskPart(List<Parts> routable) => routable.Any(IsTaskPart);

    /// <summary>The number of dot-separated parts in an FQN, ignoring dots inside double quotes.</summary>
    private static int CountFqnParts(string fqn)
    {
        // A doubled quote inside a quoted segment is an escape and does not close it. For example,
        // DB."a.b".T counts 3 and "x""y".T counts 2.
        var count = 1;
        var quoted = false;
        for (var index = 0; index < fqn.Length; index++)
        {
            if (fqn[index] == '"')
            {
                if (quoted && index + 1 < fqn.Length && fqn[index + 1] == '"')
                {
                    index++;
                }
                else
                {
                    quoted = !quoted;
                }
            }
            else if (!quoted && fqn[index] == '.')
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// One comparison entry as BuildTablePair computed it; empty collections are dropped when the
    /// config is built.
    /// </summary>
    private sealed record TablePair(
        string SourceFqn,
        string TargetFqn,
        string? TargetSchema,
        List<string> IndexColumns,
        List<string> TargetIndexColumns,
        Dictionary<string, string> ColumnMappings,
        List<string> ExcludedColumns,
        List<string> ExcludedTargetColumns,
        bool TargetPrestateFromSource = false
    );

    /// <summary>
    /// The project's external_command section.
    /// </summary>
    /// <param name="Side">The side the user named: <c>source</c> or <c>target</c>.</param>
    /// <param name="WaitSeconds">Plain wait for the side that must not be read (seconds).</param>
    /// <param name="TimeoutSeconds">
    /// Absolute wall-clock limit for the side that launches the platform's own pipeline
    /// (seconds). Zero selects the plain wait.
    /// </param>
    /// <param name="WritesTo">Where the original pipeline writes, lowercased.</param>
    /// <param name="SourceDatabase">The source database named in the section, if any.</param>
    private sealed record ExternalExecutorSettings(string Side, int WaitSeconds, int TimeoutSeconds = 0, string WritesTo = "", string SourceDatabase = "")
    {
        internal const string SourceSide = TargetPrestateSource;
        internal const string TargetSide = "target";

        /// <summary>
        /// The <c>writes_to</c> value meaning the original pipeline writes to the testbed Snowflake
        /// database, so the comparison source is the dependency's physical Snowflake FQN.
        /// </summary>
        internal const string WritesToSnowflake = "snowflake";

        /// <summary>
        /// Only one of ReplacesSource and ReplacesTarget can hold, since ExternalExecutorFrom
        /// builds this record only for side source or target.
        /// </summary>
        internal bool ReplacesSource => Side == SourceSide;

        internal bool ReplacesTarget => Side == TargetSide;

        /// <summary>Whether the named side launches the platform's own pipeline rather than waiting.</summary>
        internal bool IsLauncher => ReplacesSource && TimeoutSeconds > 0;

        /// <summary>
        /// Needs both the source side and writes_to snowflake; side target with writes_to snowflake
        /// gives false.
        /// </summary>
        internal bool SourceReadOnSnowflake => ReplacesSource && WritesTo == WritesToSnowflake;
    }

    /// <summary>
    /// The user-edited settings seeding needs from the project, read once at the top of a run.
    /// </summary>
    private sealed record SeedProjectSettings(
        string? ConfiguredDatabase,
        ExternalExecutorSettings? ExternalExecutor,
        EtlSeedTestConfig TestConfig,
        IReadOnlyDictionary<string, string> SnowBindings,
        string? SourceDatabaseToken = null);
}
