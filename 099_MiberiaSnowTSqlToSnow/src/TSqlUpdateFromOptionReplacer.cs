/*
 * Exported for both Sy-to-Snow and TSql-to-Snow, this delegate keeps an UPDATE's FROM option only
 * when its FROM clause lists tables.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlUpdateFromOptionReplacer :
  TSqlSingleReplaceAstDelegate<SqlUpdateFromOption, SqlUpdateFromOption, TSqlToSnowContext>
{
  protected override SqlUpdateFromOption NewNode(
    SqlUpdateFromOption node, TSqlToSnowContext ctx)
  {
    if (node.FromClause.Tables.Any())
    {
      return node;
    }

    // When the FROM clause holds zero tables, the result is null instead of the node.
    return null;
  }
}
