/*
 * Rewrites a PL return type whose type is a user-defined type that resolves to a hoisted scalar
 * subtype, replacing it with a returns-data-type node that names the schema-qualified hoisted UDT.
 * IsApplicable and NewNode run the same two steps. First, TryGetReturnUserDefinedType pulls the
 * UDT out of the return type attribute. Then the analyzer resolves that UDT against the context's
 * implicit hierarchy name. NewNode goes on to build the new name from the resolved subtype.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

/// <summary>
/// Replaces a subtype reference inside an <c>SqlReturnsDataType</c> with the
/// hoisted UDT name when the subtype resolves to a hoisted subtype.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPackageScalarSubtypeReturnTypeReplacer : OraSingleReplaceAstDelegate<
    OraPlReturnTypeAttribute, SqlReturnsDataType, OraToSnowContext>
{
    private static SqlEmit SqlFactory => SqlEmit.Instance;
    private readonly IdentifierConverter proceduralIdentifierConverter;

    [ImportingConstructor]
    public OraPackageScalarSubtypeReturnTypeReplacer(
        [Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
    {
        this.proceduralIdentifierConverter = proceduralIdentifierConverter;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(OraPlReturnTypeAttribute node, OraToSnowContext context)
    {
        return TryGetReturnUserDefinedType(node, out var udt)
            && OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtypeFromUdt(
                udt, context.GetImplicitHierarchyName(), context,
                out _, out _);
    }

    /// <summary>
    /// Repeats the checks from IsApplicable because it needs the resolved subtype; if either check
    /// fails, it returns null instead of a node.
    /// </summary>
    protected override SqlReturnsDataType NewNode(
        OraPlReturnTypeAttribute node, OraToSnowContext ctx)
    {
        if (!TryGetReturnUserDefinedType(node, out var rawUdt))
        {
            return null;
        }

        if (!OraPackageScalarSubtypeAnalyzer.TryResolveHoistedSubtypeFromUdt(
                rawUdt, ctx.GetImplicitHierarchyName(), ctx,
                out var subtype, out _))
        {
            return null;
        }

        var newName = OraPackageScalarSubtypeAnalyzer.SchemaQualifiedUdtNameForReference(
            rawUdt, subtype, ctx, proceduralIdentifierConverter);

        return SqlFactory.ReturnsDataType(
            SqlFactory.UserDefinedType(newName),
            null);
    }

    /// <summary>
    /// Accepts two shapes: an OraPlDataTypeAttributeRef whose DataType is a UDT, or a
    /// SqlDataTypeAttribute whose DataType is a UDT. An attribute ref that wraps any other data
    /// type returns false without trying the second shape.
    /// </summary>
    private static bool TryGetReturnUserDefinedType(
        OraPlReturnTypeAttribute returnTypeAttribute,
        [NotNullWhen(true)] out SqlUserDefinedType udt)
    {
        // Set up front so that udt is null on every path that returns false.
        udt = null;
        if (returnTypeAttribute.Type is OraPlDataTypeAttributeRef dataTypeAttributeRef)
        {
            if (dataTypeAttributeRef.DataType is SqlUserDefinedType directUserDefinedType)
            {
                udt = directUserDefinedType;
                return true;
            }
        }
        else if (returnTypeAttribute.Type is SqlDataTypeAttribute dataTypeAttribute
            && dataTypeAttribute.DataType is SqlUserDefinedType attributeUserDefinedType)
        {
            udt = attributeUserDefinedType;
            return true;
        }

        return false;
    }
}
