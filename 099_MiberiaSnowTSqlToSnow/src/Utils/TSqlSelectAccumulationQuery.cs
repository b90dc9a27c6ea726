/*
 * Turns a converted SELECT that assigns a chain of concatenations or additions to one variable
 * into an aggregate query. Build splits the single column into a head and a per-row element, and
 * makes that element a column of a derived table built from the source's own clauses. An outer
 * query keeps the source's INTO and computes the result with LISTAGG, SUM, COUNT and IFF. Build
 * returns null whenever the shape is not matched. Rows and NestedRows share RowClauses and
 * KeptOrder, which keep an ORDER BY only when the source has start options.
 */
using System.Globalization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Rebuilds a SELECT that accumulates a variable over its rows as one aggregate
/// query over a derived table of the row elements. Three forms are handled: a
/// plain concatenation, a concatenation that restarts after a NULL element, and
/// an integer sum. The elements are taken from the already converted select
/// list, so no sub-expression is rebuilt.
/// </summary>
public static class TSqlSelectAccumulationQuery
{
    /// <summary>
    /// The derived column names are the INTO target's name plus one of these suffixes;
    /// NamesLikeDerivedColumn checks for the same three.
    /// </summary>
    private const string ElementSuffix = "_ELEMENT";
    private const string PositionSuffix = "_POSITION";
    private const string LastNullSuffix = "_LAST_NULL";
    /// <summary>
    /// Passed as a name expression so that CountStar emits COUNT(*).
    /// </summary>
    private const string AllColumns = "*";

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static SqlSelect? Build(
        SqlSelect converted,
        TSqlSelectAccumulationKind kind,
        int elementCount,
        Func<SqlExpr, SqlExpr?> startValue,
        int? cutLength,
        ICopyTrackerTokenSource tracker)
    {
        // Preconditions: exactly one select column and an INTO clause; the INTO found here is
        // reused unchanged in the outer query.
        var body = converted.SelectBody;
        if (body is null || body.Columns is not { Count: 1 } ||
            body.SelectBodyClauses.OfType<SqlInto>().FirstOrDefault() is not { } into)
        {
            return null;
        }

        // Any LEFT wrapper is removed before splitting, so that the chain's top node is the
        // concatenation or addition itself.
        if (TargetName(converted) is not { } target ||
            !TrySplitChain(Uncut(body.Columns[0], cutLength), elementCount,
                out var head, out var element))
        {
            return null;
        }

        // For a target @s these become @s_ELEMENT and @s_POSITION, as rendered by the absolute
        // name format.
        var elementName = target + ElementSuffix;
        var positionName = target + PositionSuffix;
        var orderBy = TSqlSelectAccumulationShape.GetOrderBy(converted);

        // Without an ORDER BY the rows are folded in no stated order, so the
        // rebuilt query states none either.
        if (orderBy != null && !TSqlForXmlElementOrder.CanBeStated(orderBy))
        {
            // An ORDER BY that cannot be restated makes the whole rebuild fail, not just the
            // ordering.
            return null;
        }

        // An integer sum does not depend on row order, so it gets no position column.
        var columns = new List<SqlExpr> { Alias(element, elementName) };
        string? positionAlias = null;
        // A position column exists only when there is an ORDER BY; later steps read its null state
        // to choose between an ordered and an unordered LISTAGG.
        if (orderBy != null && kind != TSqlSelectAccumulationKind.IntegerSum)
        {
            columns.Add(Alias(RowNumberOver(TSqlForXmlElementOrder.AsSourceOrders(orderBy)),
                positionName));
            positionAlias = positionName;
        }

        SqlSelect rows;
        SqlExpr result;

        switch (kind)
        {
            case TSqlSelectAccumulationKind.ResetConcatenation:
                // A reset needs a stated order, because "after the last NULL" depends on row
                // positions.
                if (positionAlias == null || !TryGetResetSeparator(head, out var separator))
                {
                    return null;
                }
                var lastStatedName = target + LastNullSuffix;
                // The rows are nested one level deeper so that MAX(...) OVER () can give every row
                // the position of the last NULL element; it stays NULL when no element is NULL.
                rows = Sql.Select(
                    Sql.SelectBody(null,
                        Sequence.Create<SqlExpr, SqlComma>(
                            Name(elementName),
                            Name(positionName),
                            Alias(Windowed("MAX", Iff(IsNull(Name(elementName)), Name(positionName), Null())),
                                lastStatedName)),
                        Sequence.Create<SqlSelectBodyClause>(From(NestedRows(converted, columns)))));
                // Example: elements 'a', NULL, 'b', 'c' at positions 1 to 4 give a last NULL of 2.
                // The maximum position is 4, not 2, so only positions 3 and 4 are kept, giving
                // 'b', the separator and 'c'. No rows, or a NULL in the last row, give NULL. The
                // start value is not used in this form.
                result = Iff(
                    Sql.Eql(CountStar(), Number(0)),
                    Null(),
                    Iff(
                        Sql.Eql(Call("MAX", Name(positionName)), Call("MAX", Name(lastStatedName))),
                        Null(),
                        Cut(ListAgg(
                            Iff(
                                Sql.Or(
                                    IsNull(Name(lastStatedName)),
                                    Sql.Gt(Name(positionName), Name(lastStatedName))),
                                Name(elementName),
                                Null()),
                            separator,
                            positionName),
                            cutLength)));
                break;

            case TSqlSelectAccumulationKind.Concatenation:
                var startExpression = startValue(head);
                if (startExpression == null)
                {
                    return null;
                }
                rows = Rows(converted, columns, tracker);
                // No rows leave the start value, cut to length; any NULL element makes the result
                // NULL. Otherwise the start is prefixed to the elements joined with an empty
                // separator.
                result = Accumulate(Cut(startExpression, cutLength), elementName,
                    Cut(
                        Sql.Concatenation(startExpression,
                            ListAgg(Name(elementName), Sql.LiteralExpr(string.Empty), positionAlias),
                            new Comments()),
                        cutLength));
                break;

            case TSqlSelectAccumulationKind.IntegerSum:
                var startValueExpression = startValue(head);
                if (startValueExpression == null)
                {
                    return null;
                }
                rows = Rows(converted, columns, tracker);
                // Same wrapper as concatenation, with the start value added to SUM of the
                // elements; no cut is applied.
                result = Accumulate(startValueExpression, elementName,
                    Sql.Plus(startValueExpression, Call("SUM", Name(elementName))));
                break;

            default:
                return null;
        }

        // The outer query drops the source's start options and ORDER BY. It keeps only the result
        // column, the INTO and the derived table.
        return Over(converted, [result], [into, From(rows)], tracker);
    }

