using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Evaluates a predicate into a TestbedPredicateNode over columns of a miningObject; false when a column cannot be resolved to this miningObject (the miner skips the predicate block).
/// </summary>
public interface ICardinalityGate
{
    /// <summary>
    /// Builds the predicate node by combining the individually bindable leaves -- comparisons, BETWEEN, IN, null tests, and LIKE -- and classifies bind-time function invocations as IMMUTABLE/STABLE by name and signature, resolving a CAST on a column to the column's value class before pruning against the column's derived values. Some cases outright reject the miningObject as having no testbed instance, such as symbolic predicates that have unique constraints. Returns false when no bindable element survives (nothing to prune with), naming the surviving columns.
    /// </summary>
    /// <param name="predicate">The filter predicate (search condition or SELECT WHERE).</param>
    /// <param name="record">The miningObject the predicate applies to.</param>
    /// <param name="ctx">Assessment context for symbol and dependency resolution.</param>
    /// <param name="node">The combined predicate node.</param>
    /// <param name="columns">Columns with at least one native literal -- the targets of individual and combined pass rules.</param>
    /// <returns>True when the predicate is bindable.</returns>
    bool TryBuild(SqlExpr predicate, MiningObjectRecord record, PreConversionAssessmentContext ctx, out PredicateNode node, out IReadOnlyList<ResolvedColumnRef> columns);
}
