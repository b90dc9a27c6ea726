/*
 * Turns one mapping or executable's translation results into a DBT-artifact DAG and shrinks it
 * with a ChainConsolidator. It then pairs each surviving SQL or macro artifact with the caller's
 * context, matched on the IR transformation id. Graphviz output is written before and after
 * consolidation when requested. Any exception makes it return the caller's input lists unchanged.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Services.Graphviz;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Shrinker;

/// <summary>
/// Internal orchestration of the DBT artifact DAG pipeline: DAG construction, chain consolidation,
/// optional visualization, and re-mapping of shrunk artifacts back onto the caller's contexts.
/// </summary>
internal static class DbtArtifactShrinkPipeline
{
    /// <summary>
    /// Runs the full shrink pipeline for a single mapping or executable.
    /// On any internal exception, logs a warning and returns the original artifacts so the caller's output is preserved.
    /// </summary>
    public static (
        List<(ISqlQueryForDbt SqlArtifact, TContext Context)> SqlQueriesWithCtx,
        List<(MacroCallForDbt MacroArtifact, TContext Context)> MacroCallsWithCtx)
    Run<TContext>(
        ILogger logger,
        IDbtArtifactDagBuilder artifactDagBuilder,
        List<ITranslationResult> allTranslationResults,
        DagPipeline<Transformation> transformationDag,
        IEtlIrToDbtContext lastCtx,
        List<(ISqlQueryForDbt, TContext)> sqlQueriesWithCtx,
        List<(MacroCallForDbt, TContext)> macroCallsWithCtx,
        string outputPath,
        string artifactName,
        bool saveEtlDotDag)
    {
        try
        {
            // Every node built here keeps its SourceIr transformation, and that id is the only
            // link back to the caller's contexts in the re-mapping below.
            var dbtArtifactPipeline = artifactDagBuilder.Build(allTranslationResults, transformationDag, lastCtx);

            if (saveEtlDotDag)
            {
                var graphvizPath = Path.Combine(outputPath, "graphviz");
                GraphvizHelper.SaveDagVisualization(dbtArtifactPipeline, graphvizPath, $"{artifactName}_dbtartifact");
            }

            // SourceDataCteHandler is the only CTE handler the consolidator receives here.
            var otherHandlers = new ICteTransformationHandler[]
            {
                new SourceDataCteHandler()
            };
            var consolidator = new ChainConsolidator(otherHandlers, logger);
            // The re-mapping below reads dbtArtifactPipeline.Nodes after this call, so whatever
            // nodes the consolidator leaves are exactly what gets returned.
            consolidator.ConsolidateChains(dbtArtifactPipeline);

            // Re-map shrunk artifacts back to caller's per-element contexts.
            var sqlCtxByIrId = sqlQueriesWithCtx
                .Where(pair => pair.Item1.Transformation != null)
                .GroupBy(pair => pair.Item1.Transformation!.Id)
                .ToDictionary(g => g.Key, g => g.First().Item2);

            // Grouping before ToDictionary keeps duplicate transformation ids from throwing; when
            // several entries share an id, only the first entry's context is kept.
            var macroCtxByIrId = macroCallsWithCtx
                .Where(pair => pair.Item1.Transformation != null)
                .GroupBy(pair => pair.Item1.Transformation!.Id)
                .ToDictionary(g => g.Key, g => g.First().Item2);

            // Nodes whose IR id has no SQL context are dropped. Two nodes from one transformation,
            // such as two split outputs, both get that transformation's single context.
            var shrunkSqlList = dbtArtifactPipeline.Nodes
                .Where(n => n.Element.Query is ISqlQueryForDbt && sqlCtxByIrId.ContainsKey(n.Element.SourceIr.Id))
                .Select(n => (SqlArtifact: (ISqlQueryForDbt)n.Element.Query, Context: sqlCtxByIrId[n.Element.SourceIr.Id]))
                .ToList();

            var shrunkMacroList = dbtArtifactPipeline.Nodes
                .Where(n => n.Element.Query is MacroCallForDbt && macroCtxByIrId.ContainsKey(n.Element.SourceIr.Id))
                .Select(n => (MacroArtifact: (MacroCallForDbt)n.Element.Query, Context: macroCtxByIrId[n.Element.SourceIr.Id]))
                .ToList();

            // This second picture uses the "_shrunk" suffix so it sits beside the
            // pre-consolidation picture instead of overwriting it.
            if (saveEtlDotDag)
            {
                var graphvizPath = Path.Combine(outputPath, "graphviz");
                DbtArtifactGraphvizHelper.SaveDagVisualization(dbtArtifactPipeline, graphvizPath, $"{artifactName}_dbtartifact_shrunk");
            }

            return (shrunkSqlList, shrunkMacroList);
        }
        catch (Exception ex)
        {
            logger.LogWarning(
                ex,
                "Failed to shrink DBT artifacts for mapping or executable {MappingOrExecutableName}: {ExceptionType}: {ExceptionMessage}; returning the original artifacts.",
                artifactName,
                ex.GetType().Name,
                ex.Message);
            // The caller gets its own lists back, so a failed shrink still produces the unshrunk
            // models.
            return (sqlQueriesWithCtx, macroCallsWithCtx);
        }
    }
}