    public static bool NamesLikeDerivedColumn(string name)
    {
        // The match ignores case and only tests name endings, so any name ending in one of the
        // suffixes qualifies.
        return name.EndsWith(ElementSuffix, StringComparison.OrdinalIgnoreCase) ||
            name.EndsWith(PositionSuffix, StringComparison.OrdinalIgnoreCase) ||
            name.EndsWith(LastNullSuffix, StringComparison.OrdinalIgnoreCase);
    }

    private static SqlSelect Over(
        SqlSelect converted,
        List<SqlExpr> columns,
        List<SqlSelectBodyClause> clauses,
        ICopyTrackerTokenSource tracker)
    {
        var body = converted.SelectBody.Copy(
            Sequence<ISqlSelectBodyStartOption>.Empty,
            Sequence.Create<SqlExpr, SqlComma>(columns, null),
            Sequence.Create<SqlSelectBodyClause>(clauses),
            tracker);
        return converted.Copy(body, Option<SqlOrderBy>.Empty, null, null, tracker);
    }

    private static string? TargetName(SqlSelect converted)
    {
        var into = converted.SelectBody?.SelectBodyClauses.OfType<SqlInto>().FirstOrDefault();
        // Only an INTO with exactly one argument that has a name yields a target; anything else
        // makes Build fail.
        return into is { Arguments.Count: 1 } &&
            into.Arguments[0] is SqlArgument argument &&
            argument.GetName() is { } targetName
            ? targetName.GetName(NameFormat.Absolute)
            : null;
    }

    private static bool TrySplitChain(
        SqlExpr column,
        int elementCount,
        out SqlExpr head,
        out SqlExpr element)
    {
        // Peels one binary node per element from the top. Example: ((@s + a) + b) with
        // elementCount 2 collects b, then a, and leaves head @s. Reversal gives the element a
        // concatenated with b.
        head = element = column;
        var elements = new List<SqlExpr>();
        for (var i = 0; i < elementCount; i++)
        {
            // Both the concatenation and the plus nodes must also be binary operations with both
            // operands present.
            if (head is not (SqlConcatenation or SqlPlus) ||
                head is not SqlBinaryOperation { Left: { } left, Right: { } right })
            {
                return false;
            }

            elements.Add(right);
            head = left;
        }

        // Reached only when elementCount is zero or negative.
        if (elements.Count == 0)
        {
            return false;
        }

        elements.Reverse();
        element = elements[0];
        foreach (var next in elements.Skip(1))
        {
            // Several elements are always joined with Concatenation, even when the chain was made
            // of additions.
            element = Sql.Concatenation(element, next);
        }

        return true;
    }

