/*
 * Reports a sequence's negated max-value option. The argument joins the two tokens with one space.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSqlNoMaxValueReplacer : PgBaseCommentSequenceOutEwiReplacer<SqlNoMaxValue>
    {
        protected override string[] EwiArguments(SqlNoMaxValue node, PgToSnowContext ctx)
        {
            // With tokens NO and MAXVALUE, the argument is "NO MAXVALUE".
            return new[] { node.No.Text + " " + node.Maxvalue.Text };
        }
    }
}
