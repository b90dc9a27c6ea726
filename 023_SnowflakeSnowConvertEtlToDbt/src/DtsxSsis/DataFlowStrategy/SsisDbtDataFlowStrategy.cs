/*
 * Turns one SSIS data flow into a dbt project. ProcessDataFlow builds a generation context for
 * each transformation and lets the shared compilation pipeline collect translation results in
 * topological order, then shrink, deduplicate and render them into artifacts. A per-transformation
 * callback swaps intermediate override names for consolidated model names, and adds an
 * error-output issue comment where the projection context flags the transformation. When a
 * full-replace index is present, PromoteFullReplace runs during rendering and switches qualifying
 * mart queries to dynamic tables. Each promoted id is recorded in a set shared with
 * ProcessDataFlow, so the promotions can be rolled back if a later step throws.
 */
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.DataFlowStrategy;

/// <summary>
/// SSIS to DBT data flow strategy implementation.
/// Delegates to the shared DbtCompilationPipeline.
/// </summary>
[Export("SsisToDbt", typeof(IDataFlowOutputStrategy))]
[ExportMetadata("OutputTarget", EtlOutputTarget.Dbt)]
public class SsisDbtDataFlowStrategy : IDataFlowOutputStrategy
{
    private readonly IEtlIrToDbtTranslator dbtTranslator;
    private readonly ILogger logger;
    private readonly IDbtArtifactDagBuilder dbtArtifactDagBuilder;
    private readonly bool saveEtlDotDag;
    private readonly IMigrationDataService migrationDataService;
    private readonly ISsisDynamicTableQueryEligibilityAnalyzer queryEligibilityAnalyzer;
    private readonly DbtCompilationPipeline compilationPipeline;

    /// <summary>
    /// MEF constructor. SaveEtlDotDag is imported optionally and defaults to false.
    /// </summary>
    [ImportingConstructor]
    public SsisDbtDataFlowStrategy(IEtlIrToDbtTranslator dbtTranslator, ILogger logger, IDbtArtifactDagBuilder dbtArtifactDagBuilder,
        IMigrationDataService migrationDataService, ISsisDynamicTableQueryEligibilityAnalyzer queryEligibilityAnalyzer,
        [Import("SaveEtlDotDag", AllowDefault = true)] bool saveEtlDotDag = false)
    {
        this.dbtTranslator = dbtTranslator ?? throw new ArgumentNullException(nameof(dbtTranslator));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        this.dbtArtifactDagBuilder = dbtArtifactDagBuilder ?? throw new ArgumentNullException(nameof(dbtArtifactDagBuilder));
        ArgumentNullException.ThrowIfNull(migrationDataService);
        ArgumentNullException.ThrowIfNull(queryEligibilityAnalyzer);
        this.migrationDataService = migrationDataService;
        this.queryEligibilityAnalyzer = queryEligibilityAnalyzer;
        this.saveEtlDotDag = saveEtlDotDag;
        // The pipeline is built once from the injected services and reused by every
        // ProcessDataFlow call, so the saveEtlDotDag value is fixed at construction.
        compilationPipeline = new DbtCompilationPipeline(this.dbtTranslator, this.logger, this.dbtArtifactDagBuilder, this.saveEtlDotDag);
    }

