/*
 * Rewrites each %TYPE access by resolving its anchor through the context's symbol resolver and
 * handing the result to the injected type mapper. Data-dictionary columns count as anchors only
 * when the item's decorations admit them. The mapper is told a type is hoistable only when that
 * type came from the column catalog and the anchor sits under a parameter declaration or a
 * return-type attribute.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

namespace Miberia.Snow.OraToSnow.Pseudotypes;

/// <summary>
/// Replaces Oracle's <c>%TYPE</c> anchor with the concrete type it resolves to. When the
/// anchor cannot be resolved it becomes a <c>SqlVariantType</c>, with an issue when the
/// anchor is not a record or row type.
/// </summary>
[Export("Ora->Snow",
    typeof(IExtensibleAstDelegate))]
public class OraPlTypeAttributeReplacer :
    OraSingleReplaceAstDelegate<OraPlTypeAttributeAccess, OraPlDataTypeAttributeRef, OraToSnowContext>
{
    private readonly OraDataTypesConversionUtils DataTypesConversionUtils;
    /// <summary>
    /// Optional import; when absent, every anchor falls through to the variant type.
    /// </summary>
    private readonly ISqlDataTypeMapper TypeMapper;

    public override PriorityLevel SCPriority => (PriorityLevel)10;

    [ImportingConstructor]
    public OraPlTypeAttributeReplacer(
    [Import(AllowDefault = true)] OraDataTypesConversionUtils dataTypesConversionUtils,
    [Import("Ora->Snow", AllowDefault = true)] ISqlDataTypeMapper? typeMapper)
    {
        DataTypesConversionUtils = dataTypesConversionUtils;
        TypeMapper = typeMapper;
    }

    /// <summary>
    /// Only the TYPE keyword is handled here; other keywords on this node kind are left untouched.
    /// </summary>
    protected override bool IsApplicable(
    OraPlTypeAttributeAccess node,
    OraToSnowContext context)
        => node.Keyword.Kind == Miberia.Ora.Sql.Ast.Keyword.Type;

    protected override OraPlDataTypeAttributeRef NewNode(
        OraPlTypeAttributeAccess node,
        OraToSnowContext ctx)
    {
        var dataDictionaryAdmitted = OraDecorations.IsDataDictionaryAnchorAdmitted(node, ctx.ItemInstance);
        var typeAnchorResolver = new OraPackageTypeAnchorResolver(ctx.SymbolResolver, null, dataDictionaryAdmitted, null);
        var resolved = typeAnchorResolver.ResolveAnchoredType(node.Name);
        // Supplies compares by reference, so only a type object taken from the catalog itself
        // counts, not an equal copy.
        var hoistable = OraDataDictionaryColumnCatalog.Supplies(resolved)
                       && IsFormal(ctx);

        // A null mapping sends even a resolved anchor down the variant path below.
        if (resolved is not null
         && TypeMapper?.Transform(Miberia.Snow.AnsiToSnow.DataTypes.SqlDataTypeMapper.AstType(resolved), ctx, hoistable) is { } concrete)
            return Ora.PlDataTypeAttributeRef(concrete);

        var variant = Sql.VariantType();
        // Record and row anchors also become a variant, but without an issue.
        if (!OraRecordsUtils.IsExprRecordOrRowType(node.Name, ctx.SymbolResolver, out var _))
            EwiProcessor.AddEwiDecoration(variant, ctx, IssueName.UndeclaredTypeAnchor, args: node.Name.GetName());

        return Ora.PlDataTypeAttributeRef(variant);
    }

    private static bool IsFormal(OraToSnowContext ctx)
    {
        return ctx.GetParents().HasOfType<SqlParameterDeclaration>(ctx)
            || ctx.GetParents().HasOfType<OraPlReturnTypeAttribute>(ctx);
    }
}
