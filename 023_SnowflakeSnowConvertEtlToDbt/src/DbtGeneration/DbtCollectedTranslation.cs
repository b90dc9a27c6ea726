using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// The product of the pre-shrinker half of
/// <see cref="DbtCompilationPipeline.Collect"/>: the SQL queries/macro
/// calls (paired with their per-transformation context) plus the
/// cross-cutting artifacts that are appended unchanged downstream.
/// </summary>
public sealed class DbtCollectedTranslation<TContext>(
    List<(ISqlQueryForDbt Query, TContext Ctx)> sqlQueriesWithCtx,
    List<(MacroCallForDbt Call, TContext Ctx)> macroCallsWithCtx,
    List<IDbtArtifact> otherArtifacts,
    List<string> fileFormatScripts,
    List<EtlVariableDefinition> syntheticVariables,
    List<ITranslationResult> allTranslationResults,
    TContext? lastCtx)
    where TContext : class, IEtlIrToDbtContext
{
    /// <summary>SQL queries paired with their per-transformation context, in translation order.</summary>
    public List<(ISqlQueryForDbt Query, TContext Ctx)> SqlQueriesWithCtx { get; } = sqlQueriesWithCtx;

    /// <summary>Macro call intermediates paired with their per-transformation context.</summary>
    public List<(MacroCallForDbt Call, TContext Ctx)> MacroCallsWithCtx { get; } = macroCallsWithCtx;

    /// <summary>Non-query, non-macro-call artifacts (control flow, ...) in translation order — appended unchanged downstream.</summary>
    public List<IDbtArtifact> OtherArtifacts { get; } = otherArtifacts;

    /// <summary>File format DDL scripts collected across the transformations.</summary>
    public List<string> FileFormatScripts { get; } = fileFormatScripts;

    /// <summary>Synthetic variables collected across the transformations.</summary>
    public List<EtlVariableDefinition> SyntheticVariables { get; } = syntheticVariables;

    /// <summary>
    /// The SQL query and macro call results in translation order — basis for
    /// the shrinker's artifact DAG.
    /// </summary>
    public List<ITranslationResult> AllTranslationResults { get; } = allTranslationResults;

    /// <summary>The last collected context, or <c>null</c> if nothing translated. Only needed for shrinker DAG construction.</summary>
    public TContext? LastCtx { get; } = lastCtx;
}
