/*
 * For an INSERT fed by a SELECT, finds projections whose resolved type is bit while the matching
 * target column is a character type. Only those projections are rewritten, with
 * TSqlBitCharacterRendering.AsDigit. IsApplicable finds the enclosing insert, resolves its target
 * column types and pairs them with the select columns by index. It stores the matching indices in
 * the local context. NewNode reads those indices back and rebuilds the select body, the select and
 * the insert as copies.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using AstUtils = Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Insert
{
    /// <summary>
    /// Renders the bit-typed projections of a T-SQL <c>INSERT … SELECT</c> that feed
    /// character target columns as digits.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertSelectBitToCharacterReplacer : TSqlSingleReplaceAstDelegate<SqlInsertValuesSubQuery, SqlInsertValuesSubQuery, TSqlToSnowContext, TSqlBitDigitPositionsLocalContext>
    {
        protected override bool IsApplicable(SqlInsertValuesSubQuery node, TSqlToSnowContext context, out TSqlBitDigitPositionsLocalContext localCtx)
        {
            // Reset first so the out value is defined on every early false return. NewNode treats
            // a missing Positions as nothing to do.
            localCtx = default;

            if (node.QueryExpression is not SqlSelect select ||
                select.SelectBody is not { } body)
            {
                return false;
            }

            // The target comes from the nearest enclosing TSqlInsertIntoBodyStatement among the
            // parents. Without one, or if its target column types can't be resolved, there is
            // nothing to pair the projections with.
            var insert = context.GetParents().FirstOfType<TSqlInsertIntoBodyStatement>(context);
            if (insert is null ||
                !AstUtils.TSqlBitCharacterRendering.TryResolveInsertTargetTypes(insert, context, out var targetTypes))
            {
                return false;
            }

            var columns = body.Columns;
            // Projections are matched to target types by position only, so a count mismatch (for
            // example 3 projections into 2 target types) skips the rewrite.
            if (columns.Count != targetTypes!.Count)
            {
                return false;
            }

            var positions = new HashSet<int>();
            for (var i = 0; i < columns.Count; i++)
            {
                // An aliased projection is typed by the expression under its alias, so `flag AS f`
                // is checked as `flag`.
                var expr = columns[i] is ISqlColumnAlias aliased
                    ? aliased.GetExpression()
                    : columns[i];
                if (AstUtils.TSqlBitCharacterRendering.IsCharacter(targetTypes[i]) &&
                    AstUtils.TSqlBitCharacterRendering.IsBit(AstUtils.TSqlBitCharacterRendering.ResolveProjectedType(expr, select, context)))
                {
                    positions.Add(i);
                }
            }

            // Example: target types (varchar, int, char) with projected types (bit, bit, bit) give
            // positions {0, 2}. Column 1 is skipped because its target is not a character type.
            localCtx.Positions = positions;
            return positions.Count > 0;
        }

        protected override SqlInsertValuesSubQuery NewNode(SqlInsertValuesSubQuery node, TSqlToSnowContext ctx, ref TSqlBitDigitPositionsLocalContext localCtx)
        {
            // The shape and the stored positions are checked again here. If any of them is
            // missing, the original node is returned unchanged.
            if (node.QueryExpression is not SqlSelect select ||
                select.SelectBody is not { } body ||
                localCtx.Positions is not { } positions)
            {
                return node;
            }

            var columns = new List<SqlExpr>();
            for (var i = 0; i < body.Columns.Count; i++)
            {
                var column = body.Columns[i];
                if (positions.Contains(i))
                {
                    column = RenderAsDigit(column, ctx);
                }

                columns.Add(column);
            }

            // Nothing is mutated: the new column sequence goes into a copy of the body, that body
            // into a copy of the select, and that select into a copy of the insert. Each copy
            // takes ctx as its tracker token source.
            var newBody = body.Copy(
                startOptions: default,
                columns: Sequence.Create<SqlExpr, SqlComma>(columns),
                selectBodyClauses: default,
                trackerTokenSource: ctx);
            var newQuery = select.Copy(
                selectBody: newBody,
                orderBy: default,
                resultOffset: default,
                fetchFirstClause: default,
                trackerTokenSource: ctx);

            return node.Copy(
                columnList: default,
                overrideClause: default,
                queryExpression: newQuery,
                usingClause: default,
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// For SqlExprAlias and TSqlExprAlias, only the inner expression is passed to AsDigit. Any
        /// other ISqlColumnAlias is returned as it is, and a bare expression is converted whole.
        /// </summary>
        private static SqlExpr RenderAsDigit(SqlExpr column, TSqlToSnowContext ctx)
        {
            return column switch
            {
                SqlExprAlias plain => plain.Copy(alias: null, expr: AstUtils.TSqlBitCharacterRendering.AsDigit(plain.Expr), trackerTokenSource: ctx),
                TSqlExprAlias t => t.Copy(alias: null, expr: AstUtils.TSqlBitCharacterRendering.AsDigit(t.Expr), trackerTokenSource: ctx),
                ISqlColumnAlias => column,
                _ => AstUtils.TSqlBitCharacterRendering.AsDigit(column),
            };
        }
    }
}
