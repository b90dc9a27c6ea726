/*
 * Exported as a replacement delegate for the BQ-to-Snowflake rewrite, working on flow-interruption
 * statements. IsApplicable accepts the four loop-exit keywords. NewNode swaps only the two
 * BigQuery spellings for their Snowflake counterparts and carries any label into the copy.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Constants;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQFlowInterruptionStatementReplacer
        : SingleReplaceAstDelegate<SqlFlowInterruptionStatement, SqlFlowInterruptionStatement, BQToSnowContext>
    {
        protected override bool IsApplicable(SqlFlowInterruptionStatement node, BQToSnowContext context)
        {
            // All four keywords are accepted, so BREAK and CONTINUE nodes also reach NewNode,
            // where they pass through unchanged.
            return node.Action.Kind switch
            {
                Keyword.Leave or Keyword.Break or Keyword.Continue or Keyword.Iterate => true,
                _ => false,
            };
        }

        protected override SqlFlowInterruptionStatement NewNode(
            SqlFlowInterruptionStatement node,
            BQToSnowContext ctx)
        {
            // LEAVE becomes BREAK and ITERATE becomes CONTINUE;
            // BREAK and CONTINUE are kept as they are.
            if (TryGetSnowflakeAction(node.Action.Kind) is { } action)
            {
                // An existing label is carried into the copy, so LEAVE outer becomes BREAK outer
                // and still exits the same loop.
                return node.LabelName.HasValue
                    ? node.Copy(action, new Option<SqlName>(node.LabelName.Value), null, null, ctx)
                    : node.Copy(action, null, null, null, ctx);
            }
            else
            {
                return node;
            }
        }

        /// <summary>
        /// Returns null for every keyword other than ITERATE and LEAVE, and NewNode reads null as
        /// keeping the node unchanged.
        /// </summary>
        private static FlowInterruptionAction? TryGetSnowflakeAction(Keyword sourceAction)
        {
            switch (sourceAction)
            {
                case Keyword.Iterate:
                    return FlowInterruptionAction.Continue;
                case Keyword.Leave:
                    return FlowInterruptionAction.Break;
                default:
                    return null;
            }
        }
    }
}
