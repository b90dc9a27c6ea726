using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Knows how to assemble a set of <see cref="Transformation"/>s into a Snowflake query, using
/// SnowConvert's <see cref="ISqlStatement"/> AST as the intermediate representation.
/// The compositor depends on a <see cref="IEtlIrToSnowflakeContext"/> so it can reason about variables, mappings
/// and other ETL metadata (source/target tables, transformation roles, etc.) while building the query.
/// </summary>
public interface IInfPcScriptingCompositor
{
    /// <summary>
    /// Validates the topology of the given transformations.
    /// </summary>
    void ValidateTopology(
        IReadOnlyList<Transformation> transformations,
        IEtlIrToSnowflakeContext context);

    /// <summary>
    /// Builds a single SQL statement (as <see cref="ISqlStatement"/>) out of a set of transformations.
    /// The returned tuple carries the statement plus the orchestration units produced for it.
    /// </summary>
    (
        ISqlStatement Statement,
        IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> OrchestrationUnits
    ) Compose(
        IReadOnlyList<Transformation> transformations,
        IEtlIrToSnowflakeContext context);

    /// <summary>
    /// Translates a single transformation.
    /// </summary>
    SnowflakeTranslationResult Translate(
        Transformation transformation,
        IEtlIrToSnowflakeContext context);

    /// <summary>
    /// Builds the CTE over the source data and the prepend columns for an EXPRESSION
    /// transformation.
    /// </summary>
    SqlCommonTableExpression BuildExpressionCteOverSourceData(
        ExpressionTransformation expression,
        IInfPcEtlIrToSnowflakeContext context,
        SqlCommonTableExpression sourceDataCte,
        IReadOnlyList<string> prependColumns,
        string cteName
    );
}
