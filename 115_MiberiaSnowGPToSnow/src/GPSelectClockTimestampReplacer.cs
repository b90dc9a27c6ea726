/*
 * Replaces each statement flagged by GPClockTimestampPreProcess with two statements. The first is
 * an ALTER SESSION that sets timestamp_output_format. The second is the original node, unchanged.
 * IsApplicable limits the rewrite to decorated nodes, and NewNodes builds the pair in order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.GP.Script.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPSelectClockTimestampReplacer : MultiReplaceAstDelegate<GPsStatWithTermination, GPsStat, GPToSnowContext>
    {
        private const string TimestampFormat = "YYYY-MM-DD HH24:MI:SS.FF";

        private static GPsEmit GPs => GPsEmit.Instance;
        protected override bool IsApplicable(GPsStatWithTermination node, GPToSnowContext context)
        {
            // Returns false for any node not decorated in preprocessing, so undecorated SELECTs
            // and other statements pass through untouched.
            return Decorations.GetDecorationClockTimestampOnSelect(node, context.ItemInstance);
        }

        protected override GPsStat[] NewNodes(GPsStatWithTermination node, GPToSnowContext ctx)
        {
            var newNodes = new List<GPsStat>();

            var alterParameter = Sf.AlterSessionSetParameter(Sql.SimpleName("timestamp_output_format"),
                                 Sql.LiteralExpr(TimestampFormat));
            var setExpr = Sf.AlterSessionSet(Sequence.Create<Miberia.SnowFlake.Sql.Ast.SfAlterSessionSetParameter, Miberia.AnsiSql.AST.SqlComma>(alterParameter));

            // The ALTER SESSION must come before the original node, so that the format is already
            // set when that statement runs.
            newNodes.Add(GPs.StatWithTermination(Sf.AlterSession(setExpr, null), true));
            newNodes.Add(node);

            return newNodes.ToArray();
        }

    }
}
