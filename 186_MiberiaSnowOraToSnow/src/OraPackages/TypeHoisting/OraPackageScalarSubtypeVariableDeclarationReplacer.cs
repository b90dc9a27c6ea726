/*
 * Wraps the initializer of a variable declaration in a domain check when its type names a hoisted
 * scalar subtype with an element domain. IsApplicable requires every one of these: the variable is
 * not in a package spec, an initializer is present, the type is an attribute-ref UDT that
 * resolves, the subtype has an element domain, and that domain is supported. NewNode rechecks what
 * it needs and otherwise leaves the declaration unchanged.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// Enforces domains at variable declaration sites outside the package spec whose type
/// attribute names a hoisted scalar subtype with a resolved element domain.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPackageScalarSubtypeVariableDeclarationReplacer : OraSingleReplaceAstDelegate<
    OraPlVariableDeclaration, OraPlVariableDeclaration, OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(OraPlVariableDeclaration node, OraToSnowContext context)
    {
        return !IsPackageSpecVariable(context)
            && node.AssignExpression.HasValue
            && node.DataType.Value is OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType udtRef }
            && OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtype(
                udtRef.TypeName.GetName(NameFormat.Name), context,
                out _, out var typeFacts)
            && typeFacts.TryGetElementDomain(out var domain)
            && domain.IsSupported;
    }

    protected override OraPlVariableDeclaration NewNode(
        OraPlVariableDeclaration node, OraToSnowContext ctx)
    {
        if (!node.AssignExpression.HasValue
            || node.DataType.Value is not OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType udtRef }
            || !OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtype(
                udtRef.TypeName.GetName(NameFormat.Name), ctx,
                out _, out var typeFacts)
            || !typeFacts.TryGetElementDomain(out var domain))
        {
            return node;
        }

        // Only initializers that are a SqlExpr get guarded; any other value leaves the declaration
        // as it is.
        var assignment = node.AssignExpression.Value;
        if (assignment.Value is not SqlExpr expr)
        {
            return node;
        }

        // The enforced expression replaces the value, while the original assignment operator is
        // kept.
        var guarded = OraPackageTypeDomainEnforcer.Enforce(expr, domain);
        var newAssignment = Sql.LocalVariableAssignExpression(assignment.Assignment, guarded);
        return node.Copy(null, null, null, newAssignment, ctx);
    }

    /// <summary>
    /// True only inside a package spec scope whose first OraCreatePackage parent is not a body
    /// start. When no package parent is found, it returns false, so the declaration is treated as
    /// outside the spec.
    /// </summary>
    private static bool IsPackageSpecVariable(OraToSnowContext context)
    {
        if (!context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.PackageSpec))
        {
            return false;
        }

        var package = context.GetParents().FirstOfType<OraCreatePackage>(context);
        return package is { PackageStart: not OraCreatePackageBodyStart };
    }
}
