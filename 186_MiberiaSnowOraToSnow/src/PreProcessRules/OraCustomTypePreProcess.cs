/*
 * Tags each user-defined type reference with a custom type kind and, when the symbol resolver
 * reports it as a collection, a collection flag, both stored as decorations for the current item.
 * The kind is looked up by schema and type name with double quotes removed. A built-in XML type
 * name overrides whatever kind the lookup returned.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraCustomTypePreProcess : BaseSearchAstDelegate<SqlUserDefinedType, OraPreprocessContext>
{
    protected override void Visit(SqlUserDefinedType node, OraPreprocessContext ctx)
    {
        (string schemaName, string typeName) = node.TypeName is SqlSimpleName objectNameWithOutSchemaName
            ? (string.Empty,
                NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(
                    objectNameWithOutSchemaName.GetName(NameFormat.SingleLine)))
            : (NameManipulationUtils.GetLeftPart(node.TypeName) is { } parentSchemaName
                    ? NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(parentSchemaName)
                    : string.Empty,
                NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(
                    NameManipulationUtils.GetRightPart(node.TypeName)));

        var customTypeKind = OraCustomTypeUsageTransformationUtils.GetKindForCustomType((schemaName, typeName));
        if (OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeName(node.TypeName))
        {
            customTypeKind =
                OraCustomTypeUsageTransformationUtils.CustomTypeKind.XMLTYPE;
        }

        Decorations.SetDecorationCustomTypeKind(node, ctx.ItemInstance, (int)customTypeKind);

        // The collection check uses the full single-line name as written, not the quote-stripped
        // parts used for the kind lookup.
        if (OraCollectionHelper.IsCollection(ctx.SymbolResolver,
                node.TypeName.GetName(NameFormat.SingleLine)))
        {
            Decorations.SetDecorationIsCollectionType(node, ctx.ItemInstance, true);
        }
    }
}
