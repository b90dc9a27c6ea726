using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Turns a T-SQL <c>TOP</c> or <c>ORDER BY ... OFFSET/FETCH</c> row limit into a Snowflake
/// <c>QUALIFY</c> predicate over a ranking window function, for row limits that cannot stay
/// in a row limit clause.
/// </summary>
internal static class TSqlRowLimitQualifyBuilder
{
    /// <summary>
    /// Text of a descending <c>SqlAscDescDirection</c>.
    /// </summary>
    private const string DescKeyword = "DESC";

    private static readonly Miberia.AnsiSql.AST.SqlEmit Sql = Miberia.AnsiSql.AST.SqlEmit.Instance;

    /// <summary>
    /// <see langword="true"/> when the row count is a literal, a variable or a binding, which
    /// Snowflake accepts in a row limit clause.
    /// </summary>
    internal static bool IsSnowflakeRowCount(Miberia.AnsiSql.AST.SqlExpr rowCount)
    {
        // Only these three shapes pass; any computed count (an arithmetic expression, a subquery,
        // a function call) goes through a QUALIFY instead.
        return rowCount is Miberia.AnsiSql.AST.SqlLiteralExpr
            or Miberia.Transact.Sql.Ast.TSqlAtNameExpr
            or Miberia.AnsiSql.AST.ISqlBinding;
    }

    /// <summary>
    /// <see langword="true"/> when the fetch clause carries a quantity.
    /// </summary>
    internal static bool IsConvertibleFetchForm(Miberia.AnsiSql.AST.SqlFetchFirstClause fetch)
    {
        // A fetch clause with no quantity is declined here, so callers never build a QUALIFY with
        // a missing fetch count.
        return fetch.Quantity.HasValue;
    }

    /// <summary>
    /// <see langword="true"/> when both the offset and the fetch count (if any) can stay in
    /// the row limit clause.
    /// </summary>
    internal static bool CanStayInRowLimitClause(Miberia.AnsiSql.AST.SqlExpr offset, Miberia.AnsiSql.AST.SqlExpr fetch)
    {
        // A null fetch means OFFSET alone, so only the offset has to qualify; a null offset is not
        // accepted by the type tests.
        return IsSnowflakeRowCount(offset) && (fetch == null || IsSnowflakeRowCount(fetch));
    }

    /// <summary>
    /// Builds the <c>QUALIFY</c> for an <c>OFFSET</c>/<c>FETCH</c>, ranking over the original
    /// <c>ORDER BY</c> and the given partitioning.
    /// </summary>
    internal static Miberia.AnsiSql.AST.SqlQualify BuildQualify(
        Miberia.AnsiSql.AST.SqlExpr offset,
        Miberia.AnsiSql.AST.SqlExpr fetch,
        Miberia.AnsiSql.AST.SqlOrderBy originalOrderBy,
        Miberia.AnsiSql.AST.SqlWindowPartitionClause partitionClause = null,
        bool fetchPercent = false,
        bool fetchWithTies = false)
    {
        // The OFFSET/FETCH path uses the ORDER BY as given, unlike BuildTopQualify, which first
        // applies T-SQL's NULL ordering.
        var overOrderBy = BuildOrderByForOverClause(originalOrderBy);
        var windowSpec = Sql.WindowSpecification(null, partitionClause, overOrderBy, null);
        var predicate = BuildRowLimitPredicate(offset, fetch, windowSpec, fetchPercent, fetchWithTies);
        return Sql.Qualify(predicate);
    }

