/*
 * Rewrites a name expression that carries a parent-package decoration into a JavaScript member
 * access on that package. IsApplicable and Transform both read that decoration. Transform
 * normalizes the package name with FixPackageName, builds the member identifier from the
 * expression's shape, and saves the result as an interpolated-expression decoration on the source
 * node. Children are skipped because the member is derived from the node itself.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;
using J = Zenletia.JavaScript.AST;

namespace Miberia.Snow.OraToSnow.Procedure
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraPackageVariableExprNameTransformer : OraBaseTransformAstDelegate<SqlExprName, OraToJsContext>
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;
        protected override ICompound DefaultValue => JSDefaults.DefaultExpression;
        [ImportingConstructor]
        public OraPackageVariableExprNameTransformer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        /// <summary>
        /// An empty or missing parent-package decoration means this delegate does not apply to the
        /// name.
        /// </summary>
        protected override bool IsApplicable(SqlExprName delegator, OraToJsContext context)
        {
            return !string.IsNullOrEmpty(OraDecorations.GetDecorationParentPackage(delegator, context.ItemInstance));
        }
        protected override void BeforeChildren(SqlExprName node, OraToJsContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }
        protected override bool Transform(SqlExprName node, ref PostfixResult postfixResult, OraToJsContext context,
            out ICompound result)
        {
            var packageName = OraDecorations.GetDecorationParentPackage(node, context.ItemInstance);
            var quotedPackageName = OraPackageVariablesTransformationUtils.FixPackageName(ProceduralIdentifierConverter,  packageName);
            // A single name yields its qualified name without quotes, and a member access yields
            // its converted Member part; any other shape leaves member null.
            JSIdent member = node switch
            {
                SqlSingleNameExpr => OraCreatePackageTransformationUtils.GetQualifiedPackageNameWithoutQuotes(node),
                SqlMemberAccessExpr memberExpr => JSNameEmitterUtils.TransformNameToJSIdent(ProceduralIdentifierConverter,  memberExpr.Member, context),
                _ => null
            };
            result = Js.ExprMemberAccess(Js.SingleAccess(quotedPackageName), member);
            context.SaveInterpolatedExpressionDecoration(node, result);
            return true;
        }
    }
}
