/*
 * Turns a Redshift CREATE EXTERNAL TABLE start into a plain CREATE TABLE start for the RS->Snow
 * path. It carries over the OR REPLACE, table scope and IF NOT EXISTS values and attaches an EWI
 * issue to the new node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.RSToSnow
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;

  using Constants;
  using Assessment;
  using Miberia.AnsiSql.AST;
  using Miberia.Snow.Common;
  using Miberia.Snow.Issues;

  // CREATE EXTERNAL TABLE ... → CREATE TABLE with EWI 0352.
  [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
  public class RSCreateExternalTableStartReplacer : SingleReplaceAstDelegate<SqlCreateExternalTableStart, SqlCreateTableStart, RSToSnowContext>
  {
    protected override SqlCreateTableStart NewNode(SqlCreateExternalTableStart node, RSToSnowContext ctx)
    {
      SqlCreateTableStart result = Sql.CreateTableStart(
          node.OrReplace.Value,
          node.TableScope.Value,
          node.IfNotExists.Value
      );

      // The issue goes on the new node rather than the source node, so it stays with the output.
      EwiProcessor.AddEwiDecoration(result, ctx, IssueName.Issues_RS_EXTERNALTABLE_COMMENTEDOUT);
      return result;
    }
  }
}
