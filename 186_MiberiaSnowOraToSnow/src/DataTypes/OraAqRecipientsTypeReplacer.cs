/*
 * Replaces an Oracle AQ recipients custom type that appears under a column definition with a plain
 * Snowflake ARRAY. The class is exported through MEF under the "Ora->Snow" contract.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlUserDefinedType, Miberia.AnsiSql.AST.SqlDataType, Miberia.Snow.OraToSnow.OraToSnowContext>;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Replaces Oracle SYS.AQ$_RECIPIENTS column types in table definitions with ARRAY
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraAqRecipientsTypeReplacer : OraSingleReplaceAstDelegate<SqlUserDefinedType, SqlDataType, OraToSnowContext>
{
  protected override bool IsApplicable(SqlUserDefinedType node, OraToSnowContext context)
  {
    // An undecorated node gives a null kind, which fails the comparison below, so the node is
    // rejected.
    int? kind = node.GetDecorationCustomTypeKind(context.ItemInstance);
    if (kind != (int)Miberia.Snow.OraToSnow.Utilities.OraCustomTypeUsageTransformationUtils.CustomTypeKind.AQ_RECIPIENTS_TYPE)
    {
      return false;
    }

    // Unlike the JMS message replacer, any SqlColumnDefinition ancestor is enough here, and no
    // table-statement check is made.
    return context.GetParents().HasOfType<SqlColumnDefinition>(context);
  }

  protected override SqlDataType NewNode(SqlUserDefinedType node, OraToSnowContext ctx)
  {
    // The ARRAY has no element type, and no issue decoration is added.
    return Sf.ArrayType();
  }
}
