/*
 * Passes an expression target through unchanged when it wraps a name expression. IsApplicable
 * limits the delegate to SqlExprName. BeforeChildren sets the ignore-unusable-object decoration on
 * the wrapped expression for the current item. Transform returns the single child result and
 * records it as an interpolated expression decoration.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Issues;
namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlExpressionTargetTransformer : OraBaseTransformAstDelegate<OraPlExpressionTarget, OraToJsContext>
    {
        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;

        protected override bool IsApplicable(OraPlExpressionTarget delegator, OraToJsContext context)
        {
            // Targets wrapping any other expression kind make this delegate not applicable.
            return delegator.Expr is SqlExprName;
        }

        protected override void BeforeChildren(OraPlExpressionTarget node, OraToJsContext ctx)
        {
            // Set before the children are visited, so the decoration is already on node.Expr when
            // that child is transformed.
            Decorations.SetDecorationIgnoreUnusableObject(node.Expr, ctx.ItemInstance);
        }
        protected override bool Transform(OraPlExpressionTarget node,
            ref Zenletia.Common.Tools.Composition.PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            // The transformed name is used as is, so the target adds no wrapper of its own.
            result = postfixResult[0];
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
