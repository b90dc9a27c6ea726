/*
 * Rewrites a T-SQL SELECT body during AST replacement. NewNode drives a fixed sequence of steps,
 * and decorations left on the source node by earlier passes decide which steps run: OPENXML
 * options, a zero-row LIMIT, TOP PERCENT handling, non-constant and WITH TIES TOP rewrites, TOP to
 * QUALIFY, ROWCOUNT limits, cursor aliases and key columns, and two inliners. Each step takes the
 * previous step's result, so later steps see clauses that earlier ones added. Row counts holding
 * @-variables are rebound through the injected procedure variable provider. Shapes that cannot be
 * converted are kept and marked with an issue through EwiProcessor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// MEF exports this class under the "TSql-&gt;Snow" contract as an IExtensibleAstDelegate, so
    /// the composition container creates it and supplies its constructor argument.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectBodyReplacer : TSqlSingleReplaceAstDelegate<TSqlSelectBody, TSqlSelectBody, TSqlToSnowContext>
    {
        /// <summary>
        /// Used by BindStatementVariables to rename @-variables in TOP row counts, and passed to
        /// TSqlRowcountLimitBuilder when building ROWCOUNT limits.
        /// </summary>
        private readonly TSqlToSnow.Utils.ITSqlProcedureVariableTransformationProvider ProcedureVariableTransformationProvider;

        /// <summary>
        /// MEF calls this constructor and resolves the provider from the same composition
        /// container.
        /// </summary>
        [ImportingConstructor]
        public TSqlSelectBodyReplacer(TSqlToSnow.Utils.ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
        {
            ProcedureVariableTransformationProvider = procedureVariableTransformationProvider;
        }

        /// <summary>
        /// Returns the rewritten body, or the input node when no decoration applies. Decorations
        /// are always read from node or the original node, never from result, because each step may
        /// return a copy that does not carry them.
        /// </summary>
        protected override TSqlSelectBody NewNode(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            // Every step below reassigns result, so the order of the steps is the order in which
            // rewrites stack up.
            var result = node;

            // The OPENXML step reads node rather than result, which is safe only because it is the
            // first step to run.
            var selectOpenXmlInfo = TSqlDecorations.GetOpenXmlInformation(node, ctx.ItemInstance);
            if (selectOpenXmlInfo != null && !selectOpenXmlInfo.InvalidParameters)
            {
                result = TSqlOpenXmlUtils.TransformSelectOptions(node, ctx);
            }

            if (Decorations.GetDecorationCTAWithNoData(node, ctx.ItemInstance))
            {
                result = ConvertWithNoDataToLimit0(result, ctx);
            }

            if (TSqlDecorations.GetShouldDropHundredPercentTop(node, ctx.ItemInstance))
            {
                result = TSqlTopPercentUtils.RemoveTopClause(result, ctx);
            }

            // This flag also blocks the plain TOP to QUALIFY rewrite in the default branch below,
            // so a TOP PERCENT clause is not turned into QUALIFY twice.
            if (TSqlDecorations.GetShouldConvertTopPercentToQualify(node, ctx.ItemInstance))
            {
                result = TSqlTopPercentUtils.TransformTopPercentToQualify(result, ctx);
            }

            // A non-constant row count takes priority. The WITH TIES and plain QUALIFY rewrites
            // are tried only when ChooseForm picks neither Limit nor Qualify.
            switch (TSqlNonConstantTopRowLimit.ChooseForm(node, ctx))
            {
                case TSqlNonConstantTopRowLimit.Form.Limit:
                    result = MoveNonConstantTopRowCount(result, ctx, TSqlNonConstantTopRowLimit.Form.Limit);
                    break;
                case TSqlNonConstantTopRowLimit.Form.Qualify:
                    result = MoveNonConstantTopRowCount(result, ctx, TSqlNonConstantTopRowLimit.Form.Qualify);
                    break;
                default:
                    // TryTakeOwnRowCount hands back both the row count and the TOP clause, so that
                    // RewriteTopWithTies can mark that exact clause if the rewrite fails.
                    if (TSqlTopWithTiesQualify.TryTakeOwnRowCount(result, ctx, out var withTiesCount, out var withTiesClause))
                    {
                        result = RewriteTopWithTies(result, ctx, withTiesCount, withTiesClause);
                    }
                    else if (TSqlDecorations.GetShouldRewriteTopAsQualify(node, ctx.ItemInstance)
                             && !TSqlDecorations.GetShouldConvertTopPercentToQualify(node, ctx.ItemInstance))
                    {
                        result = TransformTopToQualify(result, ctx);
                    }
                    break;
            }

            // Runs after the TOP rewrites, so AlreadyBoundsRows can see any LIMIT or FETCH they
            // produced and report an issue instead of stacking a second limit. The preprocess
            // decorated the source node, which an earlier replacement may have copied.
            if (TSqlDecorations.GetRowcountLimit(ctx.OriginalNode as TSqlSelectBody ?? node, ctx.ItemInstance) is { } rowcountLimit)
            {
                result = TransformRowcountToLimit(result, rowcountLimit, ctx);
            }

            // Derived tables used by CROSS/OUTER APPLY may be finalized lazily.
            // Use the preserved source AST when available so cursor projection
            // decorations survive this replacement phase.
            var cursorSource = ctx.OriginalNode as TSqlSelectBody ?? node;
            // Record aliases are applied only when there is exactly one alias per current column.
            // AddCursorRecordAliases indexes the alias list by column position and depends on this
            // check.
            if (ctx.ShouldMigrateToSnowScript)
            {
                var explicitAliases = TSqlDecorations.GetCursorRecordSynthesizedAliases(cursorSource, ctx.ItemInstance);
                if (explicitAliases != null
                    && explicitAliases.Count == result.Columns.Count)
                {
                    result = AddCursorRecordAliases(result, explicitAliases, ctx);
                }
            }

            // Unlike the steps around it, this lookup reads node and not cursorSource, so it sees
            // only decorations that are on the node being replaced.
            var aliases = TSqlDecorations.GetCursorForLoopProjectionAliases(node, ctx.ItemInstance);
            if (aliases != null)
            {
                result = RewriteCursorProjection(result, node, aliases, ctx);
            }

            if (ctx.ShouldMigrateToSnowScript)
            {
                // keyColumns is read as pairs, so a list needs at least two entries before
                // AppendCursorKeyColumns adds any column.
                var keyColumns = TSqlDecorations.GetCursorKeyAppendedColumns(cursorSource, ctx.ItemInstance);
                if (keyColumns != null
                    && keyColumns.Count > 0)
                {
                    result = AppendCursorKeyColumns(result, keyColumns, ctx);
                }
            }

            var inlineSource = ctx.OriginalNode as TSqlSelectBody ?? node;
            // Both inliners get the current result plus the preserved source. This lets them see
            // decorations that earlier copies may have dropped.
            result = FromlessCrossApplyScalarInliner.Inline(result, inlineSource, ctx);

            return TSqlUdfApplyInliner.Inline(result, inlineSource, ctx);
        }

        /// <summary>
        /// Aliases are matched to columns by position. An empty string leaves its column as it is,
        /// and any other value wraps the column with an explicit AS alias. For example, with
        /// aliases ["", "K"] and columns a, b, the result is a, b AS K.
        /// </summary>
        private static TSqlSelectBody AddCursorRecordAliases(
            TSqlSelectBody result,
            List<string> aliases,
            TSqlToSnowContext ctx)
        {
            var columns = new List<SqlExpr>(result.Columns.Count);
            for (var index = 0; index < result.Columns.Count; index++)
            {
                var column = result.Columns[index];
                if (aliases[index].Length == 0)
                {
                    columns.Add(column);
                    continue;
                }

                columns.Add(Sql.ExprAlias(column, Sql.AsClause(Sql.SimpleName(aliases[index]), true)));
            }

            // Only the column list is replaced here. The start options and clauses are passed as
            // null.
            return result.Copy(
                startOptions: null,
                columns: (Sequence<SqlExpr, SqlComma>)columns,
                selectBodyClauses: null,
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// keyColumns holds qualifier and name pairs in that order. An empty qualifier appends the
        /// bare name, otherwise a qualified name is appended. For example, ["t", "id", "", "seq"]
        /// appends t.id and seq. A trailing unpaired entry is ignored because of the index + 1
        /// bound.
        /// </summary>
        private static TSqlSelectBody AppendCursorKeyColumns(
            TSqlSelectBody result,
            List<string> keyColumns,
            TSqlToSnowContext ctx)
        {
            var columns = new List<SqlExpr>(result.Columns);
            // Stepping by two with index + 1 < Count keeps keyColumns[index + 1] in range for odd
            // lengths too.
            for (var index = 0; index + 1 < keyColumns.Count; index += 2)
            {
                var keyName = Sql.SingleNameExpr(keyColumns[index + 1]);
                if (keyColumns[index].Length == 0)
                {
                    columns.Add(keyName);
                    continue;
                }

                columns.Add(Sql.QualifiedNameExpr(Sql.SingleNameExpr(keyColumns[index]), keyName));
            }

            return result.Copy(
                startOptions: null,
                columns: (Sequence<SqlExpr, SqlComma>)columns,
                selectBodyClauses: null,
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// Gives every projected column the alias at its position, replacing any existing alias,
        /// and rewrites ORDER BY references so they use the new aliases. Both the ordinal maps are
        /// built from source, so ORDER BY names are resolved against the columns as they were
        /// written before this replacement.
        /// </summary>
        private static TSqlSelectBody RewriteCursorProjection(
            TSqlSelectBody result,
            TSqlSelectBody source,
            List<string> aliases,
            TSqlToSnowContext ctx)
        {
            // When the alias count differs from either column list, the body is returned
            // unchanged, because the positions could not be paired safely.
            if (aliases.Count != result.Columns.Count || aliases.Count != source.Columns.Count)
            {
                return result;
            }

            var explicitAliasOrdinals = GetUniqueExplicitAliasOrdinals(source);
            var projectedSourceNameOrdinals = GetUniqueProjectedSourceNameOrdinals(source);
            var columns = new List<SqlExpr>(result.Columns.Count);
            for (var index = 0; index < result.Columns.Count; index++)
            {
                var column = result.Columns[index];
                var alias = Sql.AsClause(Sql.SimpleName(aliases[index]), true);
                if (column is SqlExprAlias exprAlias)
                {
                    // An aliased column keeps its expression (expr: null) and only has its alias
                    // swapped, so the new alias is not stacked on top of the old one.
                    columns.Add(exprAlias.Copy(
                        expr: null,
                        alias: Option.New(alias),
                        trackerTokenSource: ctx));
                    continue;
                }

                columns.Add(Sql.ExprAlias(column, alias));
            }

            // Only ORDER BY clauses are rebuilt. All other clauses are kept in their original
            // order.
            var clauses = new List<SqlSelectBodyClause>(result.SelectBodyClauses.Count);
            foreach (var clause in result.SelectBodyClauses)
            {
                if (clause is SqlOrderBy orderBy)
                {
                    clauses.Add(RewriteCursorOrderBy(
                        orderBy,
                        explicitAliasOrdinals,
                        projectedSourceNameOrdinals,
                        aliases,
                        ctx));
                    continue;
                }

                clauses.Add(clause);
            }

            return result.Copy(
                startOptions: null,
                columns: columns,
                selectBodyClauses: clauses,
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// Maps each explicit alias name to its column position, ignoring case, and keeps only
        /// names used exactly once. For example, columns a AS x, b AS y, c AS X give x at 0 and 2,
        /// so x is dropped and only y maps to 1. Ambiguous names are therefore never rewritten.
        /// </summary>
        private static Dictionary<string, int> GetUniqueExplicitAliasOrdinals(TSqlSelectBody source)
        {
            var ordinals = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
            for (var index = 0; index < source.Columns.Count; index++)
            {
                if (source.Columns[index] is not SqlExprAlias exprAlias)
                {
                    continue;
                }

                var aliasName = exprAlias.GetAliasName();
                if (string.IsNullOrEmpty(aliasName))
                {
                    continue;
                }

                if (!ordinals.TryGetValue(aliasName, out var entries))
                {
                    entries = new List<int>();
                    ordinals[aliasName] = entries;
                }

                entries.Add(index);
            }

            // The result map is built with a case-insensitive comparer again, so lookups from
            // RewriteCursorOrderBy match names whatever their case.
            return ordinals
                .Where(entry => entry.Value.Count == 1)
                .ToDictionary(entry => entry.Key, entry => entry.Value[0], StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same uniqueness rule as above, but keyed by the real name of each projected expression.
        /// An alias is looked through to reach its expression. Columns that have no name, such as
        /// ones where GetExpressionName returns an empty name, are skipped.
        /// </summary>
        private static Dictionary<string, int> GetUniqueProjectedSourceNameOrdinals(TSqlSelectBody source)
        {
            var ordinals = new Dictionary<string, List<int>>(StringComparer.OrdinalIgnoreCase);
            for (var index = 0; index < source.Columns.Count; index++)
            {
                var column = source.Columns[index];
                if (column is SqlExprAlias exprAlias)
                {
                    column = exprAlias.Expr;
                }

                var name = NameManipulationUtils.GetExpressionName(column, NameFormat.Real);
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                if (!ordinals.TryGetValue(name, out var entries))
                {
                    entries = new List<int>();
                    ordinals[name] = entries;
                }

                entries.Add(index);
            }

            return ordinals
                .Where(entry => entry.Value.Count == 1)
                .ToDictionary(entry => entry.Key, entry => entry.Value[0], StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Rewrites each ORDER BY entry that is a direction over a single name. Explicit aliases
        /// take precedence over projected source names, and the matched position picks the new
        /// alias. Any entry that is not matched is kept as written.
        /// </summary>
        private static SqlOrderBy RewriteCursorOrderBy(
            SqlOrderBy orderBy,
            IReadOnlyDictionary<string, int> explicitAliasOrdinals,
            IReadOnlyDictionary<string, int> projectedSourceNameOrdinals,
            IReadOnlyList<string> aliases,
            TSqlToSnowContext ctx)
        {
            var columns = new List<SqlOrderByValue>(orderBy.Columns.Count);
            foreach (var value in orderBy.Columns)
            {
                if (value is SqlOrderDirection direction)
                {
                    var expr = direction.Expr;
                    // Peels nested single-element parentheses, so ((x)) is treated as x. A
                    // parenthesized list with more than one element stops the unwrapping.
                    while (expr is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
                    {
                        expr = parenthesized.Expr.First;
                    }

                    if (expr is ISqlSingleNameExpr singleName)
                    {
                        var name = singleName.GetName(NameFormat.Real);
                        if (explicitAliasOrdinals.TryGetValue(name, out var ordinal)
                            || projectedSourceNameOrdinals.TryGetValue(name, out ordinal))
                        {
                            // Copying the direction node replaces only its expression, so the sort
                            // direction on the entry is kept. ordinal is a position in source, and
                            // it indexes aliases safely because RewriteCursorProjection already
                            // checked that both have the same count.
                            columns.Add(direction.Copy(
                                expr: Sql.SingleNameExpr(aliases[ordinal]),
                                trackerTokenSource: ctx));
                            continue;
                        }
                    }
                }

                columns.Add(value);
            }

            // A T-SQL ORDER BY is copied through its own Copy overload instead of the base one.
            if (orderBy is TSqlOrderBy tsqlOrderBy)
            {
                return tsqlOrderBy.Copy(columns, trackerTokenSource: ctx);
            }

            return orderBy.Copy(
                columns: columns,
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// Appends LIMIT 0 after all existing clauses, so the query keeps its shape but returns no
        /// rows.
        /// </summary>
        private static TSqlSelectBody ConvertWithNoDataToLimit0(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            var zeroLimit = Sql.LimitClause(Sql.LiteralExpr((SqlLiteral)0));
            var selectBodyClauses = node.SelectBodyClauses.ToBuilder();
            selectBodyClauses.Add(zeroLimit);

            var converted = node.Copy(
                startOptions: null,
                columns: null,
                selectBodyClauses: selectBodyClauses.Build(),
                trackerTokenSource: ctx);

            return converted;
        }

        /// <summary>
        /// Rewrites a constant TOP as a QUALIFY filter. It runs only when the original node had a
        /// TOP and the current result still has one, since an earlier step may already have removed
        /// it.
        /// </summary>
        private TSqlSelectBody TransformTopToQualify(TSqlSelectBody result, TSqlToSnowContext ctx)
        {
            var original = ctx.OriginalNode as TSqlSelectBody;
            if (original == null || !(original.StartOptions.FirstOrDefault(option => option is TSqlTopClause) is TSqlTopClause))
            {
                return result;
            }

            var topClause = result.StartOptions.FirstOrDefault(option => option is TSqlTopClause) as TSqlTopClause;
            if (topClause == null)
            {
                return result;
            }

            // The ordering used inside QUALIFY is also the one that replaces the existing ORDER
            // BY, so the two sort NULLs in the same way.
            var orderBy = TSqlRowLimitQualifyBuilder.WithTSqlNullOrdering(result.OrderByClause);
            var rowCount = TSqlTopRewriteUtils.UnwrapCount(topClause.Expression);
            var qualify = TSqlRowLimitQualifyBuilder.BuildTopQualify(
                rowCount,
                topClause.Percent.HasValue,
                topClause.WithTies.HasValue,
                orderBy);

            // Every TOP clause is removed from the start options. DISTINCT and other options stay
            // until RankDeduplicatedRows decides about them.
            var startOptions = CommonUtils.RemoveElementsFromSequence(result.StartOptions, (TSqlTopClause _) => true);

            // DISTINCT is checked on the original node. With DISTINCT the filter must rank rows
            // after they are deduplicated, so the query is nested.
            if (TSqlTopQualifyShapeSupport.FindDistinct(original) != null)
            {
                return RankDeduplicatedRows(result, startOptions, qualify, orderBy, ctx);
            }

            return result.Copy(
                startOptions: startOptions,
                columns: null,
                selectBodyClauses: InsertBeforeOrderBy(result.SelectBodyClauses, qualify, orderBy),
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// Builds SELECT DISTINCT columns FROM ... WHERE ... as a derived table. The outer body
        /// keeps the columns and applies the QUALIFY filter and ORDER BY over it, without DISTINCT.
        /// Only FROM and WHERE clauses move into the inner query.
        /// </summary>
        private static TSqlSelectBody RankDeduplicatedRows(
            TSqlSelectBody result,
            Sequence<ISqlSelectBodyStartOption> startOptions,
            SqlQualify qualify,
            SqlOrderBy orderBy,
            TSqlToSnowContext ctx)
        {
            var innerSelectBody = Sql.SelectBody(
                Sequence.Create<ISqlSelectBodyStartOption>(Sql.SetQuantifierDistinct()),
                result.Columns,
                Sequence.Create(result.SelectBodyClauses
                    .Where(clause => clause is SqlFromClause || clause is SqlWhereClause)
                    .ToList()));
            var derived = Sql.DerivedTableFactor(
                Sql.SubQuery(Sql.Select(innerSelectBody), true, true),
                null);
            var fromClause = Sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(derived));

            return result.Copy(
                startOptions: CommonUtils.RemoveElementsFromSequence(
                    startOptions,
                    (SqlSetQuantifierDistinct _) => true),
                columns: null,
                selectBodyClauses: new List<SqlSelectBodyClause> { fromClause, qualify, orderBy },
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// Puts clause just before the first ORDER BY and swaps that ORDER BY for orderBy when one
        /// is given. For example, [FROM, WHERE, ORDER BY] becomes [FROM, WHERE, QUALIFY, ORDER
        /// BY']. With no ORDER BY, clause is appended at the end and orderBy is not used.
        /// </summary>
        private static List<SqlSelectBodyClause> InsertBeforeOrderBy(
            Sequence<SqlSelectBodyClause> clauses,
            SqlSelectBodyClause clause,
            SqlOrderBy orderBy)
        {
            var result = clauses.ToList();
            var index = result.FindIndex(current => current is SqlOrderBy);
            if (index < 0)
            {
                result.Add(clause);
                return result;
            }

            if (orderBy != null)
            {
                result[index] = orderBy;
            }

            result.Insert(index, clause);
            return result;
        }

        /// <summary>
        /// Tries the dedicated WITH TIES rewrite first. If it fails, the TOP clause is left in
        /// place and marked.
        /// </summary>
        private TSqlSelectBody RewriteTopWithTies(
            TSqlSelectBody result,
            TSqlToSnowContext ctx,
            SqlExpr rowCount,
            TSqlTopClause topClause)
        {
            if (TSqlTopWithTiesQualify.TryRewrite(result, rowCount, ctx, out var rewritten))
            {
                return rewritten;
            }

            // Some shapes still cannot be converted directly. Preserve those
            // shapes and leave them visible as conversion errors.
            return TSqlTopClauseMarker.Mark(
                result,
                topClause,
                "TOP WITH TIES",
                EwiProcessor,
                ctx);
        }

        /// <summary>
        /// Row counts that cannot be bound are marked with an issue on the TOP clause and left in
        /// place. Bound row counts are moved into the LIMIT or QUALIFY form that ChooseForm
        /// selected.
        /// </summary>
        private TSqlSelectBody MoveNonConstantTopRowCount(
            TSqlSelectBody result,
            TSqlToSnowContext ctx,
            TSqlNonConstantTopRowLimit.Form form)
        {
            if (!TSqlNonConstantTopRowLimit.TryGetTopRowCount(result, out var topClause, out var rowCount))
            {
                return result;
            }

            if (!TryBindRowCount(rowCount, form, ctx, out var bound))
            {
                return TSqlTopClauseMarker.Mark(
                    result,
                    topClause,
                    "TOP WITH A ROW COUNT THAT IS NOT AN INTEGER CONSTANT",
                    EwiProcessor,
                    ctx);
            }

            return TSqlNonConstantTopRowLimit.MoveRowCount(result, bound, form, ctx);
        }

/// <summary>
/// bound always receives a value, even when binding fails. Inside a table-valued function the row
/// count is accepted unchanged, without binding or a shape check.
/// </summary>
private bool TryBindRowCount(
            SqlExpr rowCount,
            TSqlNonConstantTopRowLimit.Form form,
            TSqlToSnowContext ctx,
            out SqlExpr bound)
        {
            bound = rowCount;
            if (ctx.IsInTableValuedFunction)
            {
                return true;
            }

            // Non-constant row counts cannot be bound as mutations while a
            // body is still a tokenized block. Keep TSqlVariableCursorFunction's
            // replay path intact until the bodies are converted to AST.
            if (!ctx.IsInsideScriptNode())
            {
                bound = BindStatementVariables(rowCount, ctx);
            }

            // LIMIT takes only a single binding or placeholder at the top level, so @n + 1 fails
            // here. The QUALIFY form accepts arithmetic built from allowed leaves.
            if (form == TSqlNonConstantTopRowLimit.Form.Limit)
            {
                return bound is ISqlBinding || TSqlToSSCursorBindingUtils.IsPlaceholder(bound);
            }

            return IsBoundRowCount(bound);
        }

        /// <summary>
        /// Rewrites @-names into host parameter names using the provider's transformed name. It
        /// recurses through single-element parentheses, +, - and *. Any other node, including
        /// division or a function call, is returned as it is.
        /// </summary>
        private SqlExpr BindStatementVariables(SqlExpr expr, TSqlToSnowContext ctx)
        {
            return expr switch
            {
                TSqlAtNameExpr atName => Sql.HostParameterName(
                    TSqlEmit.Instance.AtNameExpr(ProcedureVariableTransformationProvider.TransformAtName(atName, ctx))),
                SqlParenthesizedExpr { Expr.Count: 1 } paren => paren.Copy(
                    Sequence.Create<SqlExpr, SqlComma>(BindStatementVariables(paren.Expr.First, ctx)),
                    trackerTokenSource: ctx),
                SqlPlus plus => plus.Copy(
                    BindStatementVariables(plus.Left, ctx),
                    BindStatementVariables(plus.Right, ctx),
                    trackerTokenSource: ctx),
                SqlMinus minus => minus.Copy(
                    BindStatementVariables(minus.Left, ctx),
                    BindStatementVariables(minus.Right, ctx),
                    trackerTokenSource: ctx),
                SqlMult multiply => multiply.Copy(
                    BindStatementVariables(multiply.Left, ctx),
                    BindStatementVariables(multiply.Right, ctx),
                    trackerTokenSource: ctx),
                _ => expr
            };
        }

        /// <summary>
        /// True when the expression is an allowed leaf (a binding, a signed numeric literal or a
        /// placeholder), or a single-element parenthesis or a +, - or * tree whose every operand
        /// passes this check.
        /// </summary>
        private static bool IsBoundRowCount(SqlExpr expr)
        {
            return expr switch
            {
                ISqlBinding or SqlSignedNumericLiteral => true,
                SqlParenthesizedExpr { Expr.Count: 1 } paren => IsBoundRowCount(paren.Expr.First),
                SqlPlus plus => IsBoundRowCount(plus.Left) && IsBoundRowCount(plus.Right),
                SqlMinus minus => IsBoundRowCount(minus.Left) && IsBoundRowCount(minus.Right),
                SqlMult multiply => IsBoundRowCount(multiply.Left) && IsBoundRowCount(multiply.Right),
                _ => TSqlToSSCursorBindingUtils.IsPlaceholder(expr)
            };
        }

        /// <summary>
        /// Adds a limit for a ROWCOUNT setting. Because of the short-circuit, the limit expression
        /// is built only when no clause already limits rows. In every failure case an issue is
        /// attached above the body and the body is returned unchanged.
        /// </summary>
        private TSqlSelectBody TransformRowcountToLimit(TSqlSelectBody result, SqlExpr limit, TSqlToSnowContext ctx)
        {
            if (result.SelectBodyClauses.Any(AlreadyBoundsRows)
                || !TSqlRowcountLimitBuilder.TryBuildLimitExpression(
                    limit,
                    ctx,
                    ProcedureVariableTransformationProvider,
                    out var limitCount))
            {
                EwiProcessor.AddEwiDecoration(
                    result,
                    ctx,
                    Issues.IssueName.RowcountLimitNotTranslated,
                    CommentPos.Above);
                return result;
            }

            // ROWCOUNT must keep the TSQL ordering for NULLs.
            var clauses = TSqlRowLimitQualifyBuilder.WithTSqlNullOrderingOnClauses(result.SelectBodyClauses, ctx);

            // ROWCOUNT selects the first rows under the SELECT ordering without
            // adding tie rows, so emit a plain LIMIT rather than TOP WITH TIES.
            clauses.Add(Sf.Limit(limitCount));
            return result.Copy(
                startOptions: null,
                columns: null,
                selectBodyClauses: Sequence.Create(clauses),
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// Counts as already limiting rows if any LIMIT, OFFSET or FETCH clause is present,
        /// including OFFSET or FETCH carried inside a T-SQL ORDER BY.
        /// </summary>
        private static bool AlreadyBoundsRows(SqlSelectBodyClause clause)
        {
            return clause is SfLimit or SqlLimitClause or SqlResultOffsetClause or SqlFetchFirstClause
                || (clause is TSqlOrderBy tsqlOrderBy && (tsqlOrderBy.ResultOffset.HasValue || tsqlOrderBy.Fetch.HasValue));
        }
    }
}
