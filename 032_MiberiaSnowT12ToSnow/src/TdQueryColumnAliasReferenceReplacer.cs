using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow {
    /// <summary>
    /// Delegate to search the column expression with an alias.
    /// </summary>
    [Export("AliasReferenceContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdQueryColumnAliasReferenceReplacer : TdSingleReplaceAstDelegate<SqlExpr, SqlExpr, AliasReferenceContext>
    {
        /// <summary>
        /// Determines if the node is a SqlExpression that have to be visited
        /// The node can not be requisited inside a SqlSelectBody and should not be a SqlExprName because is not valid result.
        /// That means, an expression as "SELECT alias FROM table" should no be replaced.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        protected override bool IsApplicable(SqlExpr node, AliasReferenceContext context)
        {
            // The last parent is the direct container of the node; only a top-level select-list
            // expression (exactly one parent, a SqlSelectBody) is a query column.
            var parents = context.GetParents();
            var parent = parents[parents.Count - 1];
            if (!(node is SqlExprName) &&
                parent is SqlSelectBody &&
                parents.Count == 1 &&
                context.ColumnCollection.QueryColumnExprToIndexMapping.TryGetValue(node, out int queryColumnIndex))
            {
                // Records the matched column index on the context so AfterChildren and NewNode,
                // and the single-name replacer's NodeShouldBeReplaced, act on this same column.
                context.ColumnIndex = queryColumnIndex;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates the column, and set the alias collection with the column expression.
        /// </summary>
        /// <param name="node">The SqlExpr node.</param>
        /// <param name="ctx">The context.</param>
        protected override void AfterChildren(SqlExpr node, AliasReferenceContext ctx)
        {
            // The column is updated before it is read back, so the alias registered below points
            // at the expression as rewritten by its children.
            ctx.ColumnCollection.UpdateQueryColumn(ctx.ColumnIndex, node);
            var queryColumn = ctx.ColumnCollection.GetQueryColumn(ctx.ColumnIndex);
            // Only calculated columns without a recursive forward alias are registered; a
            // recursive one stays out of AliasCollection so later references are not expanded into
            // a cycle.
            if (queryColumn != null &&
                queryColumn.IsCalculatedColumn &&
                !queryColumn.HasSomeRecursiveForwardAlias &&
                queryColumn.AliasExpr != null)
            {
                ctx.AliasCollection.Add(queryColumn.Alias, new Tuple<SqlExpr, int>(queryColumn.AliasExpr, ctx.ColumnIndex));
            }
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Adds an assessment to the column if it has some recursive alias.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The context.</param>
        /// <returns></returns>
        protected override SqlExpr NewNode(SqlExpr node, AliasReferenceContext ctx)
        {
            var queryColumn = ctx.ColumnCollection.GetQueryColumn(ctx.ColumnIndex);
            SqlExpr modifiedExpr = node;
            if (queryColumn != null &&
                queryColumn.HasSomeRecursiveForwardAlias &&
                queryColumn.IsCalculatedColumn)
            {
                // A recursive alias is left unexpanded and only flagged, and the decorated node is
                // written back into the column list so later lookups see the flagged expression.
                EwiProcessor.AddEwiDecoration(modifiedExpr, ctx, IssueName.UnsupportedRecursiveAliasReference, Zenletia.Common.AST.CommentPos.After, queryColumn.Alias);
                ctx.ColumnCollection.QueryColumnList[ctx.ColumnIndex].QueryColumnExpr = modifiedExpr;
            }
            return modifiedExpr;
        }
    }
}
