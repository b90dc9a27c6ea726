/*
 * Repoints the Power BI data model schemas held in a repointing context to Snowflake and records
 * one report entry for each table and each expression. For each parsed schema,
 * RepointPowerBiConnection puts the model's tables and expressions arrays into the shared context
 * and collects base connections and source database names. It then walks the table partitions, the
 * expressions and the optional unapplied-changes file. Each M query is matched to a connector
 * reader and then to every applicable delegate, whose rewritten text is written back into the
 * JSON. LoadContext must run before a delegate's TryRepoint, because it fills the context with the
 * current node, migrated SQL and column mappings. Afterwards the schema is written back, zipped
 * and its temporary folders removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers.Renaming;

namespace Miberia.Snow.PowerBIRepointing;

[Export(typeof(PowerBiRepointingService))]
public class PowerBiRepointingService
{
    /// <summary>
    /// Imported as a collection: every delegate whose IsApplicable accepts a connector is run, not
    /// only the first one.
    /// </summary>
    private readonly IEnumerable<IPbiSingleRepointingDelegate> repointingDelegates;
    /// <summary>
    /// These helpers are taken from their static Instance members rather than imported, so they are
    /// shared with any other code that uses the same instances.
    /// </summary>
    private readonly UnappliedChangesFileGenerator unappliedChangesFileGenerator = UnappliedChangesFileGenerator.Instance;
    private readonly ColumnMappingService columnMappingsService = ColumnMappingService.Instance;
    private readonly PbiConnectorPatternWriter connectorPatternWriter = PbiConnectorPatternWriter.Instance;
    private readonly ViewDetectionService viewDetectionService = ViewDetectionService.Instance;
    private readonly PbiFileCompressor pbiFileCompressor = PbiFileCompressor.Instance;
    private readonly TblSafeMQueryReader mQueryReader = TblSafeMQueryReader.Instance;
    private readonly QueryReaderFactory readerFactory;
    private readonly IMigratedQueryReaderService migratedQueryReaderService;
    /// <summary>
    /// Optional; it replaces the default reader only while its IsActive flag is true (see
    /// GetActiveQueryReader).
    /// </summary>
    private readonly MigratedQueryReaderArtifactsModeService artifactsModeQueryReaderService;
    private readonly ISqlQueryParser sqlQueryParser;
    private readonly UnappliedChangesRepointingService unappliedChangesRepointingService = UnappliedChangesRepointingService.Instance;
    /// <summary>
    /// Optional; it is handed to database name collection only when multi-database support is
    /// enabled on the context.
    /// </summary>
    private readonly PbiLineageReferenceLookup lineageReferenceLookup;
    private readonly PbiDatabaseCollectorService databaseCollectorService = PbiDatabaseCollectorService.Instance;
    private readonly PbiBaseConnectionCollectorService baseConnectionCollectorService = PbiBaseConnectionCollectorService.Instance;

    /// <summary>
    /// Only migratedQueryReaderService is required and null-checked. The parser and the two
    /// optional services are imported with AllowDefault and are stored as they come, so they may be
    /// null.
    /// </summary>
    [ImportingConstructor]
    public PowerBiRepointingService([ImportMany] IEnumerable<IPbiSingleRepointingDelegate> repointingDelegate,
        [Import(AllowDefault = true)] ISqlQueryParser sqlQueryParser,
        QueryReaderFactory readerFactory, IMigratedQueryReaderService migratedQueryReaderService,
        [Import(AllowDefault = true)] MigratedQueryReaderArtifactsModeService? artifactsModeQueryReaderService = null,
        [Import(AllowDefault = true)] PbiLineageReferenceLookup? lineageReferenceLookup = null)
    {
        this.sqlQueryParser = sqlQueryParser;
        repointingDelegates = repointingDelegate;
        this.readerFactory = readerFactory;
        this.migratedQueryReaderService = migratedQueryReaderService ?? throw new ArgumentNullException(nameof(migratedQueryReaderService));
        this.artifactsModeQueryReaderService = artifactsModeQueryReaderService;
        this.lineageReferenceLookup = lineageReferenceLookup;
    }

    /// <summary>
    /// Example: with an artifacts-mode reader present and IsActive true, migrated SQL comes from
    /// it. With the reader absent or inactive, the injected default reader is used.
    /// </summary>
    private IMigratedQueryReaderService GetActiveQueryReader() =>
        artifactsModeQueryReaderService is { IsActive: true } ? artifactsModeQueryReaderService : migratedQueryReaderService;

    /// <summary>
    /// Precondition: CurrentSymbolTable must be set, since its resolver is created before the try
    /// block and is then shared by every schema in the loop. For each schema the order is: collect
    /// connections and database names, repoint tables, repoint expressions, repoint the
    /// unapplied-changes file, generate parameters, write the JSON, then zip. An exception inside
    /// one schema is logged and the loop moves on to the next schema.
    /// </summary>
    public void RepointPowerBiConnection(PbiRepointingContext pbiRepointingContext, IEtlAndBiRepointingCalculator repointingCalculator, RenamingDataObject renamingData)
    {
        pbiRepointingContext.CurrentSymbolTableResolver = pbiRepointingContext.CurrentSymbolTable!.CreateSymbolResolver() as IAnsiSymbolResolver;
        try
        {
            foreach (var parsedDataModelSchema in pbiRepointingContext.ParsedDataModelSchemas)
            {
                try
                {
                    // A missing "model", "tables" or "expressions" node gives null here. The
                    // Process methods return early when they find null.
                    JsonArray? currentTables = parsedDataModelSchema.ParsedDocument["model"]?["tables"]?.AsArray();
                    JsonArray? currentTablesInExpressions = parsedDataModelSchema.ParsedDocument["model"]?["expressions"]?.AsArray();

                    // These context fields are overwritten for every schema. Later steps,
                    // including FindMatchingDataModelNode, read the current schema's arrays from
                    // the context rather than from parameters.
                    pbiRepointingContext.CurrentTables = currentTables;
                    pbiRepointingContext.CurrentTablesInExpressions = currentTablesInExpressions;
                    pbiRepointingContext.CurrentRenamingData = renamingData;

                    baseConnectionCollectorService.CollectBaseConnections(pbiRepointingContext, readerFactory, parsedDataModelSchema.TemporaryPath);

                    // Pass lineageReferenceLookup only when multi-DB is on; null otherwise.
                    var lookup = pbiRepointingContext.PbiMultiDbEnabled ? lineageReferenceLookup : null;
                    // The lineage lookup is handed over only in multi-database mode. Otherwise the
                    // collector receives null.
                    var sourceDatabaseNames = databaseCollectorService.CollectSourceDatabaseNames(pbiRepointingContext, parsedDataModelSchema, readerFactory, lookup);

                    // The resolver is one shared instance, so it is reset before each schema.
                    // Without the reset, database names collected for an earlier schema would stay
                    // in it. The splicer and the parameter generator later read it through the
                    // context.
                    PbiDatabaseParameterResolver databaseParameterResolver = PbiDatabaseParameterResolver.Instance;
                    databaseParameterResolver.Reset();
                    databaseParameterResolver.CollectDatabases(sourceDatabaseNames);
                    pbiRepointingContext.DatabaseParameterResolver = databaseParameterResolver;

                    ProcessTablesInDataModelSchema(pbiRepointingContext, parsedDataModelSchema, repointingCalculator);
                    ProcessExpressionsInDataModelSchema(pbiRepointingContext, parsedDataModelSchema, repointingCalculator);
                    // Runs after the tables and expressions passes because matching an
                    // unapplied-changes query to its model node searches CurrentTables and
                    // CurrentTablesInExpressions.
                    ProcessUnappliedChangesFile(pbiRepointingContext, parsedDataModelSchema);

                    string? sourceLanguage = pbiRepointingContext.CurrentSymbolTable?.Language;
                    unappliedChangesFileGenerator.GenerateUnappliedChangesAndDataModelSchemaParams(parsedDataModelSchema, sourceLanguage, pbiRepointingContext.DatabaseParameterResolver);

                    // The repointed JSON is written into the "temp_data" folder first, because the
                    // zip on the next lines is built from that folder.
                    PbiFileHandler.OverrideDataModelSchemaRepointedFile(parsedDataModelSchema.TemporaryPath, parsedDataModelSchema.ParsedDocument,
                        "temp_data", "DataModelSchema");

                    string fileName = parsedDataModelSchema.TargetFileName!;
                    string outputFilePath = Path.Combine(parsedDataModelSchema.TemporaryPath, "temp_data");
                    pbiFileCompressor.CreateZipFile(outputFilePath, fileName, pbiRepointingContext.ConversionLogger);
                    // Reached only when every earlier step succeeded. If a step throws, this
                    // schema's temporary path is left for the outer finally, which removes only
                    // the configured temporary output folder.
                    PbiFileHandler.CleanupTemporaryDirectories(parsedDataModelSchema.TemporaryPath);
                }
                catch (Exception ex)
                {
                    pbiRepointingContext.ConversionLogger.LogError(ex, "Error while redefining connections to Snowflake: {Message}", ex.Message);
                }
            }
        }
        finally
        {
            // Runs even when resolver creation or a schema throws, so the shared temporary output
            // folder is always removed when the method exits.
            PbiFileHandler.CleanupTemporaryDirectories(pbiRepointingContext.PbiReportPathConf.TemporaryOutputFolder);
        }
    }

    /// <summary>
    /// A single try surrounds the whole loop. The first table that throws is logged and the
    /// remaining tables of this schema are skipped, unlike the expressions pass, which catches
    /// errors for each item.
    /// </summary>
    private void ProcessTablesInDataModelSchema(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, IEtlAndBiRepointingCalculator repointingCalculator)
    {
        if (pbiRepointingContext.CurrentTables is null)
            return;
        try
        {
            foreach (var table in pbiRepointingContext.CurrentTables)
            {
                ProcessSingleTableWithPartitions(pbiRepointingContext, parsedDataModelSchema, table!, repointingCalculator);
            }
        }
        catch (Exception ex)
        {
            pbiRepointingContext.ConversionLogger.LogError(ex, "Error while redefining objects in tables section to Snowflake: {Message}", ex.Message);
        }
    }

    /// <summary>
    /// Builds one report entry per table, whatever the number of partitions. All partitions share
    /// the same builder, so the status set by the last processed partition is what gets reported. A
    /// table without partitions, or with none usable, keeps the default Unmodified entry.
    /// </summary>
    private void ProcessSingleTableWithPartitions(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, JsonNode table, IEtlAndBiRepointingCalculator repointingCalculator)
    {
        string tableName = table?["name"]?.AsValue().ToString() ?? "<NO NAME>";
        var reportEntryBuilder = CreateReportEntryBuilder(parsedDataModelSchema, tableName);

        JsonArray? tablePartitions = table?["partitions"]?.AsArray();
        if (tablePartitions is not null)
        {
            foreach (var partition in tablePartitions)
            {
                var sourceExpressionMQuery = partition?["source"]?["expression"];
                // Only array-form expressions are handled. A partition whose expression is a
                // single string, or that has no expression, is skipped.
                if (sourceExpressionMQuery is not null and JsonArray)
                {
                    var sourceMQuery = mQueryReader.GetSafeMQuerySource(sourceExpressionMQuery);
                    if (sourceMQuery is not null)
                    {
                        ProcessMQuerySource(pbiRepointingContext, parsedDataModelSchema, sourceMQuery, table!, partition, reportEntryBuilder);
                    }
                }
            }
        }
        repointingCalculator.Add(reportEntryBuilder.Build());
    }

    /// <summary>
    /// Unlike the tables pass, each expression has its own try, so one failing expression does not
    /// stop the others.
    /// </summary>
    private void ProcessExpressionsInDataModelSchema(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, IEtlAndBiRepointingCalculator repointingCalculator)
    {
        if (pbiRepointingContext.CurrentTablesInExpressions is null)
            return;

        foreach (var tableExpression in pbiRepointingContext.CurrentTablesInExpressions)
        {
            try
            {
                ProcessSingleTableExpression(pbiRepointingContext, parsedDataModelSchema, tableExpression!, repointingCalculator);
            }
            catch (Exception ex)
            {
                pbiRepointingContext.ConversionLogger.LogError(ex, "Error while redefining objects in expressions section to Snowflake: {Message}", ex.Message);
            }
        }
    }

    /// <summary>
    /// Expressions have no partitions, so the expression node is passed both as the table and as
    /// the partition to ProcessMQuerySource.
    /// </summary>
    private void ProcessSingleTableExpression(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, JsonNode tableExpression, IEtlAndBiRepointingCalculator repointingCalculator)
    {
        string tableName = tableExpression?["name"]?.AsValue().ToString() ?? "<NO NAME>";
        var reportEntryBuilder = CreateReportEntryBuilder(parsedDataModelSchema, tableName);

        var sourceExpressionMQuery = tableExpression?["expression"];
        var sourceMQuery = mQueryReader.GetSafeMQuerySource(sourceExpressionMQuery);
        if (sourceMQuery is not null)
        {
            ProcessMQuerySource(pbiRepointingContext, parsedDataModelSchema, sourceMQuery, tableExpression!, tableExpression!, reportEntryBuilder);
        }
        else
        {
            // Replaces the default pending-work text with one that points at Power BI parameters,
            // because expressions without a readable source are often parameter definitions.
            reportEntryBuilder.PendingWorkDescription = "No native database connector identified. It could be a Power BI internal parameter specification. Please confirm.";
        }
        repointingCalculator.Add(reportEntryBuilder.Build());
    }

    /// <summary>
    /// Joins the M lines into one text, refuses queries with multiple database connections, then
    /// picks a connector reader by source language. An unrecognized connector is classified by
    /// StatusReportClassification instead of being repointed.
    /// </summary>
    private void ProcessMQuerySource(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, JsonArray sourceMQuery, JsonNode table, JsonNode partition, PowerBiReportEntryBuilder reportEntryBuilder)
    {
        // Example: the lines ["let", "Source = ..."] become "let" and "Source = ..." separated by
        // Environment.NewLine.
        string sourceMQueryParts = sourceMQuery != null ? string.Join(Environment.NewLine, sourceMQuery.Select(x => x?.ToString() ?? string.Empty)) : string.Empty;


        if (IsMultipleConnectionQuery(sourceMQueryParts, reportEntryBuilder))
            return;

        var identifiedMQueryConnector = readerFactory.GetConnectorReader(pbiRepointingContext.SourceLanguage.ToString(), sourceMQueryParts);
        if (identifiedMQueryConnector is not null)
        {
            ApplyConnectorRepointing(pbiRepointingContext, parsedDataModelSchema, identifiedMQueryConnector, table, partition, reportEntryBuilder);
        }
        else
        {
            StatusReportClassification.CheckForUnsupportedOrUnmodifiedQuery(sourceMQueryParts, reportEntryBuilder, pbiRepointingContext.SourceLanguage);
        }
    }

    /// <summary>
    /// Returns true after marking the entry PartiallySupported, which tells the caller to stop
    /// processing this query.
    /// </summary>
    private bool IsMultipleConnectionQuery(string sourceMQueryParts, PowerBiReportEntryBuilder reportEntryBuilder)
    {
        if (PbiConnectorReaderHelper.Instance.HasMultipleDatabaseConnections(sourceMQueryParts))
        {
            reportEntryBuilder.Status = EtlAndBiRepointStatus.PartiallySupported;
            reportEntryBuilder.PendingWorkDescription = "Query contains multiple database connections and cannot be automatically repointed. Review and refactor manually.";
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every entry starts as Unmodified with a "likely not needed" note. The Process and status
    /// methods overwrite these values only when a connector or a SQL call is found.
    /// </summary>
    private static PowerBiReportEntryBuilder CreateReportEntryBuilder(PbitElementInfo parsedDataModelSchema, string tableName) => new()
    {
        CurrentFileName = parsedDataModelSchema.InputFileName,
        CurrentQueryName = tableName,
        Status = EtlAndBiRepointStatus.Unmodified,
        PendingWorkDescription = "No native database connector identified. Repointing is likely not needed. Please confirm."
    };

    /// <summary>
    /// Runs every applicable delegate in turn. Each one reloads the context and overwrites the
    /// entry status, so the last applicable delegate decides the result. For query models, migrated
    /// SQL containing SSC-EWI-0001 ends the method at once with a PartiallySupported entry that is
    /// marked as containing SQL.
    /// </summary>
    private void ApplyConnectorRepointing(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, MQueryUnit identifiedMQueryConnector, JsonNode table, JsonNode partition, PowerBiReportEntryBuilder reportEntryBuilder)
    {
        bool isQueryRepointing = identifiedMQueryConnector.GetRepointingModel() is PbiQueryRepointingModel;
        bool foundDelegateForConnector = false;

        foreach (var repointingDelegate in repointingDelegates)
        {
            if (repointingDelegate.IsApplicable(identifiedMQueryConnector))
            {
                foundDelegateForConnector = true;
                LoadContext(pbiRepointingContext, parsedDataModelSchema, identifiedMQueryConnector, table, partition);
                if (isQueryRepointing && StatusReportClassification.ContainsUnrecognizedTokenError(pbiRepointingContext.CurrentMigratedSqlQuery))
                {
                    reportEntryBuilder.Status = EtlAndBiRepointStatus.PartiallySupported;
                    reportEntryBuilder.PendingWorkDescription = "Migrated SQL contains unrecognized tokens (SSC-EWI-0001). Review and fix the query manually.";
                    reportEntryBuilder.ContainsSql = true;
                    return;
                }
                bool repointingStatus = repointingDelegate.TryRepoint(identifiedMQueryConnector, pbiRepointingContext, out var repointedText);
                // The pattern writer runs whatever TryRepoint returned. The entry becomes
                // Repointed only when both calls succeed.
                bool connectionWriterStatus = connectorPatternWriter.TryRedefineConnection(identifiedMQueryConnector, partition, table, repointedText.ToString(), pbiRepointingContext.ConversionLogger);
                LoadReportStatus(repointingStatus, connectionWriterStatus, reportEntryBuilder, isEmbeddedSql: isQueryRepointing);
            }
        }

        // When no delegate accepted the connector, the entry is set to Unmodified with the
        // unsupported-pattern message.
        if (!foundDelegateForConnector)
            LoadReportStatus(false, false, reportEntryBuilder, isEmbeddedSql: isQueryRepointing);
    }

    /// <summary>
    /// Repointed requires both flags to be true, and only then is ContainsSql set from
    /// isEmbeddedSql. Any other combination gives Unmodified with the unsupported-pattern text and
    /// leaves ContainsSql unchanged.
    /// </summary>
    private void LoadReportStatus(bool repointingStatus, bool connectionWriterStatus, PowerBiReportEntryBuilder reportEntryBuilder, bool isEmbeddedSql)
    {
        if (repointingStatus && connectionWriterStatus)
        {
            reportEntryBuilder.Status = EtlAndBiRepointStatus.Repointed;
            reportEntryBuilder.PendingWorkDescription = "Examine column names manually to ensure they are compatible with the original version.";
            reportEntryBuilder.ContainsSql = isEmbeddedSql;
            return;
        }
        reportEntryBuilder.Status = EtlAndBiRepointStatus.Unmodified;
        reportEntryBuilder.PendingWorkDescription = "Repointing was not applied due to an unsupported pattern.";
    }

    /// <summary>
    /// Resets the per-query fields of the context, then fills them in one of two ways. For
    /// embedded-query models it reads the migrated SQL, adds explicit aliases, splices foreign
    /// databases and builds SQL-based column mappings. For entity models it detects views and
    /// builds mappings without SQL. Any other model type gets only the first three fields set.
    /// </summary>
    private void LoadContext(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, MQueryUnit identifiedMQueryConnector, JsonNode table, JsonNode partition, JsonNode? queryNodeOverride = null)
    {
        pbiRepointingContext.CurrentTableJsonNode = table;
        pbiRepointingContext.SqlQueryParser = sqlQueryParser;
        pbiRepointingContext.RequiresCaseInsensitiveRenameForWildcard = false;

        if (identifiedMQueryConnector.GetRepointingModel() is IPbiEmbeddedQuery)
        {
            // queryNodeOverride, passed for unapplied-changes queries, wins. Otherwise the
            // partition is used only when the table is a JsonArray and the partition is a
            // JsonObject. Example: a table JsonObject with a partition object still uses the table
            // node.
            var partitionForSql = queryNodeOverride
                ?? (table is JsonArray && partition is JsonObject ? partition : table);
            var migratedSqlReaderArguments = new MigratedQueryRequest(
                pbiRepointingContext.PbiReportPathConf.OutputPath,
                parsedDataModelSchema, partitionForSql, pbiRepointingContext
            );
            pbiRepointingContext.CurrentMigratedSqlQuery = GetActiveQueryReader().GetMigratedSqlQueries(migratedSqlReaderArguments);
            // Aliasing and splicing need SQL text, so they are skipped when no migrated SQL was
            // found. Column mappings below are still computed either way.
            if (!string.IsNullOrEmpty(pbiRepointingContext.CurrentMigratedSqlQuery))
            {
                // Columns that the M suffix already renames are left out of aliasing, so they are
                // not renamed twice.
                var aliasSkipIndices = ComputeAliasSkipIndices(table, identifiedMQueryConnector);
                pbiRepointingContext.CurrentMigratedSqlQuery =
                    SuffixRenameUpdater.Instance.AddExplicitColumnAliases(
                        pbiRepointingContext.CurrentMigratedSqlQuery,
                        sqlQueryParser,
                        aliasSkipIndices);

                SpliceForeignDatabasesIfApplicable(pbiRepointingContext, parsedDataModelSchema, partitionForSql);
            }
            // Mappings are computed from the context's SQL after aliasing and splicing, so they
            // see those changes.
            pbiRepointingContext.CurrentColumnRenamingMappingList = ResolveColumnMappings(
                identifiedMQueryConnector,
                table,
                pbiRepointingContext);

            return;
        }
        if (identifiedMQueryConnector.GetRepointingModel() is PbiEntityRepointingModel entityModel)
        {
            var entityNameForSymbolTableSearch = columnMappingsService.GetEntityNameForSymbolTableSearch(entityModel);
            // View detection uses the symbol table resolver that RepointPowerBiConnection created
            // for this run.
            bool isCurrentEntityAView = viewDetectionService.IsCurrentEntityAView(entityNameForSymbolTableSearch, pbiRepointingContext.CurrentSymbolTableResolver);
            pbiRepointingContext.IsCurrentEntityAView = isCurrentEntityAView;

            pbiRepointingContext.CurrentColumnRenamingMappingList = columnMappingsService.GenerateMappingsForColumnRenamingWithoutSql(table, identifiedMQueryConnector, pbiRepointingContext);
            return;
        }

    }

    // Records the primary database override for the query's file and, when foreign-database
    // references are known for it, splices them into the migrated SQL.
    private void SpliceForeignDatabasesIfApplicable(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, JsonNode? node)
    {
        // The override is cleared first so that a value from the previous query never carries
        // over. Splicing applies only to Transact sources in multi-database mode with non-empty
        // migrated SQL.
        pbiRepointingContext.CurrentPrimaryDatabaseOverride = null;
        if (!pbiRepointingContext.PbiMultiDbEnabled
            || pbiRepointingContext.SourceLanguage != SourceLanguage.Transact
            || string.IsNullOrEmpty(pbiRepointingContext.CurrentMigratedSqlQuery))
            return;

        // Both dictionaries are keyed by the extracted SQL file's relative path, built from the
        // input file name and the query name ("_NO_NAME_" when the node has none).
        var queryName = node?["name"]?.ToString() ?? "_NO_NAME_";
        var relativePath = PbiFileHandler.GetExtractedSqlRelativeFileName(parsedDataModelSchema.InputFileName, queryName);

        if (pbiRepointingContext.PrimaryDatabaseOverrideByFile.TryGetValue(relativePath, out var primaryOverride))
            pbiRepointingContext.CurrentPrimaryDatabaseOverride = primaryOverride;

        // The primary override is recorded even when the file has no foreign references. Only the
        // splice itself depends on them.
        if (!pbiRepointingContext.ForeignDatabaseReferencesByFile.TryGetValue(relativePath, out var foreignRefs))
            return;

        pbiRepointingContext.CurrentMigratedSqlQuery = PbiCrossDatabaseSplicer.SpliceForeignDatabaseReferences(
            pbiRepointingContext.CurrentMigratedSqlQuery, foreignRefs, pbiRepointingContext.DatabaseParameterResolver);
    }

    /// <summary>
    /// Builds the mappings in three layers, appended in this order: SQL column mappings, bridge
    /// mappings for function columns, then wildcard case-normalization mappings. Adding any
    /// case-normalization mapping sets RequiresCaseInsensitiveRenameForWildcard, which LoadContext
    /// reset to false beforehand.
    /// </summary>
    private List<(string ExpectedColumnName, string SnowflakeColumnName)> ResolveColumnMappings(MQueryUnit identifiedMQueryConnector, JsonNode table, PbiRepointingContext pbiRepointingContext)
    {
        var mappings = columnMappingsService.GenerateColumnMappingForSqlQueries(
            table,
            identifiedMQueryConnector,
            pbiRepointingContext,
            sqlQueryParser);

        // Rename targets already present in the M suffix are passed to the bridge step so that it
        // can take these columns into account.
        var existingSuffixColumnNames = ExtractExistingRenameTargets(identifiedMQueryConnector);
        // Only query-text models supply the original query. For other models the bridge step
        // receives null.
        string? originalQueryText = (identifiedMQueryConnector.GetRepointingModel() as PbiQueryRepointingModel)?.QueryText;
        var bridgeMappings = columnMappingsService.GenerateFunctionColumnBridgeMappings(
            table,
            pbiRepointingContext.CurrentMigratedSqlQuery,
            sqlQueryParser,
            mappings,
            existingSuffixColumnNames!,
            pbiRepointingContext.ConversionLogger,
            originalQueryText);

        if (bridgeMappings.Count > 0)
            mappings.AddRange(bridgeMappings);

        var caseNormalizationMappings = columnMappingsService.GenerateWildcardCaseNormalizationMappings(
            pbiRepointingContext.CurrentMigratedSqlQuery,
            identifiedMQueryConnector);

        if (caseNormalizationMappings.Count > 0)
        {
            mappings.AddRange(caseNormalizationMappings);
            pbiRepointingContext.RequiresCaseInsensitiveRenameForWildcard = true;
        }

        return mappings;
    }

    /// <summary>
    /// The suffix is the original query text after GetChangeEnd. Example: a 100-character query
    /// with change end 80 scans characters 80 to 99. A change end at or past the length returns an
    /// empty case-insensitive set.
    /// </summary>
    private static ISet<string> ExtractExistingRenameTargets(MQueryUnit connector)
    {
        int suffixStart = connector.GetChangeEnd();
        string originalQuery = connector.GetOriginalQuery();

        if (suffixStart >= originalQuery.Length)
            return new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        string suffix = originalQuery[suffixStart..];
        return PbiConnectorReaderHelper.Instance.ExtractRenameColumnTargetsFromSuffix(suffix);
    }

    /// <summary>
    /// Returns the positions of function columns whose names appear among the suffix rename
    /// targets. Example: function columns ["Amount", "Total"] with target {"Total"} give {1}. No
    /// targets means an empty set.
    /// </summary>
    private ISet<int> ComputeAliasSkipIndices(JsonNode table, MQueryUnit connector)
    {
        var existingTargets = ExtractExistingRenameTargets(connector);
        var skipIndices = new HashSet<int>();
        if (existingTargets.Count == 0)
            return skipIndices;

        var functionColumnNames = columnMappingsService.GetFunctionColumnNames(table);
        for (int i = 0; i < functionColumnNames.Count; i++)
        {
            if (existingTargets.Contains(functionColumnNames[i]))
                skipIndices.Add(i);
        }

        return skipIndices;
    }

    /// <summary>
    /// The unapplied-changes file is optional: a missing file or an empty queries array returns
    /// without writing. Otherwise each query is repointed under its own try, and the file is
    /// written back once after the loop, even if every query failed.
    /// </summary>
    private void ProcessUnappliedChangesFile(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema)
    {
        var unappliedRoot = unappliedChangesRepointingService.TryLoadUnappliedChanges(parsedDataModelSchema.TemporaryPath);
        if (unappliedRoot is null)
            return;

        var queries = unappliedChangesRepointingService.GetQueriesArray(unappliedRoot);
        if (queries is null || queries.Count == 0)
            return;

        foreach (var query in queries)
        {
            if (query is not null)
            {
                try
                {
                    ProcessSingleUnappliedChangesQuery(pbiRepointingContext, parsedDataModelSchema, query);
                }
                catch (Exception ex)
                {
                    pbiRepointingContext.ConversionLogger?.LogError(ex, "Error while repointing UnappliedChanges query: {Message}", ex.Message);
                }
            }
        }

        unappliedChangesRepointingService.WriteUnappliedChangesFile(parsedDataModelSchema.TemporaryPath, unappliedRoot);
    }

    /// <summary>
    /// Queries with no M text, with multiple database connections, or with no recognized connector
    /// are skipped silently. No report entry is made for them.
    /// </summary>
    private void ProcessSingleUnappliedChangesQuery(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, JsonNode query)
    {
        var textArray = query["text"];
        var sourceMQuery = mQueryReader.GetSafeMQuerySource(textArray);
        if (sourceMQuery is null || sourceMQuery.Count == 0)
            return;

        string sourceMQueryParts = string.Join(Environment.NewLine, sourceMQuery.Select(x => x?.ToString() ?? string.Empty));

        if (PbiConnectorReaderHelper.Instance.HasMultipleDatabaseConnections(sourceMQueryParts))
            return;

        var identifiedMQueryConnector = readerFactory.GetConnectorReader(pbiRepointingContext.SourceLanguage.ToString(), sourceMQueryParts);
        if (identifiedMQueryConnector is null)
            return;

        ApplyUnappliedChangesRepointing(pbiRepointingContext, parsedDataModelSchema, identifiedMQueryConnector, query);
    }

    /// <summary>
    /// Mirrors ApplyConnectorRepointing without report entries. A successful TryRepoint writes the
    /// new text into the query node itself, and a query model with SSC-EWI-0001 in its SQL ends the
    /// method, skipping any further delegates.
    /// </summary>
    private void ApplyUnappliedChangesRepointing(PbiRepointingContext pbiRepointingContext, PbitElementInfo parsedDataModelSchema, MQueryUnit identifiedMQueryConnector, JsonNode query)
    {
        foreach (var repointingDelegate in repointingDelegates)
        {
            if (repointingDelegate.IsApplicable(identifiedMQueryConnector))
            {
                var matchingModelNode = FindMatchingDataModelNode(pbiRepointingContext, query);
                // The matching data model node, when found, serves as the table so that column
                // mappings use its columns. The query itself is passed as the override node, so
                // the migrated SQL is looked up by the query.
                LoadContext(pbiRepointingContext, parsedDataModelSchema, identifiedMQueryConnector, matchingModelNode ?? query, partition: null, query);
                if (identifiedMQueryConnector.GetRepointingModel() is PbiQueryRepointingModel && StatusReportClassification.ContainsUnrecognizedTokenError(pbiRepointingContext.CurrentMigratedSqlQuery))
                    return;
                bool success = repointingDelegate.TryRepoint(identifiedMQueryConnector, pbiRepointingContext, out var repointedText);
                if (success)
                    unappliedChangesRepointingService.WriteRepointedText(query, repointedText.ToString());
            }
        }
    }

    /// <summary>
    /// Matches by name ignoring case, searching tables before expressions. Returns null when the
    /// query has no name or nothing matches.
    /// </summary>
    private static JsonNode? FindMatchingDataModelNode(PbiRepointingContext pbiRepointingContext, JsonNode query)
    {
        string? queryName = query["name"]?.ToString();
        if (string.IsNullOrEmpty(queryName))
            return null;

        var tables = pbiRepointingContext.CurrentTables;
        var match = tables?.FirstOrDefault(table =>
            string.Equals(table?["name"]?.ToString(), queryName, StringComparison.OrdinalIgnoreCase));
        if (match is not null)
            return match;

        var expressions = pbiRepointingContext.CurrentTablesInExpressions;
        return expressions?.FirstOrDefault(expression =>
            string.Equals(expression?["name"]?.ToString(), queryName, StringComparison.OrdinalIgnoreCase));
    }
}
