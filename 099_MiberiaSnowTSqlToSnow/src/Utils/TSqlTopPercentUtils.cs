/*
 * Decides whether a Transact-SQL select with a TOP ... PERCENT clause can be rewritten as a
 * QUALIFY filter, and performs that rewrite. IsConvertibleToQualify runs with the preprocess
 * context. It accepts only an unsigned literal percentage, none of DISTINCT, INTO, LIMIT,
 * fetch-first, offset or QUALIFY, and an ORDER BY whose every key is proven ordered. A key is
 * proven either by the recursive ProveOrdering walk (literals, casts, arithmetic, typed names, and
 * columns of CTE or VALUES sources in FROM, bounded by ProofDepthLimit) or by the UTF-8 binary
 * collation key check. TransformTopPercentToQualify then runs with the conversion context and
 * needs the TOP percent clause and ORDER BY that check required. It drops TOP and places QUALIFY
 * ROW_NUMBER() (RANK() with ties) OVER (ORDER BY ...) <= CEIL(COUNT(*) OVER () * percentage / 100)
 * before the presentation ORDER BY. IsHundredPercent and RemoveTopClause let a caller drop TOP
 * outright when it keeps every row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Utils for rewriting the <c>TOP ... PERCENT</c> clause of a Transact-SQL select as a <c>QUALIFY</c> filter.
    /// </summary>
    public static class TSqlTopPercentUtils
    {
        /// <summary>
        /// Compared case-insensitively with the direction token's text to decide that a window key
        /// sorts NULLs last.
        /// </summary>
        private const string DescKeyword = "DESC";

        /// <summary>
        /// Emitted as the single argument of the COUNT(*) window that sizes the cut-off.
        /// </summary>
        private const string CountArgument = "*";

        /// <summary>
        /// A single-part ordering name starting with this prefix is a T-SQL variable, and
        /// DoOrderingNamesBindAlike rejects it.
        /// </summary>
        private const string VariablePrefix = "@";

        /// <summary>
        /// Divisor of the emitted cut-off; for example, 10 percent of 25 rows gives CEIL(25 * 10 /
        /// 100) = CEIL(2.5) = 3 rows kept.
        /// </summary>
        private const int Percentage = 100;

        /// <summary>
        /// Inclusive upper bound for an accepted percentage, and the value at or above which
        /// IsHundredPercent reports that every row is kept.
        /// </summary>
        private const double MaxPercentage = Percentage;

        /// <summary>
        /// Recursion budget for ProveOrdering: each nested step (parenthesis, cast operand,
        /// arithmetic operand, table source hop) lowers it, and at zero the proof is None. The
        /// alias lookup also runs only while depth still equals this value, that is, only for the
        /// ORDER BY key itself.
        /// </summary>
        private const int ProofDepthLimit = 16;

        /// <summary>
        /// What a key was proven to be; None makes the select non-convertible. Integral and Number
        /// are kept apart so casts and arithmetic can be judged, and Temporal keys are accepted
        /// directly but rejected inside casts or arithmetic.
        /// </summary>
        private enum OrderingProof
        {
            None,
            Temporal,
            Number,
            Integral,
        }

        /// <summary>
        /// A CTE or VALUES source from the FROM clause. Name is the alias, correlation name or CTE
        /// name used to match two-part column references, and Columns is the declared column list.
        /// The collectors set Values for a VALUES source and Body for a CTE, never both.
        /// </summary>
        private sealed record ProvenTableSource(
            string Name,
            SqlColumnNameList Columns,
            TSqlTableValueConstructor? Values,
            TSqlSelectBody? Body
        );

        /// <summary>
        /// <c>SqlType</c> to the ordering proof it certifies.
        /// </summary>
        private static readonly Dictionary<SqlType, OrderingProof> ProvenTypes = new()
        {
            [SqlType.AproxNumeric] = OrderingProof.Number,
            [SqlType.Bigint] = OrderingProof.Integral,
            [SqlType.Bit] = OrderingProof.Integral,
            [SqlType.Bool] = OrderingProof.Integral,
            [SqlType.Boolean] = OrderingProof.Integral,
            [SqlType.Byteint] = OrderingProof.Integral,
            [SqlType.Date] = OrderingProof.Temporal,
            [SqlType.Datetime] = OrderingProof.Temporal,
            [SqlType.Dec] = OrderingProof.Number,
            [SqlType.DecFloat] = OrderingProof.Number,
            [SqlType.Decimal] = OrderingProof.Number,
            [SqlType.Double] = OrderingProof.Number,
            [SqlType.DoublePrecision] = OrderingProof.Number,
            [SqlType.ExactNumeric] = OrderingProof.Number,
            [SqlType.Float] = OrderingProof.Number,
            [SqlType.Float4] = OrderingProof.Number,
            [SqlType.Float8] = OrderingProof.Number,
            [SqlType.Int] = OrderingProof.Integral,
            [SqlType.Integer] = OrderingProof.Integral,
            [SqlType.Tinyint] = OrderingProof.Integral,
            [SqlType.Number] = OrderingProof.Number,
            [SqlType.Numeric] = OrderingProof.Number,
            [SqlType.Real] = OrderingProof.Number,
            [SqlType.Smallint] = OrderingProof.Integral,
            [SqlType.Time] = OrderingProof.Temporal,
            [SqlType.Timestamp] = OrderingProof.Temporal,
            [SqlType.Timestamptz] = OrderingProof.Temporal,
            [SqlType.Timestamp_LTZ] = OrderingProof.Temporal,
            [SqlType.Timestamp_LTZ] = OrderingProof.Temporal,
            [SqlType.Timestampntz] = OrderingProof.Temporal,
            [SqlType.Timestamptz] = OrderingProof.Temporal,
            [SqlType.Tinyint] = OrderingProof.Integral,
        };

        /// <summary>
        /// Whether the cut-off keeps its standard semantics once converted to a <c>QUALIFY</c> select, that is, every source row is cut off before
        /// presentation ordering, and its presentation ordering is deterministic.
        /// </summary>
        /// <param name="node">The select node with the <c>TOP</c> clause.</param>
        /// <param name="ctx">The preprocess context, carrying the symbol resolution of unqualified ordering keys.</param>
        /// <returns><c>true</c> if the cut-off can be converted losslessly; otherwise, <c>false</c>.</returns>
        public static bool IsConvertibleToQualify(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // Only the first TOP clause carrying PERCENT counts; a plain TOP n yields null here
            // and the select is declined.
            var topClause = GetTopPercentClause(node);

            // The percentage must be an unsigned numeric literal from 0 to 100, optionally in
            // parentheses; a variable or a computed expression makes the select non-convertible.
            if (topClause is null || GetPercentageExpression(topClause) is null)
            {
                return false;
            }

            if (node.StartOptions.Any(option => option is SqlSetQuantifierDistinct))
            {
                return false;
            }

            // The rewrite adds its own QUALIFY and copies the other clauses unchanged, so a select
            // already carrying one of these clauses is declined.
            if (
                node.IntoClause is not null
                || node.LimitClause is not null
                || node.FecthFirstClause is not null
                || node.ResultOffsetClause is not null
                || node.SelectBodyClauses.Any(clause => clause is SqlQualify)
            )
            {
                return false;
            }

            // Last gate: a non-empty ORDER BY whose every key binds as in T-SQL and is proven
            // ordered.
            return IsSupportedWindowOrderBy(node, ctx);
        }

        /// <summary>
        /// Whether the literal percentage factor retains every row.
        /// </summary>
        /// <param name="node">The node with the <c>TOP</c> clause.</param>
        /// <returns><c>true</c> if the percentage is 100; otherwise, <c>false</c>.</returns>
        public static bool IsHundredPercent(TSqlSelectBody node)
        {
            // GetPercentageExpression already caps accepted literals at 100, so the comparison
            // below passes only for values equal to 100; "100.0" passes and "99.9" does not.
            var topClause = GetTopPercentClause(node);

            if (
                topClause is not null
                && GetPercentageExpression(topClause) is SqlSignedNumericLiteral literal
                && TryParsePercentage(literal, out var value)
                && (value >= MaxPercentage)
            )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the <c>TOP</c> clause with a <c>QUALIFY</c> filter placed before the presentation ordering.
        /// </summary>
        /// <param name="node">The select node that carries the <c>TOP</c> clause.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>A copy of <paramref name="node"/> without its leading <c>TOP</c> clause and with the <c>QUALIFY</c> filter.</returns>
        public static TSqlSelectBody TransformTopPercentToQualify(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            // The null-forgiving operators require a TOP percent clause with an accepted literal
            // and an ORDER BY on the node, which IsConvertibleToQualify checks.
            var topClause = GetTopPercentClause(node)!;
            // When the context's original node is a select body, its ORDER BY is what the
            // collation key builder compares the current ORDER BY against; otherwise the node
            // itself serves.
            var source = ctx.OriginalNode as TSqlSelectBody ?? node;
            var orderBy = node.OrderByClause!;
            // WITH TIES being present switches the window function from ROW_NUMBER to RANK inside
            // EmitQualify.
            var qualify = EmitQualify(orderBy, source, GetPercentageExpression(topClause)!, topClause.WithTies.HasValue, ctx);

            List<SqlSelectBodyClause> clauses = [];

            // The QUALIFY is inserted immediately before the ORDER BY clause, so the filter
            // applies before presentation ordering. A clause list without an SqlOrderBy would
            // receive no QUALIFY.
            foreach (var clause in node.SelectBodyClauses)
            {
                if (clause is SqlOrderBy presentationOrder)
                {
                    clauses.Add(qualify);
                    clauses.Add(EmitPresentationOrderBy(presentationOrder, source, ctx));
                }
                else
                {
                    clauses.Add(clause);
                }
            }

            // The start options passed to the copy lack every TOP clause, not only the percent
            // one.
            return node.Copy(RemoveTopStartOption(node), null, clauses, ctx);
        }

        /// <summary>
        /// Removes the leading <c>TOP</c> clause.
        /// </summary>
        /// <param name="node">The select node that carries the <c>TOP</c> clause.</param>
        /// <param name="ctx">The conversion context.</param>
        /// <returns>A copy of <paramref name="node"/> without its leading <c>TOP</c> clause.</returns>
        public static TSqlSelectBody RemoveTopClause(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            // Drops TOP without adding any filter; together with IsHundredPercent this covers a
            // cut-off that keeps every row.
            return node.Copy(RemoveTopStartOption(node), null, null, ctx);
        }

        private static Sequence<ISqlSelectBodyStartOption> RemoveTopStartOption(TSqlSelectBody node)
        {
            // The predicate matches any TSqlTopClause regardless of its contents, so all TOP
            // options are removed.
            return CommonUtils.RemoveElementsFromSequence(
                node.StartOptions,
                (TSqlTopClause _) => true
            );
        }

        private static TSqlTopClause? GetTopPercentClause(TSqlSelectBody node)
        {
            // Returns null when no start option is a TOP clause with PERCENT.
            return node.StartOptions.FirstOrDefault(option =>
                option is TSqlTopClause topClause && topClause.Percent.HasValue
            ) as TSqlTopClause;
        }

        /// <summary>
        /// The percentage expression, when it is acceptable.
        /// </summary>
        /// <param name="node">The node whose percentage expression is required.</param>
        /// <returns>The percentage expression; otherwise, <c>null</c>.</returns>
        private static SqlExpr? GetPercentageExpression(TSqlTopClause node)
        {
            var expression = node.Expression;

            // TOP (10) PERCENT is unwrapped to the literal 10; only the first element inside the
            // parentheses is examined.
            if (expression is SqlParenthesizedExpr parenthesized)
            {
                expression = parenthesized.Expr.First;
            }

            // The returned expression is the unwrapped literal, so the cut-off embeds it without
            // its parentheses.
            return expression is SqlSignedNumericLiteral literal && IsAcceptedPercentage(literal)
                ? expression
                : null;
        }

        private static bool IsAcceptedPercentage(SqlSignedNumericLiteral literal)
        {
            // Any explicit sign, even a plus, is rejected. The bounds are inclusive: 0 and 100
            // pass, and 100.5 fails.
            return !literal.Sign.HasValue
                && TryParsePercentage(literal, out var value)
                && value is >= 0 and <= MaxPercentage;
        }

        private static bool TryParsePercentage(SqlSignedNumericLiteral literal, out double value)
        {
            // Invariant culture with NumberStyles.Float lets "12.5" and "1e1" parse the same way
            // whatever the current culture's decimal separator is.
            return double.TryParse(
                literal.Literal.Text,
                NumberStyles.Float,
                CultureInfo.InvariantCulture,
                out value
            );
        }

        private static bool IsSupportedWindowOrderBy(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // An ORDER BY with no items, or aliases referenced outside the ORDER BY, rules out the
            // conversion.
            if (
                node.OrderByClause is not { Columns.Count: > 0 } orderBy
                || !AreAliasesReadOnlyByTheOrdering(node)
            )
            {
                return false;
            }

            foreach (var item in orderBy.Columns)
            {
                // Each item must be a direction item over a non-literal expression (a literal
                // would be positional or constant), must hold no window function, and its
                // single-part names must bind the same way under both semantics.
                if (
                    item is not SqlOrderDirection column
                    || column.Expr is SqlSignedNumericLiteral or SqlLiteralExpr
                    || column.Descendants().OfType<SqlOverExpression>().Any()
                    || !DoOrderingNamesBindAlike(column, node, ctx)
                )
                {
                    return false;
                }

                // Either proof path is enough: the type-based ordering proof, or a collation key
                // the UTF-8 binary helper can prove from the FROM clause.
                if (!IsProvenOrderingKey(column.Expr, node, ctx) && !TSqlUtf8BinaryCollationKey.IsProvableKey(column.Expr,
                        node.FromClause, ctx.SymbolResolver))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Collects the select-list aliases case-insensitively, then rejects when any single-part
        /// name in the select-list expressions or in a non-ORDER BY clause matches one. For
        /// example, SELECT x AS y, y + 1 AS z fails because y names an alias.
        /// </summary>
        private static bool AreAliasesReadOnlyByTheOrdering(TSqlSelectBody node)
        {
            var aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (var column in node.Columns)
            {
                if (column is ISqlColumnAlias { } alias && !string.IsNullOrEmpty(alias.GetAliasName()))
                {
                    aliases.Add(alias.GetAliasName()!);
                }
            }

            // Without aliases nothing can collide, so the scans below are skipped.
            if (aliases.Count == 0)
            {
                return true;
            }

            foreach (var orderingExpr in node.Columns)
            {
                foreach (var name in SinglePartNames(orderingExpr))
                {
                    if (aliases.Contains(name))
                    {
                        return false;
                    }
                }
            }

            // ORDER BY references to aliases are judged by DoOrderingNamesBindAlike and the alias
            // lookup in ProveOrdering, so that clause is excluded here.
            foreach (
                var clause in node.SelectBodyClauses.Where(clause => clause is not SqlOrderBy)
            )
            {
                foreach (var name in SinglePartNames(clause))
                {
                    if (aliases.Contains(name))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private static bool DoOrderingNamesBindAlike(
            SqlOrderDirection item,
            TSqlSelectBody node,
            TSqlPreProcessContext ctx
        )
        {
            foreach (var name in SinglePartNames(item))
            {
                // Variables cannot be proven ordered by name, so one anywhere in the item declines
                // the select.
                if (name.StartsWith(VariablePrefix, StringComparison.Ordinal))
                {
                    return false;
                }

                // Counts select items whose alias equals this name case-insensitively.
                var aliases = 0;

                foreach (var column in node.Columns)
                {
                    if (
                        column is ISqlColumnAlias alias
                        && string.Equals(
                            alias.GetAliasName(),
                            name,
                            StringComparison.OrdinalIgnoreCase
                        )
                    )
                    {
                        aliases++;
                    }
                }

                // A name matching no alias passes. One matching exactly one alias passes only when
                // the FROM sources can be enumerated and none declares a column of that name; for
                // example, ORDER BY total with alias total over VALUES columns (id, amount)
                // passes, but fails if a column is named total. Two or more matching aliases
                // always fail.
                if (
                    aliases > 0
                    && (aliases > 1 || !IsNameAbsentFromEnumeratedSources(name, node, ctx))
                )
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsNameAbsentFromEnumeratedSources(
            string name,
            TSqlSelectBody node,
            TSqlPreProcessContext ctx
        )
        {
            // Without a FROM clause the absence cannot be shown, so the result is false and the
            // caller declines.
            if (node.FromClause is null)
            {
                return false;
            }

            List<ProvenTableSource> sources = [];

            // Every FROM item must collect into CTE or VALUES sources; a base table or other
            // reference makes the result false.
            foreach (var reference in node.FromClause.Tables)
            {
                if (
                    reference is not SqlTableReference tableReference
                    || !CollectTableSources(tableReference, ctx, sources)
                )
                {
                    return false;
                }
            }

            foreach (var source in sources)
            {
                foreach (var column in source.Columns.ColumnNames)
                {
                    if (
                        string.Equals(
                            column.GetName(NameFormat.Original),
                            name,
                            StringComparison.OrdinalIgnoreCase
                        )
                    )
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Yields the node itself when it is a one-part name, then every one-part name among its
        /// descendants; multi-part names such as t.c are skipped, and a name may be yielded more
        /// than once.
        /// </summary>
        private static IEnumerable<string> SinglePartNames(ICompound node)
        {
            if (node is SqlExprName { Names: var names })
            {
                var parts = names.ToList();

                if (parts.Count == 1)
                {
                    yield return parts[0];
                }
            }

            foreach (var descendant in node.Descendants())
            {
                if (descendant is SqlExprName { Names: var descendantNames })
                {
                    var nameParts = descendantNames.ToList();

                    if (nameParts.Count == 1)
                    {
                        yield return nameParts[0];
                    }
                }
            }
        }

        private static bool IsProvenOrderingKey(SqlExpr expr, TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            // Starts the proof with the full depth budget, which also enables the one-time alias
            // lookup in ProveOrdering.
            return ProveOrdering(expr, node, ctx, ProofDepthLimit) != OrderingProof.None;
        }

        private static OrderingProof ProveOrdering(
            SqlExpr expr,
            TSqlSelectBody node,
            TSqlPreProcessContext ctx,
            int depth
        )
        {
            // Depth exhaustion declines rather than recursing further through nested expressions
            // or table sources.
            if (depth <= 0)
            {
                return OrderingProof.None;
            }

            // NULL sorts where it always sorts, whatever it was typed as.
            if (ExpressionUtils.IsNullExpression(expr))
            {
                return OrderingProof.Integral;
            }

            // For example, 42 proves Integral and 4.2 or 1e3 prove Number.
            if (expr is SqlSignedNumericLiteral literal)
            {
                return ProveNumericLiteral(literal);
            }

            // Only a single-element parenthesized expression recurses; a multi-element one falls
            // through to the name check and yields None.
            if (expr is SqlParenthesizedExpr { Expr.Count: 1 } parenthesized)
            {
                return ProveOrdering(parenthesized.Expr.ElementAt(0), node, ctx, depth - 1);
            }

            if (expr is SqlCastSpecification cast)
            {
                return ProveCast(cast, node, ctx, depth);
            }

            if (expr is SqlPlus plus)
            {
                return CombineOperands(plus.Left, plus.Right, node, ctx, depth);
            }

            if (expr is SqlMinus minus)
            {
                return CombineOperands(minus.Left, minus.Right, node, ctx, depth);
            }

            if (expr is SqlMult product)
            {
                return CombineOperands(product.Left, product.Right, node, ctx, depth);
            }

            if (expr is not SqlExprName name)
            {
                return OrderingProof.None;
            }

            // T-SQL binds an ORDER BY name to a matching select alias, so only the top-level key
            // is redirected; names inside CTE bodies or aliased expressions are never redirected
            // again because depth has already dropped.
            if (
                depth == ProofDepthLimit
                && expr is ISqlSingleNameExpr singleName
                && GetAliasedExpression(node, singleName.GetName(NameFormat.Original))
                    is { } aliasedExpression
            )
            {
                // T-SQL resolves an ORDER BY name to the select item it aliases, so that expression is what orders.
                return ProveOrdering(aliasedExpression, node, ctx, depth - 1);
            }

            // The type solver resolves the name through the preprocess symbol resolver. A resolved
            // type that is missing from ProvenTypes gives None without falling back to the table
            // sources.
            var type = TSqlTypeSolver.Instance.GetType(
                name,
                key => ctx.SymbolResolver.GetSymbol(key, null, default),
                null,
                false
            );

            if (type is not null)
            {
                return ProvenTypes.TryGetValue(type.Value, out var directProof)
                    ? directProof
                    : OrderingProof.None;
            }

            // An unresolved name may still be a column of a CTE or VALUES source, proven from its
            // definition.
            return ProveTableSourceColumn(name, node, ctx, depth - 1);
        }

        private static OrderingProof ProveNumericLiteral(SqlSignedNumericLiteral literal)
        {
            // A literal without text cannot be classified and yields None.
            var text = literal.Literal?.Text;

            if (string.IsNullOrEmpty(text))
            {
                return OrderingProof.None;
            }

            // A decimal point or an exponent makes the literal a float.
            return text.IndexOf('.') >= 0 || text.IndexOf('e') >= 0 || text.IndexOf('E') >= 0
                ? OrderingProof.Number
                : OrderingProof.Integral;
        }

        private static OrderingProof ProveCast(
            SqlCastSpecification cast,
            TSqlSelectBody node,
            TSqlPreProcessContext ctx,
            int depth
        )
        {
            // The cast target must be a type listed in ProvenTypes.
            if (
                cast.Target?.GetDataType() is not { } target
                || !ProvenTypes.TryGetValue(target, out var targetProof)
            )
            {
                return OrderingProof.None;
            }

            // Casting to a temporal type is never proven, even from an integral operand.
            if (targetProof == OrderingProof.Temporal)
            {
                return OrderingProof.None;
            }

            // Only an integral operand is accepted. CAST(3 AS DECIMAL) proves Number, while
            // CAST(1.5 AS INT) yields None because its operand proves Number.
            if (
                cast.CastOperand is not { Operand: { HasValue1: true } operand }
                || ProveOrdering(operand.Value1, node, ctx, depth - 1) != OrderingProof.Integral
            )
            {
                return OrderingProof.None;
            }

            // The result takes the target's kind, so CAST(id AS FLOAT) with an INT id proves
            // Number.
            return targetProof;
        }

        // Integers combine as integers; any other numeric operand makes the result a number.
        private static OrderingProof CombineOperands(
            SqlExpr left,
            SqlExpr right,
            TSqlSelectBody node,
            TSqlPreProcessContext ctx,
            int depth
        )
        {
            // Both operands spend one level of depth each, so a deep chain of additions exhausts
            // the budget sooner than a flat one.
            var leftProof = ProveOrdering(left, node, ctx, depth - 1);
            var rightProof = ProveOrdering(right, node, ctx, depth - 1);

            if (leftProof == OrderingProof.None || rightProof == OrderingProof.None)
            {
                return OrderingProof.None;
            }

            // Date or time arithmetic is not proven, so a temporal operand on either side
            // declines.
            if (leftProof == OrderingProof.Temporal || rightProof == OrderingProof.Temporal)
            {
                return OrderingProof.None;
            }

            return leftProof == OrderingProof.Integral && rightProof == OrderingProof.Integral
                ? OrderingProof.Integral
                : OrderingProof.Number;
        }

        /// <summary>
        /// The select item aliased by <paramref name="name"/>, case-insensitively and only when there is exactly one such alias.
        /// </summary>
        private static SqlExpr? GetAliasedExpression(TSqlSelectBody node, string name)
        {
            SqlExpr? aliased = null;

            foreach (var column in node.Columns)
            {
                if (
                    column is ISqlColumnAlias { } alias
                    && string.Equals(alias.GetAliasName(), name, StringComparison.OrdinalIgnoreCase)
                )
                {
                    // A second alias with the same name makes the binding ambiguous, so null is
                    // returned instead of the first match.
                    if (aliased != null)
                    {
                        return null;
                    }

                    aliased = alias.GetExpression();
                }
            }

            return aliased;
        }

        private static OrderingProof ProveTableSourceColumn(
            SqlExprName nameExpr,
            TSqlSelectBody node,
            TSqlPreProcessContext ctx,
            int depth
        )
        {
            // Needs remaining depth and a FROM clause to look the column up in.
            if (depth <= 0 || node.FromClause is null)
            {
                return OrderingProof.None;
            }

            // Single or TableName.Column only. Multi-part column names are not resolved here.
            var names = nameExpr.Names.ToList();

            if (names.Count is < 1 or > 2)
            {
                return OrderingProof.None;
            }

            // Only CTE and VALUES sources are eligible.
            List<ProvenTableSource> sources = [];

            // Every FROM item must collect into a CTE or VALUES source; any base table makes this
            // name unprovable.
            foreach (var reference in node.FromClause.Tables)
            {
                if (
                    reference is not SqlTableReference tableReference
                    || !CollectTableSources(tableReference, ctx, sources)
                )
                {
                    return OrderingProof.None;
                }
            }

            ProvenTableSource? source = null;
            var ordinal = -1;

            foreach (var candidate in sources)
            {
                // With a two-part name, the first part must equal the source's exported name
                // case-insensitively; a one-part name is looked up in every source.
                if (
                    names.Count == 2
                    && !string.Equals(candidate.Name, names[0], StringComparison.OrdinalIgnoreCase)
                )
                {
                    continue;
                }

                // The last name part is the column. IndexOfColumn returns -1 both when the column
                // is absent and when the list declares it twice.
                var position = IndexOfColumn(candidate.Columns.ColumnNames, names[^1]);

                if (position >= 0)
                {
                    if (source != null)
                    {
                        // Ambiguous: decline rather than guess which declaration the reference binds to.
                        return OrderingProof.None;
                    }

                    source = candidate;
                    ordinal = position;
                }
            }

            if (source is null)
            {
                return OrderingProof.None;
            }

            // The ordinal selects the same position in every VALUES row or in the CTE body's
            // select list.
            return ProveSourceColumn(source, ordinal, node, ctx, depth - 1);
        }

        private static bool CollectTableSources(
            SqlTableReference reference,
            TSqlPreProcessContext ctx,
            List<ProvenTableSource> sources
        )
        {
            // A join collects its left side first, then its right; a join without a second
            // reference fails. A false return leaves partial entries in the shared list, but both
            // callers stop on it.
            if (reference is SqlJoinedTable joined)
            {
                if (
                    CollectTableSources(joined.TableReference, ctx, sources)
                    && joined.Join.TableReference2.HasValue
                )
                {
                    return CollectTableSources(joined.Join.TableReference2.Value, ctx, sources);
                }

                return false;
            }

            // Table-or-query factors are treated as references to common table expressions only.
            if (reference is SqlTableOrQueryFactor { } factor)
            {
                return CollectCommonTableExpressionSource(factor, ctx, sources);
            }

            if (reference is not SqlTableFactor factorWithValues)
            {
                return false;
            }

            var descendants = factorWithValues.Descendants().ToList();

            // A VALUES derived table must hold exactly one table value constructor and no nested
            // select anywhere below it.
            if (
                descendants.OfType<TSqlTableValueConstructor>().Count() != 1
                || descendants.OfType<SqlSelectBody>().Any()
            )
            {
                return false;
            }

            // Both a correlation name and a column list are required; (VALUES (1, 'a'), (2, 'b'))
            // AS v(id, name) becomes source v with columns id and name.
            var correlationName = factorWithValues.GetOption<SqlAsCorrelationName>()?.CorrelationName ?? default;
            var columns = factorWithValues.GetOption<SqlColumnNameList>();

            if (!correlationName.HasValue || columns is null)
            {
                return false;
            }

            sources.Add(new ProvenTableSource(
                correlationName.Value.GetName(NameFormat.Original),
                columns,
                descendants.OfType<TSqlTableValueConstructor>().First(),
                null
            ));

            return true;
        }

        private static bool CollectCommonTableExpressionSource(
            SqlTableOrQueryFactor factor,
            TSqlPreProcessContext ctx,
            List<ProvenTableSource> sources
        )
        {
            // A factor with no name, or an empty one, cannot be matched to a CTE.
            if (factor.TableOrQuery?.GetName(NameFormat.Original) is not { } name || string.IsNullOrEmpty(name))
            {
                return false;
            }

            // Only a CTE with an explicit column list qualifies, since that list defines the
            // ordinals.
            if (FindCommonTableExpression(name, ctx) is not { WithColumnNameList.HasValue: true } cte)
            {
                return false;
            }

            // The query must contain exactly one select body; nested selects count too, so a CTE
            // with a subquery is declined.
            var bodies = cte.Query.Descendants().OfType<TSqlSelectBody>().ToList();

            if (bodies.Count != 1)
            {
                return false;
            }

            var exportedName = name;

            // An alias replaces the CTE name for two-part matching, so c.x matches FROM cte AS c
            // but cte.x no longer does.
            if (factor.GetTableAlias() is { } tableAlias)
            {
                exportedName = tableAlias.GetName(NameFormat.Original);
            }

            sources.Add(new ProvenTableSource(exportedName, cte.WithColumnNameList.Value, null, bodies[0]));
            return true;
        }

        private static SqlCommonTableExpression? FindCommonTableExpression(string name, TSqlPreProcessContext ctx)
        {
            // Scopes are searched in order and the first one holding a matching CTE wins; a scope
            // with two matches returns null rather than falling through to later scopes.
            foreach (var scope in ctx.CommonTableExpressionScopes)
            {
                SqlCommonTableExpression? match = null;

                foreach (var element in scope.CTEs)
                {
                    if (
                        element is SqlCommonTableExpression cte
                        && string.Equals(cte.GetName(), name, StringComparison.OrdinalIgnoreCase)
                    )
                    {
                        if (match != null)
                        {
                            // Decline the ambiguous AST rather than choosing one.
                            return null;
                        }

                        match = cte;
                    }
                }

                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        private static OrderingProof ProveSourceColumn(
            ProvenTableSource source,
            int ordinal,
            TSqlSelectBody node,
            TSqlPreProcessContext ctx,
            int depth
        )
        {
            if (depth <= 0)
            {
                return OrderingProof.None;
            }

            // A CTE source is proven from the select item at the same ordinal in its body.
            if (source.Body is { } body)
            {
                return ProveProjectedColumn(body, source.Columns.ColumnNames.Count, ordinal, ctx, depth - 1);
            }

            var entries = source.Values;
            // The fold starts at Integral, the identity for CombineEntries, so rows (1), (2) prove
            // Integral, while (1), (2.5) prove Number. With no rows the result stays Integral.
            var proof = OrderingProof.Integral;

            // The collectors set Values whenever Body is null, which the null-forgiving operator
            // relies on.
            foreach (var row in entries!.ExpressionList)
            {
                proof = CombineEntries(proof, ProveEntryAt(row, ordinal, node, ctx, depth - 1));

                if (proof == OrderingProof.None)
                {
                    return OrderingProof.None;
                }
            }

            return proof;
        }

        private static OrderingProof ProveProjectedColumn(
            TSqlSelectBody body,
            int declaredColumns,
            int ordinal,
            TSqlPreProcessContext ctx,
            int depth
        )
        {
            // An asterisk's columns are not visible to the symbol table, and a body without exactly one item per declared column has no
            // single entry at the ordinal.
            if (
                body.Columns.Count != declaredColumns
                || body.Columns.Count <= ordinal
                || body.Columns.Any(column =>
                    column is SqlQualifiedAsterisk
                    || column is ISqlSelectAllColumns { HasAsterisk: true }
                )
            )
            {
                return OrderingProof.None;
            }

            // Positions match because the body has exactly one item per declared column; an
            // aliased item is unwrapped to its expression.
            var column = body.Columns.ElementAt(ordinal);

            if (column is ISqlColumnAlias alias)
            {
                column = alias.GetExpression();
            }

            if (column is null)
            {
                return OrderingProof.None;
            }

            // The body becomes the scope, so names in the item resolve against the CTE's own FROM
            // clause; depth is passed on unchanged.
            return ProveOrdering(column, body, ctx, depth);
        }

        /// <summary>
        /// Combines two proofs: equal kinds stay as they are, Integral with Number gives Number,
        /// and Temporal mixed with anything else, or None on either side, gives None.
        /// </summary>
        private static OrderingProof CombineEntries(OrderingProof column, OrderingProof entry)
        {
            if (column == OrderingProof.None || entry == OrderingProof.None)
            {
                return OrderingProof.None;
            }

            if (column == entry)
            {
                return column;
            }

            return column == OrderingProof.Temporal || entry == OrderingProof.Temporal
                ? OrderingProof.None
                : OrderingProof.Number;
        }

        private static int IndexOfColumn(Sequence<SqlName, SqlComma> columnNames, string name)
        {
            // Zero-based position; for columns (id, amount), "AMOUNT" yields 1 and "price" yields
            // -1.
            var index = -1;
            var position = 0;

            foreach (var column in columnNames)
            {
                if (
                    string.Equals(
                        column.GetName(NameFormat.Original),
                        name,
                        StringComparison.OrdinalIgnoreCase
                    )
                )
                {
                    if (index >= 0)
                    {
                        // A duplicate column name is invalid T-SQL; decline rather than guess which column a reference resolves to.
                        return -1;
                    }

                    index = position;
                }

                position++;
            }

            return index;
        }

        private static OrderingProof ProveEntryAt(
            SqlParenthesizedExpr row,
            int ordinal,
            TSqlSelectBody node,
            TSqlPreProcessContext ctx,
            int depth
        )
        {
            // A row shorter than the ordinal has no entry to prove, so the whole column fails.
            if (row.Expr.Count <= ordinal)
            {
                return OrderingProof.None;
            }

            return ProveOrdering(row.Expr.ElementAt(ordinal), node, ctx, depth);
        }

        private static SqlQualify EmitQualify(
            SqlOrderBy orderBy,
            TSqlSelectBody source,
            SqlExpr percentage,
            bool withTies,
            TSqlToSnowContext ctx
        )
        {
            // ROW_NUMBER keeps exactly the cut-off count. RANK, used for WITH TIES, also keeps
            // peers of the last row; ranks 1, 2, 2, 4 with a cut-off of 2 keep three rows.
            var rowNumberName = "ROW_NUMBER";

            if (withTies)
            {
                rowNumberName = "RANK";
            }

            // The window carries only an ORDER BY derived from the select's ORDER BY, with no
            // partition or frame.
            var rowNumberOver = SqlEmit.Instance.WindowSpecification(
                null,
                null,
                EmitWindowOrderBy(orderBy, source, ctx),
                null
            );
            var windowFunction = EmitWindowFunction(rowNumberName, rowNumberOver);
            var cutoff = EmitRowCutoff(percentage);

            // Rows whose window number is at most the cut-off pass, which is the QUALIFY filter
            // that TransformTopPercentToQualify inserts.
            return SqlEmit.Instance.Qualify(SqlEmit.Instance.LtEq(windowFunction, cutoff));
        }

        private static SqlOrderBy EmitWindowOrderBy(
            SqlOrderBy orderBy,
            TSqlSelectBody source,
            TSqlToSnowContext ctx
        )
        {
            List<SqlOrderByValue> items = [];

            // Items that are not SqlOrderDirection are skipped, so they take no part in the window
            // ordering.
            for (var index = 0; index < orderBy.Columns.Count; index++)
            {
                var item = orderBy.Columns[index];

                if (item is SqlOrderDirection column)
                {
                    // The key at this index is compared with the source ORDER BY at the same
                    // index; when a UTF-8 binary collation key can be built, it replaces the
                    // item's expression.
                    if (TSqlUtf8BinaryCollationKey.TryBuildKeyAt(source.OrderByClause!, orderBy, index, out var collationKey))
                    {
                        column = column.Copy(expr: collationKey, trackerTokenSource: ctx);
                    }

                    items.Add(EmitWindowOrderDirection(column, ctx));
                }
            }

            return SqlEmit.Instance.OrderBy(items);
        }

        private static SqlOrderBy EmitPresentationOrderBy(
            SqlOrderBy orderBy,
            TSqlSelectBody source,
            TSqlToSnowContext ctx
        )
        {
            List<SqlOrderByValue> items = [];

            for (var index = 0; index < orderBy.Columns.Count; index++)
            {
                var item = orderBy.Columns[index];

                // Presentation items are kept in place; only an item whose collation key was built
                // is replaced, and only that one gets the NULLS handling of the window items.
                if (
                    item is SqlOrderDirection column
                    && TSqlUtf8BinaryCollationKey.TryBuildKeyAt(source.OrderByClause!, orderBy, index, out var collationKey)
                )
                {
                    item = EmitWindowOrderDirection(column.Copy(expr: collationKey, trackerTokenSource: ctx), ctx);
                }

                items.Add(item);
            }

            // Copying the original ORDER BY keeps its own node and only swaps in the rebuilt item
            // list.
            return orderBy.Copy(Sequence.Create<SqlOrderByValue, SqlComma>(items, null, false), ctx);
        }

        private static SqlOrderDirection EmitWindowOrderDirection(
            SqlOrderDirection column,
            TSqlToSnowContext ctx
        )
        {
            // A key with an explicit NULLS placement is copied without the normalization below.
            if (column.NullsDirec.HasValue)
            {
                return column.Copy(direc: null, nullsDirec: null, trackerTokenSource: ctx);
            }

            // Without DESC, T-SQL's least-value NULL sorts first, so ascending and unspecified
            // keys get NULLS FIRST.
            var nullsDirec = NullDirection.First;

            if (
                column.Direc.HasValue
                && column.Direc.Value is SqlAscDescDirection { Direction: { } order }
                && string.Equals(order.Text, DescKeyword, StringComparison.OrdinalIgnoreCase)
            )
            {
                // T-SQL sorts NULL as the least value, so a descending key puts NULL rows last.
                nullsDirec = NullDirection.Last;
            }

            // The copy gets an explicit NULLS FIRST or LAST so the window ordering places NULL
            // rows where T-SQL would.
            return column.Copy(
                direc: null,
                nullsDirec: SqlEmit.Instance.NullsFirstLast(nullsDirec),
                trackerTokenSource: ctx
            );
        }

        private static SqlExpr EmitRowCutoff(SqlExpr percentage)
        {
            // The cut-off is CEIL(COUNT(*) OVER () * CAST(p AS FLOAT) / 100); for 7 rows at 50
            // percent that is CEIL(3.5) = 4.
            var countFunctionArguments = SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase>
            {
                SqlEmit.Instance.Argument(
                    SqlEmit.Instance.SingleNameExpr(CountArgument)
                ),
            });

            // An empty window specification counts every row the QUALIFY sees, not a partition.
            var countOver = SqlEmit.Instance.WindowSpecification(null, null, null, null);
            var countWindowFunction = EmitWindowFunction(
                "COUNT",
                countOver,
                countFunctionArguments
            );

            // The float cast makes the product and division fractional whatever type the literal
            // had, so 12.5 percent of 10 rows gives CEIL(1.25) = 2. A 0 percent literal yields
            // CEIL(0) = 0, and no row qualifies because row numbers start at 1.
            var percentageExpression = SqlEmit.Instance.CastSpecification(
                SqlEmit.Instance.CastOperand(percentage),
                SqlEmit.Instance.CastTargetType(
                    SqlEmit.Instance.SimpleDataType(
                        SqlEmit.Instance.TypeAliasKeyword(SqlTypeAlias.Float)
                    )
                )
            );

            var divisionExpression = SqlEmit.Instance.Div(
                SqlEmit.Instance.Mult(countWindowFunction, percentageExpression),
                SqlEmit.Instance.SignedNumericLiteral(Percentage)
            );

            var ceilFunctionArguments = SqlEmit.Instance.ArgumentList(new List<SqlArgumentBase>
            {
                SqlEmit.Instance.Argument(divisionExpression),
            });

            return SqlEmit.Instance.FunctionExpr(
                SqlEmit.Instance.SingleNameExpr("CEIL"),
                ceilFunctionArguments
            );
        }

        private static SqlExpr EmitWindowFunction(
            string name,
            SqlWindowSpecification windowSpecification,
            SqlArgumentList? argumentList = null
        )
        {
            // Wraps the window specification in an OVER clause that is attached to the function as
            // its only post-function element.
            var over = SqlEmit.Instance.OverExpression(
                SqlEmit.Instance.WindowNameOrSpecification(windowSpecification)
            );

            var functionSingleNameExpr = SqlEmit.Instance.SingleNameExpr(name);

            // A null argument list is passed through for ROW_NUMBER and RANK, while COUNT passes
            // its single * argument.
            return SqlEmit.Instance.CompositeFunction(functionSingleNameExpr, argumentList, new List<ISqlPostFunction> { over });
        }

    }
}
