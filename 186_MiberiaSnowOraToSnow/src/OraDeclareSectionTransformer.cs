/*
 * Under the Ora->Js contract and at the lowest priority, replaces each declaration item that has a
 * non-null Item with its first already-transformed child. This drops the semicolon wrapper. Items
 * with a null Item are not handled here, and the JS default statement is the fallback value.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraDeclareSectionTransformer : OraBaseTransformAstDelegate<SqlDeclarationItemWithSemiColon, OraToJsContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon delegator, OraToJsContext context)
        {
            return delegator.Item != null;
        }

        protected override bool Transform(SqlDeclarationItemWithSemiColon node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
        {
            result = postfixResult[0];

            return true;
        }
    }
}
