/*
 * Maps Oracle collection types, referenced as decorated user-defined types, to Snowflake
 * semi-structured types: dense collections become ARRAY and all other collections become OBJECT.
 * Built-in package custom types are excluded first, which keeps this class from accepting any node
 * that OraBuiltInPackageTypeReplacer accepts. The class is exported through MEF under the
 * "Ora->Snow" contract.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlUserDefinedType, Miberia.AnsiSql.AST.SqlDataType, Miberia.Snow.OraToSnow.OraToSnowContext>;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Replaces Oracle collection types with Snowflake ARRAY or OBJECT types.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCollectionTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
{
  protected override bool IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
  {
    int? kind = node.GetDecorationCustomTypeKind(context.ItemInstance);
    if (kind != (int)Miberia.Snow.OraToSnow.Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind.USERDEFINEDTYPE)
    {
      return false;
    }

    if (OraBuiltInPackageUtils.IsBuiltInPackageCustomType(node.TypeName.GetName(), context.SymbolResolver))
    {
      return false;
    }

    // The name is resolved through the context's SymbolResolver, and NewNode repeats the lookup
    // with the same resolver to choose the shape.
    return OraCollectionHelper.IsCollection(context.SymbolResolver, node.TypeName.GetName());
  }

  protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
  {
    string typeName = node.TypeName.GetName();
    // Dense collections map to Snowflake ARRAY; any other collection
    // needs the dictionary shape OBJECT.
    if (OraCollectionHelper.IsDenseCollection(ctx.SymbolResolver, typeName))
    {
      return Sf.ArrayType();
    }

    // Neither branch adds an issue decoration, and neither result carries an element type.
    return Sf.ObjectType();
  }
}
