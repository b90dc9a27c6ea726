/*
 * Converts a PL/SQL assignment into a JavaScript assignment statement ending in a semicolon.
 * OraCollectionHelper.ShouldBeCommented is checked twice: in BeforeChildren to skip the children
 * and in Transform to choose the output. When the check is true, an empty statement with a
 * CollectionUnsupported issue replaces the assignment.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlAssignmentTransformer : OraBaseTransformAstDelegate<OraPlAssignmentStatement, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override void BeforeChildren(OraPlAssignmentStatement node, OraToJsContext ctx)
        {
            if (OraCollectionHelper.ShouldBeCommented(node, ctx.SymbolResolver))
            {
                ctx.Visitor.SkipChildren();
            }
        }

        protected override bool Transform(OraPlAssignmentStatement node, ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // This must agree with the BeforeChildren check. When the children were skipped, this
            // branch returns before postfixResult is indexed below.
            if (OraCollectionHelper.ShouldBeCommented(node, context.SymbolResolver))
            {
                result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.CollectionUnsupported, context);
                return true;
            }

            // Child 0 is taken as the target and child 1 as the value. If either is not a JSExpr,
            // the cast throws InvalidCastException.
            JSExpr target = (JSExpr)postfixResult[0];
            JSExpr value = (JSExpr)postfixResult[1];

            // For example, x := 5 becomes the statement x = 5;
            var asg = Js.Assign(target, AsgOperator.Assign, value);
            result = Js.ExpressionStat(asg, semicolon: true);
            return true;
        }
    }
}
