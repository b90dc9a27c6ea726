/*
 * Marks the current package as stateful when a constant is declared inside a package body, not
 * just anywhere in a package.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraPackageBodyConstantVisitor : OraStatefulPackageVisitor<OraPlConstantDeclaration>
{
    protected override bool IsApplicable(OraPlConstantDeclaration node, OraPreConversionAssessmentContext ctx)
    {
        // An OraCreatePackageBody ancestor is required in addition to the inherited
        // inside-a-package check.
        var isPackageBody = ctx.GetParents().HasOfType<OraCreatePackageBody>(ctx);
        return base.IsApplicable(node, ctx) && isPackageBody;
    }
}
