/*
 * Turns a comparison between an aggregate scalar subquery and an integer literal into a
 * cardinality predicate node. TryBuild rejects operators that don't normalize, then tries the
 * subquery on the left and the literal on the right, then the reverse. TryAggregateSubquery pulls
 * the aggregate from the first selected column. TryBuildOverSource resolves the single FROM table
 * through the symbol resolver. It maps that table onto a recorded temp table's base table and
 * filter, or else uses the table itself with no filter.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// An aggregate (<c>COUNT</c>/<c>SUM</c>/<c>AVG</c>/<c>MIN</c>/<c>MAX</c>)
/// scalar subquery over a persisted source, compared against a constant
/// (<c>(SELECT COUNT(*) FROM T WHERE …) &gt; 10</c>): the cardinality signal
/// with NO selected column — the one a harness nothing-but-cardinality subject
/// surfaces. Sources the subject-carried TEMP-as-COUNT-source assertion
/// confirms resolve back onto the materializing query; any other persisted
/// source materializes trivially (its gate declared the dependency), so its
/// dimension qualification is sound.
/// </summary>
[Export(typeof(ICardinalityGate))]
public class AggregateSubqueryCardinalityGate : ICardinalityGate
{
    public bool TryBuild(
        SqlExpr predicate,
        MiningObjectRecord record,
        PreConversionAssessmentContext ctx,
        out PredicateNode node,
        out IReadOnlyList<ResolvedColumnRef> columns)
    {
        // Outputs are set before any early return, so a false result always carries a null node
        // and an empty column list.
        node = null;
        columns = Array.Empty<ResolvedColumnRef>();

        if (predicate?.GetExpr() is not SqlComparisonOperation comparison)
        {
            return false;
        }

        var op = CardinalityComparison.Normalize(comparison.Operator);
        if (op == null)
        {
            return false;
        }

        // Subquery on the left, as in (SELECT COUNT(*) FROM T) > 10, keeps the operator as
        // written.
        if (TryAggregateSubquery(comparison.Left, out var aggregate, out var body) &&
            CardinalityComparison.TryOperand(comparison.Right, out var operand))
        {
            return TryBuildOverSource(
                aggregate, op, operand, body, record, ctx, out node, out columns);
        }

        // Constant on the left, as in 10 < (SELECT COUNT(*) FROM T), flips "<" to ">" so the node
        // still reads aggregate > 10; "=" and "<>" pass through Flip unchanged.
        if (TryAggregateSubquery(comparison.Right, out aggregate, out body) &&
            CardinalityComparison.TryOperand(comparison.Left, out operand))
        {
            return TryBuildOverSource(
                aggregate, CardinalityComparison.Flip(op), operand, body,
                record, ctx, out node, out columns);
        }

        return false;
    }

    private static bool TryAggregateSubquery(SqlExpr operand, out string aggregate, out SqlSelectBody body)
    {
        aggregate = null;
        body = null;

        // Only the first selected column is examined for the aggregate; any further columns are
        // ignored.
        if (operand.GetExpr() is SqlSubQuery { QueryExpression: SqlSelect select } &&
            CardinalityFilterBuilder.TryResolveAggregate(
                select.SelectBody.Columns.FirstOrDefault(), out aggregate))
        {
            body = select.SelectBody;
            return true;
        }

        return false;
    }

    private static bool TryBuildOverSource(
        string aggregate,
        string op,
        long operand,
        SqlSelectBody body,
        MiningObjectRecord record,
        PreConversionAssessmentContext ctx,
        out PredicateNode node,
        out IReadOnlyList<ResolvedColumnRef> columns)
    {
        node = null;
        columns = Array.Empty<ResolvedColumnRef>();

        // A FROM clause that doesn't expose a single table reference, or no FROM clause at all,
        // misses.
        if (body.FromClause?.SingleTableSource is not ISqlSingleTableReference reference)
        {
            return false;
        }

        var baseName = reference.GetBaseTableName();
        // The base name must resolve to a DDL symbol; an unknown source misses.
        var symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(baseName, false);
        if (symbol == null)
        {
            return false;
        }

        var tableName = MiningResolution.GetQualifiedName(symbol);
        if (string.IsNullOrEmpty(tableName))
        {
            return false;
        }

        // A temp table the record tracks is matched by qualified name, ignoring case.
        var temp = record.TempDefiningQueries.FirstOrDefault(
            temp => string.Equals(temp.TempTable, tableName, StringComparison.OrdinalIgnoreCase));
        if (temp != null)
        {
            // The subquery's own filter cannot be combined with the defining filter here.
            if (body.WhereClause?.Condition != null)
            {
                return false;
            }

            // The count runs over the temp table's base table with its defining filter, and the
            // columns reported are that filter's columns.
            node = PredicateNode.Cardinality(
                temp.BaseTable, aggregate, op, operand, temp.Filter);
            columns = temp.FilterColumns;
            return true;
        }

        // A temporary table with no recorded defining query misses rather than being counted as if
        // it were persisted.
        if (ctx.SymbolResolver.IsTemporaryTable(baseName.GetName(NameFormat.Simple)))
        {
            return false;
        }

        // A persisted source with its own WHERE misses, since the node built below carries no
        // filter.
        if (body.WhereClause?.Condition != null)
        {
            return false;
        }

        node = PredicateNode.Cardinality(tableName, aggregate, op, operand, filter: null);
        columns = Array.Empty<ResolvedColumnRef>();
        return true;
    }
}
