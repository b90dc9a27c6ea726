/*
 * Replaces a user-defined type reference that names a built-in Oracle package type with VARIANT
 * plus an issue that names the original type. IsApplicable starts from decorated user-defined
 * types, excludes built-in package collections and types with known record fields, and then
 * requires the name to be a built-in package custom type. OraCollectionTypeReplacer rejects every
 * name that passes this last check, so the two classes never both accept one node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlUserDefinedType, Miberia.AnsiSql.AST.SqlDataType, Miberia.Snow.OraToSnow.OraToSnowContext>;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Rewrites references to Oracle built-in package types that are not represented
/// as regular runtime collections or records.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraBuiltInPackageTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
{
  protected override bool IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
  {
    int? kind = node.GetDecorationCustomTypeKind(context.ItemInstance);
    if (kind != (int)Miberia.Snow.OraToSnow.Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind.USERDEFINEDTYPE)
    {
      return false;
    }

    string typeName = node.TypeName.GetName();
    // These exclusions run before the final test, so collections and record types are not turned
    // into VARIANT even when that test would accept them.
    if (OraBuiltInPackageUtils.IsBuiltInPackageCollection(typeName, context.SymbolResolver))
    {
      return false;
    }

    // Only whether record fields exist matters here, so the field list is discarded.
    if (OraBuiltInDescribeTypeCatalog.TryGetRecordFields(context.SymbolResolver, typeName, out _))
    {
      return false;
    }

    return OraBuiltInPackageUtils.IsBuiltInPackageCustomType(typeName, context.SymbolResolver);
  }

  protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
  {
    var variantType = Sql.VariantType();
    // The original type name is passed as the issue's argument, and the comment is placed after
    // the VARIANT.
    EwiProcessor.AddEwiDecoration(
      variantType,
      ctx,
      IssueName.UnknownPackageDatatype,
      CommentPos.After,
      node.TypeName.GetName());
    return variantType;
  }
}
