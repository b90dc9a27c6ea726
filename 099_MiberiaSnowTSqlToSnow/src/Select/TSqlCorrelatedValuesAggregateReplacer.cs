/*
 * Rewrites a T-SQL scalar subquery that aggregates a one-column VALUES derived table, such as
 * (SELECT MAX(v) FROM (VALUES (a), (b)) AS t(v)), into an expression computed across the row
 * values with no subquery. IsApplicable and NewNode both call TryGetRowConstructorAggregate, which
 * matches the query shape and collects one expression per row into a RowConstructorAggregate
 * record. NewNode then checks where the subquery sits in its parent. It takes a GREATEST/LEAST
 * path for a bare MIN or MAX whose values share a type family; otherwise IsComputedRowWise decides
 * whether BuildRowWiseAggregate may emit the rewrite. Type checks read rows re-matched from the
 * context's original node, while output is built from the current node's rows, and a rejected
 * subquery comes back unchanged with two issue decorations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Select;

/// <summary>
/// Replaces a correlated VALUES scalar aggregate with a row-wise value.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCorrelatedValuesAggregateReplacer
    : TSqlSingleReplaceAstDelegate<SqlSubQuery, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Rounding places below which a row-wise average is accepted.
    /// </summary>
    private const int AverageTruncationScale = 6;

    /// <summary>
    /// Timestamp types that carry a time-zone offset.
    /// </summary>
    private static readonly HashSet<SqlType> OffsetDatetimeTypes = new()
    {
        SqlType.DateTimeOffset,
        SqlType.Timestamptz,
    };
    /// <summary>
    /// Aggregate names the matcher recognizes, compared without regard to case; ROUND may wrap any
    /// of them while matching, but only AVG is later accepted under ROUND.
    /// </summary>
    private static readonly HashSet<string> RowAggregates = new(StringComparer.OrdinalIgnoreCase)
    {
        "MAX",
        "MIN",
        "SUM",
        "AVG",
        "COUNT",
    };

    /// <summary>
    /// Numeric types that are not integers.
    /// </summary>
    private static readonly HashSet<SqlType> NonIntegerNumericTypes = new()
    {
        SqlType.Money,
        SqlType.Decimal,
        SqlType.Numeric,
        SqlType.Float,
        SqlType.Real,
        SqlType.Float4,
        SqlType.Double,
        SqlType.Number,
        SqlType.FloatType,
    };

    /// <summary>
    /// Supplies the migration's source language, which IsTransact reads on every applicability
    /// check.
    /// </summary>
    private readonly IMigrationDataService migrationDataService;

    /// <summary>
    /// Creates the migration-time replacer for correlated VALUES aggregates.
    /// </summary>
    [ImportingConstructor]
    public TSqlCorrelatedValuesAggregateReplacer(IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
    }

    /// <summary>
    /// Runs before scalar-subquery rewriting owns this shared correlated shape.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Critical;

    /// <summary>
    /// True only when the source language equals "Transact" in any casing; for any other source,
    /// IsApplicable returns false before the shape is matched.
    /// </summary>
    private bool IsTransact => string.Equals(
        migrationDataService.SourceLanguage,
        "Transact",
        StringComparison.OrdinalIgnoreCase);

    /// <inheritdoc/>
    protected override bool IsApplicable(SqlSubQuery node, TSqlToSnowContext context)
        => IsTransact && TryGetRowConstructorAggregate(node, out _);

    /// <inheritdoc/>
    protected override SqlExpr NewNode(SqlSubQuery node, TSqlToSnowContext ctx)
    {
        // The shape is matched again on the node handed to NewNode, and the subquery must also be
        // a direct operand in one of the parent shapes that IsScalarValuePosition lists.
        if (!TryGetRowConstructorAggregate(node, out var shape)
            || !IsScalarValuePosition(ctx))
        {
            // Leaves the subquery as it is and marks it with issue decorations.
            return Decline(node, ctx);
        }

        /*
         * A bare MIN/MAX becomes GREATEST/LEAST over the row values when every
         * value resolves to the same numeric or date/time family.
         */
        if (ReferenceEquals(shape.Projection, shape.Aggregate)
            && (string.Equals(shape.AggregateName, "MAX", StringComparison.OrdinalIgnoreCase)
                || string.Equals(shape.AggregateName, "MIN", StringComparison.OrdinalIgnoreCase))
            && TryGetSourceRows(shape, ctx, out var extremeRows)
            && AreValuesOrderedAlikeOnBothEngines(extremeRows, ctx))
        {
            // Reached only for an unwrapped MIN or MAX whose original row values all resolve to
            // numeric types, or all to date/time types; MIN maps to LEAST_IGNORE_NULLS and MAX to
            // GREATEST_IGNORE_NULLS.
            var function = string.Equals(shape.AggregateName, "MIN", StringComparison.OrdinalIgnoreCase)
                ? "LEAST_IGNORE_NULLS"
                : "GREATEST_IGNORE_NULLS";
            // The arguments come from the current node's rows, one per VALUES row; for example,
            // MAX over (a), (b) with two INT columns becomes GREATEST_IGNORE_NULLS(a, b).
            return BuildRowWiseExtreme(shape.Rows, function);
        }

        // Other aggregates, ROUND-wrapped aggregates, and MIN/MAX whose values mix families or
        // fail to resolve all get the stricter per-aggregate checks here.
        if (!IsComputedRowWise(shape, ctx))
        {
            return Decline(node, ctx);
        }

        // Once every check has passed, the rewrite is built from the current node's rows.
        return BuildRowWiseAggregate(shape);
    }

    /// <summary>
    /// Accepts only direct operands of arguments, aliased columns, comparisons,
    /// binary operations, IN predicates and select lists.
    /// </summary>
    private static bool IsScalarValuePosition(TSqlToSnowContext ctx)
        => ctx.Parent switch
        {
            SqlArgument argument => ReferenceEquals(argument.Expr, ctx.OriginalNode),
            ISqlColumnAlias => true,
            SqlComparisonOperation { Alias.HasValue: true } comparison => ReferenceEquals(
                comparison.Left,
                ctx.OriginalNode),
            SqlBinaryOperation binary => ReferenceEquals(binary.Left, ctx.OriginalNode)
                || ReferenceEquals(binary.Right, ctx.OriginalNode),
            SqlInPredicate predicate => ReferenceEquals(
                predicate.RowValuePredicand,
                ctx.OriginalNode),
            SqlSelectBody selectBody => selectBody.Columns.Any(column => ReferenceEquals(
                column,
                ctx.OriginalNode)),
            _ => false,
        };

    /// <summary>
    /// Matches a scalar subquery whose source has exactly one row-constructor
    /// column and whose query has no row-narrowing clauses.
    /// </summary>
    private static bool TryGetRowConstructorAggregate(
        SqlSubQuery node,
        [NotNullWhen(true)] out RowConstructorAggregate? shape)
    {
        // Cleared first so that every false return leaves the out value null, as NotNullWhen(true)
        // promises callers.
        shape = null;

        // The query must be a plain SELECT with no ORDER BY, offset or FETCH, no start options and
        // exactly one output column. Its body must hold a single clause, a FROM over one table;
        // any further body clause makes the clause count differ from one.
        if (node.QueryExpression is not SqlSelect
            {
                // not { HasValue: true } accepts both an absent clause and one whose HasValue is
                // false.
                OrderBy: not { HasValue: true },
                ResultOffset: not { HasValue: true },
                FetchFirstClause: not { HasValue: true },
            } select
            || select.SelectBody.StartOptions.Count != 0
            || select.SelectBody.Columns.Count != 1
            || select.SelectBody.SelectBodyClauses.Count != 1
            || select.SelectBody.SelectBodyClauses[0] is not SqlFromClause
            {
                Tables: { Count: 1 },
            } fromClause)
        {
            return false;
        }

        // The single table must be a VALUES constructor with an alias and one column name, and the
        // lone output column must be a recognized aggregate, optionally inside ROUND.
        if (!TryGetRowConstructor(
                fromClause.Tables[0],
                out var constructor,
                out var tableFactorOptions)
            || !TryGetSingleColumnName(tableFactorOptions, out var alias, out var column)
            || !TryGetAggregate(select.SelectBody.Columns[0], out var aggregate, out var roundPlaces))
        {
            return false;
        }

        // The forced access holds because TryGetSingleColumnName only accepts an alias whose
        // CorrelationName has a value.
        var correlationName = alias.CorrelationName!.Value
            .GetName(NameFormat.DefaultName);
        var columnName = column.GetName(NameFormat.DefaultName);
        // The plain aggregate name is used below to allow the asterisk only for COUNT, and later
        // to pick the rewrite.
        var aggregateName = FunctionArgumentUtils.GetFunctionName(aggregate, NameFormat.PlainName);
        // For t(v), the aggregate argument must be v or t.v, or an asterisk for COUNT only.
        if (!IsAggregateOfColumn(
                aggregate,
                aggregateName,
                correlationName,
                columnName,
                out var isCountStar))
        {
            return false;
        }

        // Holds one expression per VALUES row in source order, so its length is what COUNT(*)
        // later emits.
        var rows = new List<SqlExpr>();
        // This flag is set by any name, variables included.
        var containsColumnReference = false;
        // This flag is set only by non-variable, non-asterisk names, possibly nested inside + - *
        // / arithmetic.
        var containsOuterColumnReference = false;
        // Each row of the constructor is read as a parenthesized expression list, such as (a).
        foreach (SqlParenthesizedExpr element in constructor.ExpressionList)
        {
            // A row with more than one value, such as (a, b), does not fit a one-column alias and
            // rejects the match.
            if (element.Expr.Count != 1)
            {
                return false;
            }

            var rowValue = element.Expr[0];
            containsColumnReference |= IsColumnReference(rowValue);
            containsOuterColumnReference |= ReferencesOuterColumn(rowValue);
            rows.Add(rowValue);
        }

        // MIN and MAX may also match when the rows contain names that IsOuterColumnReference does
        // not accept; the other aggregates need a non-variable name somewhere in the rows.
        var orderableColumn = string.Equals(
                aggregateName,
                "MAX",
                StringComparison.OrdinalIgnoreCase)
            || string.Equals(aggregateName, "MIN", StringComparison.OrdinalIgnoreCase);
        // Example: SUM over (@x), (1) has neither a non-variable name nor the MIN/MAX allowance,
        // so it is rejected.
        if (!containsOuterColumnReference && !(orderableColumn && containsColumnReference))
        {
            return false;
        }

        // The record keeps the select column as Projection, which is the ROUND call when one is
        // present, alongside the inner Aggregate.
        shape = new RowConstructorAggregate(
            select,
            fromClause,
            alias,
            column,
            select.SelectBody.Columns[0],
            aggregate,
            aggregateName,
            rows,
            isCountStar,
            roundPlaces);
        return true;
    }

    /// <summary>
    /// Accepts the plain and parenthesized row-constructor factor shapes emitted by
    /// the T-SQL parser, with no table-factor operator.
    /// </summary>
    private static bool TryGetRowConstructor(
        SqlFromElement? fromElement,
        [NotNullWhen(true)] out TSqlTableValueConstructor? constructor,
        [NotNullWhen(true)] out Sequence<ISqlTableFactorOption>? options)
    {
        // Both outputs are nulled so that a failed match returns no partial result.
        constructor = null;
        options = null;
        // Plain form: the factor carries its own alias and column list.
        if (fromElement is TSqlTableValueConstructorTableFactor factor)
        {
            constructor = factor.TableValueConstructor;
            options = factor.Options;
            return true;
        }

        // Parenthesized form: the inner factor must carry no options, and the alias and column
        // list are read from the wrapper.
        if (fromElement is SqlParenthesizedJoinedTable
            {
                Element: TSqlTableValueConstructorTableFactor { Options.Count: 0 } innerFactor,
            } parenthesized)
        {
            constructor = innerFactor.TableValueConstructor;
            options = parenthesized.Options;
            return true;
        }

        // Any other table source, including null, does not match.
        return false;
    }

    /// <summary>
    /// Matches one derived-table column alias and returns its name.
    /// </summary>
    private static bool TryGetSingleColumnName(
        Sequence<ISqlTableFactorOption> options,
        [NotNullWhen(true)] out SqlAsCorrelationName? alias,
        [NotNullWhen(true)] out SqlName? column)
    {
        alias = null;
        column = null;
        // Exactly two options are required, in this order: an AS alias that has a name, then a
        // column list of exactly one name.
        if (options.Count != 2
            || options[0] is not SqlAsCorrelationName { CorrelationName.HasValue: true } correlation
            || options[1] is not SqlColumnNameList { ColumnNames.Count: 1 } columns)
        {
            return false;
        }

        alias = correlation;
        column = columns.ColumnNames[0];
        return true;
    }

    /// <summary>
    /// Matches a row aggregate, optionally wrapped in ROUND.
    /// </summary>
    private static bool TryGetAggregate(
        SqlExpr projection,
        [NotNullWhen(true)] out SqlFunctionExpr? aggregate,
        out SqlExpr? roundPlaces)
    {
        aggregate = null;
        roundPlaces = null;
        // Only a function call can be an aggregate or a ROUND wrapper.
        if (projection is not SqlFunctionExpr projectionFunction)
        {
            return false;
        }

        var functionName = FunctionArgumentUtils.GetFunctionName(
            projectionFunction,
            NameFormat.PlainName);
        // ROUND(aggregate, places) is unwrapped; it must have exactly two arguments, the first
        // being a recognized aggregate call not written with a colon.
        if (string.Equals(functionName, "ROUND", StringComparison.OrdinalIgnoreCase))
        {
            if (projectionFunction.ArgumentList.Arguments is not
                [
                    SqlArgument { Colon.HasValue: false, Expr: SqlFunctionExpr avgFunction },
                    SqlArgument { Expr: { } scaleExpression },
                ]
                || !RowAggregates.Contains(
                    FunctionArgumentUtils.GetFunctionName(avgFunction, NameFormat.PlainName)))
            {
                return false;
            }

            // The inner call becomes the aggregate and the second argument becomes the places,
            // while the projection itself stays the ROUND call.
            aggregate = avgFunction;
            roundPlaces = scaleExpression;
            return true;
        }

        // Any function outside RowAggregates rejects the match.
        if (!RowAggregates.Contains(functionName))
        {
            return false;
        }

        // A bare aggregate leaves roundPlaces null.
        aggregate = projectionFunction;
        return true;
    }

    /// <summary>
    /// Checks that the aggregate reads the derived value column, or is COUNT(*).
    /// </summary>
    private static bool IsAggregateOfColumn(
        SqlFunctionExpr aggregate,
        string aggregateName,
        string correlationName,
        string columnName,
        out bool isCountStar)
    {
        isCountStar = false;
        // Requires exactly one positional argument that is a name, so an expression argument such
        // as v + 1 fails here.
        if (aggregate.ArgumentList.Arguments is not
            [SqlArgument { Colon.HasValue: false, Expr: ISqlName argument }])
        {
            return false;
        }

        var name = argument.GetName(NameFormat.DefaultName);
        // Names ending in '*' cover both a bare * and a qualified t.*.
        if (IsAsterisk(name))
        {
            // Only COUNT may take an asterisk; with any other aggregate an asterisk returns false.
            isCountStar = string.Equals(aggregateName, "COUNT", StringComparison.OrdinalIgnoreCase);
            return isCountStar;
        }

        // Accepts both the bare column and the alias-qualified form, so for t(v) either v or t.v
        // matches.
        return SameIdentifier(name, columnName)
            || SameIdentifier(name, correlationName + "." + columnName);
    }

    /// <summary>
    /// Compares identifiers with the migration's own database-name casing rule.
    /// </summary>
    private static bool SameIdentifier(string left, string right)
    {
        // Both names are turned into keys by the T-SQL type solver's key factory, and the keys are
        // compared ordinally.
        var keyFactory = TSqlTypeSolver.Instance.KeyFactory;
        var leftKey = keyFactory.CreateKey(left)?.Key;
        // A name that yields no key never matches, even if the other name also yields none.
        return leftKey is not null
            && string.Equals(leftKey, keyFactory.CreateKey(right)?.Key, StringComparison.Ordinal);
    }

    /// <summary>
    /// Matches a named value, such as a column or a variable.
    /// </summary>
    private static bool IsColumnReference(SqlExpr value)
        => value is SqlExprName;

    /// <summary>
    /// Matches a name that is neither a T-SQL variable nor an asterisk.
    /// </summary>
    private static bool IsOuterColumnReference(SqlExpr value)
        => value is SqlExprName name
            && name is not TSqlAtNameExpr
            && !IsAsterisk(name.GetName(NameFormat.DefaultName));

    private static bool ReferencesOuterColumn(SqlExpr value)
        => value is SqlPlus or SqlMinus or SqlMult or SqlDiv
            ? ReferencesOuterColumn(((SqlBinaryOperation)value).Left)
                || ReferencesOuterColumn(((SqlBinaryOperation)value).Right)
            : IsOuterColumnReference(value);

    private static bool IsAsterisk(string name)
        => name.EndsWith('*');

    /*
     * Accepts the values only when each resolves to the same numeric or date/time
     * family; subqueries are rejected.
     */
    private static bool AreValuesOrderedAlikeOnBothEngines(
        IEnumerable<SqlExpr> arguments,
        TSqlToSnowContext ctx)
    {
        // The first value fixes the expected family, and every later value must match it; an empty
        // sequence passes.
        ValueFamily? expected = null;
        foreach (var argument in arguments)
        {
            // A subquery row value is rejected outright, before any type resolution.
            if (argument is SqlSubQuery)
            {
                return false;
            }

            // A value whose type cannot be resolved maps to Other and fails, as does any type
            // outside both families.
            var family = GetValueFamily(ResolveType(argument, ctx), ctx);
            if (family == ValueFamily.Other || (expected is not null && expected != family))
            {
                return false;
            }

            expected = family;
        }

        return true;
    }

    /// <summary>
    /// Type groups that decide whether GREATEST/LEAST can replace MIN/MAX.
    /// </summary>
    private enum ValueFamily
    {
        Numeric,
        Datetime,
        Other,
    }

    /// <summary>
    /// Maps a resolved type to a family using the context's numeric and timestamp-family mappings;
    /// numeric is checked first.
    /// </summary>
    private static ValueFamily GetValueFamily(SqlSymbolType? type, TSqlToSnowContext ctx)
    {
        if (type is null)
        {
            return ValueFamily.Other;
        }

        if (ctx.Mappings.NumericTypes.Contains(type.Value))
        {
            return ValueFamily.Numeric;
        }

        // DATE and timestamp-family types count as date/time, except those in OffsetDatetimeTypes,
        // which fall to Other.
        if (type.Value == SqlType.Date
            || (ctx.Mappings.TimestampFamilyTypes.Contains(type.Value)
                && !OffsetDatetimeTypes.Contains(type.Value)))
        {
            return ValueFamily.Datetime;
        }

        return ValueFamily.Other;
    }

    /// <summary>
    /// Decides, per aggregate, whether the row-wise rewrite may replace the subquery.
    /// </summary>
    private static bool IsComputedRowWise(RowConstructorAggregate shape, TSqlToSnowContext ctx)
    {
        // Shape checks use the current node's rows, but type checks use the rows re-matched from
        // the original node.
        if (!shape.Rows.All(IsSelectListValue) || !TryGetSourceRows(shape, ctx, out var values))
        {
            return false;
        }

        // True when the projection is a ROUND wrapper rather than the aggregate itself.
        var hasRowAggregate = !ReferenceEquals(shape.Projection, shape.Aggregate);
        var functionName = shape.AggregateName;
        // Example: ROUND(AVG(v), 2) over (a * 1.0), (b) passes when b resolves to DECIMAL, while
        // ROUND(AVG(v), 6) or a bare AVG does not.
        if (string.Equals(functionName, "AVG", StringComparison.OrdinalIgnoreCase))
        {
            /*
             * Accept an average only when it is wrapped in ROUND to fewer places
             * than the truncation scale and every row is a non-integer numeric value.
             */
            return hasRowAggregate
                && IsRoundedToFewerPlacesThanAverageTruncation(shape.Projection)
                && values.All(row => IsNonIntegerNumericRow(row, ctx));
        }

        // For every aggregate other than AVG, a ROUND wrapper rejects the rewrite.
        if (hasRowAggregate)
        {
            return false;
        }

        if (string.Equals(functionName, "COUNT", StringComparison.OrdinalIgnoreCase))
        {
            /* COUNT is computed from the row values without a type check. */
            return true;
        }

        if (string.Equals(functionName, "SUM", StringComparison.OrdinalIgnoreCase))
        {
            /* SUM accepts numeric or unresolved row values. */
            return values.All(row => IsNumericOrUnresolved(row, ctx));
        }

        /* MIN/MAX accept only numeric or unresolved column references. */
        return values.All(row => IsOuterColumnReference(row) && IsNumericOrUnresolved(row, ctx));
    }

    /// <summary>
    /// Accepts literals, column references and arithmetic over them.
    /// </summary>
    private static bool IsSelectListValue(SqlExpr value)
        => value is SqlLiteralExpr
            || (value is SqlPlus or SqlMinus or SqlMult or SqlDiv
                && IsSelectListValue(((SqlBinaryOperation)value).Left)
                && IsSelectListValue(((SqlBinaryOperation)value).Right))
            || IsOuterColumnReference(value);

    private static bool IsRoundedToFewerPlacesThanAverageTruncation(SqlExpr projection)
        => projection is SqlFunctionExpr
        {
            ArgumentList.Arguments:
            [
                _,
                SqlArgument { Expr: SqlLiteralExpr { Literal:
                {
                    Kind: LiteralKind.UnsignedInteger,
                    Text: var text,
                }} },
            ],
        } && int.TryParse(text, out var places) && places >= 0
            && places < AverageTruncationScale;

    /// <summary>
    /// Reads the row values from the original node, rejecting a value constructor
    /// that holds a subquery.
    /// </summary>
    private static bool TryGetSourceRows(
        RowConstructorAggregate shape,
        TSqlToSnowContext ctx,
        [NotNullWhen(true)] out List<SqlExpr>? rows)
    {
        // Re-runs the matcher on the original node so that types are resolved against its rows,
        // and requires the same row count as the current shape.
        rows = null;
        // Tables[0] exists here because a successful match requires exactly one table.
        if (ctx.OriginalNode is not SqlSubQuery original
            || !TryGetRowConstructorAggregate(original, out var target)
            || target.Rows.Count != shape.Rows.Count
            || !TryGetRowConstructor(target.FromClause.Tables[0], out var constructor, out _)
            || TSqlDecorations.TableValueConstructorHoldsSubquery(
                constructor,
                ctx.ItemInstance))
        {
            // A constructor decorated as holding a subquery, or any mismatch, yields no rows.
            return false;
        }

        rows = target.Rows;
        return true;
    }

    /// <summary>
    /// A multiplication with a decimal literal on either side counts without type resolution, so v
    /// * 1.0 passes. Otherwise the resolved type must be in NonIntegerNumericTypes, and an
    /// unresolved type fails.
    /// </summary>
    private static bool IsNonIntegerNumericRow(SqlExpr value, TSqlToSnowContext ctx)
    {
        if (value is SqlMult multiplication
            && (IsDecimalLiteral(multiplication.Left) || IsDecimalLiteral(multiplication.Right)))
        {
            return true;
        }

        var type = ResolveType(value, ctx);
        return type is not null && NonIntegerNumericTypes.Contains(type.Value);
    }

    private static bool IsDecimalLiteral(SqlExpr value)
        => value is SqlLiteralExpr { Literal.Kind: LiteralKind.Decimal };

    /// <summary>
    /// True when the value's type is numeric or cannot be resolved.
    /// </summary>
    private static bool IsNumericOrUnresolved(SqlExpr value, TSqlToSnowContext ctx)
    {
        // Unresolved types pass here, unlike in IsNonIntegerNumericRow.
        var type = ResolveType(value, ctx);
        return type is null || ctx.Mappings.NumericTypes.Contains(type.Value);
    }

    /// <summary>
    /// Resolves types through the T-SQL type solver, looking symbols up via the context's resolver;
    /// null means the type is unresolved.
    /// </summary>
    private static SqlSymbolType? ResolveType(SqlExpr value, TSqlToSnowContext ctx)
        => TSqlTypeSolver.Instance.GetType(
            value,
            key => ctx.SymbolResolver.GetSymbol(key),
            recursionContext: null);

    /// <summary>
    /// Every row becomes an argument, NULL literals included.
    /// </summary>
    private static SqlExpr BuildRowWiseExtreme(List<SqlExpr> rows, string functionName)
        => Function(functionName, [.. rows]);

    /// <summary>
    /// Emits the expression for the aggregate; only AVG reaches the end, and only when wrapped in
    /// ROUND.
    /// </summary>
    private static SqlExpr BuildRowWiseAggregate(RowConstructorAggregate shape)
    {
        var rows = shape.Rows;
        // NULL literal rows are dropped from the values used by COUNT(v), SUM and AVG, while MIN,
        // MAX and COUNT(*) use all rows.
        var aggregateValues = rows
            .Where(row => row is not SqlLiteralExpr { Literal.Kind: LiteralKind.Null })
            .ToList();
        var functionName = shape.AggregateName;
        if (string.Equals(functionName, "MAX", StringComparison.OrdinalIgnoreCase))
        {
            return BuildRowWiseExtreme(rows, "GREATEST_IGNORE_NULLS");
        }

        if (string.Equals(functionName, "MIN", StringComparison.OrdinalIgnoreCase))
        {
            return BuildRowWiseExtreme(rows, "LEAST_IGNORE_NULLS");
        }

        if (string.Equals(functionName, "COUNT", StringComparison.OrdinalIgnoreCase))
        {
            // COUNT(*) counts rows, NULL rows included, so three VALUES rows give the literal 3;
            // COUNT(v) becomes a parenthesized sum of IFF(row IS NOT NULL, 1, 0).
            return shape.IsCountStar
                ? Sql.SignedNumericLiteral(rows.Count, null)
                : Parenthesized(CountOfNonNullValues(aggregateValues));
        }

        if (string.Equals(functionName, "SUM", StringComparison.OrdinalIgnoreCase))
        {
            // COALESCE(...) IS NOT NULL tests whether at least one value is non-null, so the
            // result is NULL when every value is NULL.
            var anyRowNotNull = Sql.NullPredicate(
                Function("COALESCE", [.. aggregateValues]),
                Sql.NullPredicateIsNotNull(Sql.NotKeyword()));

            // Example: values 1, NULL and a with a null: aggregateValues is [1, a], COALESCE(1, a)
            // is not null, and NVL(1, 0) + NVL(a, 0) gives 1.
            return Function(
                "IFF",
                [anyRowNotNull, SumOfNonNullValues(aggregateValues), NullLiteral()]);
        }

        // Divides the parenthesized sum by the non-null count, with NULLIF turning a zero count
        // into NULL so an all-null set divides to NULL rather than by zero; for example, 1.5, NULL
        // and 2.5 give 4.0 / 2 = 2.0.
        var exactAverage = Sql.Div(
            Parenthesized(SumOfNonNullValues(aggregateValues)),
            Function(
                "NULLIF",
                [CountOfNonNullValues(aggregateValues), Sql.SignedNumericLiteral(0, null)]));

        // Reapplies the original ROUND places; RoundPlaces is set because AVG only reaches this
        // point when wrapped in ROUND.
        return Function("ROUND", [exactAverage, shape.RoundPlaces!]);
    }

    /// <summary>
    /// Left-folds the rows into NVL(a, 0) + NVL(b, 0) + ..., so null values add zero.
    /// </summary>
    private static SqlExpr SumOfNonNullValues(List<SqlExpr> rows)
        => rows
            .Select(row => (SqlExpr)Function("NVL", [row, Sql.SignedNumericLiteral(0, null)]))
            .Aggregate((sum, value) => Sql.Plus(sum, value));

    /// <summary>
    /// Adds one for each row that is not null at run time, for example IFF(a IS NOT NULL, 1, 0) +
    /// IFF(b IS NOT NULL, 1, 0).
    /// </summary>
    private static SqlExpr CountOfNonNullValues(List<SqlExpr> rows)
        => rows
            .Select(row => (SqlExpr)Function("IFF", [
                Sql.NullPredicate(row, Sql.NullPredicateIsNotNull(Sql.NotKeyword())),
                Sql.SignedNumericLiteral(1, null),
                Sql.SignedNumericLiteral(0, null),
            ]))
            .Aggregate((count, value) => Sql.Plus(count, value));

    /// <summary>
    /// Keeps a + chain grouped when it is used as an operand, such as the AVG numerator before
    /// division.
    /// </summary>
    private static SqlExpr Parenthesized(SqlExpr value)
        => Sql.ParenthesizedExpr(new List<SqlExpr> { value });

    /// <summary>
    /// The NULL literal returned by SUM when every value is null.
    /// </summary>
    private static SqlExpr NullLiteral()
        => Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));

    /// <summary>
    /// Builds name(arg, ...) with each expression passed as a positional argument.
    /// </summary>
    private static SqlFunctionExpr Function(
        string name,
        params SqlExpr[] arguments)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr(name),
            Sql.ArgumentList(
                arguments.Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument)).ToList()));

    /// <summary>
    /// Keeps the subquery unchanged and attaches two issue decorations above it, one for placement
    /// and one for incompatible semantics.
    /// </summary>
    private SqlExpr Decline(SqlSubQuery node, TSqlToSnowContext ctx)
    {
        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.TSqlSubqueryNotCompliantWithPlacement,
            CommentPos.Above);
        /* Scalar subqueries whose semantics are incompatible with Snow. */
        EwiProcessor.AddEwiDecoration(
            node,
            ctx,
            IssueName.TSqlIncompatibleScalarSubquery,
            CommentPos.Above);
        return node;
    }

    /// <summary>
    /// The parts of one matched subquery: Rows holds one expression per VALUES row, and RoundPlaces
    /// is non-null only when the projection is ROUND.
    /// </summary>
    private sealed record RowConstructorAggregate(
        SqlSelect Select,
        SqlFromClause FromClause,
        SqlAsCorrelationName Alias,
        SqlName Column,
        SqlExpr Projection,
        SqlFunctionExpr Aggregate,
        string AggregateName,
        List<SqlExpr> Rows,
        bool IsCountStar,
        SqlExpr? RoundPlaces);
}
