/*
 * Reports a sequence's negated min-value option. The argument joins the two tokens with one space.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgSqlNoMinValueReplacer : PgBaseCommentSequenceOutEwiReplacer<SqlNoMinValue>
    {
        protected override string[] EwiArguments(SqlNoMinValue node, PgToSnowContext ctx)
        {
            // With tokens NO and MINVALUE, the argument is "NO MINVALUE".
            return new[] { node.No.Text + " " + node.Minvalue.Text };
        }
    }
}
