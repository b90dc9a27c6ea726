/*
 * Reports a sequence cycle option, and the issue argument keeps an optional leading NO token.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSqlCycleReplacer : PgBaseCommentSequenceOutEwiReplacer<SqlCycle>
    {
        protected override string[] EwiArguments(SqlCycle node, PgToSnowContext ctx)
        {
            // When No is present, its text plus a space is prefixed, so the argument becomes "NO
            // CYCLE". Otherwise it is just "CYCLE".
            var maybeNo = node.No.HasValue ? $"{node.No.Value.Text} " : string.Empty;
            return new[] { maybeNo + $"{node.Cycle.Text}" };
        }
    }
}