    /// <summary>
    /// Builds the <c>QUALIFY</c> for a <c>TOP</c>: a <c>ROW_NUMBER()</c> – or a <c>RANK()</c>
    /// for <c>WITH TIES</c> – over the original <c>ORDER BY</c> with T-SQL's NULL ordering,
    /// compared against the row count or, for <c>PERCENT</c>, the matching share of the rows.
    /// </summary>
    internal static Miberia.AnsiSql.AST.SqlQualify BuildTopQualify(
        Miberia.AnsiSql.AST.SqlExpr rowCount,
        bool percent,
        bool withTies,
        Miberia.AnsiSql.AST.SqlOrderBy originalOrderBy)
    {
        // NULL placement is fixed before the window ordering is built, so ROW_NUMBER or RANK sees
        // rows in the order T-SQL would return them.
        var windowSpec = Sql.WindowSpecification(null, null, BuildOrderByForOverClause(WithTSqlNullOrdering(originalOrderBy)), null);
        // RANK gives tied rows the same number, so every row tied with the last counted row still
        // passes the <= test; ROW_NUMBER would cut ties at random.
        var rankingFunctionName = withTies ? "RANK" : "ROW_NUMBER";
        var limit = rowCount;
        if (percent)
        {
            limit = BuildPercentRowCount(rowCount);
        }
        // Both ROW_NUMBER and RANK start at 1, so "<= limit" keeps exactly limit rows, or more
        // only when ties share a rank.
        return Sql.Qualify(Sql.LtEq(BuildRankingCall(rankingFunctionName, windowSpec), limit));
    }

    /// <summary>
    /// T-SQL puts <c>NULL</c> first ascending and <c>NULL</c> last descending; Snowflake is
    /// the reverse.  Returns a new <c>ORDER BY</c> whose columns state T-SQL's NULL placement
    /// explicitly, or <see langword="null"/> when there is no <c>ORDER BY</c>.
    /// </summary>
    internal static Miberia.AnsiSql.AST.SqlOrderBy WithTSqlNullOrdering(Miberia.AnsiSql.AST.SqlOrderBy orderBy)
    {
        if (orderBy == null)
        {
            return null;
        }
        var updatedColumns = new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlOrderByValue>();
        foreach (var column in orderBy.Columns)
        {
            updatedColumns.Add(WithTSqlNullOrdering(column));
        }
        return Sql.OrderBy(Zenletia.Common.AST.Sequence.Create<Miberia.AnsiSql.AST.SqlOrderByValue, Miberia.AnsiSql.AST.SqlComma>(updatedColumns));
    }

    /// <summary>
    /// Applies T-SQL's NULL ordering to the columns of an <c>ORDER BY</c> through
    /// <c>Copy</c>, so a <see cref="Miberia.Transact.Sql.Ast.TSqlOrderBy"/> keeps its type.
    /// </summary>
    internal static Miberia.AnsiSql.AST.SqlOrderBy WithTSqlNullOrderingOnClause(
        Miberia.AnsiSql.AST.SqlOrderBy orderBy,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        // Unlike WithTSqlNullOrdering, there is no null check here; orderBy must not be null.
        var updatedColumns = new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlOrderByValue>();
        foreach (var column in orderBy.Columns)
        {
            updatedColumns.Add(WithTSqlNullOrdering(column));
        }
        var withNullOrdering = Zenletia.Common.AST.Sequence.Create<Miberia.AnsiSql.AST.SqlOrderByValue, Miberia.AnsiSql.AST.SqlComma>(updatedColumns);
        if (orderBy is Miberia.Transact.Sql.Ast.TSqlOrderBy tsqlOrderBy)
        {
            // The offset and fetch clauses are dropped from the copy because the row limit is
            // expressed by the QUALIFY built alongside it.
            return tsqlOrderBy.Copy(
                withNullOrdering,
                resultOffset: Option.Empty,
                fetch: Option.Empty,
                trackerTokenSource: trackerTokenSource);
        }
        return orderBy.Copy(withNullOrdering, trackerTokenSource);
    }

