/*
 * Rewrites MIN or MAX aggregates that carry an Oracle KEEP (DENSE_RANK FIRST|LAST ORDER BY ...)
 * clause into FIRST_VALUE or LAST_VALUE window functions. IsApplicable accepts only MAX with FIRST
 * or MIN with LAST, only when KEEP is the sole post-function, and only when the nearest select is
 * not being rewritten by OraKeepDenseRankSelectReplacer. NewNode maps MAX to FIRST_VALUE and MIN
 * to LAST_VALUE. It keeps the argument list, uses the KEEP ORDER BY and any partition clause
 * inside OVER, and for LAST_VALUE adds a whole-partition frame.
 */
namespace Miberia.Snow.OraToSnow.Functions
{
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Ora.Sql.Ast;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Keyword = Miberia.Ora.Sql.Ast.Keyword;

    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraFirstOrLastFunctionReplacer :
        OraSingleReplaceAstDelegate<SqlCompositeFunction, SqlCompositeFunction, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override object[] GetSelectionKeys() => ["MIN", "MAX"];

        protected override bool IsApplicable(SqlCompositeFunction node, OraToSnowContext context)
        {
            // When the enclosing select is going to be rewritten by the select-level replacer,
            // this node is left to that rewrite.
            if (OraKeepDenseRankSelectReplacer.NearestSelectWillRewrite(context))
            {
                return false;
            }

            // A KEEP combined with any other post-function, such as an extra OVER clause, is
            // rejected.
            if (node.PostFunctions.Count != 1)
            {
                return false;
            }

            var keepDenseRank = node.GetFirstPostFunctionOfType<OraKeepDenseRank>();

            if (keepDenseRank is null)
            {
                return false;
            }

            // MAX+FIRST and MIN+LAST pass, while MAX+LAST and MIN+FIRST fail. A name that is not a
            // single name counts as not MAX, so with LAST it is accepted.
            var isMax = IsMaxFunction(node);
            var kind = keepDenseRank.Keyword.Kind;
            var isFirst = kind == Keyword.First && isMax;
            var isLast = kind == Keyword.LAST && !isMax;

            return isFirst || isLast;
        }

        protected override SqlCompositeFunction NewNode(SqlCompositeFunction node, OraToSnowContext ctx)
        {
            var keepDenseRank = node.GetFirstPostFunctionOfType<OraKeepDenseRank>();
            var targetFunctionName = GetTargetSnowflakeFunctionName(node);
            var functionName = Sql.SingleNameExpr(Sql.Ident(targetFunctionName));
            var partitionClause = ExtractPartitionClause(keepDenseRank);

            // The KEEP ORDER BY becomes the window ordering, and there is no named base window.
            var sqlOver = Sql.OverExpression(
                Sql.WindowNameOrSpecification(
                    Sql.WindowSpecification(
                        existingWindowName: null,
                        partitionClause: partitionClause,
                        orderByClause: keepDenseRank.OrderBy,
                        frameClause: BuildFrameClause(node))));

            return Sql.CompositeFunction(
                functionName,
                node.ArgumentList,
                new List<ISqlPostFunction> { sqlOver });
        }

        /// <summary>
        /// With ORDER BY, the standard default frame ends at the current row. LAST_VALUE therefore
        /// gets ROWS BETWEEN UNBOUNDED PRECEDING AND UNBOUNDED FOLLOWING so it sees the whole
        /// partition, while FIRST_VALUE keeps the default frame.
        /// </summary>
        private static SqlWindowFrameClause? BuildFrameClause(SqlCompositeFunction node)
        {
            if (IsMaxFunction(node))
            {
                return null;
            }

            return Sql.WindowFrameClause(
                Sql.RowsUnit(),
                Sql.WindowFrameExtent(
                    Sql.WindowFrameBetween(
                        Sql.UnboundedPreceding(),
                        Sql.UnboundedFollowing())),
                null);
        }

        /// <summary>
        /// Only a simple name equal to MAX in any case returns true. Qualified or other name forms
        /// return false.
        /// </summary>
        internal static bool IsMaxFunction(SqlCompositeFunction node)
        {
            if (node.Name is not SqlSingleNameExpr nameExpr)
            {
                return false;
            }

            return nameExpr.Name.Text.Equals("MAX", StringComparison.OrdinalIgnoreCase);
        }

        private static string GetTargetSnowflakeFunctionName(SqlCompositeFunction node)
        {
            if (IsMaxFunction(node))
            {
                return "FIRST_VALUE";
            }

            return "LAST_VALUE";
        }

        /// <summary>
        /// Returns the partition clause from the KEEP clause's optional OVER part, cast to the
        /// window partition type, or null when there is none.
        /// </summary>
        private static SqlWindowPartitionClause? ExtractPartitionClause(OraKeepDenseRank keepDenseRank)
        {
            if (keepDenseRank.OverPartitionClause.HasValue)
            {
                return (SqlWindowPartitionClause)keepDenseRank.OverPartitionClause.Value.WindowPartitionClause;
            }

            return null;
        }
    }
}
