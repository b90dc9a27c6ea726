/*
 * Turns the BigQuery slicing pattern ARRAY(SELECT x FROM UNNEST(arr) WITH OFFSET AS off WHERE off
 * >= s AND off < e) into ARRAY_SLICE(arr, s, e), wrapped in ARRAY_DISTINCT when the select is
 * DISTINCT. IsSelectFromUnnestWithOffset checks the subquery shape and passes the WHERE clause to
 * AreValidArrayBounds. That method accepts one AND of two comparisons on the offset alias, in
 * either order and with the alias on either side. IsApplicable discards the extracted parts, and
 * NewNode runs the same matcher again to get them.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Operator = Miberia.AnsiSql.AST.Operator;
using Miberia.Snow.Common;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQArraySlicePatternReplacer : SingleReplaceAstDelegate<SqlExprByQuery, SqlExpr, BQToSnowContext>
    {
        /// <summary>
        /// High ranks above the Low-priority BQArrayDistinctPatternReplacer, whose
        /// DISTINCT-over-UNNEST shape can also occur inside a slice.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(
            SqlExprByQuery node,
            BQToSnowContext context)
        {
            return node.Keyword.Kind == Keyword.Array &&
                IsSelectFromUnnestWithOffset(
                    node.Subquery,
                    out _,
                    out _,
                    out _,
                    out _);
        }

        protected override void EnterNode(SqlExprByQuery node, BQToSnowContext ctx)
        {
            ctx.IsInsideArrayPattern = true;
        }

        protected override void AfterChildren(SqlExprByQuery node, BQToSnowContext ctx)
        {
            ctx.IsInsideArrayPattern = false;
        }

        protected override SqlExpr NewNode(
            SqlExprByQuery node,
            BQToSnowContext ctx)
        {
            // The matcher is run again to recover the array, bounds and DISTINCT flag; its result
            // is ignored because IsApplicable has already matched this node.
            IsSelectFromUnnestWithOffset(
                node.Subquery,
                out var array,
                out var start,
                out var end,
                out var needsDistinct);

            // The UNNEST arguments are copied into a builder and the two bounds appended, so
            // UNNEST(arr) with off >= 2 AND off < 5 yields ARRAY_SLICE(arr, 2, 5). The bound
            // expressions are reused as written, with start inclusive and end exclusive.
            var arguments = array.Arguments.ToBuilder();
            arguments.Add(Sql.Argument(start));
            arguments.Add(Sql.Argument(end));

            var fn = Sql.FunctionExpr(
                Sql.SingleNameExpr("ARRAY_SLICE"),
                Sql.ArgumentList(arguments.Build()));

            if (!needsDistinct)
            {
                return fn;
            }

            return Sql.FunctionExpr(
                Sql.SingleNameExpr("ARRAY_DISTINCT"),
                Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(fn) }));
        }

        private bool IsSelectFromUnnestWithOffset(
            SqlSubQuery node,
            out SqlArgumentList array,
            out SqlExpr start,
            out SqlExpr end,
            out bool needsDistinct)
        {
            start = null;
            end = null;
            array = null;
            needsDistinct = false;

            if (node.QueryExpression is not SqlSelect select)
            {
                return false;
            }

            var selectBody = select.SelectBody;
            // Both FROM and WHERE are required, because without WHERE there are no bounds to slice
            // by.
            if (selectBody.FromClause == null || selectBody.WhereClause == null)
            {
                return false;
            }

            var tables = selectBody.FromClause.Tables;
            var where = selectBody.WhereClause;

            if (tables.Count != 1)
            {
                return false;
            }

            var unnest = tables[0] as SqlCollectionDerivedTableFactor;
            if (unnest == null)
            {
                return false;
            }

            // Only the first WITH OFFSET option is considered. Without one, or without an alias
            // for it, WHERE cannot refer to the offset and the match fails.
            var withOffset = unnest.Options
                .FirstOrDefault(x => x is BQWithOffset) as BQWithOffset;

            if (withOffset == null)
            {
                return false;
            }

            var asCorrelationName = withOffset.Aas.Value;
            var correlationName = asCorrelationName == null ? null : asCorrelationName.CorrelationName.Value;
            if (correlationName == null)
            {
                return false;
            }

            // DISTINCT is recorded only when it is the sole start option; other start options
            // neither set the flag nor reject the match.
            if (node.QueryExpression is SqlSelect s &&
                s.SelectBody.StartOptions.Count == 1 &&
                s.SelectBody.StartOptions[0] is SqlSetQuantifierDistinct)
            {
                needsDistinct = true;
            }

            // The array is going to be used as source for ARRAY_SLICE
            array = unnest.UnnestFunction.ArgList;

            // Validate if where clause is valid
            var offsetName = withOffset.Aas.Value.CorrelationName.Value.GetName(NameFormat.SimpleQualified);
            // The alias is compared by its simple qualified name, and the bound check decides the
            // whole match.
            return AreValidArrayBounds(where, offsetName, out start, out end);
        }

        private bool AreValidArrayBounds(
            SqlWhereClause node,
            string offsetName,
            out SqlExpr start,
            out SqlExpr end)
        {
            start = null;
            end = null;

            // Only a top-level AND whose two sides are both binary operations is accepted; a lone
            // comparison, an OR or any other shape fails.
            if (node.Condition is SqlAnd and2)
            {
                if (and2.Left is SqlBinaryOperation left2 &&
                    and2.Right is SqlBinaryOperation right2)
                {
                    return AreValidArrayBounds(left2, right2, offsetName, out start, out end);
                }
            }

            return false;
        }

        /// <summary>
        /// Either side may hold the lower bound. For WHERE off &lt; 5 AND 2 &lt;= off, the left
        /// side is not a start, so the right side gives start 2 and the left side gives end 5.
        /// </summary>
        private bool AreValidArrayBounds(
            SqlBinaryOperation left,
            SqlBinaryOperation right,
            string offsetName,
            out SqlExpr start,
            out SqlExpr end)
        {
            start = null;
            end = null;

            // Checks the start position of the array: offsetAlias >= NUMBER
            if (IsValidArrayStartPosition(left, offsetName, out start))
            {
                // Checks the end position of the array: offsetAlias < NUMBER
                return IsValidArrayEndPosition(right, offsetName, out end);
            }

            // Checks alternative start position of the array:
            // NUMBER <= offsetAlias
            if (IsValidArrayStartPosition(right, offsetName, out start))
            {
                // Checks alternative end position of the array:
                // NUMBER > offsetAlias
                return IsValidArrayEndPosition(left, offsetName, out end);
            }

            return false;
        }

        /// <summary>
        /// Accepts off &gt;= X or X &lt;= off and returns X as start. The operator differs between
        /// the two tests, so at most one of them can match.
        /// </summary>
        private bool IsValidArrayStartPosition(SqlBinaryOperation node, string offsetName, out SqlExpr start)
        {
            var opt = node.Operator.Kind;
            start = null;

            // Checks the start position of the array: offsetAlias >= NUMBER
            if (IsValidComparison(opt, node.Left, offsetName, Operator.GtEquals))
            {
                start = node.Right;
            }

            // Checks alternative start position of the array:
            // NUMBER <= offsetAlias
            if (IsValidComparison(opt, node.Right, offsetName, Operator.LtEquals))
            {
                start = node.Left;
            }

            return start is not null;
        }

        /// <summary>
        /// Mirrors the start check for the exclusive upper bound, accepting off &lt; X or X &gt;
        /// off and returning X.
        /// </summary>
        private bool IsValidArrayEndPosition(SqlBinaryOperation node, string offsetName, out SqlExpr end)
        {
            var opt = node.Operator.Kind;
            end = null;

            // Checks the end position of the array: offsetAlias < NUMBER
            if (IsValidComparison(opt, node.Left, offsetName, Operator.LessThan))
            {
                end = node.Right;
            }

            // Checks alternative end position of the array:
            // NUMBER > offsetAlias
            if (IsValidComparison(opt, node.Right, offsetName, Operator.GreaterThan))
            {
                end = node.Left;
            }

            return end is not null;
        }

        private bool IsValidComparison(Operator currentOpt, SqlExpr node, string offsetName, Operator kind)
        {
            // Both the operator and the side holding the alias must match. For GtEquals with the
            // left side, off >= 2 passes but 2 >= off does not.
            return currentOpt == kind &&
                IsComparedValueEqualsOffset(node, offsetName);
        }

        /// <summary>
        /// Determines if the name of the offset alias is target.
        /// </summary>
        private bool IsComparedValueEqualsOffset(SqlExpr node, string offsetName) =>
            node is ISqlExpressionWithValue expr &&
                expr.GetValue().Equals(offsetName, StringComparison.OrdinalIgnoreCase);
    }
}
