/*
 * Replaces an assignment-statement target with an error expression instead of translating it.
 * Children are skipped, and the node is pretty-printed from the current file. That text is passed
 * with an UnparsedSyntax issue to build an error expression around the default expression.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlAssignStatementTargetTransformer : OraBaseTransformAstDelegate<OraPlAssignStatementTarget, OraToJsContext>
    {
        public override Miberia.Snow.Common.PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override void BeforeChildren(OraPlAssignStatementTarget node, OraToJsContext ctx)
        {
            // Transform never reads postfixResult, so visiting the children would only produce
            // results that are discarded.
            ctx.Visitor.SkipChildren();
        }
        protected override bool Transform(OraPlAssignStatementTarget node, ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // Trim strips leading and trailing whitespace, so only the target's own text is
            // carried into the error.
            string originalInput = CommonUtils.PrettyPrint(node, context.CurrentFileLocator).Trim();

            result = ToJsCommentUtils.GetJsErrorExpression(node,
                    JSDefaults.DefaultExpression,
                    IssueName.UnparsedSyntax,
                    context,
                    originalInput);

            return true;
        }
    }
}
