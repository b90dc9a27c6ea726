/*
 * Turns a SQL ROLLBACK into JavaScript by picking its optional abort message, FROM clause and
 * WHERE clause out of the statement's options and passing them to the shared conditional rollback
 * helper.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.Procedure
{
  [Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
  public class TdRollbackTransformer : TdBaseTransformAstDelegate<SqlRollback, T12ToJsTransformerContext>
  {
    protected override void Transform(SqlRollback node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
      //TdRollBackLiteral
      var rollBackLiteral = node.Options
            .FirstOrDefault((x) => x is TdRollBackLiteral)
            as TdRollBackLiteral;

      // The message stays empty unless the options hold a rollback literal.
      Option<SqlLiteral> message = Option<SqlLiteral>.Empty;

      if (rollBackLiteral != null)
      {
        message = Option.New(rollBackLiteral.AbortMessage);
      }

      //SqlFromClause
      Option<SqlFromClause> from = Option.New(
        node.Options.FirstOrDefault((x) => x is SqlFromClause) as SqlFromClause);

      //SqlWhereClause
      Option<SqlWhereClause> where = Option.New(
        node.Options.FirstOrDefault((x) => x is SqlWhereClause) as SqlWhereClause);

      // For each of the three kinds only the first matching option is taken; any later ones are
      // ignored.
      ConditionalFromWhere.TransformRollback(
          node,
          target,
          ctx,
          message,
          from,
          where);
    }
  }
}
