/*
 * Swaps an Oracle BFILE data type that sits directly in a column definition for an unsized
 * Snowflake VARCHAR and attaches an issue comment that names both types. The class is exported
 * through MEF under the "Ora->Snow" contract and declares High priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.AnsiSql.AST.SqlSimpleDataType, Miberia.AnsiSql.AST.SqlSimpleDataType, Miberia.Snow.OraToSnow.OraToSnowContext>;

namespace Miberia.Snow.OraToSnow.DataTypes;

/// <summary>
/// Replaces Oracle BFILE column types with VARCHAR in table definitions.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraBfileTypeReplacer : OraSingleReplaceAstDelegate<SqlSimpleDataType, SqlSimpleDataType, OraToSnowContext>
{
  /// <summary>
  /// These strings serve only as the message arguments of the issue decoration, passed in
  /// BFILE-then-VARCHAR order.
  /// </summary>
  private const string Bfile = "BFILE";
  private const string Varchar = "VARCHAR";
  public override PriorityLevel SCPriority => PriorityLevel.High;

  protected override bool IsApplicable(SqlSimpleDataType node, OraToSnowContext context)
  {
    // context.Parent must itself be the column definition, so a BFILE nested deeper, or one used
    // outside a column, is not matched.
    return node.Value == (SqlType)Miberia.Ora.Sql.Ast.OraTypeAlias.Bfile && context.Parent is SqlColumnDefinition;
  }

  protected override SqlSimpleDataType NewNode(SqlSimpleDataType node, OraToSnowContext ctx)
  {
    // No size argument is given, so the result is a bare VARCHAR.
    var replacement = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VarChar));
    EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.OracleBfileReplaced, CommentPos.Before, Bfile, Varchar);
    return replacement;
  }
}