    /// <summary>
    /// The separator of a reset accumulation: the literal right operand of the
    /// start's first argument, or empty when that argument is no calculation.
    /// </summary>
    private static bool TryGetResetSeparator(SqlExpr head, out SqlExpr separator)
    {
        separator = Sql.LiteralExpr(string.Empty);

        // The function's name is not checked; any call with two arguments whose first is a regular
        // argument qualifies.
        if (head is not SqlFunctionExpr { ArgumentList.Arguments.Count: 2 } start ||
            FunctionArgumentUtils.ToRegularArgument(start.ArgumentList.Arguments[0])?.Expr is not { } startOperand)
        {
            return false;
        }

        // A first argument with no calculation is accepted, and the separator stays empty.
        if (startOperand is not SqlCalculationOperation plus)
        {
            return true;
        }

        if (plus.Right is not SqlLiteralExpr stated)
        {
            return false;
        }

        separator = stated;
        return true;
    }

    private static SqlSelect Rows(
        SqlSelect converted,
        List<SqlExpr> columns,
        ICopyTrackerTokenSource tracker)
    {
        // The ORDER BY is carried to the derived table only when the source keeps order, and it is
        // restated in source order.
        Option<SqlOrderBy> orderBy = KeptOrder(converted) is { } kept ? kept : Option<SqlOrderBy>.Empty;
        var body = converted.SelectBody.Copy(
            null,
            Sequence.Create<SqlExpr, SqlComma>(columns, null),
            Sequence.Create<SqlSelectBodyClause>(RowClauses(converted)),
            tracker);
        return converted.Copy(body, orderBy, null, null, tracker);
    }

    private static SqlSelect NestedRows(SqlSelect converted, List<SqlExpr> columns)
    {
        // Unlike Rows, this builds a fresh select that keeps the source's start options, so the
        // same rows are chosen in the deeper nesting.
        return Sql.Select(
            Sql.SelectBody(
                converted.SelectBody.StartOptions,
                Sequence.Create<SqlExpr, SqlComma>(columns, null),
                Sequence.Create<SqlSelectBodyClause>(RowClauses(converted))),
            KeptOrder(converted));
    }

    private static SqlOrderBy? KeptOrder(SqlSelect converted)
    {
        return KeepsOrder(converted) && converted.OrderBy is { HasValue: true } orderBy
            ? TSqlForXmlElementOrder.AsSourceOrders(orderBy.Value)
            : null;
    }

    private static bool KeepsOrder(SqlSelect converted)
    {
        // Start options such as TOP make the set of rows depend on the order, so the order must
        // travel with the rows.
        return converted.SelectBody.StartOptions.Count > 0;
    }

    /// <summary>
    /// The source's clauses without its INTO; an ORDER BY stays only when the
    /// source has start options such as TOP.
    /// </summary>
    private static List<SqlSelectBodyClause> RowClauses(SqlSelect converted)
    {
        var keepsOrder = KeepsOrder(converted);
        // The INTO is always dropped from the row query, since the outer query performs the
        // assignment.
        return converted.SelectBody.SelectBodyClauses
            .Where(clause => clause is not SqlInto &&
                (keepsOrder || clause is not SqlOrderBy))
            .Select(StatesNullOrder)
            .ToList();
    }

    /// <summary>
    /// An ORDER BY is restated in the source's ordering; any other clause is
    /// kept as it is.
    /// </summary>
    private static SqlSelectBodyClause StatesNullOrder(SqlSelectBodyClause clause)
    {
        return clause is SqlOrderBy orderBy ? TSqlForXmlElementOrder.AsSourceOrders(orderBy) : clause;
    }

    private static SqlFromClause From(SqlSelect rows)
    {
        // The derived table comes from a subquery of the rows query; both flags passed are set to
        // true.
        return Sql.FromClause(true,
            Sequence.Create<SqlFromElement, SqlComma>(
                Sql.DerivedTableFactor(Sql.SubQuery(rows, true, true))));
    }

    private static SqlExpr Accumulate(SqlExpr start, string elementName, SqlExpr accumulated)
    {
        // No rows return the start unchanged. A NULL element yields NULL, in the way a NULL
        // operand in the chain would make the variable NULL.
        return Iff(
            Sql.Eql(CountStar(), Number(0)),
            start,
            Iff(Sql.Gt(Call("COUNT_IF", IsNull(Name(elementName))), Number(0)), Null(), accumulated));
    }

