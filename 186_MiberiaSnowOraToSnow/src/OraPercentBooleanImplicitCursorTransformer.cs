/*
 * Translates a boolean implicit-cursor attribute into a JavaScript member access built from the
 * node's two tokens, both upper-cased. No child results are read.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPercentBooleanImplicitCursorTransformer : OraBaseTransformAstDelegate<OraPlSqlPercentBoolean, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
        public override Miberia.Snow.Common.PriorityLevel SCPriority => PriorityLevel.Medium;
        protected override bool Transform(OraPlSqlPercentBoolean node,
            ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // For example, Sql text "sql" and Keyword text "found" yield the access SQL.FOUND.
            // Because ToUpper is applied, the result is the same whatever the source casing.
            result = Js.ExprMemberAccess(
                 Js.SingleAccess(node.Sql.Text.ToUpper()),
                     node.Keyword.Text.ToUpper());
            return true;
        }
    }
}
