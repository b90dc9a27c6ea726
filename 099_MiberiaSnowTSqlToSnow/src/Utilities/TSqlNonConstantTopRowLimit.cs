/*
 * Lets a T-SQL TOP whose row count is not an integer constant be rewritten as a trailing LIMIT or
 * as a QUALIFY filter. Decorate takes a parsed select body and its ancestor chain, rejects shapes
 * it does not handle, classifies where the select sits, and records LIMIT and/or QUALIFY
 * decorations on the node for the given instance. ChooseForm later reads those decorations with
 * the translation context to pick a Form. TryGetTopRowCount and MoveRowCount then strip the TOP
 * and rebuild the clause list. Decorate must run before ChooseForm, because ChooseForm only sees
 * what the decorations hold.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public static class TSqlNonConstantTopRowLimit
    {
        public const string NonConstantTopRowCount = "TOP WITH A ROW COUNT THAT IS NOT AN INTEGER CONSTANT";

        private const string VariablePrefix = "@";

        private const string SessionGlobalPrefix = "@@";

        /// <summary>
        /// MoveRowCount builds a QUALIFY filter for Qualify and appends a LIMIT for any other
        /// value.
        /// </summary>
        public enum Form
        {
            None,
            Limit,
            Qualify
        }

        public static bool IsIntegerConstantRowCount(SqlExpr expr)
        {
            if (expr is SqlSignedNumericLiteral)
                return true;
            SqlParenthesizedExpr parenthesized = expr as SqlParenthesizedExpr;
            return parenthesized != null
                && IsIntegerConstantRowCount(parenthesized.Expr.First);
        }

        public static void Decorate(
            TSqlSelectBody node,
            ArrayList<Compound>.Array parents,
            IAnsiSymbolResolver resolver,
            IDecorable instance)
        {
            TSqlTopClause top = node.StartOptions.FirstOrDefault(
                option => option is TSqlTopClause) as TSqlTopClause;
            // Only a plain TOP (no PERCENT, no WITH TIES) with a non-constant count goes further.
            // The select must also have an admitted shape and no CROSS/OUTER APPLY ancestor.
            if (top == null
                || top.Percent.HasValue
                || top.WithTies.HasValue
                || IsIntegerConstantRowCount(top.Expression)
                || !HasAdmittedShape(node)
                || parents.HasOfType<TSqlCrossOuterApplyClause>(node))
            {
                return;
            }
            SqlCreateFunction function = parents.FirstOfType<SqlCreateFunction>(node);
            // Inside CREATE FUNCTION the rewrite goes ahead only when the resolver reports an
            // inline table-valued function. A null resolver yields null here and also returns.
            if (function != null
                && resolver?.GetSymbol<IInlineTableValuedFunction>(function) == null)
            {
                return;
            }
            Form form = ClassifyPosition(node, parents, function != null);
            // Inside such a function a LIMIT position is promoted to QUALIFY.
            if (function != null && form == Form.Limit)
                form = Form.Qualify;
            SqlExpr rowCount = TSqlTopRewriteUtils.UnwrapCount(top.Expression);
            // The LIMIT decoration is set only for a bare local variable such as @n, not for
            // @@ROWCOUNT or arithmetic.
            if (form == Form.Limit
                && rowCount is TSqlAtNameExpr variable
                && IsLocalVariable(variable))
            {
                TSqlDecorations.SetShouldMoveTopToLimit(node, instance);
            }
            // QUALIFY needs a count built from digit literals and local variables with + - *, no
            // DISTINCT, and an ORDER BY that a window can reproduce. Both decorations may end up
            // set on the same node.
            if (form != Form.None
                && IsQualifyRowCount(rowCount)
                && TSqlTopQualifyShapeSupport.FindDistinct(node) == null
                && IsWindowReproducibleOrderBy(node))
            {
                TSqlDecorations.SetShouldMoveNonConstantTopToQualify(node, instance);
            }
        }

        public static Form ChooseForm(TSqlSelectBody body, TSqlToSnowContext ctx)
        {
            // Procedural blocks and dynamic SQL always get None, whatever was decorated.
            if (body == null
                || ctx.IsEmbeddedInProceduralBlock
                || ctx.IsInsideDynamicSqlBlock)
            {
                return Form.None;
            }
            Form form = Form.None;
            if (TSqlDecorations.GetShouldMoveNonConstantTopToQualify(body, ctx.ItemInstance))
                form = Form.Qualify;
            // In a table-valued function only the QUALIFY decoration counts; a LIMIT decoration is
            // ignored there.
            if (ctx.IsInTableValuedFunction)
                return form;
            if (ctx.IsInsideFunction
                || ctx.ShouldEmitInlineSqlUdfBody
                || ctx.GetParents().HasOfType<SqlCreateFunction>(ctx))
            {
                return Form.None;
            }
            // Outside functions LIMIT wins when both decorations are set.
            if (TSqlDecorations.GetShouldMoveTopToLimit(body, ctx.ItemInstance))
                return Form.Limit;
            return form;
        }

        public static bool TryGetTopRowCount(
            TSqlSelectBody result,
            out TSqlTopClause topClause,
            out SqlExpr rowCount)
        {
            // Returns false with a null rowCount when the body has no TOP.
            topClause = result.StartOptions.OfType<TSqlTopClause>().FirstOrDefault();
            rowCount = null;
            if (topClause == null)
                return false;
            rowCount = TSqlTopRewriteUtils.UnwrapCount(topClause.Expression);
            return true;
        }

        public static TSqlSelectBody MoveRowCount(
            TSqlSelectBody result,
            SqlExpr rowCount,
            Form form,
            TSqlToSnowContext ctx)
        {
            // The null-ordering form replaces the original ORDER BY clause in the output. The
            // QUALIFY below is built from the original clause.
            SqlOrderBy orderBy = TSqlRowLimitQualifyBuilder.WithTSqlNullOrdering(result.OrderByClause);
            // The predicate matches every element, so every TOP clause is removed from the start
            // options.
            var startOptions = CommonUtils.RemoveElementsFromSequence<ISqlSelectBodyStartOption, TSqlTopClause>(
                result.StartOptions,
                x => true);
            var clauses = new List<SqlSelectBodyClause>();
            if (form == Form.Qualify)
            {
                SqlQualify qualify = TSqlRowLimitQualifyBuilder.BuildTopQualify(
                    rowCount,
                    false,
                    false,
                    result.OrderByClause);
                // QUALIFY is placed immediately before ORDER BY, e.g. FROM, WHERE, ORDER BY
                // becomes FROM, WHERE, QUALIFY, ORDER BY.
                foreach (SqlSelectBodyClause clause in result.SelectBodyClauses)
                {
                    if (clause is SqlOrderBy)
                    {
                        clauses.Add(qualify);
                        clauses.Add(orderBy);
                    }
                    else
                    {
                        clauses.Add(clause);
                    }
                }
                // With a null orderBy, QUALIFY goes at the end of the clause list.
                if (orderBy == null)
                    clauses.Add(qualify);
            }
            else
            {
                foreach (SqlSelectBodyClause clause in result.SelectBodyClauses)
                {
                    if (clause is SqlOrderBy)
                        clauses.Add(orderBy);
                    else
                        clauses.Add(clause);
                }
                // LIMIT is appended after every clause, including ORDER BY.
                clauses.Add(SfEmit.Instance.Limit(rowCount, null));
            }
            return result.Copy(
                startOptions,
                null,
                clauses,
                ctx);
        }

        private static bool HasAdmittedShape(TSqlSelectBody node)
        {
            // Start options may only be TOP or a set quantifier, and clauses only FROM, WHERE,
            // GROUP BY, HAVING and ORDER BY. OFFSET/FETCH and @x = column assignments are
            // rejected.
            if (!node.StartOptions.All(option =>
                option is TSqlTopClause || option is SqlSetQuantifier))
            {
                return false;
            }
            if (!node.SelectBodyClauses.All(clause =>
                clause is SqlFromClause
                || clause is SqlWhereClause
                || clause is SqlGroupBy
                || clause is SqlHavingClause
                || clause is SqlOrderBy))
            {
                return false;
            }
            if (node.OrderByClause is TSqlOrderBy order
                && (order.ResultOffset.HasValue || order.Fetch.HasValue))
            {
                return false;
            }
            return node.Columns.All(column =>
                !(column is TSqlLocalVariableAssignExpression));
        }

        /// <summary>
        /// Walks the parents in the given order, skipping the node itself and everything up to the
        /// first SqlSelect. A second SqlSelect ends the walk with None. After a SqlSubQuery, a
        /// derived table gives Limit; RETURN gives Qualify only in an inline table-valued function;
        /// statements, CTEs, cursors, inserts and set operations give None. Without a subquery,
        /// statement-like parents give Limit, a set operation gives Qualify, and set-operation
        /// parts, derived tables and RETURN give None. A walk that ends without a match gives None.
        /// </summary>
        private static Form ClassifyPosition(
            TSqlSelectBody node,
            ArrayList<Compound>.Array parents,
            bool insideInlineTableValuedFunction)
        {
            bool selectSeen = false;
            bool queryExpressionSeen = false;
            foreach (Compound parent in parents)
            {
                if (ReferenceEquals(parent, node))
                    continue;
                if (!selectSeen)
                {
                    selectSeen = parent is SqlSelect;
                    continue;
                }
                if (parent is SqlSelect)
                    break;
                if (parent is SqlSubQuery)
                {
                    queryExpressionSeen = true;
                    continue;
                }
                if (queryExpressionSeen)
                {
                    if (parent is SqlDerivedTableFactor)
                        return Form.Limit;
                    if (parent is SqlReturnStatement)
                        return insideInlineTableValuedFunction ? Form.Qualify : Form.None;
                    if (parent is TSqlsStat
                        || parent is TSqlStat
                        || parent is SqlInsertValuesSubQuery
                        || parent is SqlCommonTableExpression
                        || parent is SqlCursorSetQueryOrName
                        || parent is TSqlParenthesizedSelect
                        || parent is SqlSetOperation)
                    {
                        return Form.None;
                    }
                    continue;
                }
                if (parent is SqlSetOperationPart
                    || parent is SqlDerivedTableFactor
                    || parent is SqlReturnStatement)
                {
                    return Form.None;
                }
                if (parent is TSqlsStat
                    || parent is TSqlStat
                    || parent is SqlInsertValuesSubQuery
                    || parent is SqlCommonTableExpression
                    || parent is SqlCursorSetQueryOrName
                    || parent is TSqlParenthesizedSelect)
                {
                    return Form.Limit;
                }
                if (parent is SqlSetOperation)
                    return Form.Qualify;
            }
            return Form.None;
        }

        private static bool IsLocalVariable(TSqlAtNameExpr variable)
        {
            // "@n" is local; "@@ROWCOUNT" and a null name are not.
            string name = variable.GetName();
            return name != null
                && name.StartsWith(VariablePrefix, StringComparison.Ordinal)
                && !name.StartsWith(SessionGlobalPrefix, StringComparison.Ordinal);
        }

        private static bool IsQualifyRowCount(SqlExpr expr)
        {
            if (expr is TSqlAtNameExpr variable)
                return IsLocalVariable(variable);
            if (expr is SqlSignedNumericLiteral literal)
            {
                string text = literal.Literal?.Text;
                return text is { Length: > 0 }
                    && text.All(char.IsAsciiDigit);
            }
            if (expr is SqlParenthesizedExpr parenthesized
                && parenthesized.Expr?.Count == 1)
            {
                return IsQualifyRowCount(parenthesized.Expr.First);
            }
            return expr switch
            {
                SqlPlus sum => IsQualifyRowCount(sum.Left)
                    && IsQualifyRowCount(sum.Right),
                SqlMinus difference => IsQualifyRowCount(difference.Left)
                    && IsQualifyRowCount(difference.Right),
                SqlMult product => IsQualifyRowCount(product.Left)
                    && IsQualifyRowCount(product.Right),
                _ => false,
            };
        }

        /// <summary>
        /// A missing ORDER BY counts as reproducible. Otherwise each item must be a plain column
        /// name with at most ASC/DESC and no NULLS FIRST/LAST. It must not be a variable, and not a
        /// select-list alias, compared case-insensitively (ORDER BY total fails when a column is
        /// aliased total).
        /// </summary>
        private static bool IsWindowReproducibleOrderBy(TSqlSelectBody node)
        {
            SqlOrderBy orderBy = node.OrderByClause;
            if (orderBy == null)
                return true;

            var selectAliases = new HashSet<string>(
                StringComparer.OrdinalIgnoreCase);
            foreach (SqlExpr column in node.Columns)
            {
                if (column is ISqlColumnAlias alias)
                {
                    string name = alias.GetAliasName();
                    if (name is { Length: > 0 })
                        selectAliases.Add(name);
                }
            }

            foreach (SqlOrderByValue value in orderBy.Columns)
            {
                if (value is not SqlOrderDirection direction
                    || direction.NullsDirec.HasValue
                    || direction.Direc.HasValue && direction.Direc.Value is not SqlAscDescDirection
                    || direction.Expr is not SqlExprName column
                    || column is TSqlAtNameExpr)
                {
                    return false;
                }
                if (column is ISqlSingleNameExpr simple
                    && selectAliases.Contains(simple.GetName(NameFormat.UnquotedIdent)))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
