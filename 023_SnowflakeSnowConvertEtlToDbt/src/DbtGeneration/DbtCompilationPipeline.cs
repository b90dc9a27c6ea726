using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Orchestrator for the ETL-IR → dbt translation part of
/// compilation: the per-transformation translate loop, optional artifact
/// shrinking, multi-target dedup, and artifact assembly.
///
/// Consumer-specific behaviour enters through explicit parameters — the injected
/// <see cref="IEtlIrToDbtTranslator"/>, the transformation DAG,
/// delegates (context factory, result mapper, model factory, finalizer), and the
/// <see cref="IDbtArtifactDagBuilder"/>.
/// </summary>
public sealed class DbtCompilationPipeline
{
    private readonly IEtlIrToDbtTranslator _translator;
    private readonly ILogger _logger;
    private readonly IDbtArtifactDagBuilder? _artifactDagBuilder;
    private readonly bool _saveEtlDotDag;

    /// <summary>
    /// Creates the pipeline. <paramref name="translator"/> and
    /// <paramref name="logger"/> are required and fail fast on null;
    /// <paramref name="artifactDagBuilder"/> is required only when a compile
    /// call enables the shrinker (checked then, when the shrinker actually
    /// runs).
    /// </summary>
    public DbtCompilationPipeline(
        IEtlIrToDbtTranslator translator,
        ILogger logger,
        IDbtArtifactDagBuilder? artifactDagBuilder = null,
        bool saveEtlDotDag = false)
    {
        ArgumentNullException.ThrowIfNull(translator);
        ArgumentNullException.ThrowIfNull(logger);

        _translator = translator;
        _logger = logger;
        _artifactDagBuilder = artifactDagBuilder;
        _saveEtlDotDag = saveEtlDotDag;
    }

    /// <summary>
    /// Pre-shrinker half of the flow: walks the transformations in
    /// topological order, creates/maps/translates their contexts, and
    /// buckets the produced artifacts into typed/untyped collections.
    /// </summary>
    public DbtCollectedTranslation<TContext> Collect<TContext>(
        IEnumerable<Transformation> topologicalOrder,
        Func<Transformation, TContext> createContext,
        Func<Transformation, ITranslationResult[], TContext, ITranslationResult[]>? mapResults = null)
        where TContext : class, IEtlIrToDbtContext
    {
        // Both the order and the context factory are mandatory; mapResults may be null, in which
        // case translator output is used as returned.
        ArgumentNullException.ThrowIfNull(topologicalOrder);
        ArgumentNullException.ThrowIfNull(createContext);

        var sqlQueriesWithCtx = new List<(ISqlQueryForDbt Query, TContext Ctx)>();
        var macroCallsWithCtx = new List<(MacroCallForDbt Call, TContext Ctx)>();
        var otherArtifacts = new List<IDbtArtifact>();
        var fileFormatScripts = new List<string>();
        var syntheticVariables = new List<EtlVariableDefinition>();
        var allTranslationResults = new List<ITranslationResult>();
        TContext? lastCtx = null;

        // The caller must supply dependency order; the collected lists keep this order and the
        // shrinker DAG is built on it.
        foreach (var transformation in topologicalOrder)
        {
            _logger.LogInformation("Processing transformation: {TransformationName}", transformation.Name);

            var context = createContext(transformation);
            // Overwritten every iteration, so it ends as the context of the final transformation,
            // or null when the order is empty.
            lastCtx = context;

            var results = _translator.Translate(transformation, context);

            if (mapResults != null)
            {
                results = mapResults(transformation, results, context);
            }

            // Separate the outputs: the SQL produces a dbt model each, the macro calls produce an
            // intermediate table, and the rest (control flow, ...) is collected raw.
            foreach (var query in results.OfType<ISqlQueryForDbt>())
            {
                // Store the query alongside the context so we can build the matching dbt model later.
                sqlQueriesWithCtx.Add((query, context));
                // Only queries and macro calls feed the shrinker's DAG; other artifacts never
                // reach it.
                allTranslationResults.Add(query);
            }

            foreach (var macroCall in results.OfType<MacroCallForDbt>())
            {
                macroCallsWithCtx.Add((macroCall, context));
                allTranslationResults.Add(macroCall);
            }

            // A result that is both a query and an artifact lands only in the query list, so no
            // artifact is emitted twice.
            otherArtifacts.AddRange(results.OfType<IDbtArtifact>()
                .Where(a => a is not ISqlQueryForDbt and not MacroCallForDbt));

            // File format scripts and synthetic variables are gathered by their own types,
            // independent of the artifact split above.
            foreach (var script in results.OfType<FileFormatScriptResult>())
            {
                fileFormatScripts.Add(script.ScriptContent);
            }

            foreach (var synthVar in results.OfType<SyntheticVariableResult>())
            {
                syntheticVariables.Add(synthVar.VariableDefinition);
            }
        }

        return new DbtCollectedTranslation<TContext>(
            sqlQueriesWithCtx,
            macroCallsWithCtx,
            otherArtifacts,
            fileFormatScripts,
            syntheticVariables,
            allTranslationResults,
            lastCtx);
    }

