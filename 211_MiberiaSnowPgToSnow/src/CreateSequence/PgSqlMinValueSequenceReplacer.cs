/*
 * Reports a sequence min-value option, passing the Minvalue token text as the single issue
 * argument.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSqlMinValueSequenceReplacer : PgBaseCommentSequenceOutEwiReplacer<SqlMinValueSequence>
    {
        protected override string[] EwiArguments(SqlMinValueSequence node, PgToSnowContext ctx)
        {
            // Only the token's text is used. Nothing else in the node is read.
            return new[] { $"{node.Minvalue.Text}" };
        }
    }
}
