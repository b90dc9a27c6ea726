/*
 * Marks the current package as stateful when a variable is declared inside a package body, not
 * just anywhere in a package.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraPackageBodyVariableVisitor : OraStatefulPackageVisitor<OraPlVariableDeclaration>
{
    protected override bool IsApplicable(OraPlVariableDeclaration node, OraPreConversionAssessmentContext ctx)
    {
        // The ancestor check narrows the inherited IsPackage test to package bodies.
        var isPackageBody = ctx.GetParents().HasOfType<OraCreatePackageBody>(ctx);
        return base.IsApplicable(node, ctx) && isPackageBody;
    }
}
