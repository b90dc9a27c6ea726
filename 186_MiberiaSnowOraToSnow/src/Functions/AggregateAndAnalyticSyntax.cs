/*
 * Finds Oracle CUME_DIST, DENSE_RANK, PERCENT_RANK and RANK calls that carry a WITHIN GROUP
 * clause, keeps each one unchanged, puts a missing-mapping warning above it and marks its
 * migration status as Pending. Four exported replacers, one per function name, use that name as
 * their selection key. Each replacer passes its name to the two shared static helpers: one decides
 * whether the node applies, the other builds the replacement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;
using static Zenletia.Common.Tools.ReplaceState;

namespace Miberia.Snow.OraToSnow.Functions
{
    // This file contains implementations that affect analytic and aggregate syntax.
    public static class AggregateAndAnalyticSyntax
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static OraEmit Ora => OraEmit.Instance;

        /// <summary>
        /// Checks if the function matches by name.
        /// Also checks if the function has a SqlWithinGroup post function node, which is only parsed into this node.
        /// </summary>
        public static bool IsApplicableForAggregateFunctions(SqlCompositeFunction node, string funcName)
        {
            // The name test ignores case, so "rank" and "RANK" both match. The second test
            // requires a SqlWithinGroup post function. A call to one of these names without that
            // post function is not selected, so it is left to other replacers.
            return node.GetFunctionName().Equals(funcName, StringComparison.OrdinalIgnoreCase) &&
                node.GetFirstPostFunctionOfType<SqlWithinGroup>() != null;
        }

        /// <summary>
        /// Keeps the node as is and adds an EWI for missing mapping.
        /// </summary>
        public static SqlFunctionExpr ReplaceForAggregateFunction(SqlCompositeFunction node, OraToSnowContext ctx, string funcName)
        {
            // The function name is passed into the warning text. The Pending status goes on
            // ctx.OriginalNode for the current item instance, not on node, and the cast assumes
            // the original node is a SqlFunctionExpr.
            ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnmappedItemJustOrder, CommentPos.Above, [funcName]);
            ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);

            // Returning the input node leaves the emitted SQL text as it was. Only the warning and
            // the status record the change.
            return node;
        }
    }

    /// <summary>
    /// Exporting under the "Ora-&gt;Snow" contract as IExtensibleAstDelegate lets composition load
    /// this replacer with the other Oracle-to-Snowflake delegates.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCumeDistAggregateReplacer : OraSingleReplaceAstDelegate<SqlCompositeFunction, SqlFunctionExpr, OraToSnowContext>
    {
        private const string CumeDist = "CUME_DIST";
        /// <summary>
        /// The upper-case function name is used as the selection key. The helper's case-insensitive
        /// test then confirms the match.
        /// </summary>
        protected override object SelectionKey => CumeDist;

        protected override bool IsApplicable(SqlCompositeFunction node, OraToSnowContext context)
        {
            return AggregateAndAnalyticSyntax.IsApplicableForAggregateFunctions(node, CumeDist);
        }

        protected override SqlFunctionExpr NewNode(SqlCompositeFunction node, OraToSnowContext ctx)
        {
            return AggregateAndAnalyticSyntax.ReplaceForAggregateFunction(node, ctx, CumeDist);
        }
    }

    /// <summary>
    /// Same pattern as the CUME_DIST replacer, applied to DENSE_RANK.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDenseRankAggregateReplacer : OraSingleReplaceAstDelegate<SqlCompositeFunction, SqlFunctionExpr, OraToSnowContext>
    {
        private const string DenseRank = "DENSE_RANK";
        protected override object SelectionKey => DenseRank;

        protected override bool IsApplicable(SqlCompositeFunction node, OraToSnowContext context)
        {
            return AggregateAndAnalyticSyntax.IsApplicableForAggregateFunctions(node, DenseRank);
        }

        protected override SqlFunctionExpr NewNode(SqlCompositeFunction node, OraToSnowContext ctx)
        {
            return AggregateAndAnalyticSyntax.ReplaceForAggregateFunction(node, ctx, DenseRank);
        }
    }

    /// <summary>
    /// Same pattern, applied to PERCENT_RANK.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPercentRankAggregateReplacer : OraSingleReplaceAstDelegate<SqlCompositeFunction, SqlFunctionExpr, OraToSnowContext>
    {
        private const string PercentRank = "PERCENT_RANK";
        protected override object SelectionKey => PercentRank;

        protected override bool IsApplicable(SqlCompositeFunction node, OraToSnowContext context)
        {
            return AggregateAndAnalyticSyntax.IsApplicableForAggregateFunctions(node, PercentRank);
        }

        protected override SqlFunctionExpr NewNode(SqlCompositeFunction node, OraToSnowContext ctx)
        {
            return AggregateAndAnalyticSyntax.ReplaceForAggregateFunction(node, ctx, PercentRank);
        }
    }

    /// <summary>
    /// Same pattern, applied to RANK.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRankAggregateReplacer : OraSingleReplaceAstDelegate<SqlCompositeFunction, SqlFunctionExpr, OraToSnowContext>
    {
        private const string Rank = "RANK";
        protected override object SelectionKey => Rank;

        protected override bool IsApplicable(SqlCompositeFunction node, OraToSnowContext context)
        {
            return AggregateAndAnalyticSyntax.IsApplicableForAggregateFunctions(node, Rank);
        }

        protected override SqlFunctionExpr NewNode(SqlCompositeFunction node, OraToSnowContext ctx)
        {
            return AggregateAndAnalyticSyntax.ReplaceForAggregateFunction(node, ctx, Rank);
        }
    }
}
