/*
 * Rewrites a PIVOT operation that has several aggregates or several pivot columns into a plain
 * grouped SELECT wrapped as a derived table. IsConvertible checks whether the PIVOT has a shape
 * this code can express, and TryRewrite then builds the replacement. The SELECT lists the grouping
 * columns first, then one column per IN item and aggregate pair, each of the form
 * AGG(IFF(condition, value, NULL)) AS alias. Private helpers build the match conditions, the
 * output names derived from IN literals or aliases, and copies of the aggregates with swapped
 * arguments. The class keeps no mutable state; it shares only the emitter instance and two
 * precompiled regexes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.T12ToSnow.Utilities.TdSessionModeHelpers;
using Miberia.T12Data.Sql.Ast;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdPivotMultiAggregateRewriter
    {
        public const string MultipleFunctionsReason = "MULTIPLE FUNCTION";
        public const string MultipleColumnReason = "MULTIPLE COLUMN";
        public const string InClauseSubqueryReason = "IN CLAUSE SUBQUERY";

        private const string Asterisk = "*";
        private const string NullToken = "NULL";
        private const string TupleTokenSeparator = "_";
        private const char LiteralQuote = '\'';

        private static readonly SqlEmit Sql = SqlEmit.Instance;
        /// <summary>
        /// Matches text that is exactly one single-quoted literal whose embedded quotes are
        /// doubled; for example 'it''s' matches and 'a'b' does not.
        /// </summary>
        private static readonly Regex StringLiteralPattern = new Regex(@"^'(?:[^']|'')*'$", RegexOptions.Compiled);
        /// <summary>
        /// Matches an unsigned decimal with no leading zeros, an optional fraction, or a fraction
        /// alone; for example 0, 12, 3.5 and .5 match, while 007, -1, 1e3 and 5. do not.
        /// </summary>
        private static readonly Regex NumericLiteralPattern = new Regex(@"^(?:(?:0|[1-9][0-9]*)(?:\.[0-9]+)?|\.[0-9]+)$", RegexOptions.Compiled);

        /// <summary>
        /// Returns true only when every check below passes: there is at least one aggregate, no
        /// WITH aggregate list, a literal IN list rather than a subquery, and IN items of matching
        /// arity whose values are literals or NULL.
        /// </summary>
        public static bool IsConvertible(SqlPivotOperation pivot)
        {
            if (pivot.AggregateFunctionList.Count == 0)
                return false;

            if (pivot.WithAggregateFunctionList.HasValue)
                return false;

            if (pivot.For.InClause.ItemsOrSubquery.HasValue2)
                return false;

            if (!TdPivotUnpivotHelper.TryGetPivotColumns(pivot, out var pivotColumns))
                return false;

            // A single pivot column with at most one aggregate is refused here, so this path needs
            // either several pivot columns or several aggregates.
            if (pivotColumns.Count == 1 && pivot.AggregateFunctionList.Count <= 1)
                return false;

            if (!TryGetInItems(pivot, pivotColumns.Count, out var inItems))
                return false;

            foreach (var item in inItems)
            {
                if (!TryGetInItemExpressions(item, pivotColumns.Count, out var inExpressions))
                    return false;

                foreach (var expression in inExpressions)
                {
                    // Every IN value must be NULL or a literal, because output names and equality
                    // conditions are built straight from these values.
                    if (!expression.IsNullExpression() && expression is not SqlLiteralExpr)
                        return false;
                }

                // An unaliased item over several columns takes its output name from the tuple
                // token, so any item whose token cannot be formed is refused; for example ('a', 1)
                // yields 'a'_1.
                if (pivotColumns.Count > 1 &&
                    !item.ContainsAs() &&
                    !TryGetTupleToken(inExpressions, out _))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Repeats the column and IN item checks rather than relying on IsConvertible, and returns
        /// false as soon as any column, condition or alias cannot be built.
        /// </summary>
        public static bool TryRewrite(
            SqlPivotUnpivotTableReference node,
            SqlPivotOperation pivot,
            IReadOnlyList<SqlName> groupingColumns,
            T12ToSnowReplacerContext ctx,
            out SqlTableReference result)
        {
            // The result defaults to the original node, so a false return leaves the caller with
            // the unchanged table reference.
            result = node;

            if (!TdPivotUnpivotHelper.TryGetPivotColumns(pivot, out var pivotColumns) ||
                !TryGetInItems(pivot, pivotColumns.Count, out var inItems))
            {
                return false;
            }

            var pivotColumnExprs = new List<SqlExpr>();
            foreach (var column in pivotColumns)
            {
                var expr = TdPivotUnpivotHelper.ColumnNameToExpr(column);
                if (expr is null)
                    return false;

                pivotColumnExprs.Add(expr);
            }

            // Computed once for the whole PIVOT. When there are several pivot columns and any item
            // lacks an AS alias, character comparisons in every item's condition are right-trimmed
            // on both sides.
            bool blankPaddedMatch = pivotColumns.Count > 1 &&
                                    inItems.Exists(item => !item.ContainsAs());

            var outputColumns = new List<SqlExpr>();
            foreach (var groupingColumn in groupingColumns)
            {
                // Grouping columns come first in the select list; a column with no expression form
                // falls back to a single name built from its input text.
                outputColumns.Add(
                    TdPivotUnpivotHelper.ColumnNameToExpr(groupingColumn) ??
                    Sql.SingleNameExpr(groupingColumn.GetName(NameFormat.Input)));
            }

            // IN items form the outer loop and aggregates the inner one. Items A and B with
            // aggregates SUM and COUNT therefore give columns in the order A/SUM, A/COUNT, B/SUM,
            // B/COUNT.
            foreach (var item in inItems)
            {
                foreach (var aggregateObj in pivot.AggregateFunctionList)
                {
                    if (!TryBuildConditionalAggregate(
                        pivotColumnExprs,
                        item,
                        aggregateObj,
                        blankPaddedMatch,
                        ctx,
                        out var expr))
                    {
                        return false;
                    }

                    outputColumns.Add(expr);
                }
            }

            var bodyClauses = new List<SqlSelectBodyClause>();
            // The inner query reads directly from the PIVOT's source table reference.
            bodyClauses.Add(Sql.FromClause(
                true,
                new List<SqlFromElement>
                {
                    node.TableReference
                }));

            // With no grouping columns there is no GROUP BY, so the query aggregates the whole
            // source into a single row.
            if (groupingColumns.Count > 0)
            {
                var groupingElements = new List<SqlGroupingElement>();
                foreach (var groupingColumn in groupingColumns)
                {
                    var expr = TdPivotUnpivotHelper.ColumnNameToExpr(groupingColumn) ??
                        Sql.SingleNameExpr(groupingColumn.GetName(NameFormat.Input));
                    groupingElements.Add(Sql.GroupingExpr(expr));
                }

                bodyClauses.Add(Sql.GroupBy(groupingElements));
            }

            var innerQuery = Sql.Select(
                Sql.SelectBody(
                    null,
                    outputColumns.ToSeq<SqlExpr, SqlComma>(),
                    bodyClauses.ToSeq()));

            // The SELECT is wrapped as a derived table so that it can stand where the PIVOT table
            // reference stood.
            result = Sql.DerivedTableFactor(
                Sql.SubQuery(innerQuery, true, true),
                TableFactorOptionEmitter.CreateSequence(BuildDerivedTableAlias(pivot)));
            return true;
        }

        /// <summary>
        /// Function is a two-way union. In the call form, a single plain argument, or the argument
        /// held inside a single composite argument, is returned with true. Any other argument shape
        /// yields a "*" placeholder and false. The other form always returns its value expression.
        /// </summary>
        public static bool TryGetAggregateArgument(SqlAggregateExpressionAs aggregate, out SqlExpr argument)
        {
            if (aggregate.Function.HasValue1)
            {
                var arguments = aggregate.Function.Value1.ArgumentList.Arguments;
                if (arguments.Count == 1 && arguments[0] is SqlArgument sqlArgument)
                {
                    argument = sqlArgument.Expr;
                    return true;
                }

                if (arguments.Count == 1 &&
                    arguments[0] is SqlCompositeArgument composite &&
                    composite.Argument.HasValue &&
                    composite.Argument.Value is SqlArgument compositeArgument)
                {
                    argument = compositeArgument.Expr;
                    return true;
                }

                argument = Sql.SingleNameExpr(Asterisk);
                return false;
            }

            argument = aggregate.Function.Value2.ValueExpression;
            return true;
        }

        /// <summary>
        /// Builds one output column for one IN item and one aggregate. The aggregate's argument is
        /// replaced by IFF(condition, value, NULL), so rows that fail the condition give NULL,
        /// which aggregates ignore.
        /// </summary>
        private static bool TryBuildConditionalAggregate(
            IReadOnlyList<SqlExpr> pivotColumnExprs,
            ISqlPivotInItem inItem,
            SqlAggregateExpressionAs aggregate,
            bool blankPaddedMatch,
            T12ToSnowReplacerContext ctx,
            out SqlExpr result)
        {
            result = Sql.SingleNameExpr(Asterisk);

            if (!TryGetInItemExpressions(inItem, pivotColumnExprs.Count, out var inExpressions) ||
                !TryBuildPivotCondition(pivotColumnExprs, inExpressions, blankPaddedMatch, ctx, out var condition))
            {
                return false;
            }

            SqlExpr valueExpr;
            // A star measure such as COUNT(*) becomes the literal 1, so COUNT(IFF(cond, 1, NULL))
            // counts only the matching rows.
            if (TryGetAggregateArgument(aggregate, out var argument))
            {
                valueExpr = IsStarMeasure(argument)
                    ? Sql.SignedNumericLiteral(1, null)
                    : argument;
            }
            else if (IsStarAggregate(aggregate))
            {
                valueExpr = Sql.SignedNumericLiteral(1, null);
            }
            else
            {
                return false;
            }

            var conditionalExpr = Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(
                    Sql.Argument(condition),
                    Sql.Argument(valueExpr),
                    Sql.Argument(NullLiteral())));

            // A failure to name the column aborts the whole rewrite instead of emitting an unnamed
            // column.
            if (!TryBuildOutputAlias(inItem, aggregate, out var outputAlias))
                return false;

            result = Sql.ExprAlias(
                CopyAggregateWithArgument(aggregate, conditionalExpr, ctx),
                Sql.AsClause(outputAlias, true));
            return true;
        }

        /// <summary>
        /// An aliased item is named after its IN alias, with "_" and the aggregate alias appended
        /// when one exists. An unaliased item uses its value token and is always quoted. For
        /// example, IN ('a' AS x) with SUM(v) AS s gives x_s.
        /// </summary>
        private static bool TryBuildOutputAlias(
            ISqlPivotInItem item,
            SqlAggregateExpressionAs aggregate,
            out SqlName outputAlias)
        {
            string? aggregateAlias = null;
            if (aggregate.Aas.HasValue)
                aggregateAlias = TdPivotUnpivotHelper.UnquotedNameText(aggregate.Aas.Value.Name);

            if (item.ContainsAs())
            {
                if (!TdPivotUnpivotHelper.TryReadInAlias(item, out var inAlias))
                {
                    // "col" is only a placeholder returned with false; callers discard it.
                    outputAlias = Sql.SimpleName("col");
                    return false;
                }

                string tupleAlias = TdPivotUnpivotHelper.UnquotedNameText(inAlias);
                if (aggregateAlias is null)
                {
                    outputAlias = BuildAliasedOutputName(inAlias, tupleAlias);
                    return true;
                }

                outputAlias = BuildAliasedOutputName(
                    inAlias,
                    tupleAlias + TupleTokenSeparator + aggregateAlias);
                return true;
            }

            if (!TryGetUnaliasedInToken(item, out var token))
            {
                outputAlias = Sql.SimpleName("col");
                return false;
            }

            if (aggregateAlias is null)
            {
                outputAlias = TdPivotUnpivotHelper.QuotedIdentifier(token);
                return true;
            }

            outputAlias = TdPivotUnpivotHelper.QuotedIdentifier(
                token + TupleTokenSeparator + aggregateAlias);
            return true;
        }

        /// <summary>
        /// Multi-value items are routed through the validated tuple token. A single value gives
        /// "NULL" for a null, or else the literal's raw text with any quotes kept; for example 'a'
        /// stays 'a', and no shape check is applied.
        /// </summary>
        private static bool TryGetUnaliasedInToken(ISqlPivotInItem item, out string token)
        {
            token = string.Empty;

            if (item is TdPivotInItem tdMulti &&
                tdMulti.Exprs?.Expressions is { Count: > 1 })
            {
                return TryGetTupleToken(tdMulti.Exprs.Expressions.ToArray(), out token);
            }

            if (!TryGetInItemExpression(item, out var valueExpr))
                return false;

            if (valueExpr.IsNullExpression())
            {
                token = NullToken;
                return true;
            }

            if (valueExpr is SqlLiteralExpr literalExpr &&
                literalExpr.Literal?.Text is { Length: > 0 } literalText)
            {
                token = literalText;
                return token.Length > 0;
            }

            return false;
        }

        /// <summary>
        /// Joins the component tokens with "_" and fails on the first component that cannot be
        /// tokenised. An empty list also fails; for example (1, 'x') gives 1_'x'.
        /// </summary>
        private static bool TryGetTupleToken(IReadOnlyList<SqlExpr> components, out string token)
        {
            token = string.Empty;
            var parts = new List<string>();

            foreach (var component in components)
            {
                if (!TryGetTupleComponentToken(component, out var part))
                    return false;

                parts.Add(part);
            }

            token = string.Join(TupleTokenSeparator, parts);
            return parts.Count > 0;
        }

        private static bool TryGetTupleComponentToken(SqlExpr component, out string token)
        {
            token = string.Empty;

            // Anything that is not a literal with text is rejected before the NULL check, so NULL
            // is accepted only in literal form.
            if (component is not SqlLiteralExpr literalExpr ||
                literalExpr.Literal?.Text is not { Length: > 0 } literalText)
            {
                return false;
            }

            if (component.IsNullExpression())
            {
                token = NullToken;
                return true;
            }

            // Decimals are kept exactly as written. Integers must also parse as int, so 3000000000
            // is rejected even though it matches the pattern.
            if (NumericLiteralPattern.IsMatch(literalText))
            {
                if (literalText.Contains('.', StringComparison.Ordinal))
                {
                    token = literalText;
                    return true;
                }

                if (!int.TryParse(
                        literalText,
                        NumberStyles.None,
                        CultureInfo.InvariantCulture,
                        out _))
                {
                    return false;
                }

                token = literalText;
                return true;
            }

            // A value that is not numeric must be a well-formed quoted string literal.
            if (!StringLiteralPattern.IsMatch(literalText))
                return false;

            // Strips the outer quotes and undoubles the inner ones, so 'it''s' becomes it's.
            string value = literalText
                .Substring(1, literalText.Length - 2)
                .Replace("''", LiteralQuote.ToString(), StringComparison.Ordinal);
            // Values with trailing whitespace such as 'ab ' are rejected, as is any value
            // containing a control character.
            if (value.Length > 0 && char.IsWhiteSpace(value[value.Length - 1]))
                return false;

            foreach (char ch in value)
            {
                if (char.IsControl(ch))
                    return false;
            }

            // Re-wraps the value in single quotes without doubling them again, so 'it''s' produces
            // the token 'it's'.
            token = LiteralQuote + value + LiteralQuote;
            return true;
        }

        /// <summary>
        /// Used only to decide whether a component comparison is right-trimmed.
        /// </summary>
        private static bool IsCharacterLiteral(SqlExpr expr)
        {
            return expr is SqlLiteralExpr literalExpr &&
                   literalExpr.Literal?.Text is { Length: > 0 } text &&
                   StringLiteralPattern.IsMatch(text);
        }

        /// <summary>
        /// A bare name is emitted only when the text is a bare Snowflake identifier and the source
        /// alias was not quoted; otherwise the name is quoted, which keeps the quoting of the
        /// source alias.
        /// </summary>
        private static SqlName BuildAliasedOutputName(SqlName sourceAlias, string outputName)
        {
            if (TdPivotUnpivotHelper.IsBareSnowflakeIdentifier(outputName) &&
                !TdPivotUnpivotHelper.IsQuotedSimpleName(sourceAlias))
            {
                return Sql.SimpleName(outputName);
            }

            return TdPivotUnpivotHelper.QuotedIdentifier(outputName);
        }

        /// <summary>
        /// Rebuilds the aggregate with the given expression as its argument, keeping the function
        /// itself.
        /// </summary>
        private static SqlExpr CopyAggregateWithArgument(
            SqlAggregateExpressionAs aggregate,
            SqlExpr argument,
            T12ToSnowReplacerContext ctx)
        {
            if (aggregate.Function.HasValue1)
            {
                var original = aggregate.Function.Value1;
                var originalArgs = original.ArgumentList.Arguments;
                SqlArgumentBase? originalArgument = originalArgs.Count == 0
                    ? null
                    : originalArgs[0];

                // For an aggregate written with no arguments, the new expression becomes its sole
                // argument.
                if (originalArgument is null)
                {
                    return original.Copy(
                        null,
                        Sql.ArgumentList(Sql.Argument(argument)),
                        ctx);
                }

                // A composite first argument is copied with only its inner argument replaced, so
                // its other parts are kept.
                SqlArgumentBase newArgument = originalArgument is SqlCompositeArgument composite
                    ? composite.Copy(
                        null,
                        Sql.Argument(argument),
                        null,
                        ctx)
                    : Sql.Argument(argument);

                // The new argument list holds just the rewritten first argument.
                var wrappers = new List<SqlArgumentBase> { newArgument };
                return original.Copy(
                    null,
                    Sql.ArgumentList(wrappers.ToSeq<SqlArgumentBase, SqlComma>()),
                    ctx);
            }

            // In the second form of the union, the value expression is replaced directly.
            var set = aggregate.Function.Value2;
            return set.Copy(null, argument, ctx);
        }

        /// <summary>
        /// Checks the first argument of the call form, or the value expression of the other form,
        /// for a star.
        /// </summary>
        private static bool IsStarAggregate(SqlAggregateExpressionAs aggregate)
        {
            if (aggregate.Function.HasValue1 &&
                FunctionArgumentUtils.GetArgumentAt(aggregate.Function.Value1, 0)
                    is SqlArgument sqlArgument)
            {
                return IsStarMeasure(sqlArgument.Expr);
            }

            if (aggregate.Function.HasValue2)
                return IsStarMeasure(aggregate.Function.Value2.ValueExpression);

            return false;
        }

        /// <summary>
        /// Recognises either an all-columns expression that carries an asterisk or a single name
        /// spelled "*".
        /// </summary>
        private static bool IsStarMeasure(SqlExpr expr)
        {
            if (expr is ISqlSelectAllColumns { HasAsterisk: true })
                return true;

            if (expr is SqlSingleNameExpr singleName &&
                singleName.GetName(NameFormat.Input) == Asterisk)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// ANDs one predicate per pivot column, in column order, and fails when the column count
        /// and value count differ; for example columns (c1, c2) with ('a', 1) give c1 = 'a' AND c2
        /// = 1.
        /// </summary>
        private static bool TryBuildPivotCondition(
            IReadOnlyList<SqlExpr> pivotColumnExprs,
            IReadOnlyList<SqlExpr> inExpressions,
            bool blankPaddedMatch,
            T12ToSnowReplacerContext ctx,
            out SqlExpr condition)
        {
            condition = Sql.SingleNameExpr(Asterisk);
            if (pivotColumnExprs.Count == 0 ||
                pivotColumnExprs.Count != inExpressions.Count)
            {
                return false;
            }

            SqlExpr? accumulated = null;
            for (int componentIndex = 0; componentIndex < pivotColumnExprs.Count; componentIndex++)
            {
                var componentCondition = BuildComponentPredicate(
                    pivotColumnExprs[componentIndex],
                    inExpressions[componentIndex],
                    blankPaddedMatch,
                    ctx);

                accumulated = accumulated is null
                    ? componentCondition
                    : Sql.And(accumulated, componentCondition);
            }

            if (accumulated is null)
                return false;

            condition = accumulated;
            return true;
        }

        private static SqlExpr BuildComponentPredicate(
            SqlExpr pivotColumnExpr,
            SqlExpr inExpression,
            bool blankPaddedMatch,
            T12ToSnowReplacerContext ctx)
        {
            if (inExpression.IsNullExpression())
            {
                return Sql.NullPredicate(
                    pivotColumnExpr,
                    Sql.NullPredicateIsNotNull());
            }

            // Right-trims both sides only for character literals compared against columns that are
            // not known to be non-string, so a stored value 'ab  ' matches 'ab'.
            if (blankPaddedMatch &&
                IsCharacterLiteral(inExpression) &&
                !TdCaseSensitivityHelper.IsKnownNonStringType(pivotColumnExpr, ctx))
            {
                return Sql.Eql(
                    CaseSensitivityUtils.ApplyRTrim(pivotColumnExpr),
                    CaseSensitivityUtils.ApplyRTrim(inExpression));
            }

            // All other values use plain equality.
            return Sql.Eql(pivotColumnExpr, inExpression);
        }

        /// <summary>
        /// Requires a literal IN list rather than a subquery, with every item's arity equal to the
        /// column count. A mismatch clears the list and fails, and an empty list also fails.
        /// </summary>
        private static bool TryGetInItems(
            SqlPivotOperation pivot,
            int columnCount,
            out List<ISqlPivotInItem> inItems)
        {
            inItems = new List<ISqlPivotInItem>();

            if (columnCount < 1 || !pivot.For.InClause.ItemsOrSubquery.HasValue1)
                return false;

            foreach (var item in pivot.For.InClause.ItemsOrSubquery.Value1.Items)
            {
                if (!InItemMatchesColumnCount(item, columnCount))
                {
                    inItems = new List<ISqlPivotInItem>();
                    return false;
                }

                inItems.Add(item);
            }

            return inItems.Count > 0;
        }

        /// <summary>
        /// Single-expression items fit only one column, multi-expression items need an exact count,
        /// and any other item kind is rejected.
        /// </summary>
        private static bool InItemMatchesColumnCount(ISqlPivotInItem item, int columnCount)
        {
            return item switch
            {
                SqlPivotInItem => columnCount == 1,
                TdPivotInItem multi => multi.Exprs!.Expressions.Count == columnCount,
                _ => false
            };
        }

        /// <summary>
        /// Returns the values of one item in column order and fails when its arity does not match
        /// columnCount.
        /// </summary>
        private static bool TryGetInItemExpressions(
            ISqlPivotInItem item,
            int columnCount,
            out List<SqlExpr> expressions)
        {
            expressions = new List<SqlExpr>();

            switch (item)
            {
                case SqlPivotInItem single:
                    if (columnCount != 1)
                        return false;

                    expressions.Add(single.Expr);
                    return true;

                case TdPivotInItem multi when multi.Exprs!.Expressions.Count == columnCount:
                    expressions = multi.Exprs.Expressions.ToList();
                    return expressions.Count == columnCount;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives a one-column view of an item; on failure it returns a "*" placeholder with false.
        /// </summary>
        private static bool TryGetInItemExpression(ISqlPivotInItem item, out SqlExpr expression)
        {
            if (!TryGetInItemExpressions(item, 1, out var expressions))
            {
                expression = Sql.SingleNameExpr(Asterisk);
                return false;
            }

            expression = expressions[0];
            return true;
        }

        /// <summary>
        /// Reuses the PIVOT's derived table name, keeping whether AS was written, and otherwise
        /// names the derived table Tmp without AS.
        /// </summary>
        private static SqlAsCorrelationName BuildDerivedTableAlias(SqlPivotOperation pivot)
        {
            if (pivot.AsDerivedTableName.HasValue)
            {
                var sourceAlias = pivot.AsDerivedTableName.Value;
                return Sql.AsCorrelationName(
                    sourceAlias.Aas.HasValue,
                    sourceAlias.Name);
            }

            return Sql.AsCorrelationName(
                false,
                Sql.SimpleName("Tmp"));
        }

        /// <summary>
        /// The NULL literal used as the IFF else branch.
        /// </summary>
        private static SqlExpr NullLiteral()
        {
            return Sql.LiteralExpr(Sql.Literal(NullToken, Miberia.AnsiSql.AST.LiteralKind.Null));
        }
    }
}