    /// <inheritdoc />
    public DataFlowProcessingResult ProcessDataFlow(DataFlowProcessingContext context)
    {
        // Both lists are filled only from a successful render and are passed on to the result.
        var fileFormats = new List<string>();
        var variables = new List<EtlVariableDefinition>();

        // Computed once and shared by every per-transformation context; it is null unless the flow
        // sits in a for-each-file container with exactly one bound land stage.
        var forEachFileBinding = GetForEachFileBinding(context);
        // Collect gets the topological order, a factory that builds a fresh context per
        // transformation keyed by its Id, and a callback that post-processes that transformation's
        // translation results.
        var collected = compilationPipeline.Collect<SsisSpecificDbtGenerationContext>(
            context.ExecutionOrder.TopologicalOrder,
            currentTransformation => new SsisSpecificDbtGenerationContext(
                context.ExecutableName,
                context.TransformationDag,
                context.DbtProjectContext,
                context.ReportsBuilder,
                context.PathInfo,
                currentTransformation.Id,
                context.DecoratedSource,
                context.FileSystemService,
                context.ProjectionContext.GetReverseCollisionCausingColumns(),
                context.DataFlowName,
                context.ConsolidatedModelNames)
            { ForEachFileBinding = forEachFileBinding, DbtProjectName = context.DbtProjectName },
            (currentTransformation, results, conversionContext) =>
            {
                // Name resolution runs before the issue comment is added; both helpers overwrite
                // entries of the same array and return it.
                results = ResolveOverrideModelNames(results, conversionContext);
                if (context.ProjectionContext.IsFlaggedWithErrorOutputEwi(currentTransformation.Id))
                {
                    results = AddErrorOutputEwiCommentToResults(results, conversionContext);
                }

                return results;
            });

        // Destination RefIds promoted inside the callback, rolled back if a later phase throws.
        var promotedDestinationRefIds = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            // The promotion callback is passed only when a full-replace index exists; otherwise
            // null is passed and no query is promoted. CreateDbtModel turns each final query into
            // a model and registers it in the report.
            var result = compilationPipeline.ShrinkDedupAndRender(collected, migrationDataService.ConsolidateDbtProjects, context.TransformationDag, context.PathInfo.OutputPath, context.ExecutableName, CreateDbtModel,
                context.FullReplaceIndex is null ? null : (IReadOnlyList<(ISqlQueryForDbt, SsisSpecificDbtGenerationContext)> queries, IReadOnlyList<(MacroCallForDbt, SsisSpecificDbtGenerationContext)> macros)
                    => PromoteFullReplace(context, queries, macros, promotedDestinationRefIds));

            var artifacts = result.Artifacts;
            // Add default macros and materializations
            artifacts.AddRange(GetDefaultArtifacts());
            fileFormats.AddRange(result.FileFormatScripts);
            variables.AddRange(result.SyntheticVariables);

            string projectContentsName = $"## dbt project for '{context.ExecutableName}'";
            var dbtProject = new EtlDbtProjectContents(artifacts, projectContentsName, "append_new_columns");
            logger.LogInformation("Generated {Count} DBT artifacts for mapping: {MappingName}", artifacts.Count, context.ExecutableName);
            // Pending report entries are registered only after every step above has succeeded.
            context.ReportsBuilder.RegisterPendingEntries();

            // The container ref id and stage path are null when there is no for-each-file binding.
            return DataFlowProcessingResult.FromDbt(
                dbtProject,
                fileFormats,
                variables,
                forEachFileBinding?.ContainerRefId,
                forEachFileBinding?.StagePath);
        }
        catch
        {
            // Roll back any promotions recorded inside the callback before rethrowing.
            if (context.FullReplaceIndex is not null)
            {
                // The set holds only ids whose TryPromote succeeded, so only real promotions are
                // undone; an empty set undoes nothing.
                foreach (var refId in promotedDestinationRefIds)
                {
                    context.FullReplaceIndex.RollbackPromotion(refId);
                }
            }

            // A bare throw rethrows the original exception with its stack trace.
            throw;
        }
    }

    /// <summary>
    /// Returns the queries in their original order, each one either passed through or replaced by a
    /// dynamic-table copy. A mart query is promoted only after four gates pass in turn: package
    /// candidate, data-flow qualification, the eligibility analyzer, and TryPromote. Of these, only
    /// an analyzer refusal records a rejection here.
    /// </summary>
    private IReadOnlyList<(ISqlQueryForDbt, SsisSpecificDbtGenerationContext)> PromoteFullReplace(
        DataFlowProcessingContext context,
        IReadOnlyList<(ISqlQueryForDbt, SsisSpecificDbtGenerationContext)> queries,
        IReadOnlyList<(MacroCallForDbt, SsisSpecificDbtGenerationContext)> macros,
        ISet<string> promotedDestinationRefIds)
    {
        var fullReplaceIndex = context.FullReplaceIndex;
        if (fullReplaceIndex is null)
        {
            return queries;
        }

        // Macro names are compared case-insensitively; the eligibility analyzer receives them.
        var macroNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var (macro, _) in macros)
        {
            macroNames.Add(macro.Name);
        }

        // The analyzer sees every generated query, including non-mart ones, not just the one under
        // test.
        var queryForDbts = queries.Select(query => query.Item1).ToList();

        var rewritten = new List<(ISqlQueryForDbt, SsisSpecificDbtGenerationContext)>();
        foreach (var (generatedQuery, transformationContext) in queries)
        {
            if (generatedQuery is not MartQueryForDbt martQuery ||
                !fullReplaceIndex.IsPackageCandidate(martQuery.Transformation.Id))
            {
                rewritten.Add((generatedQuery, transformationContext));
                continue;
            }

            if (!fullReplaceIndex.TryQualifyDataFlow(
                martQuery.Transformation.Id,
                context.TransformationDag,
                martQuery))
            {
                rewritten.Add((generatedQuery, transformationContext));
                continue;
            }

            if (!queryEligibilityAnalyzer.TryAccept(
                martQuery,
                queryForDbts,
                macroNames,
                out var code,
                out var message))
            {
                fullReplaceIndex.RecordRejection(martQuery.Transformation.Id, code, message);
                rewritten.Add((generatedQuery, transformationContext));
                continue;
            }

            if (!fullReplaceIndex.TryPromote(martQuery.Transformation.Id))
            {
                rewritten.Add((generatedQuery, transformationContext));
                continue;
            }

            // The id is recorded right after TryPromote succeeds, so the catch in ProcessDataFlow
            // can roll it back if rendering fails later.
            promotedDestinationRefIds.Add(martQuery.Transformation.Id);

            // The display name is the alias, or the name if there is no alias, and the index's
            // candidate display name replaces either when it has one.
            var displayName = martQuery.Alias ?? martQuery.Name;
            if (fullReplaceIndex.TryGetCandidateDisplayName(martQuery.Transformation.Id, out var diagnosticDisplayName))
            {
                displayName = diagnosticDisplayName;
            }

            // An issue is attached to the query AST so the promotion shows up in the generated
            // SQL.
            var decoratedAst = transformationContext.AddIssueToElement(
                martQuery.SqlQueryAst,
                IssueName.FullReplaceDataFlowPromotedToDynamicTable,
                displayName);
            // Record copies change only the materialization and the AST; the transformation
            // context stays paired with the new query.
            var rewrittenQuery = martQuery with
            {
                Metadata = martQuery.Metadata with
                {
                    Materialization = DbtModelMaterialization.DynamicTable
                },
                SqlQueryAst = decoratedAst
            };
            rewritten.Add((rewrittenQuery, transformationContext));
        }

        return rewritten;
    }

    /// <summary>
    /// Replaces the output name variable on query-route models with their consolidated model names.
    /// </summary>
    private static ITranslationResult[] ResolveOverrideModelNames(
        ITranslationResult[] results,
        SsisSpecificDbtGenerationContext context)
    {
        // Only IntermediateQueryForDbt entries with a non-null OverrideName change; the array is
        // modified in place and the same instance is returned.
        for (var i = 0; i < results.Length; i++)
        {
            if (results[i] is IntermediateQueryForDbt intermediateQuery &&
                intermediateQuery.OverrideName is string originalName)
            {
                results[i] = intermediateQuery with
                {
                    OverrideName = context.ResolveConsolidatedModelName(
                        intermediateQuery.Transformation,
                        originalName,
                        ReferencedModelKind.Intermediate)
                };
            }
        }

        return results;
    }

    /// <summary>
    /// Returns null if there is no parent container, its for-each-file options can't be read, there
    /// isn't exactly one bound flat-file land stage, or the container ref id is blank. For example,
    /// two bound flat-file sources in one flow give null.
    /// </summary>
    private static ForEachFileDbtBinding? GetForEachFileBinding(DataFlowProcessingContext context)
    {
        var parent = context.ParentForEachFileContainer;
        if (parent is null ||
            !FlatFileDirectCopyPlan.TryGetForEachFileOptions(
                parent,
                out var folderExpr,
                out _,
                out var isRecursive,
                out var retrieveMode,
                out var fileSpec))
        {
            return null;
        }

        // Collects the flat-file sources in this flow's DAG that have a bound land stage.
        var landStages = context.TransformationDag.Nodes
            .Select(node => node.Element)
            .OfType<FlatFileSourceTransformation>()
            .Where(SsisFlatFileStageRead.HasBoundLandStage)
            .ToList();

        var containerRefId = parent.RefId.Value.AsString();
        if (landStages.Count != 1 || string.IsNullOrWhiteSpace(containerRefId))
        {
            return null;
        }

        var landStage = landStages[0];
        // The stage path combines the land stage's connection details with the container's folder
        // expression.
        var stagePath = FlatFileStageHelper.BuildSsisBoundForEachLandStagePath(
            landStage.LandPackageName,
            landStage.ConnectionManagerName,
            landStage.IsProjectLevelConnection,
            landStage.ConnectionManagerDtsId,
            landStage.ProjectScope,
            folderExpr);

        return new ForEachFileDbtBinding(retrieveMode, fileSpec, isRecursive, containerRefId, stagePath);
    }

    /// <summary>
    /// Creates the dbt model for a generated query and registers it in the elements report.
    /// </summary>
    private static IDbtModel CreateDbtModel(
        ISqlQueryForDbt generatedQuery,
        SsisSpecificDbtGenerationContext conversionContext)
    {
        var targetModel = DbtModelFactory.CreateModel(generatedQuery, conversionContext);

        // The name used in the elements report comes from the query itself and may differ from the
        // model name.
        var outputName = generatedQuery.GetOutputNameForElementsReport();
        RegisterMappingForGeneratedModel(
            generatedQuery.Transformation,
            conversionContext,
            targetModel,
            outputName);

        return targetModel;
    }

    /// <summary>
    /// Returns an equivalent of <paramref name="results"/> with the EWI 0909 comment injected
    /// into the SqlNodeAST of each <see cref="IntermediateQueryForDbt"/> or <see cref="MartQueryForDbt"/>.
    /// All other result types are passed through unchanged.
    /// </summary>
    private static ITranslationResult[] AddErrorOutputEwiCommentToResults(
        ITranslationResult[] results,
        SsisSpecificDbtGenerationContext conversionContext)
    {
        // Adds the issue only as a comment on the given AST node.
        Zenletia.Common.AST.ICompound Decorate(Zenletia.Common.AST.ICompound ast)
            => conversionContext.AddIssueCommentOnlyToElement(ast, Miberia.Snow.Issues.IssueName.UnknownSourceRowDispositionCountersMightBeMissing);

        for (var i = 0; i < results.Length; i++)
        {
            // Only intermediate and mart queries are rewritten, each by a record copy with the
            // decorated AST.
            results[i] = results[i] switch
            {
                IntermediateQueryForDbt iq => iq with { SqlQueryAst = Decorate(iq.SqlQueryAst) },
                MartQueryForDbt mq => mq with { SqlQueryAst = Decorate(mq.SqlQueryAst) },
                _ => results[i]
            };
        }

        return results;
    }

    private static void RegisterMappingForGeneratedModel(
        Transformation transformation,
        IEtlIrToDbtContext ctx,
        IDbtModel intermediateModel,
        string? outputName = null)
    {
        // Falls back from the explicit output name to the default output name, then to the
        // transformation name.
        var elementName = outputName ?? transformation.DefaultOutputName ?? transformation.Name;

        var modelDirectory = string.Join("/", intermediateModel.GetModelPathParts());
        var relativePath = ctx.RelativeOutputPathForDbtProject;
        var fileName = $"{intermediateModel.Name}.sql";
        // For example, relative path "proj", model path parts ["intermediate","x"] and model name
        // "m" give "proj/models/intermediate/x/m.sql".
        var filePath = string.Join("/",
            [relativePath, "models", modelDirectory, fileName]
        );

        var entry = new Dictionary<string, object?>
        {
            [elementName] = new Dictionary<string, string?>
            {
                ["kind"] = "dbt_model",
                ["fileName"] = filePath
            }
        };

        // The entry is attached to the transformation's Id under "targetElements" and maps the
        // element name to the model file path.
        ctx.AssessmentReportsServiceForContainer.RegisterAdditionalInfo(transformation.Id, "targetElements", entry);
    }

    /// <summary>
    /// Gets dbt default artifacts - the schema name macro and the control variable macros.
    /// </summary>
    private static IEnumerable<IDbtArtifact> GetDefaultArtifacts()
    {
        // Returns three artifacts: the schema-name macro, a row-count macro that builds a COUNT(*)
        // query for a relation, and the control-variable macro it calls. That last macro writes
        // the value into public.control_variables, matching on variable name and scope.
        return
        [
            DbtExplicitLocationMacros.CreateGenerateSchemaName(),
            new DbtMacro("m_update_row_count_variable",
                ["variable_name", "target_relation", "variable_scope"],
"""
  {# Step 1: Construct the specific SQL string for counting rows. #}
  {% set count_sql = "SELECT COUNT(*) FROM " ~ target_relation %}
  {{ log("m_update_row_count_variable started. Received value: " ~ count_sql, info=True) }}

  {# Step 2: Call m_update_control_variable with the COUNT query. #}
  {{ m_update_control_variable(variable_name, count_sql, variable_scope) }}
"""),
            new DbtMacro("m_update_control_variable",
                ["variable_name", "new_value_sql", "variable_scope"], """
  UPDATE public.control_variables
  SET
    variable_value = ({{new_value_sql}}),
    last_updated_at = CURRENT_TIMESTAMP()
  WHERE
    variable_name = '{{ variable_name }}'
    AND variable_scope = '{{ variable_scope }}';
""")
        ];
    }

}
