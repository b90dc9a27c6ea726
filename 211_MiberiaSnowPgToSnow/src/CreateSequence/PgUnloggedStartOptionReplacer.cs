/*
 * Reports an UNLOGGED start option inside a sequence, using the Unlogged token text as the issue
 * argument.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgUnloggedStartOptionReplacer : PgBaseCommentSequenceOutEwiReplacer<PgUnloggedStartOption>
    {
        protected override string[] EwiArguments(PgUnloggedStartOption node, PgToSnowContext ctx)
        {
            // Only the token's text is used. Nothing else in the node is read.
            return new[] { $"{node.Unlogged.Text}" };
        }
    }
}
