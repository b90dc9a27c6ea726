/*
 * Rewrites a variable or parameter type attribute that wraps a user-defined type resolving to a
 * hoisted scalar subtype. The result is a new attribute ref around the schema-qualified hoisted
 * UDT name. Unlike the return-type replacer, the lookup uses only the name from NameFormat.Name,
 * not the whole UDT with the implicit hierarchy name.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// Replaces a nested-subtype reference in a variable / procedure-parameter type
/// attribute with the hoisted UDT name. This covers declarations such as:
/// <code>DECLARE emp_row OraPackageA.employee_t; val OraPackageA.amount_t;</code>
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPackageScalarSubtypeTypeAttributeReplacer : OraSingleReplaceAstDelegate<
    OraPlDataTypeAttributeRef, OraPlDataTypeAttributeRef, OraToSnowContext>
{
    private static SqlEmit SqlFactory => SqlEmit.Instance;
    private readonly IdentifierConverter proceduralIdentifierConverter;

    [ImportingConstructor]
    public OraPackageScalarSubtypeTypeAttributeReplacer(
        [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
    {
        this.proceduralIdentifierConverter = proceduralIdentifierConverter;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(
        OraPlDataTypeAttributeRef node, OraToSnowContext context)
    {
        if (node.DataType is not SqlUserDefinedType udtRef)
        {
            return false;
        }
        // Only the NameFormat.Name form of the type name takes part in the lookup.
        var leafName = udtRef.TypeName.GetName(NameFormat.Name);
        return OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtype(
            leafName, context, out _, out _);
    }

    protected override OraPlDataTypeAttributeRef NewNode(
        OraPlDataTypeAttributeRef node, OraToSnowContext ctx)
    {
        // Repeats the checks from IsApplicable to obtain the subtype; when they fail, the node is
        // returned unchanged rather than null.
        if (node.DataType is not SqlUserDefinedType udtRef)
        {
            return node;
        }
        var leafName = udtRef.TypeName.GetName(NameFormat.Name);
        if (!OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtype(
                leafName, ctx, out var subtype, out _))
        {
            return node;
        }
        // The full udtRef, not just the looked-up name, goes to the name builder together with the
        // resolved subtype.
        var newName = OraPackageScalarSubtypeAnalyzer.SchemaQualifiedUdtNameForReference(
            udtRef, subtype, ctx, proceduralIdentifierConverter);
        return Ora.PlDataTypeAttributeRef(SqlFactory.UserDefinedType(newName));
    }
}
