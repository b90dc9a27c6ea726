/*
 * Turns one SSIS data flow into a single Snowflake scripting statement instead of dbt models, and
 * records lineage and report metadata for it. ProcessDataFlow builds a script context from the
 * processing context, hands the topologically ordered transformations to the injected translator,
 * and falls back to a SELECT 1 stub when no statement comes back. It then registers target write
 * lineage, OLE DB command lineage and per-transformation target elements, and only after those
 * calls asks the reports builder to register pending entries. The result carries the statement
 * together with the file format scripts and synthetic variables held by the same script context.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

/// <summary>
/// SSIS DataFlow strategy that produces native Snowflake SQL scripting output
/// (CREATE FILE FORMAT, CREATE TABLE, MERGE INTO) instead of dbt model files.
/// </summary>
[Export("SsisToDbt", typeof(IDataFlowOutputStrategy))]
[ExportMetadata(
    "OutputTarget",
    EtlOutputTarget.SnowflakeScripting
)]
public class SsisSnowflakeScriptingDataFlowStrategy : IDataFlowOutputStrategy
{
    private readonly IEtlIrToSnowflakeTranslator<ISsisSnowflakeScriptContext> snowflakeTranslator;
    private readonly IEtlEwiService ewiService;
    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly ILogger logger;

    [ImportingConstructor]
    public SsisSnowflakeScriptingDataFlowStrategy(
        IEtlIrToSnowflakeTranslator<ISsisSnowflakeScriptContext> snowflakeTranslator,
        IEtlEwiService ewiService,
        IEtlSqlProcessor sqlProcessor,
        ILogger logger)
    {
        // Each dependency is checked here, so a missing import fails at construction rather than
        // partway through processing a flow.
        this.snowflakeTranslator = snowflakeTranslator
                                   ?? throw new ArgumentNullException(nameof(snowflakeTranslator));
        this.ewiService = ewiService ?? throw new ArgumentNullException(nameof(ewiService));
        this.sqlProcessor = sqlProcessor ?? throw new ArgumentNullException(nameof(sqlProcessor));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    /// <inheritdoc/>
    public DataFlowProcessingResult ProcessDataFlow(DataFlowProcessingContext context)
    {
        logger.LogInformation(
            "Data flow {Name} using Snowflake scripting instead of dbt",
            context.ExecutableName
        );

        // When PathInfo has no current file name, the executable name is used instead; for a flow
        // named "Load" with no file name, the script context and every lineage id below are built
        // from "Load".
        var currentFileName = context.PathInfo.CurrentFileName ?? context.ExecutableName;

        var scriptContext = new SsisSnowflakeScriptContext(
            context.TransformationDag,
            logger,
            context.ReportsBuilder,
            ewiService,
            context.DecoratedSource,
            currentFileName
        );

        // Only the statement in the first tuple element is kept. The transformations are passed in
        // topological order, so upstream ones come before those that consume them.
        ISqlStatement statement =
            snowflakeTranslator.TranslateDataFlow(
                context.ExecutionOrder.TopologicalOrder,
                scriptContext).Item1;

        // A null statement is replaced with a stub, so the rest of the method and the result
        // always work with a non-null statement.
        if (statement == null)
        {
            logger.LogWarning(
                "Snowflake scripting produced no statement for {Name}; emitting flow-level stub",
                context.ExecutableName
            );
            statement = CreateFlowLevelStub();
        }

        RegisterTargetWriteLineage(context, currentFileName);
        RegisterOleDbCommandLineage(context, currentFileName);
        RegisterSnowflakeScriptTargetElements(context);
        // Runs after the three registration calls above.
        context.ReportsBuilder.RegisterPendingEntries();

        // FileFormatScripts and SyntheticVariables are read from the same scriptContext that was
        // passed to the translator, after translation has run.
        return DataFlowProcessingResult.FromSnowflakeScript(
            statement,
            scriptContext.FileFormatScripts,
            scriptContext.SyntheticVariables,
            null,
            null,
            null,
            null,
            true
        );
    }

    /// <summary>
    /// Emits a <c>TargetWrite</c> lineage line for every target transformation in the pipeline.
    /// </summary>
    private void RegisterTargetWriteLineage(
        DataFlowProcessingContext context,
        string currentFileName)
    {
        // OfType keeps only target transformations and preserves the topological order. Each
        // target's lineage id combines the decorated source, the file name and the target's Id.
        foreach (var target in context.ExecutionOrder.TopologicalOrder.OfType<TargetTransformation>())
        {
            var lineageEntityId = SsisNameUtilities.FormatLineageIdForSourceAndId(
                context.DecoratedSource, currentFileName, target.Id);
            TargetTranslatorBase.RegisterTargetWriteLineage(
                target, currentFileName, lineageEntityId, sqlProcessor, logger);
        }
    }

    /// <summary>
    /// Emits an <c>OleDbCommand</c> lineage line for every OLE DB Command transformation
    /// that carries a non-blank inline SQL query.
    /// </summary>
    private void RegisterOleDbCommandLineage(
        DataFlowProcessingContext context,
        string currentFileName)
    {
        foreach (var component in context.ExecutionOrder.TopologicalOrder.OfType<OleDbCommandTransformation>())
        {
            // Commands with null, empty or whitespace-only SQL are skipped, so lineage capture is
            // attempted only for commands that have inline SQL.
            if (string.IsNullOrWhiteSpace(component.SqlQuery))
            {
                continue;
            }

            var lineageEntityId = SsisNameUtilities.FormatLineageIdForSourceAndId(
                context.DecoratedSource, currentFileName, component.Id);
            // The last argument labels the source of the query; a command named "Upd" is labelled
            // "OLE DB Command 'Upd'".
            sqlProcessor.TryCaptureLineage(
                component.SqlQuery,
                currentFileName,
                lineageEntityId,
                component.DatabaseName,
                logger,
                $"OLE DB Command '{component.Name}'");
        }
    }

    /// <summary>
    /// Registers every pipeline transformation as a <c>SNOWFLAKE_SCRIPT_STATEMENT</c>
    /// target element under the report's <c>targetElements</c> additional info.
    /// </summary>
    internal static void RegisterSnowflakeScriptTargetElements(
        DataFlowProcessingContext context)
    {
        // Unlike the lineage loops, this loop applies no type filter, so every transformation in
        // the order is registered under its own Id.
        foreach (var transformation in context.ExecutionOrder.TopologicalOrder)
        {
            // A new dictionary is built on each pass, so no two transformations share the same
            // instance.
            var perTransformation = new System.Collections.Generic.Dictionary<string, object>
            {
                ["DEFAULT"] = new System.Collections.Generic.Dictionary<string, string>
                {
                    ["kind"] = "SNOWFLAKE_SCRIPT_STATEMENT",
                },
            };
            context.ReportsBuilder.RegisterAdditionalInfo(
                transformation.Id,
                "targetElements",
                perTransformation);
        }
    }

    /// <summary>
    /// Builds a terminated SELECT 1 with null passed as the first SelectBody argument. It is the
    /// minimal statement returned when translation yields nothing.
    /// </summary>
    private static ISqlStatement CreateFlowLevelStub()
    {
        var selectBody = Sql.SelectBody(
            null,
            new SqlExpr[] { Sql.LiteralExpr(1) });
        var select = Sql.Select(selectBody);
        return Sql.StatementWithTermination(select, true);
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
