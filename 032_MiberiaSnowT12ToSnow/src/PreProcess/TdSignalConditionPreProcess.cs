/*
 * Sets a context flag when a SIGNAL condition item assigns MESSAGE_TEXT from anything other than a
 * literal. The check runs only while migrating to the script target. The flag is only ever set to
 * true here.
 */
using System;
using System.ComponentModel.Composition;
using AnsiAst = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdSignalConditionPreProcess
        : Miberia.Snow.Common.BaseSearchAstDelegate<AnsiAst.SqlSignalConditionInformationItem, T12PreProcessContext>
    {
        protected override void Visit(AnsiAst.SqlSignalConditionInformationItem node, T12PreProcessContext ctx)
        {
            if (HasNonLiteralExceptionMessage(node, ctx))
            {
                ctx.HasNonLiteralExceptionMessages = true;
            }
        }

        private static bool HasNonLiteralExceptionMessage(
            AnsiAst.SqlSignalConditionInformationItem node,
            T12PreProcessContext ctx)
        {
            // Only the MESSAGE_TEXT item counts. Other condition items never set the flag,
            // whatever their value.
            var isMessageItem = node.Left.Text.Equals("MESSAGE_TEXT", StringComparison.OrdinalIgnoreCase);
            var isLiteral = node.Right is AnsiAst.SqlLiteralExpr;
            // All three conditions must hold. A literal message, or a run that is not migrating to
            // script, leaves the context untouched.
            return ctx.ShouldMigrateToSnowScript && isMessageItem && !isLiteral;
        }
    }
}
