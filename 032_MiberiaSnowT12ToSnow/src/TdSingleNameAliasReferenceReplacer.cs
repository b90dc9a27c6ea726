using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Common.Collections;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Delegate to replace the SqlSingleNameExpr that have any alias in the aliasCollection.
    /// </summary>
    [Export("AliasReferenceContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSingleNameAliasReferenceReplacer : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, AliasReferenceContext>
    {
        protected override bool IsApplicable(SqlSingleNameExpr node, AliasReferenceContext context)
        {
            // Quotes are trimmed so a quoted name matches the same alias as an unquoted one.
            var nodeName = node.Name.Text.Trim('\"');
            // A name that is also a column of a FROM-clause table refers to that column, not to
            // the alias, and is never replaced.
            return !context.ColumnCollection.FromTableColumnsReferences.Contains(nodeName) &&
                    context.AliasCollection.ContainsKey(nodeName) &&
                      NodeShouldBeReplaced(node, context);
        }

        protected override SqlExpr NewNode(SqlSingleNameExpr node, AliasReferenceContext ctx)
        {
            var name = node.Name.Text.Trim('\"');
            // Item1 is the aliased source expression; Item2 is its position in the column list.
            var replacement = ctx.AliasCollection[name].Item1;
            if (TryGetConsumerColumnIndex(node, ctx, out int consumerIndex))
            {
                // The path starts with the name being replaced so that an alias whose source
                // refers back to it stops expanding instead of recursing forever.
                var expansionPath = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { name };
                replacement = ExpandAliasesDefinedFromIndex(replacement, consumerIndex, expansionPath, ctx, out bool rewritten);
                // Parenthesized only when something was expanded, so an unchanged replacement
                // keeps its own shape.
                if (rewritten)
                    replacement = ParenthesizeIfNotSelfDelimited(replacement);
            }
            // A bare alias that is itself a whole select-list column also updates that column,
            // keeping the column list in step with the tree.
            if (ctx.GetParents().Count == 1 &&
                ctx.ColumnCollection.QueryColumnExprToIndexMapping.TryGetValue(node, out int queryColumnIndex))
            {
                ctx.ColumnCollection.UpdateQueryColumn(queryColumnIndex, replacement);
            }
            return replacement;
        }

        /// <summary>
        /// Expands each alias reference in <paramref name="expression"/> that annotates a
        /// select-list position at or after <paramref name="consumerIndex"/> to the annotated
        /// source, recursively, bounded by <paramref name="expansionPath"/>.
        /// Non-qualifying references are left unchanged.
        /// </summary>
        /// <param name="expression">The expression (or nested sub-expression) to expand.</param>
        /// <param name="consumerIndex">The select-list position of the expression being expanded, used as the downward-only gate.</param>
        /// <param name="expansionPath">The alias names already being expanded on this path (cycle guard).</param>
        /// <param name="ctx">The AliasReferenceContext carrying the alias and column collections.</param>
        /// <param name="expanded">True if at least one alias reference was expanded; false if the expression is unchanged.</param>
        /// <returns>The expanded expression, or the original expression unchanged when nothing qualifies.</returns>
        private static SqlExpr ExpandAliasesDefinedFromIndex(SqlExpr expression, int consumerIndex,
            ISet<string> expansionPath, AliasReferenceContext ctx, out bool expanded)
        {
            // Set from inside the lambda, so it reports whether any reference anywhere in the
            // traversal was expanded.
            bool expandedAny = false;
            ReplaceSearcher searcher = new ReplaceSearcher();
            searcher.Spec = RSpec<ReplaceState>.New((SqlSingleNameExpr name, ReplaceState state) => {
                string text = name.Name.Text.Trim('\"');

                // Names inside a nested subquery belong to that subquery's scope and are left as
                // they are.
                if (IsInsideSubQuery(state))
                    return name;
                if (ctx.ColumnCollection.FromTableColumnsReferences.Contains(text))
                    return name;
                // Checked against the untrimmed text, so a quoted name is not treated as a
                // reserved keyword.
                if (SnowflakeReservedKeywords.Instance.IsReservedKeyword(name.Name.Text))
                    return name;
                if (!ctx.AliasCollection.TryGetValue(text, out Tuple<SqlExpr, int> entry))
                    return name;
                // Compares original select-list positions: only aliases annotated at or after the
                // consumer are expanded. For example, a consumer at position 2 expands an alias
                // defined at position 3 but not one at position 1.
                int annotationIndex = ctx.ColumnCollection.QueryColumnList[entry.Item2].OriginalQueryColumnIndex;
                if (annotationIndex < consumerIndex)
                    return name;
                // Add fails when the alias is already on the current path, which is a cycle; the
                // reference is then left as a name.
                if (!expansionPath.Add(text))
                    return name;
                SqlExpr expandedExpr = ExpandAliasesDefinedFromIndex(entry.Item1, consumerIndex, expansionPath, ctx, out bool inner);
                // Removed after the recursion so that a sibling reference to the same alias on
                // another branch can still be expanded.
                expansionPath.Remove(text);
                expandedAny = true;
                return ParenthesizeIfNotSelfDelimited(expandedExpr);
            });
            searcher.Execute(ref expression, Traversal.InOrder);
            expanded = expandedAny;
            return expression;
        }

        /// <summary>
        /// Wraps a non-self-delimited expression in the grammar's own parenthesized node so an
        /// expansion cannot alter how an enclosing operator or function call binds its argument.
        /// </summary>
        /// <param name="expression">The expression to possibly wrap.</param>
        /// <returns>The expression, parenthesized when its node shape could be disturbed by its context.</returns>
        private static SqlExpr ParenthesizeIfNotSelfDelimited(SqlExpr expression)
        {
            // Names, literals, parenthesized expressions, function calls, CASE and CAST are
            // already delimited and bind the same in any position.
            if (expression is SqlExprName || expression is SqlLiteralExpr ||
                expression is SqlParenthesizedExpr || expression is SqlFunctionExpr ||
                expression is SqlCaseExpr || expression is SqlCast)
                return expression;
            return Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(expression), default(Comments));
        }

        /// <summary>
        /// Resolves the select-list position of the expression consuming the reference being
        /// replaced.
        /// </summary>
        /// <param name="node">The alias reference being replaced.</param>
        /// <param name="ctx">The AliasReferenceContext carrying the alias and column collections.</param>
        /// <param name="consumerIndex">The zero-based select-list position of the consuming expression.</param>
        /// <returns>True if the consumer is a select-list expression; false if it resolves to none.</returns>
        private static bool TryGetConsumerColumnIndex(SqlSingleNameExpr node, AliasReferenceContext ctx, out int consumerIndex)
        {
            consumerIndex = -1;
            var parents = ctx.GetParents();
            // References inside a subquery have no consumer in this select list.
            if (parents.HasOfType<SqlSubQuery>(ctx))
                return false;
            // The nearest ancestor that is a query column is the consumer; when none is found, the
            // node itself may be the whole column.
            SqlExpr consumer = parents.FirstOrDefault(ctx, IsQueryColumn) as SqlExpr ?? node;
            if (!ctx.ColumnCollection.QueryColumnExprToIndexMapping.TryGetValue(consumer, out int columnIndex))
                return false;
            // The original position is returned, not the current index, so it matches
            // OriginalQueryColumnIndex as used in the expansion gate.
            consumerIndex = ctx.ColumnCollection.QueryColumnList[columnIndex].OriginalQueryColumnIndex;
            return true;
        }

        private static bool IsQueryColumn(AliasReferenceContext ctx, Compound parent)
        {
            return parent is SqlExpr expr && ctx.ColumnCollection.QueryColumnExprToIndexMapping.ContainsKey(expr);
        }

        private static bool IsInsideSubQuery(ReplaceState state)
        {
            var parents = state.GetParents();
            foreach (var parent in parents)
            {
                if (parent is SqlSubQuery)
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Determines whether the node should be replaced.
        /// IsAliasReferenceInsideAColumn: To determine a potential replacement variable should be in a column, a sample of a wrong replacement is "SELECT DATE-EV_DT, DATE-EV_DT as EV_DT."
        /// The first "DATE-EV_DT" should not be replaced because is not a potential replacement, reference are potential replacement while are defined by a alias later in the query.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        private bool NodeShouldBeReplaced(SqlSingleNameExpr node, AliasReferenceContext context)
        {
            var nameText = node.Name.Text.Trim('\"');
            // Relies on ColumnIndex having been set by the query-column delegate for the enclosing
            // column.
            QueryColumn queryColumn = context.ColumnCollection.QueryColumnList[context.ColumnIndex];

            bool isPotencialReference = (queryColumn.GetReferencedColumnState(nameText) == ColumnAliasState.PotentialReplacement);
            bool isRecursiveAlias = (queryColumn.GetReferencedColumnState(nameText) == ColumnAliasState.RecursiveDefined);
            // A potential replacement is replaced only when it sits inside a larger expression and
            // the context allows it.
            bool isPotentialReferenceShouldReplacePotentialReplacement = isPotencialReference && IsAliasReferenceInsideAColumn(context) && context.ShouldReplacePotentialReplacement;
            bool isAmbiguosAliasDefinedReferenceOrValidAliasReferenceInsideSelectBody = !isRecursiveAlias && (IsAmbiguosAliasDefinedReference(nameText, context) || IsValidAliasReferenceInsideSelectBody(node, context));
            // Remembered even when not replaced here, so the context can tell that some column
            // needs a potential-replacement pass.
            context.SomeColumnAliasReferenceMustBeReplaced |= isPotencialReference && IsAliasReferenceInsideAColumn(context);
            return isPotentialReferenceShouldReplacePotentialReplacement || isAmbiguosAliasDefinedReferenceOrValidAliasReferenceInsideSelectBody;
        }

        private bool IsAliasReferenceInsideAColumn(AliasReferenceContext context)
        {
            var parents = context.GetParents();
            // The element before the direct parent is the grandparent; requires at least two
            // parents.
            return parents.Count >= 2 && parents[parents.Count - 2] is SqlExpr;
        }

        /// <summary>
        /// Determines whether the alias-aliasExprPair has a column index that identifies the last alias definition.
        /// </summary>
        /// <param name="nameText">The reference text.</param>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        private bool IsAmbiguosAliasDefinedReference(string nameText, AliasReferenceContext context)
        {
            var columnIndex = context.AliasCollection[nameText].Item2;
            // With duplicate aliases only the last column that uses the alias counts as its
            // definition.
            return context.ColumnCollection.QueryColumnList[columnIndex].IsLastColumnWithSameAlias;
        }

        private bool IsValidAliasReferenceInsideSelectBody(SqlSingleNameExpr node, AliasReferenceContext ctx)
        {
            var parents = ctx.GetParents();
            bool isQueryColumnOfAnValidSelectBody = false;
            // The last parent is skipped; only the outermost subquery found first decides
            // validity.
            for (int i = 0; i < parents.Count - 1; i++)
            {
                var subQuery = parents[i] as SqlSubQuery;
                if (subQuery != null)
                {
                    var subQueryDecoration = Decorations.GetDecorationSubQueryType(subQuery, ctx.TransformationContext.ItemInstance);
                    isQueryColumnOfAnValidSelectBody = subQueryDecoration == SubQueryTypes.SqlSelectBody ||
                                                       subQueryDecoration == SubQueryTypes.QuerySpecification ||
                                                      !HasSqlFromClause(subQuery);
                    break;
                }
            }
            return isQueryColumnOfAnValidSelectBody && Decorations.GetDecorationForPotentialAliasReference(node, ctx.TransformationContext.ItemInstance);
        }

        private bool HasSqlFromClause(SqlSubQuery subQuery)
        {
            var selectQuery = subQuery.QueryExpression as SqlSelect;
            // Only the first clause of the select body is checked for a FROM clause.
            return selectQuery != null && selectQuery.SelectBody.SelectBodyClauses.First is SqlFromClause;
        }
    }
}
