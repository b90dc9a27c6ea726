/*
 * Builds and writes the code unit registry for a conversion run. It gathers items from the object,
 * script, query, parameterized-reference and package-member calculators, keeps those that are new
 * or pending, and turns each into a CodeUnit with source, artifact and converted paths, a
 * conversion status, issues and a deployment rank, which it upserts in batches. Execute drives
 * every step through one RegistryOperations instance that holds the open registry and its caches,
 * so the order matters: caches load before items are filtered, planning ranks resolve after
 * overloads are written, and dependency edges come last. Entries without a source file of their
 * own follow the converted units: used UDF helpers, generated views and masking objects.
 * topLevelCache is filled once from persisted assessment rows and is then read by parallel
 * builders for report data and issues.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Idempotent;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Assessment.MidwayMapping;
using Miberia.Snow.Assessment.Providers;
using Miberia.Snow.Assessment.Resolvers;
using Miberia.Snow.Assessment.Signatures;
using Miberia.Snow.Configuration;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.CodeUnitRegistry;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Miberia.Snow.Assessment;

[Export(typeof(IRegistryStrategy))]
public class RegistryConversion : IRegistryStrategy
{
    /// <summary>
    /// Maps a code unit id, or a normalized file path for rows without one, to its top-level report
    /// row, with keys compared ignoring case. LoadTopLevelCache writes it before the parallel
    /// build, and the Parallel.ForEach workers in BuildConversionEntry only read it.
    /// </summary>
    private readonly ConcurrentDictionary<string, TopLevelCodeUnitReportItem> topLevelCache = new(StringComparer.OrdinalIgnoreCase);
    private readonly ILogger logger;
    private readonly IEwiInformationService ewiInformationService;
    private readonly IAssessmentModeModel assessmentModeModel;
    private readonly IMigrationDataService migrationDataService;
    private readonly IObjectsCalculator objectsCalculator;
    private readonly IScriptCalculator scriptsCalculator;
    private readonly IQueryCalculator queryCalculator;
    private readonly IPackageMemberCalculator packageMemberCalculator;
    private readonly IParameterizedReferenceCalculator parameterizedReferenceCalculator;
    private readonly IObjectReferenceCalculator referenceCalculator;
    private readonly IProcedureCreatedTableCalculator procedureCreatedTables;
    private readonly ISymbolTableProvider symbolTableProvider;
    private readonly ITargetSymbolTableService targetSymbolTableService;
    private readonly IOutCursorTypeCollector outCursorTypeCollector;
    private readonly IUdfsInventory udfsInventory;
    private readonly IGeneratedViewsInventory generatedViewsInventory;
    private readonly IMaskingPoliciesRegistryData maskingPoliciesRegistryData;
    /// <summary>
    /// Schema given to UDF helpers whose object id has no dot, and to every masking entry.
    /// </summary>
    private const string DefaultTargetSchema = "PUBLIC";
    private readonly ICodeUnitBuilderResolver builderResolver;
    private readonly ISignatureBuilder signatureBuilder;
    private readonly IConvertedFileNameResolver convertedFileNameResolver;
    private readonly ISnowExecutionResult executionResult;
    private readonly IRegistryValidator registryValidator;
    private readonly ISkippedFileTracker skippedFileTracker;
    private readonly IEnumerable<IReferenceKeyResolver> referenceKeyResolvers;
    /// <summary>
    /// Created on first use inside the parallel build. Lazy's default thread-safe mode means all
    /// workers share one formatter, built from the source language's identifier comparer.
    /// </summary>
    private readonly Lazy<Miberia.Snow.Assessment.Mapping.SourceDatabaseBindableFormatter> sourceDatabaseBindable;
    /// <summary>
    /// Number of items per parallel build and upsert round. For example, 2500 items run as rounds
    /// of 1000, 1000 and 500.
    /// </summary>
    private const int UpsertBatchSize = 1000;
    /// <summary>
    /// Compared against the NestingLevel column of persisted assessment rows in IsRegistryCacheRow.
    /// </summary>
    private const string TopLevelNesting = "1";
    private const string EmbeddedNesting = "2";

    /// <summary>
    /// Imports marked AllowDefault may arrive as null. The methods that use
    /// targetSymbolTableService, generatedViewsInventory and maskingPoliciesRegistryData check for
    /// null and skip their work.
    /// </summary>
    [ImportingConstructor]
    public RegistryConversion(
        ILogger logger,
        IMigrationDataService migrationDataService,
        IObjectsCalculator objectsCalculator,
        IScriptCalculator scriptsCalculator,
        IQueryCalculator queryCalculator,
        IPackageMemberCalculator packageMemberCalculator,
        IParameterizedReferenceCalculator parameterizedReferenceCalculator,
        IObjectReferenceCalculator referenceCalculator,
        IProcedureCreatedTableCalculator procedureCreatedTables,
        ISymbolTableProvider symbolTableProvider,
        IUdfsInventory udfsInventory,
        IAssessmentModeModel assessmentModeModel,
        ICodeUnitBuilderResolver builderResolver,
        ISignatureBuilder signatureBuilder,
        IConvertedFileNameResolver convertedFileNameResolver,
        ISnowExecutionResult executionResult,
        IRegistryValidator registryValidator,
        ISkippedFileTracker skippedFileTracker,
        [Import("Unit", AllowDefault = true)] IAssessmentTopLevelCalculator topLevelCalculator,
        IEwiInformationService ewiInformationService,
        [ImportMany] IEnumerable<IReferenceKeyResolver> referenceKeyResolvers,
        [Import(AllowDefault = true)] ITargetSymbolTableService targetSymbolTableService = null,
        [Import(AllowDefault = true)] IOutCursorTypeCollector outCursorTypeCollector = null,
        [Import("Embedded", AllowDefault = true)] IAssessmentTopLevelCalculator embeddedCalculator = null,
        [Import(AllowDefault = true)] IGeneratedViewsInventory generatedViewsInventory = null,
        [Import(AllowDefault = true)] IMaskingPoliciesRegistryData maskingPoliciesRegistryData = null)
    {
        this.assessmentModeModel = assessmentModeModel;
        this.ewiInformationService = ewiInformationService;
        this.logger = logger;
        this.migrationDataService = migrationDataService;
        this.objectsCalculator = objectsCalculator;
        this.scriptsCalculator = scriptsCalculator;
        this.queryCalculator = queryCalculator;
        this.packageMemberCalculator = packageMemberCalculator;
        this.parameterizedReferenceCalculator = parameterizedReferenceCalculator;
        this.referenceCalculator = referenceCalculator;
        this.procedureCreatedTables = procedureCreatedTables;
        this.symbolTableProvider = symbolTableProvider;
        this.udfsInventory = udfsInventory;
        this.generatedViewsInventory = generatedViewsInventory;
        this.maskingPoliciesRegistryData = maskingPoliciesRegistryData;
        this.builderResolver = builderResolver;
        this.signatureBuilder = signatureBuilder;
        this.convertedFileNameResolver = convertedFileNameResolver;
        this.executionResult = executionResult;
        this.registryValidator = registryValidator;
        this.skippedFileTracker = skippedFileTracker;
        this.referenceKeyResolvers = referenceKeyResolvers;
        this.targetSymbolTableService = targetSymbolTableService;
        this.outCursorTypeCollector = outCursorTypeCollector;
        // The factory runs at the first Value read, so the source language and bindable format
        // delegate are read from migrationDataService then, not at construction.
        this.sourceDatabaseBindable = new Lazy<Miberia.Snow.Assessment.Mapping.SourceDatabaseBindableFormatter>(() =>
            new Miberia.Snow.Assessment.Mapping.SourceDatabaseBindableFormatter(
                this.migrationDataService.GenerateSourceBindableFormat,
                Miberia.Snow.Assessment.MidwayMapping.IdentifierNameComparerFactory.Create(
                    this.migrationDataService.SourceLanguage,
                    this.symbolTableProvider)));
    }

    public int Order => 0;

    /// <summary>
    /// The registry is written only for the parse-and-assess and regular conversion workflows.
    /// Every other workflow leaves it untouched.
    /// </summary>
    public bool IsApplicable()
    {
        var workflow = migrationDataService.EngineWorkFlow;
        return workflow == EngineWorkFlow.ParseAndAssess || workflow == EngineWorkFlow.RegularConversion;
    }

    public void Execute()
    {
        // A failed registry validation ends the run before the registry is opened.
        // ShouldSkipRegistryWrite gets the logger and execution result so it can report the
        // reason.
        if (RegistryOperations.ShouldSkipRegistryWrite(registryValidator.Validate(), logger, executionResult))
        {
            return;
        }

        var symbolTable = symbolTableProvider.GetSymbolTable(migrationDataService.SourceLanguage);
        // The cast requires the source symbol table to produce an IAnsiSymbolResolver, or Execute
        // throws before the try block. Its KeyFactory is handed to RegistryOperations.
        var resolver = (IAnsiSymbolResolver)symbolTable.CreateSymbolResolver();
        var keyFactory = resolver.KeyFactory;

        // The using declaration disposes the registry operations when Execute returns, including
        // after the catch block has reported an error.
        using var ops = new RegistryOperations(logger, referenceCalculator, keyFactory, scriptsCalculator, null,
            procedureCreatedTables);

        try
        {
            logger.LogInformation("[CUR] Step 1: Registry Initialization");

            // When the registry cannot be opened or created, nothing is written. The error is
            // added to the execution result instead of being thrown.
            if (!ops.TryOpenOrInit(migrationDataService.ProjectPath))
            {
                executionResult.TryAdd("RegistryWriteError", "Error opening the code unit registry.");
                return;
            }

            var projectPath = migrationDataService.ProjectPath;
            // Folders are stored relative to the project. The artifacts and working folders stay
            // null when not configured: a null artifacts folder drops artifact paths, and a null
            // working folder makes helpers, views and masking objects fall back to the output
            // folder.
            var inputFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.InputPath);
            var artifactsFolderName = !string.IsNullOrEmpty(migrationDataService.ArtifactsPath)
                ? RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.ArtifactsPath)
                : null;
            var workingDirFolderName = !string.IsNullOrEmpty(migrationDataService.WorkingDirectory)
                ? RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.WorkingDirectory)
                : null;

            // All three loads must come before GetFilteredObjectItems. The filter looks up
            // existing units to decide whether an item is new or pending, and building entries
            // reads the top-level cache.
            LoadTopLevelCache(assessmentModeModel);
            ops.LoadExistingUnitsCache();
            ops.LoadReferencesCache(referenceKeyResolvers);

            // ToList runs the lazy filter exactly once, so every unchanged unit is tracked here
            // before any upsert starts.
            var items = GetFilteredObjectItems(ops, resolver).ToList();

            // planningBatch collects (object id, rank) pairs across all batches. generatedViews
            // collects the target name and object id of every built entry that has a target name,
            // and is later used to resolve view lineage.
            var planningBatch = new List<(string objectId, int rank)>();
            var generatedViews = new List<(string viewName, string)>();
            var totalProcessed = 0;

            logger.LogInformation("[CUR] Step 3: Upsert Batch");

            for (var i = 0; i < items.Count; i += UpsertBatchSize)
            {
                // end is a count for GetRange, not an end index. With 2500 items and i = 2000, it
                // is Math.Min(1000, 500) = 500.
                var end = Math.Min(UpsertBatchSize, items.Count - i);
                var built = new ConcurrentBag<(string objectId, CodeUnit codeUnit, int? deploymentRank)>();

                // Entries are built in parallel into a ConcurrentBag, so a batch's order does not
                // follow the item order. An item whose build throws comes back null and is left
                // out.
                Parallel.ForEach(items.GetRange(i, end), (item) =>
                {
                    var entry = BuildConversionEntry(item, resolver, inputFolderName, artifactsFolderName, workingDirFolderName);
                    if (entry.HasValue)
                    {
                        built.Add(entry.Value);
                    }
                });

                var batch = new List<(string objectId, CodeUnit codeUnit)>(built.Count);
                // A single-threaded pass splits each built entry into its registry row, an
                // optional planning rank and an optional target-name pair.
                foreach (var entry in built)
                {
                    batch.Add((entry.objectId, entry.codeUnit));

                    if (entry.deploymentRank.HasValue)
                    {
                        planningBatch.Add((entry.objectId, entry.deploymentRank.Value));
                    }

                    var target = entry.codeUnit.Target?.Name;
                    if (!string.IsNullOrEmpty(target))
                    {
                        generatedViews.Add((target, entry.objectId));
                    }
                }

                // Counts only entries that built, not items that failed and were dropped.
                totalProcessed += built.Count;
                // Each batch is written before the next one is built, so only one batch of built
                // code units is held at a time.
                ops.UpsertBatchAndTrack(batch, RegistryWriteOptions.ChecksumConvertedOptions, true);
            }

            // Overloads held back during the batched upserts are written once, after every batch
            // has been processed.
            ops.UpsertDeferredOverloads(RegistryWriteOptions.ChecksumConvertedOptions);
            logger.LogInformation("[CUR] Step 2: {Count} code unit entries built", totalProcessed);

            // CUR_Planning needs the registry row id, not the API id. Resolve it after
            // overload handling so every planning row points at the final row for its source file.
            var rankRows = planningBatch
                .Select(rank => (registryId: ops.FindRegistryId(rank.objectId), rank: rank.rank))
                .Where(rank => rank.registryId != null)
                .Select(rank => (rank.registryId, rank.rank))
                .ToList();
            // First write of the converted units' ranks. Object ids with no registry row were
            // dropped by the Where above.
            ops.UpdatePlanningBatch(rankRows);

            logger.LogInformation("[CUR] Step 4: Upsert UDF Entries");
            // Each used helper gets its own top-level row, edges from the top-level units that
            // require it, and its own planning ranks.
            UpsertUdfEntries(ops, assessmentModeModel, workingDirFolderName);

            logger.LogInformation("[CUR] Step 4b: Upsert Generated View Entries");
            // Unique-only so a case-only target name collision cannot bind the wrong file.
            var targetToObjectId = generatedViews
                .GroupBy(row => row.viewName, StringComparer.OrdinalIgnoreCase)
                .Where(group => group.Count() == 1)
                .ToDictionary(group => group.Key, group => group.First().Item2, StringComparer.OrdinalIgnoreCase);
            // resolver.DefaultSchema lets a lineage name qualified with the applied schema be
            // retried without that qualifier.
            UpsertGeneratedViewEntries(ops, workingDirFolderName, targetToObjectId, resolver.DefaultSchema);

            logger.LogInformation("[CUR] Step 4c: Upsert Masking Policy Entries");
            // All masking objects share one converted output file. The step does nothing when no
            // masking data was imported.
            UpsertMaskingPolicyEntries(ops, workingDirFolderName);

            logger.LogInformation("[CUR] Step 5: Update Planning Batch");
            // Writes the same rankRows list a second time, now after the UDF, view and masking
            // upserts.
            ops.UpdatePlanningBatch(rankRows);

            logger.LogInformation("[CUR] Step 6: Create Batch Missing Entries");
            // The missing references reported by ops are deduplicated before being passed to
            // CreateBatchMissingEntries.
            ops.CreateBatchMissingEntries(ops.GetDeduplicatedMissingReferences());

            logger.LogInformation("[CUR] Step 7: Update Dependencies Batch");
            // The last registry write, after every entry, helper edge and missing entry call
            // above.
            ops.UpdateDependenciesBatch();

            LogPreservedConvertedFilesSummary();
            logger.LogInformation("[CUR] Done");
        }
        catch (Exception ex)
        {
            // An exception escaping a step skips the remaining steps. Per-item failures are caught
            // and logged inside the builders and never reach here.
            RegistryOperations.ReportWriteError(ex, logger, executionResult);
        }
    }

    private void LogPreservedConvertedFilesSummary()
    {
        // The tracker counts outputs the idempotent-write guard left untouched this run. The
        // summary is logged only when at least one output was preserved.
        var preserved = skippedFileTracker.Count;
        if (preserved > 0)
        {
            logger.LogInformation(
                "[CUR] Preserved {Count} already-converted file(s); their output was left as-is by the idempotent-write guard (e.g. unchanged converter version, manual edit, or resync touch).",
                preserved);
        }
    }

    /// <summary>
    /// Parses IssueCountsByCode, a "|"-separated list of "code:count" pairs. Example:
    /// "SSC-EWI-0001:3 | SSC-NORVEVEX-0002:1" gives two issues with counts 3 and 1. Entries with no
    /// code, a count that does not parse, or a count of zero or less are skipped.
    /// </summary>
    private ICollection<Issue> GetIssues(TopLevelCodeUnitReportItem item)
    {
        var issues = new List<Issue>();
        if (string.IsNullOrEmpty(item.IssueCountsByCode)) return issues;

        var entries = item.IssueCountsByCode.Split('|', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        foreach (var entry in entries)
        {
            // LastIndexOf keeps a code that itself contains a colon: "A:B:2" gives code "A:B" with
            // count 2.
            var colon = entry.LastIndexOf(':');
            // A colon at index 0, as in ":5", or no colon at all means there is no code, so the
            // entry is skipped.
            if (colon <= 0) continue;
            if (!int.TryParse(entry.AsSpan(colon + 1), out var count) || count <= 0) continue;
            var code = entry.Substring(0, colon);
            issues.Add(BuildIssue(code, count));
        }
        return issues;
    }

    /// <summary>
    /// Script items are matched by normalized file path, which is the key LoadTopLevelCache uses
    /// for rows without a code unit id. A script with no path or no matching row gets an empty
    /// list.
    /// </summary>
    private ICollection<Issue> GetScriptIssues(ScriptItem scriptItem)
    {
        if (string.IsNullOrEmpty(scriptItem.FilePath))
            return new List<Issue>();
        var key = MidwayMappingHelper.NormalizePath(scriptItem.FilePath);
        if (!topLevelCache.TryGetValue(key, out var item))
            return new List<Issue>();
        return GetIssues(item);
    }

    private Issue BuildIssue(string code, int count)
    {
        // Severity text comes from the EWI information service. Text that does not name an
        // IssueSeverity member, compared ignoring case, leaves Severity null instead of failing
        // the issue.
        var severityText = ewiInformationService.GetSeverity(code);
        IssueSeverity? severity = Enum.TryParse(typeof(IssueSeverity), severityText, ignoreCase: true, out var parsed)
            ? (IssueSeverity)parsed
            : null;
        return new Issue
        {
            Code = code,
            Count = count,
            Severity = severity
        };
    }

    /// <summary>
    /// Returns the object id, the built code unit and a 1-based deployment rank, or null when any
    /// step throws, so one bad item never stops its batch.
    /// </summary>
    private (string objectId, CodeUnit codeUnit, int? deploymentRank)? BuildConversionEntry(
        ICodeUnitItem item,
        IAnsiSymbolResolver resolver,
        string inputFolderName,
        string artifactsFolderName,
        string workingDirFolderName)
    {
        try
        {
            // Not every item has a top-level report entry; those get none.
            var topLevel = topLevelCache.TryGetValue(item.ObjectId, out var found) ? found : null;

            // The context passes the top-level report row (possibly null) and the shared bindable
            // formatter to whichever builder handles this item kind.
            var context = new CodeUnitBuildContext(
                item,
                resolver,
                outCursorTypeCollector,
                migrationDataService.SourceLanguage,
                TopLevelReport: topLevel,
                SourceDatabaseBindable: sourceDatabaseBindable.Value);

            // convertedRelativePath is relative to the working folder. convertedFilePath adds that
            // folder when one is configured; otherwise it is the bare relative path.
            var convertedRelativePath = GetConvertedRelativePath(item);
            var convertedFilePath = workingDirFolderName != null
                ? RegistryOperations.BuildConvertedFilePath(workingDirFolderName, convertedRelativePath)
                : convertedRelativePath;

            // The builder kind is chosen by the enum member name of item.Kind. A kind with no
            // provider kind of the same name throws, and the catch below logs and drops the item.
            var providerKind = Enum.Parse<CodeUnitBuilderProviderKind>(item.Kind.ToString());
            var provider = builderResolver.Resolve(providerKind);
            var codeUnit = provider.BuildForTarget(context, convertedFilePath, includeSource: true);

            // Items without a file path get no Files block and no conversion status from this
            // method.
            if (!string.IsNullOrEmpty(item.FilePath))
            {
                codeUnit.Files = new Files
                {
                    Source = new FileEntry
                    {
                        Path = RegistryOperations.BuildSourceFilePath(inputFolderName, item.FilePath)
                    }
                };

                if (artifactsFolderName != null)
                {
                    // A package member uses its materialized member path, so each member gets its
                    // own artifacts path instead of sharing the package file's path.
                    var artifactsRelativePath = item is PackageMemberItem
                        ? convertedRelativePath
                        : item.FilePath;
                    codeUnit.Files.Artifacts = new Artifacts
                    {
                        Path = RegistryOperations.BuildArtifactsFilePath(artifactsFolderName, artifactsRelativePath)
                    };
                }
            }

            // Makes sure CodeStatus exists, so the registration stamp and the conversion status
            // below can be set whatever the builder returned.
            codeUnit.CodeStatus ??= new CodeStatus();
            RegistryOperations.StampRegistration(codeUnit, migrationDataService.SourceId);

            if (!string.IsNullOrEmpty(item.FilePath))
            {
                // Output left in place by the idempotent-write guard (tracked in skippedFileTracker)
                // gets no conversion status, so it is not reported as failed or re-converted.
                if (IsConvertedFileSkipped(workingDirFolderName, convertedFilePath))
                {
                    codeUnit.CodeStatus.Conversion = null;
                }
                else if (!ConvertedFileExists(workingDirFolderName, convertedFilePath))
                {
                    // A missing output file is recorded as Failed with the current converter
                    // version. ConvertedFileExists also returns false when no working folder is
                    // configured, so such items land here.
                    codeUnit.CodeStatus.Conversion = new Conversion
                    {
                        Status = OperationStatus.Failed,
                        ConverterVersion = migrationDataService.AppVersion
                    };
                }
                else
                {
                    // Files.Converted is recorded only when the output was found on disk.
                    if (workingDirFolderName != null)
                    {
                        codeUnit.Files.Converted = new FileEntry { Path = convertedFilePath };
                    }
                    codeUnit.CodeStatus.Conversion = new Conversion
                    {
                        Status = OperationStatus.Ready,
                        ConverterVersion = migrationDataService.AppVersion
                    };
                }
            }

            // We add the Issues to the CodeUnit if we have them, which is not mandatory.

            // TopLevelCodeUnitReportItem and ScriptItem are different types, we need to cover both cases.
            if (topLevel != null)
            {
                // When an item has both a report row and is a script, the report row's issues are
                // used. An empty issue list leaves Issues as the builder set it.
                var issues = GetIssues(topLevel);
                if (issues.Count > 0)
                {
                    codeUnit.Issues = issues;
                }
            }
            else if (item is ScriptItem scriptItem)
            {
                var issues = GetScriptIssues(scriptItem);
                if (issues.Count > 0)
                {
                    codeUnit.Issues = issues;
                }
            }

            if (item is SqlObjectItem sqlObjectItem)
            {
                // SqlObjectItem instances, package members included, get target metadata added to
                // their signature. Scripts and queries do not.
                EnrichSignatureWithTarget(codeUnit.Signature, sqlObjectItem, resolver);
            }

            // DeploymentOrder is parsed with its stars removed and shifted to 1-based: "3*" parses
            // to 3 and gives rank 4, and "0" gives rank 1. A missing, negative or non-numeric
            // order gives no rank.
            int? rank = null;
            var sqlObject = item as SqlObjectItem;
            if (int.TryParse((sqlObject?.DeploymentOrder ?? string.Empty).Replace("*", string.Empty), out var parsed)
                && parsed >= 0)
            {
                rank = parsed + 1;
            }

            return (item.ObjectId, codeUnit, rank);
        }
        catch (Exception ex)
        {
            // The error is logged under the item's object id. Returning null makes the caller drop
            // the entry.
            logger.LogError(ex, "Error building registry entry for " + item.ObjectId + ":" + ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Registers each used helper, links the top-level units that require it, ranks helpers named
    /// in the package cursor dependencies, then adds helper-to-helper cursor edges. When no helper
    /// is in use, nothing is written, not even planning ranks.
    /// </summary>
    private void UpsertUdfEntries(RegistryOperations ops, IAssessmentModeModel assessmentModeModel, string workingDirFolderName)
    {
        var usedUdfs = udfsInventory.GetUsedUdfs(false).ToList();
        if (usedUdfs.Count == 0) return;

        var requiredByMap = udfsInventory.GetUdfsRequiredBy(assessmentModeModel);
        var projectPath = migrationDataService.ProjectPath;
        // Helpers fall back to the output folder when no working directory is configured.
        var outputFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.OutputPath);

        // CUR_Planning is keyed on the registry row id, so ranked helpers are collected by their registry id.
        var cursorDependencies = udfsInventory.GetPackageCursorDependencies();
        // Holds registry ids rather than object ids, because the planning rows point at registry
        // rows.
        var rankedHelpers = new List<(string registryId, int rank)>();

        foreach (var sqlObjectItem in usedUdfs)
        {
            try
            {
                var objectId = sqlObjectItem.SQLObjectId;
                var udfWorkingDir = workingDirFolderName ?? outputFolderName;
                var convertedFile = RegistryOperations.BuildConvertedFilePath(udfWorkingDir, sqlObjectItem.FilePath);
                // A helper whose on-disk output the idempotent-write guard left in place keeps
                // files.converted and conversion.status untouched.
                var preserveConversion = IsConvertedFileSkipped(udfWorkingDir, convertedFile);

                // Database-typed helpers keep the whole object id as their name and get no schema.
                var objectType = Miberia.Snow.Assessment.Mapping.CodeUnitMapper.ToObjectType(sqlObjectItem.SQLObjectType);
                var dbName = UdfHelperConstants.GetDatabaseName(
                    migrationDataService.GenerateSnowflakeBindableFormat);

                string schemaName;
                string objectName;
                if (objectType == ObjectType.Database)
                {
                    schemaName = null;
                    objectName = objectId;
                }
                else
                {
                    // Splits at the first dot: "UTIL.FN_X" gives schema "UTIL" and name "FN_X",
                    // and "A.B.C" gives "A" and "B.C". An id with no dot goes to the PUBLIC schema
                    // under its full name.
                    var dotIndex = objectId?.IndexOf('.') ?? -1;
                    schemaName = dotIndex >= 0 ? objectId.Substring(0, dotIndex) : DefaultTargetSchema;
                    objectName = dotIndex >= 0 ? objectId.Substring(dotIndex + 1) : objectId;
                }

                // Same shape as BuildTargetOnlyEntry plus a database name. A preserved output
                // leaves Files without a converted path and Conversion null.
                var codeUnit = new CodeUnit
                {
                    Kind = CodeUnitKind.Top,
                    Target = new Target
                    {
                        Database = dbName,
                        Schema = schemaName,
                        Name = objectName,
                        ObjectType = objectType
                    },
                    Files = preserveConversion ? new Files() : new Files
                    {
                        Converted = new FileEntry { Path = convertedFile }
                    },
                    CodeStatus = new CodeStatus
                    {
                        Registration = new Registration { Status = OperationStatus.Ready },
                        Conversion = preserveConversion ? null : new Conversion
                        {
                            Status = OperationStatus.Ready,
                            ConverterVersion = migrationDataService.AppVersion
                        }
                    }
                };

                RegistryOperations.StampRegistration(codeUnit, migrationDataService.SourceId);
                // UpsertAndTrack returns the registry id that the planning rank and the dependency
                // edges below refer to.
                var registryId = ops.UpsertAndTrack(sqlObjectItem.SQLObjectId, codeUnit);

                // Only helpers that are dependents in the cursor dependency map get a rank. The
                // order is parsed like the converted units' order, so "2*" gives rank 3.
                if (cursorDependencies.ContainsKey(sqlObjectItem.SQLObjectId)
                    && int.TryParse(sqlObjectItem.DeploymentOrder?.Replace("*", string.Empty), out var helperRank)
                    && helperRank >= 0)
                {
                    rankedHelpers.Add((registryId, helperRank + 1));
                }

                // A helper that no top-level unit requires gets no edges from the loop below.
                if (!requiredByMap.TryGetValue(sqlObjectItem.SQLObjectId, out var dependentTopLevels))
                {
                    continue;
                }

                foreach (var topLevelCodeUnit in dependentTopLevels)
                {
                    // Edge from the requiring top-level unit's code unit id to the helper's
                    // registry id.
                    ops.AddUdfDependency(topLevelCodeUnit.CodeUnitId, registryId);
                }
            }
            catch (Exception ex)
            {
                // A failing helper is logged by its object id, and the loop moves on to the next
                // helper.
                logger.LogError(ex, "Error creating registry entry for UDF {UdfName}", sqlObjectItem.SQLObjectId);
            }
        }

        // Helper to helper PACKAGE_CURSOR edges. The dependent is the
        // helper whose body has the cursor references; source keys are resolved to registry ids.
        foreach (var (dependentKey, sourceKeys) in cursorDependencies)
        {
            foreach (var sourceKey in sourceKeys)
            {
                // An unresolved source key drops only that edge. The helper's other edges are
                // still added.
                var targetRegistryId = ops.FindRegistryId(sourceKey);
                if (string.IsNullOrEmpty(targetRegistryId))
                {
                    logger.LogWarning(
                        "[CUR] Could not resolve PACKAGE_CURSOR dependency '{Dependency}' for helper '{Helper}'; edge skipped.",
                        sourceKey,
                        dependentKey);
                    continue;
                }

                // The dependent key is passed as given, while the other side is a registry id.
                ops.AddUdfDependency(dependentKey, targetRegistryId);
            }
        }

        // Helper ranks are written in one call after every helper has been upserted.
        ops.UpdatePlanningBatch(rankedHelpers);
    }

    /// <summary>
    /// Registers each generated view as a schema-less View entry, then records a view-to-table edge
    /// for each lineage row whose table resolves to a registry row.
    /// </summary>
    private void UpsertGeneratedViewEntries(
        RegistryOperations ops,
        string workingDirFolderName,
        IReadOnlyDictionary<string, string> targetNameToObjectId,
        string appliedSchema)
    {
        if (generatedViewsInventory == null)
        {
            return;
        }

        var views = generatedViewsInventory.GeneratedViews;
        if (!views.Any())
        {
            return;
        }

        var projectPath = migrationDataService.ProjectPath;
        var outputFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.OutputPath);

        foreach (var view in views)
        {
            try
            {
                var objectId = view.SQLObjectId;
                // Views fall back to the output folder when no working directory is configured.
                var viewWorkingDir = workingDirFolderName ?? outputFolderName;
                var convertedFile = RegistryOperations.BuildConvertedFilePath(viewWorkingDir, view.FilePath);
                var preserveConversion = IsConvertedFileSkipped(viewWorkingDir, convertedFile);

                // A null schema is passed, so view entries carry no target schema.
                var codeUnit = BuildTargetOnlyEntry(objectId, ObjectType.View, null, convertedFile, preserveConversion);
                RegistryOperations.StampRegistration(codeUnit, migrationDataService.SourceId);
                ops.UpsertAndTrack(view.SQLObjectId, codeUnit);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error creating registry entry for generated view {ViewName}", view.SQLObjectId);
            }
        }

        // Runs even when some views failed to upsert. The edge's Caller_Id is used directly as the
        // dependent key.
        foreach (var edge in generatedViewsInventory.GeneratedViewDependencies)
        {
            // The table name is resolved first to an object id, then to a registry id. If either
            // step fails, the edge is dropped with a warning.
            var tableObjectId = ResolveGeneratedViewTableObjectId(ops, edge.Referenced_Id, targetNameToObjectId, appliedSchema);
            var tableRegistryId = tableObjectId != null ? ops.FindRegistryId(tableObjectId) : null;
            if (string.IsNullOrEmpty(tableRegistryId))
            {
                logger.LogWarning(
                    "[CUR] Could not resolve source table '{Table}' for generated view '{View}'; the view->table dependency edge was not recorded.",
                    edge.Referenced_Id,
                    edge.Caller_Id);
                continue;
            }

            ops.AddUdfDependency(edge.Caller_Id, tableRegistryId);
        }
    }

    /// <summary>
    /// Writes one Role entry plus one MaskingPolicyFunction entry per signature. All of them point
    /// at the same converted output file.
    /// </summary>
    private void UpsertMaskingPolicyEntries(RegistryOperations ops, string workingDirFolderName)
    {
        if (maskingPoliciesRegistryData == null)
        {
            return;
        }

        var signatures = maskingPoliciesRegistryData.GetSignatures();
        if (signatures.Count == 0)
        {
            return;
        }

        var projectPath = migrationDataService.ProjectPath;
        var outputFolderName = RegistryOperations.GetRelativeFolderPath(projectPath, migrationDataService.OutputPath);
        var maskingWorkingDir = workingDirFolderName ?? outputFolderName;
        var convertedFile = RegistryOperations.BuildConvertedFilePath(maskingWorkingDir, maskingPoliciesRegistryData.OutputFileName);
        // The skip check runs once for the shared file, so every masking entry gets the same
        // conversion status.
        var preserveConversion = IsConvertedFileSkipped(maskingWorkingDir, convertedFile);

        UpsertMaskingEntry(ops, maskingPoliciesRegistryData.RoleName, ObjectType.Role, convertedFile, preserveConversion);
        foreach (var signature in signatures)
        {
            // The signature separator is replaced by underscores to form the entry name, so a
            // signature "A<sep>B" becomes "A_B".
            var name = signature.Replace(maskingPoliciesRegistryData.SignatureSeparator, "_");
            UpsertMaskingEntry(ops, name, ObjectType.MaskingPolicyFunction, convertedFile, preserveConversion);
        }
    }

    /// <summary>
    /// Failures are caught per entry, so one bad name does not stop the remaining masking entries.
    /// </summary>
    private void UpsertMaskingEntry(RegistryOperations ops, string name, ObjectType objectType, string convertedPath, bool preserveConversion)
    {
        try
        {
            var codeUnit = BuildTargetOnlyEntry(name, objectType, DefaultTargetSchema, convertedPath, preserveConversion);
            RegistryOperations.StampRegistration(codeUnit, migrationDataService.SourceId);
            ops.UpsertAndTrack(name, codeUnit);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Error creating registry entry for masking object {Name}", name);
        }
    }

    /// <summary>
    /// Builds a registry entry identified only by its target identity (kind Top, no source code unit),
    /// used for views and masking objects that do not map back to a converted source file.
    /// </summary>
    private CodeUnit BuildTargetOnlyEntry(string name, ObjectType objectType, string schema, string convertedPath, bool preserveConversion)
    {
        // When preserveConversion is true, Files has no converted path and Conversion is null.
        // Otherwise the converted path is recorded as Ready with the current converter version.
        return new CodeUnit
        {
            Kind = CodeUnitKind.Top,
            Target = new Target
            {
                Schema = schema,
                Name = name,
                ObjectType = objectType
            },
            Files = preserveConversion ? new Files() : new Files
            {
                Converted = new FileEntry { Path = convertedPath }
            },
            CodeStatus = new CodeStatus
            {
                Registration = new Registration { Status = OperationStatus.Ready },
                Conversion = preserveConversion ? null : new Conversion
                {
                    Status = OperationStatus.Ready,
                    ConverterVersion = migrationDataService.AppVersion
                }
            }
        };
    }

    /// <summary>
    /// Tries the lineage name as given, then once more with the applied schema qualifier removed.
    /// Null means neither spelling resolved to exactly one object id.
    /// </summary>
    private string ResolveGeneratedViewTableObjectId(
        RegistryOperations ops,
        string referencedTableName,
        IReadOnlyDictionary<string, string> targetNameToObjectId,
        string appliedSchema)
    {
        var primary = ResolveOneGeneratedViewTableName(ops, referencedTableName, targetNameToObjectId);
        if (primary != null)
        {
            return primary;
        }

        // Lineage can report the target-qualified name while the source inventory stored the
        // source-qualified name, or the reverse. Try the other spelling of the
        // same object before giving up.
        var alternateName = ObjectPartAfterAppliedSchema(referencedTableName, appliedSchema);
        // Null when no schema applies or removing it leaves the name unchanged, so there is no
        // second spelling to try.
        if (alternateName == null)
        {
            return null;
        }

        return ResolveOneGeneratedViewTableName(ops, alternateName, targetNameToObjectId);
    }

    /// <summary>
    /// Checks in this order: a name that already has a registry row, then a unique target name from
    /// the converted units, then a unique source name among the object items.
    /// </summary>
    private string ResolveOneGeneratedViewTableName(
        RegistryOperations ops,
        string referencedTableName,
        IReadOnlyDictionary<string, string> targetNameToObjectId)
    {
        // A name that already has its own registry row is returned unchanged.
        if (!string.IsNullOrEmpty(ops.FindRegistryId(referencedTableName)))
        {
            return referencedTableName;
        }

        // The map holds only target names that were unique ignoring case, so a hit names exactly
        // one object.
        if (targetNameToObjectId.TryGetValue(referencedTableName, out var viaTarget))
        {
            return viaTarget;
        }

        string resolved = null;
        var matches = 0;
        // Source names are compared ignoring case and ids are deduplicated, so one object reported
        // twice counts once. A second distinct id ends the search with null.
        foreach (var item in objectsCalculator.Items.Where(i => string.Equals(i.SourceName, referencedTableName, StringComparison.OrdinalIgnoreCase)).Select(i => i.SQLObjectId).Distinct(StringComparer.OrdinalIgnoreCase))
        {
            resolved = item;
            if (++matches > 1)
            {
                return null;
            }
        }

        // Zero matches also give null.
        return matches == 1 ? resolved : null;
    }

    private static string ObjectPartAfterAppliedSchema(string name, string schema)
    {
        // Example: the name qualified with the applied schema comes back as the bare object part.
        // If the qualifier is absent, the result equals the input and is rejected below.
        var withoutAnyQualifier = AppliedSchemaName.WithoutQualifier(name, schema);
        if (string.IsNullOrEmpty(schema) || string.Equals(withoutAnyQualifier, name, StringComparison.Ordinal))
        {
            return null;
        }

        return withoutAnyQualifier;
    }

    private IEnumerable<ICodeUnitItem> GetFilteredObjectItems(RegistryOperations ops, IAnsiSymbolResolver resolver)
    {
        // Yields the items selected by the where-filter that are new or pending; already registered
        // items that are not yielded are tracked as unchanged.
        IEnumerable<ICodeUnitItem> allItems = objectsCalculator.Items
            .Concat<ICodeUnitItem>(scriptsCalculator.ScriptItems.Values)
            .Concat(queryCalculator.QueryItems.Values)
            .Concat(parameterizedReferenceCalculator.Items)
            .Concat(packageMemberCalculator.Items);
        var filteredPaths = migrationDataService.WhereFilteredPaths;
        var inputPath = migrationDataService.InputPath;

        foreach (var item in allItems)
        {
            // The lookup runs for every item, selected or not, so items outside the filter can
            // still be tracked when already registered.
            var existing = FindExistingUnit(item, ops, resolver);

            // Both conditions must hold. An item outside the where filter, or one already
            // converted with the current version, is not rebuilt.
            if (WhereFilterSelection.IsSelected(filteredPaths, inputPath, item.FilePath) && IsNewOrPending(existing))
            {
                yield return item;
                continue;
            }

            // Items with no existing row, or with a row that has no id, are neither yielded nor
            // tracked.
            if (!string.IsNullOrEmpty(existing?.Id))
            {
                ops.TrackUnchangedUnit(item.ObjectId, existing);
            }
        }
    }

    private CodeUnit FindExistingUnit(ICodeUnitItem item, RegistryOperations ops, IAnsiSymbolResolver resolver)
    {
        Signature signature = null;

        try
        {
            if (item is SqlObjectItem sqlObjectItem)
            {
                // A signature failure is logged and the lookup goes on with a null signature.
                // Items that are not SqlObjectItem always use a null signature.
                signature = signatureBuilder.Build(sqlObjectItem, resolver, false, null);
            }
        }
        catch (Exception)
        {
            logger.LogError("Could not create signature for item {ItemName}", item.ObjectId);
        }

        var sqlObject = item as SqlObjectItem;
        // Database, schema and source name are passed only for SqlObjectItem, and the package name
        // only for package members. For other items, only the file path is non-null here.
        return ops.FindExisting(
            sqlObject?.SourceDatabase,
            sqlObject?.SourceSchema,
            (item as PackageMemberItem)?.PackageName,
            sqlObject?.SourceName,
            item.FilePath,
            signature);
    }

    private bool IsNewOrPending(CodeUnit existing)
    {
        // A unit with a null CodeStatus does not match this property pattern, so it falls through
        // to the checks below.
        if (existing is null or { CodeStatus: { Conversion: null or { Status: OperationStatus.Pending } } })
        {
            return true;
        }

        // An existing unit with no target name is always rebuilt.
        if (string.IsNullOrEmpty(existing.Target?.Name))
        {
            return true;
        }

        // Rebuilds when the stored converter version differs: "1.2.0" stored against current
        // "1.3.0" gives true, the same version ignoring case gives false, and an empty stored
        // version gives false.
        var existingVersion = existing.CodeStatus?.Conversion?.ConverterVersion;
        var currentVersion = migrationDataService.AppVersion;
        return !string.IsNullOrEmpty(existingVersion) &&
            !string.Equals(existingVersion, currentVersion, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Fills topLevelCache from persisted additional-detail rows. Rows are processed in order, so
    /// later rows can replace earlier rows that have the same key.
    /// </summary>
    private void LoadTopLevelCache(IAssessmentModeModel assessmentModeModel)
    {
        var rows = assessmentModeModel.EnumeratePersistedAdditionalDetails();
        if (rows == null) return;

        foreach (var row in rows)
        {
            if (!IsRegistryCacheRow(row)) continue;

            // Each column whose name matches a writable string property is copied by reflection.
            // Other columns are ignored, and an empty or null value is stored as "N/A".
            var item = new TopLevelCodeUnitReportItem();
            var type = item.GetType();
            foreach (var kvp in row)
            {
                var prop = type.GetProperty(kvp.Key);
                if (prop == null || prop.PropertyType != typeof(string) || !prop.CanWrite) continue;
                var val = kvp.Value;
                if (string.IsNullOrEmpty(val)) val = "N/A";
                prop.SetValue(item, val);
            }

            // A row with no code unit id is keyed by its normalized file name, which is the form
            // GetScriptIssues looks up.
            var key = item.CodeUnitId;
            if (key == "N/A" && !string.IsNullOrEmpty(item.FileName))
            {
                key = MidwayMappingHelper.NormalizePath(item.FileName);
            }

            // Don't let a later row without a Snowflake identity overwrite an entry that has one.
            if (item.CodeUnitId != "N/A" &&
                topLevelCache.TryGetValue(key, out var previous) &&
                HasSnowflakeIdentity(previous) &&
                !HasSnowflakeIdentity(item))
            {
                continue;
            }

            topLevelCache[key] = item;
        }
    }

    private static bool HasSnowflakeIdentity(TopLevelCodeUnitReportItem item)
    {
        // A database or schema counts only when it is non-empty and not "N/A".
        return IsNamed(item.SnowflakeDatabase) || IsNamed(item.SnowflakeSchema);
    }

    private static bool IsNamed(string value)
    {
        return !string.IsNullOrEmpty(value) && value != "N/A";
    }

    private static bool IsRegistryCacheRow(IReadOnlyDictionary<string, string> row)
    {
        // Rows without a NestingLevel column are never cached.
        if (!row.TryGetValue("NestingLevel", out var nesting))
        {
            return false;
        }

        if (nesting == TopLevelNesting)
        {
            return true;
        }

        // Nesting "2" counts only with ObjectCategory exactly "Unit". Any other level is dropped.
        return nesting == EmbeddedNesting && row.TryGetValue("ObjectCategory", out var cat) && cat == "Unit";
    }

    /// <summary>
    /// Looks up the target symbol for the item's target symbol key
    /// and lets <see cref="ISignatureBuilder.EnrichWithTarget"/> populate
    /// signature target metadata when a builder supports it.
    /// No-op when no target symbol table service is available.
    /// For PackageMemberItem, falls back to the source symbol when the target symbol
    /// cannot be resolved.
    /// </summary>
    private void EnrichSignatureWithTarget(Signature signature, SqlObjectItem item, IAnsiSymbolResolver sourceResolver)
    {
        if (targetSymbolTableService == null) return;

        ISymbol targetSymbol = null;
        ISymbolResolver resolver = null;

        // With no target symbol key, no target lookup runs and the resolver stays null.
        if (item.TargetSymbolKey != null)
        {
            targetSymbol = ResolveTargetSymbol(item.TargetSymbolKey, out resolver);
        }

        // Only package members fall back to the source symbol, resolved with the source resolver.
        // Other items go on with a null symbol.
        if (targetSymbol == null && item is PackageMemberItem && item.SourceSymbolKey != null)
        {
            resolver = sourceResolver;
            targetSymbol = sourceResolver.GetSymbol(item.SourceSymbolKey, null, default);
        }

        // Called even when no symbol was found, with whichever resolver was last set, possibly
        // null.
        signatureBuilder.EnrichWithTarget(signature, targetSymbol, resolver);
    }

    private ISymbol ResolveTargetSymbol(ISymbolKey targetSymbolKey, out ISymbolResolver targetResolver)
    {
        targetResolver = null;
        try
        {
            // A new target resolver is created on every call. If creating it succeeds but the
            // lookup throws, the out resolver stays set while null is returned.
            targetResolver = targetSymbolTableService?.CreateTargetResolver();
            return targetResolver?.GetSymbol(targetSymbolKey, exceptionHandler: null, cancellationToken: default);
        }
        catch (Exception ex)
        {
            logger?.LogWarning("[CUR] Failed to resolve target symbol for key {Key}: {Error}", targetSymbolKey, ex.Message);
            return null;
        }
    }

    /// <summary>
    /// Computes the relative path used to locate the converted output file from a code unit item.
    /// Synthetic items (PackageMemberItem) are not real source files and are written under
    /// {sourceDir}/{PackageName}/(procedure|function)/{memberName}.sql, so we
    /// reconstruct that path. Regular SqlObjectItems / ScriptItems reuse the source file's
    /// directory with the converted output file name.
    /// </summary>
    private string GetConvertedRelativePath(ICodeUnitItem item)
    {
        if (item is PackageMemberItem packageMember)
        {
            // item.FilePath is the original source package file; keep its directory
            // but swap the file name for the materialized package member subpath.
            var sourceDir = Path.GetDirectoryName(item.FilePath) ?? string.Empty;
            // Any member type other than PROCEDURE goes under "function".
            var memberFolder = string.Equals(packageMember.SQLObjectType, "PROCEDURE", StringComparison.OrdinalIgnoreCase)
                ? "procedure"
                : "function";
            // Only the member name is lowercased. The package name keeps its case and loses its
            // quotes: "pkgs/billing.sql", package "\"BILLING\"" and procedure "Post_Invoice" give
            // "pkgs/BILLING/procedure/post_invoice.sql".
            var memberFileName = (packageMember.SourceName ?? string.Empty).ToLowerInvariant();
            return Path.Combine(
                sourceDir,
                packageMember.PackageName.Replace("\"", string.Empty),
                memberFolder,
                memberFileName + ".sql");
        }

        // A null or empty path is returned unchanged, and it reaches BuildConvertedFilePath that
        // way.
        if (string.IsNullOrEmpty(item.FilePath))
        {
            return item.FilePath;
        }

        // The output file name comes from the resolver, while the directory is kept from the
        // source path.
        var outputFileName = convertedFileNameResolver.GetOutputFileName(item.FilePath);
        var relativeDir = Path.GetDirectoryName(item.FilePath);

        // A top-level script file's converted output goes under a folder named after
        // its script file extension instead of the source folder.
        if (string.IsNullOrEmpty(relativeDir) &&
            item is ScriptItem { FileExtension: { } ext } &&
            ext.IsScript())
        {
            // An empty folder name from the extension falls through to the bare output file name
            // below.
            var folderName = ext.GetName();
            if (!string.IsNullOrEmpty(folderName))
            {
                return Path.Combine(folderName, outputFileName);
            }
        }

        // A file with a directory keeps it: "dir/a.sql" gives "dir/" plus the resolved output
        // name.
        return !string.IsNullOrEmpty(relativeDir)
            ? Path.Combine(relativeDir, outputFileName)
            : outputFileName;
    }

    /// <summary>
    /// Returns true when the per-item converted file at <paramref name="convertedRelativePath"/>
    /// (relative to <paramref name="folderName"/>) was left untouched by the idempotent-write
    /// guard this run, i.e. it is one of <see cref="ISkippedFileTracker.SkippedOutputPaths"/>.
    /// </summary>
    private bool IsConvertedFileSkipped(string folderName, string convertedRelativePath)
    {
        // folderName only gates the check, because convertedRelativePath already begins with the
        // working or output folder.
        if (string.IsNullOrEmpty(folderName) || string.IsNullOrEmpty(convertedRelativePath))
        {
            return false;
        }

        var projectPath = migrationDataService.ProjectPath;
        if (string.IsNullOrEmpty(projectPath))
        {
            return false;
        }

        string fullPath;
        try
        {
            // The path is combined with the project path and normalized by GetFullPath so it can
            // be compared with the tracker's full paths. A path that GetFullPath rejects counts as
            // not skipped.
            fullPath = Path.GetFullPath(Path.Combine(projectPath, convertedRelativePath));
        }
        catch (Exception)
        {
            return false;
        }

        return skippedFileTracker.IsSkipped(fullPath);
    }

    /// <summary>
    /// Returns true when the per-item converted file at <paramref name="convertedRelativePath"/>
    /// (relative to <paramref name="folderName"/>) actually exists on disk after the conversion
    /// pass. A unit without an output file must not be recorded as <c>converted</c>/<c>Ready</c>.
    /// </summary>
    private bool ConvertedFileExists(string folderName, string convertedRelativePath)
    {
        // With no working folder or no converted path, the output counts as missing, and
        // BuildConversionEntry records it as Failed.
        if (string.IsNullOrEmpty(folderName) || string.IsNullOrEmpty(convertedRelativePath))
        {
            return false;
        }

        var projectPath = migrationDataService.ProjectPath;
        if (string.IsNullOrEmpty(projectPath))
        {
            return false;
        }

        try
        {
            var fullPath = Path.GetFullPath(Path.Combine(projectPath, convertedRelativePath));
            // File.Exists returns false both for an absent file and for one that cannot be
            // checked, so either case reads as missing output.
            return File.Exists(fullPath);
        }
        catch (Exception)
        {
            return false;
        }
    }

}
