using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Aggregator transformations without GROUP BY keys run as scalar SELECT queries. Output
/// columns are evaluated scalar expressions rather than rows or aggregates from a
/// group relation.
/// </summary>
public abstract class AggregatorNoGroupByTranslatorBase : BaseGenericTransformationTranslator<AggregatorNoGroupByTransformation>
{
    /// <summary>
    /// Aggregate functions whose result does not depend on the order of the input rows.
    /// </summary>
    private const string OrderIndependentAggregates = "AVG|COUNT|MAX|MEDIAN|MIN|PERCENTILE|STDDEV|SUM|VARIANCE";

    /// <summary>
    /// An aggregator with no GROUP BY that has no non-local expression output does not compute
    /// an aggregate: it only passes columns through and behaves like a DISTINCT.
    /// </summary>
    internal static bool IsDistinctEmulation(AggregatorNoGroupByTransformation aggTransformation)
        => !aggTransformation.OutputColumns.Any(col => col is ColumnExpression { IsLocal: false });

    /// <summary>
    /// Builds HAVING COUNT(*) > 0, so that an aggregate without GROUP BY over an empty
    /// input yields no row.
    /// </summary>
    public static SqlHavingClause CreateNonEmptyInputGuard()
        => Sql.HavingClause(Zenletia.Common.AST.Sequence.Create<SqlExpr, SqlComma>(
            Sql.Gt(
                Sql.FunctionExpr(
                    Sql.SingleNameExpr("COUNT"),
                    Sql.ArgumentList(
                        Sql.Argument(Sql.SingleNameExpr("*")))),
                Sql.LiteralExpr(Sql.Literal(0)))));

    /// <summary>
    /// Names of the non-expression output columns to pass through. A column read outside
    /// aggregate calls is always kept. A column with an outgoing connector is kept unless it
    /// is a constant passthrough and no input-only or local port is read outside aggregate
    /// calls. A distinct emulation passes no column through.
    /// </summary>
    internal static List<string> GetPassthroughColumnNames(
        AggregatorNoGroupByTransformation aggTransformation,
        System.Func<Column, bool> hasOutgoingConnector,
        bool rowOrderProven)
    {
        // With no computed expression the step behaves as a DISTINCT, so passing columns through
        // would add nothing.
        if (IsDistinctEmulation(aggTransformation))
        {
            return new List<string>();
        }

        var readsOutsideAggregates = ReadsOutsideAggregates(aggTransformation, rowOrderProven);
        var readsPortOutsideAggregates = ReadsInputOnlyOrLocalPortOutsideAggregates(
            aggTransformation, readsOutsideAggregates);

        // Expression columns are never passed through; a constant passthrough with a connector is
        // dropped only when no input-only or local port is read per row.
        return aggTransformation.OutputColumns
            .Where(col => col is not ColumnExpression
                && (readsOutsideAggregates.Contains(col.Name)
                    || (hasOutgoingConnector(col)
                        && (readsPortOutsideAggregates
                            || !aggTransformation.ConstantPassthroughColumnNames.Contains(col.Name)))))
            .Select(col => col.Name)
            .ToList();
    }

    /// <summary>
    /// Whether an input port that is not passed through, or a local output port, is
    /// referenced outside aggregate calls in the output expressions.
    /// </summary>
    internal static bool ReadsInputOnlyOrLocalPortOutsideAggregates(
        AggregatorNoGroupByTransformation aggTransformation,
        bool rowOrderProven)
        => ReadsInputOnlyOrLocalPortOutsideAggregates(
            aggTransformation, ReadsOutsideAggregates(aggTransformation, rowOrderProven));

    private static bool ReadsInputOnlyOrLocalPortOutsideAggregates(
        AggregatorNoGroupByTransformation aggTransformation,
        HashSet<string> readsOutsideAggregates)
    {
        // Case-insensitive, as port names are compared ignoring case everywhere here.
        var passthroughNames = aggTransformation.OutputColumns
            .Where(col => col is not ColumnExpression)
            .Select(col => col.Name)
            .ToHashSet(System.StringComparer.OrdinalIgnoreCase);

        // Input ports that are also passthrough outputs are excluded; only input-only ports and
        // local expression ports count.
        return aggTransformation.InputColumns
            .Where(port => !passthroughNames.Contains(port.Name))
            .Concat(aggTransformation.OutputColumns
                .Where(col => col is ColumnExpression { IsLocal: true }))
            .Any(port => readsOutsideAggregates.Contains(port.Name));
    }

    private static HashSet<string> ReadsOutsideAggregates(AggregatorNoGroupByTransformation aggTransformation, bool rowOrderProven)
    {
        // FIRST and LAST depend on row order, so without proven order their arguments count as
        // reads outside aggregates and keep those columns.
        var aggregateCall = rowOrderProven ? AnyAggregateCall : OrderIndependentAggregateCall;
        // Literals and comments are blanked first so words inside them never count as reads, then
        // aggregate calls are blanked; whatever identifier remains is read per row.
        return aggTransformation.OutputColumns
            .OfType<ColumnExpression>()
            .SelectMany(col => Identifier.Matches(
                aggregateCall
                    .Replace(LiteralOrComment.Replace(col.Expression, " "), " ")))
            .Select(match => match.Value)
            .ToHashSet(System.StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Matches a whole call: the balancing group "depth" pushes on each "(" and pops on each ")",
    /// and the final conditional fails while any push is left, so nested calls such as SUM(ABS(x))
    /// are removed in one match.
    /// </summary>
    private static Regex AggregateCallOf(string aggregateNames) => new(
        $@"\b(?:{aggregateNames})\s*\((?>[^()]+|\((?<depth>)|\)(?<-depth>))*(?(depth)(?!))\)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    private static readonly Regex OrderIndependentAggregateCall = AggregateCallOf(OrderIndependentAggregates);

    // FIRST and LAST count as aggregates only when the row order is proven.
    private static readonly Regex AnyAggregateCall = AggregateCallOf(OrderIndependentAggregates + "|FIRST|LAST");

    /// <summary>
    /// Quoted strings are removed before comments, so "--" inside a literal does not cut the rest
    /// of the expression.
    /// </summary>
    private static readonly Regex LiteralOrComment = new(@"'[^']*'|--[^\r\n]*|//[^\r\n]*", RegexOptions.Compiled);

    /// <summary>
    /// Keywords and numbers also match; they only matter if a column has the same name, compared
    /// ignoring case.
    /// </summary>
    private static readonly Regex Identifier = new(@"[\w$#@]+", RegexOptions.Compiled);
}