    /// <summary>
    /// Post-collect half of the flow: optional artifact shrinking,
    /// multi-target dedup, the finalize hook, and final
    /// artifact assembly into a <see cref="DbtCompilationResult"/>.
    /// </summary>
    /// <param name="createModel">Query-to-dbt-model factory; defaults to <see cref="DbtModelFactory.CreateModel"/> when null.</param>
    /// <param name="finalizeQueries">
    /// Runs after dedup and before the queries→models conversion.
    /// </param>
    public DbtCompilationResult ShrinkDedupAndRender<TContext>(
        DbtCollectedTranslation<TContext> collected,
        bool shrinkerEnabled,
        DagPipeline<Transformation> transformationDag,
        string outputPath,
        string pipelineName,
        Func<ISqlQueryForDbt, TContext, IDbtArtifact>? createModel = null,
        Func<IReadOnlyList<(ISqlQueryForDbt Query, TContext Ctx)>, IReadOnlyList<(MacroCallForDbt Call, TContext Ctx)>, IReadOnlyList<(ISqlQueryForDbt Query, TContext Ctx)>>? finalizeQueries = null)
        where TContext : class, IEtlIrToDbtContext
    {
        ArgumentNullException.ThrowIfNull(collected);

        var sqlQueriesWithCtx = collected.SqlQueriesWithCtx;
        var macroCallsWithCtx = collected.MacroCallsWithCtx;
        var shrinkerRan = false;

        // With nothing translated there is no context for DAG construction, so the shrinker is
        // skipped even when enabled and shrinkerRan stays false.
        if (shrinkerEnabled && collected.AllTranslationResults.Count > 0 && collected.LastCtx != null)
        {
            // The builder is optional at construction, so its absence only fails here, when
            // shrinking actually runs.
            if (_artifactDagBuilder == null)
            {
                throw new InvalidOperationException(
                    $"Shrinker is enabled but no {nameof(IDbtArtifactDagBuilder)} was supplied.");
            }

            (sqlQueriesWithCtx, macroCallsWithCtx) = DbtArtifactShrinkPipeline.Run(
                _logger,
                _artifactDagBuilder,
                collected.AllTranslationResults,
                transformationDag,
                collected.LastCtx,
                sqlQueriesWithCtx,
                macroCallsWithCtx,
                outputPath,
                pipelineName,
                _saveEtlDotDag);
            shrinkerRan = true;
        }

        // Dedup runs whether or not the shrinker ran, so repeated mart names are always collapsed
        // to the last one.
        sqlQueriesWithCtx = MultiTargetMartArtifactDeduplicator.KeepLastMartPerName(sqlQueriesWithCtx, _logger);

        if (finalizeQueries != null)
        {
            // The hook sees the deduplicated queries plus the (possibly shrunk) macro calls, and
            // its result replaces the query list entirely.
            sqlQueriesWithCtx = finalizeQueries(sqlQueriesWithCtx, macroCallsWithCtx).ToList();
        }

        var artifacts = new List<IDbtArtifact>();
        var stageModels = new List<DbtStageModel>();

        // Without a caller factory every query goes through DbtModelFactory with its own context.
        var modelFactory = createModel ?? ((query, ctx) => DbtModelFactory.CreateModel(query, ctx));

        // Convert queries into dbt models.
        foreach (var (query, ctx) in sqlQueriesWithCtx)
        {
            var model = modelFactory(query, ctx);
            artifacts.Add(model);
            AddStageModel(stageModels, query.Transformation, model);
        }

        foreach (var (call, ctx) in macroCallsWithCtx)
        {
            var model = MacroCallModelFactory.CreateModel(call, ctx);
            artifacts.Add(model);
            AddStageModel(stageModels, call.Transformation, model);
        }

        artifacts.AddRange(collected.OtherArtifacts);

        return new DbtCompilationResult(
            artifacts,
            collected.FileFormatScripts,
            collected.SyntheticVariables,
            shrinkerRan,
            stageModels);
    }

    /// <summary>
    /// Links a stage to its model name; results with no transformation or artifacts that are not
    /// models are skipped, so StageModels may hold fewer entries than models.
    /// </summary>
    private static void AddStageModel(List<DbtStageModel> stageModels, Transformation? transformation, IDbtArtifact artifact)
    {
        if (transformation is null)
        {
            return;
        }

        if (artifact is not IDbtModel model)
        {
            return;
        }

        stageModels.Add(new DbtStageModel(transformation.Id, model.Name));
    }
}
