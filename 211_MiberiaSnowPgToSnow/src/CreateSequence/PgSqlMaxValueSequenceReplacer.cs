/*
 * Reports a sequence max-value option, passing the Maxvalue token text as the single issue
 * argument.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSqlMaxValueSequenceReplacer : PgBaseCommentSequenceOutEwiReplacer<SqlMaxValueSequence>
    {
        protected override string[] EwiArguments(SqlMaxValueSequence node, PgToSnowContext ctx)
        {
            // Only the token's text is used. Nothing else in the node is read.
            return new[] { $"{node.Maxvalue.Text}" };
        }
    }
}
