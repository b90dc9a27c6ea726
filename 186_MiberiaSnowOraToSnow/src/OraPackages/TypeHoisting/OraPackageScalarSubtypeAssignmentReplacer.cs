/*
 * Rewrites PL/SQL assignment statements whose target expression has a hoisted package scalar
 * subtype with a supported domain, passing the assigned value through
 * OraPackageTypeDomainEnforcer.Enforce. IsApplicable and NewNode run the same lookup through
 * OraPackageScalarSubtypeDomainHelper. NewNode repeats it because it needs the domain value
 * itself.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraPackageScalarSubtypeAssignmentReplacer : OraSingleReplaceAstDelegate<OraPlAssignmentStatement, OraPlAssignmentStatement, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(OraPlAssignmentStatement node, OraToSnowContext context)
        {
            if (node.AssigmentTarget is not OraPlExpressionTarget target || target.Expr is null)
            {
                return false;
            }

            return OraPackageScalarSubtypeDomainHelper.TryGetVariableDomain(target.Expr, context, out _);
        }

        protected override OraPlAssignmentStatement NewNode(
            OraPlAssignmentStatement node,
            OraToSnowContext ctx)
        {
            if (node.AssigmentTarget is not OraPlExpressionTarget target
                || target.Expr is null
                || !OraPackageScalarSubtypeDomainHelper.TryGetVariableDomain(target.Expr, ctx, out var domain))
            {
                // If the lookup fails here, the original node is returned unchanged, so the
                // rewrite never produces a partial statement.
                return node;
            }

            var enforcedExpression = OraPackageTypeDomainEnforcer.Enforce(node.Expression, domain);
            // Only the right-hand expression is replaced; the original target object is reused in
            // the new statement.
            return Ora.PlAssignmentStatement(node.AssigmentTarget, enforcedExpression);
        }
    }
}