    /// <summary>
    /// Applies <see cref="WithTSqlNullOrderingOnClause"/> to every <c>ORDER BY</c> among the
    /// clauses and keeps every other clause as it is.
    /// </summary>
    internal static System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlSelectBodyClause> WithTSqlNullOrderingOnClauses(
        System.Collections.Generic.IEnumerable<Miberia.AnsiSql.AST.SqlSelectBodyClause> clauses,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
    {
        var updatedClauses = new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlSelectBodyClause>();
        foreach (var clause in clauses)
        {
            if (clause is Miberia.AnsiSql.AST.SqlOrderBy orderBy)
            {
                updatedClauses.Add(WithTSqlNullOrderingOnClause(orderBy, trackerTokenSource));
            }
            else
            {
                // Non-ORDER BY clauses are added as the same instances, not copies.
                updatedClauses.Add(clause);
            }
        }
        return updatedClauses;
    }

    private static Miberia.AnsiSql.AST.SqlOrderByValue WithTSqlNullOrdering(Miberia.AnsiSql.AST.SqlOrderByValue column)
    {
        // A bare key, or one already written with an explicit NULLS clause, keeps its own
        // ordering.
        if (column is not Miberia.AnsiSql.AST.SqlOrderDirection orderDirection || orderDirection.NullsDirec.HasValue)
        {
            return column;
        }
        // A custom direction cannot be recognized as descending, so the ascending default
        // below would be wrong for it.
        if (orderDirection.Direc.HasValue && orderDirection.Direc.Value is not Miberia.AnsiSql.AST.SqlAscDescDirection)
        {
            return column;
        }

        // Without a direction, or with ASC, the column counts as ascending, the SQL default.
        var descending = orderDirection.Direc.HasValue
            && orderDirection.Direc.Value is Miberia.AnsiSql.AST.SqlAscDescDirection directionValue
            && string.Equals(directionValue.Direction.Text, DescKeyword, System.StringComparison.OrdinalIgnoreCase);

        // Ascending gets NULLS FIRST and descending gets NULLS LAST, matching where T-SQL places
        // NULLs.
        return orderDirection.Copy(nullsDirec: Sql.NullsFirstLast(
            descending
                ? Miberia.AnsiSql.AST.NullDirection.Last
                : Miberia.AnsiSql.AST.NullDirection.First));
    }

    /// <summary>
    /// The predicate for an <c>OFFSET</c>/<c>FETCH</c>: a <c>ROW_NUMBER()</c> above the
    /// offset and, when there is a fetch, a <c>ROW_NUMBER()</c> – or a <c>RANK()</c> when
    /// the fetch carries <c>WITH TIES</c> – up to the upper bound.
    /// </summary>
    private static Miberia.AnsiSql.AST.SqlExpr BuildRowLimitPredicate(
        Miberia.AnsiSql.AST.SqlExpr offset,
        Miberia.AnsiSql.AST.SqlExpr fetch,
        Miberia.AnsiSql.AST.SqlWindowSpecification windowSpec,
        bool fetchPercent,
        bool fetchWithTies)
    {
        var upperBound = BuildUpperBound(offset, fetch, fetchPercent);
        var rankingFunctionName = fetchWithTies ? "RANK" : "ROW_NUMBER";
        // With no offset, only the upper bound applies, so WITH TIES can use RANK across the whole
        // limit.
        if (offset == null)
        {
            return Sql.LtEq(BuildRankingCall(rankingFunctionName, windowSpec), upperBound);
        }

        // The lower bound always uses ROW_NUMBER, even with WITH TIES, so exactly offset rows are
        // skipped. For example, OFFSET 10 keeps row numbers 11 and above.
        Miberia.AnsiSql.AST.SqlExpr lowerBound = Sql.Gt(BuildRankingCall("ROW_NUMBER", windowSpec), offset);
        if (fetch == null)
        {
            // OFFSET with no FETCH keeps every row after the offset.
            return lowerBound;
        }
        return Sql.And(
            lowerBound,
            Sql.LtEq(BuildRankingCall(rankingFunctionName, windowSpec), upperBound));
    }

    /// <summary>
    /// Upper bound of the qualify: the fetch count, or for <c>PERCENT</c>
    /// <c>CEIL(COUNT(*) OVER () * n / 100)</c>, plus the offset when there is one.
    /// </summary>
    private static Miberia.AnsiSql.AST.SqlExpr BuildUpperBound(Miberia.AnsiSql.AST.SqlExpr offset, Miberia.AnsiSql.AST.SqlExpr fetch, bool fetchPercent)
    {
        if (fetch == null)
        {
            return null;
        }

        var limit = fetch;
        if (fetchPercent)
        {
            limit = BuildPercentRowCount(fetch);
        }

        if (offset == null)
        {
            return limit;
        }
        // The bound counts from the start of the result, so the offset is added. For example,
        // OFFSET 10 FETCH 5 keeps row numbers 11 through 15 (ROW_NUMBER > 10 and <= 15).
        return Sql.Plus(offset, limit);
    }

    /// <summary>
    /// Row count corresponding to a <c>PERCENT</c> limit:
    /// <c>CEIL(COUNT(*) OVER () * n / 100)</c>.  <c>OVER ()</c> takes no partitioning,
    /// ordering or frame.
    /// </summary>
    private static Miberia.AnsiSql.AST.SqlExpr BuildPercentRowCount(Miberia.AnsiSql.AST.SqlExpr percentage)
    {
        var countAll = BuildWindowCall(
            "COUNT",
            Sql.WindowSpecification(null, null, null, null),
            Sql.ArgumentList(new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlArgumentBase>
            {
                Sql.Argument(Sql.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"*"))
            }));
        // For example, 7 rows at 50 percent gives 7 * 50 / 100 = 3.5, and CEIL makes it 4, so a
        // partial row rounds up.
        var scaled = Sql.Div(
            Sql.Mult(countAll, percentage),
            Sql.SignedNumericLiteral((Miberia.AnsiSql.AST.SqlLiteral)100, null));
        return Sql.FunctionExpr(
            Sql.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)"CEIL"),
            Sql.ArgumentList(new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlArgumentBase>
            {
                Sql.Argument(scaled)
            }));
    }

    /// <summary>
    /// Snowflake ranking functions require a window ordering clause.  When the original
    /// query has no <c>ORDER BY</c> (for example, <c>SELECT TOP 1 ...</c>), the
    /// <c>OVER</c> clause gets <c>ORDER BY (SELECT NULL)</c>, which imposes no sort key.
    /// </summary>
    private static Miberia.AnsiSql.AST.SqlOrderBy BuildOrderByForOverClause(Miberia.AnsiSql.AST.SqlOrderBy originalOrderBy)
    {
        if (originalOrderBy != null)
        {
            // Only the columns are reused; a new ORDER BY node is built for the OVER clause.
            return Sql.OrderBy(originalOrderBy.Columns);
        }

        var selectBody = Sql.SelectBody(
            null,
            Zenletia.Common.AST.Sequence.Create<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(
                new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlExpr> { Sql.LiteralExpr(Miberia.AnsiSql.AST.SqlLiteral.Null) }),
            Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlSelectBodyClause>.Empty);
        // (SELECT NULL) gives every row the same key, so the numbering is valid but the row order
        // is not defined.
        var rowLimitOrderValue = Sql.SubQuery(Sql.Select(selectBody), true, true);
        var orderingExpression = Sql.OrderDirection(rowLimitOrderValue);
        return Sql.OrderBy(Zenletia.Common.AST.Sequence.Create<Miberia.AnsiSql.AST.SqlOrderByValue, Miberia.AnsiSql.AST.SqlComma>(
            new System.Collections.Generic.List<Miberia.AnsiSql.AST.SqlOrderByValue> { orderingExpression }));
    }

    private static Miberia.AnsiSql.AST.SqlExpr BuildRankingCall(string functionName, Miberia.AnsiSql.AST.SqlWindowSpecification windowSpec)
    {
        return BuildWindowCall(functionName, windowSpec, Sql.ArgumentList(null));
    }

    private static Miberia.AnsiSql.AST.SqlExpr BuildWindowCall(string functionName, Miberia.AnsiSql.AST.SqlWindowSpecification windowSpec, Miberia.AnsiSql.AST.SqlArgumentList arguments)
    {
        var overClause = Sql.OverExpression(Sql.WindowNameOrSpecification(windowSpec));
        return Sql.CompositeFunction(
            Sql.SingleNameExpr((Miberia.AnsiSql.AST.SqlIdent)functionName),
            arguments,
            new System.Collections.Generic.List<Miberia.AnsiSql.AST.ISqlPostFunction> { overClause });
    }
}
