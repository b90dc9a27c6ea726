/*
 * Rebuilds a schema-creation node with the context's object tag comment as its first option,
 * keeping the IF NOT EXISTS flag, the name and the original options.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
  [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
  public class TdCreateSchemaReplacer : TdBaseTopLevelReplaceAstDelegate<SqlCreateSchema, SqlCreateSchema>
  {
    protected override bool ReplaceTopLevel(SqlCreateSchema node, T12ToSnowReplacerContext ctx, out SqlCreateSchema result)
    {
      var options = node.Options.ToList();
      var comment = ObjectTaggingProvider.GetObjectTagComment(ctx);
      // Inserting at index 0 puts the tag comment ahead of every option copied from the source.
      options.Insert(0, comment);
      result = Sql.CreateSchema(
        ifNotExists: node.IfNotExists.Value,
        name: node.Name,
        options: options.ToSeq());
      return true;
    }
  }
}
