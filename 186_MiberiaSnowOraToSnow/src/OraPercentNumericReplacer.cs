using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow 
{

/// <summary>
/// Only ROWCOUNT is rewritten; any other numeric attribute is returned unchanged but flagged.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate)),]
  /// When `%ROWCOUNT` is implicit SQL, there is an alternative in Snowflake SQL to have the access to the same value: `SQLROWCOUNT`
  /// See https://docs.snowflake.com/en/sql-reference/session-variables#sqlrowcount
  public class OraPercentNumericReplacer : OraSingleReplaceAstDelegate<OraPlSqlPercentNumeric, SqlExpr, OraToSnowContext>
  {
    protected override SqlExpr NewNode(OraPlSqlPercentNumeric node, OraToSnowContext ctx)
    {
      if (node.Keyword.Text.Equals("ROWCOUNT", StringComparison.OrdinalIgnoreCase))
      {
         return Sql.SingleNameExpr("SQLROWCOUNT");
      }

      // Default path where Keyword != OraPlSqlNumericKeywordType.ROWCOUNT:
      SqlExpr replacedByNode = node;
      EwiProcessor.AddEwiDecoration(replacedByNode, ctx, Miberia.Snow.Issues.IssueName.OraCursorAttrNotHandLedEXPSNW001, CommentPos.Below, node.GetFriendlyName());

      return replacedByNode;
    }
  }
}