    /// <summary>
    /// Strips a LEFT(value, length) wrapper whose length is the cut length, so
    /// the cut is applied only once, over the whole accumulation.
    /// </summary>
    private static SqlExpr Uncut(SqlExpr column, int? cutLength)
    {
        // Example: LEFT(@s + x, 10) with cut length 10 yields @s + x. With a cut length of 8 the
        // column is returned as is, and TrySplitChain then fails on the function.
        // NumberStyles.None accepts plain digits only, so a sign, spaces or a decimal point leave
        // the wrapper in place.
        return cutLength is { } checkLength &&
            column is SqlFunctionExpr { ArgumentList.Arguments: [var carrier, { } lengthArgument] } cut &&
            FunctionArgumentUtils.GetFunctionName(cut, NameFormat.Simple) is { } cutName &&
            cutName.Equals("LEFT", StringComparison.OrdinalIgnoreCase) &&
            FunctionArgumentUtils.ToRegularArgument(carrier)?.Expr is { } carried &&
            FunctionArgumentUtils.ToRegularArgument(lengthArgument)?.Expr is SqlLiteralExpr
            {
                Literal.Kind: LiteralKind.NumberLiteral
            } lengthLiteral &&
            int.TryParse(lengthLiteral.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out var length) &&
            length == checkLength
                ? carried
                : column;
    }

    private static SqlExpr Cut(SqlExpr value, int? cutLength)
    {
        // With no cut length the value passes through unchanged.
        return cutLength is { } cut ? TSqlCharacterStoreTruncation.Left(value, cut) : value;
    }

    private static SqlExpr ListAgg(SqlExpr value, SqlExpr separator, string? positionName)
    {
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(value),
            Sql.Argument(separator)
        };

        // Without a position the join order is unspecified, matching a source that stated no
        // order.
        if (positionName == null)
        {
            return Sql.FunctionExpr(Sql.SingleNameExpr("LISTAGG"), Sql.ArgumentList(arguments));
        }

        // WITHIN GROUP orders the joined elements by position, ascending, since no direction is
        // given.
        return Sql.CompositeFunction(
            Sql.SingleNameExpr("LISTAGG"),
            Sql.ArgumentList(arguments),
            new List<ISqlPostFunction> { Sql.WithinGroup(true, true, OrderBy(Name(positionName))) });
    }

    private static SqlExpr RowNumberOver(SqlOrderBy orderBy)
    {
        var window = Sql.WindowNameOrSpecification(
            Sql.WindowSpecification(null, null, orderBy));
        return Sql.CompositeFunction(
            Sql.SingleNameExpr("ROW_NUMBER"),
            Sql.ArgumentList(new List<SqlArgumentBase>()),
            new List<ISqlPostFunction> { Sql.OverExpression(window) });
    }

    private static SqlExpr Windowed(string function, SqlExpr argument)
    {
        // An empty window spans the whole derived table, so every row gets the same aggregate.
        var window = Sql.WindowNameOrSpecification(Sql.WindowSpecification(null, null, null));
        return Sql.CompositeFunction(
            Sql.SingleNameExpr(function),
            Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(argument) }),
            new List<ISqlPostFunction> { Sql.OverExpression(window) });
    }

    private static SqlOrderBy OrderBy(SqlExpr key)
    {
        return Sql.OrderBy(
            Sequence.Create<SqlOrderByValue, SqlComma>(Sql.OrderDirection(key, null, null)));
    }

    private static SqlExpr Iff(SqlExpr condition, SqlExpr whenTrue, SqlExpr whenFalse)
    {
        return Call("IFF", condition, whenTrue, whenFalse);
    }

    private static SqlExpr Call(string function, params SqlExpr[] arguments)
    {
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(function),
            Sql.ArgumentList(arguments.Select<SqlExpr, SqlArgumentBase>(
                argument => Sql.Argument(argument)).ToList()));
    }

    private static SqlExpr CountStar()
    {
        // COUNT(*) counts rows, including those whose element is NULL; Accumulate and the reset
        // form use it to detect an empty row set.
        return Call("COUNT", Sql.SingleNameExpr(AllColumns));
    }

    private static SqlExpr IsNull(SqlExpr value)
    {
        // No NOT token is passed to this null predicate.
        return Sql.NullPredicate(value, Sql.NullPredicateIsNotNull(null));
    }

    private static SqlExpr Alias(SqlExpr value, string name)
    {
        // The alias is built as an AS clause, and these names are the ones later referenced
        // through Name.
        return Sql.ExprAlias(value, Sql.AsClause(Sql.SimpleName(name), true));
    }

    private static SqlExpr Name(string name)
    {
        return Sql.SingleNameExpr(name);
    }

    private static SqlExpr Null()
    {
        return Sql.LiteralExpr(SqlLiteral.Null);
    }

    private static SqlExpr Number(int value)
    {
        return Sql.SignedNumericLiteral(value);
    }
}
