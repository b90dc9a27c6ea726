/*
 * Keeps CREATE INDEX and ALTER INDEX statements in SnowScript output but comments them out through
 * the pretty printer, and only inside a script node when SnowScript migration is on.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using System.Collections.Immutable;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSIndexDdlCommentOutHandler : TSqlStatHandler
{
  public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
  {
    if (!context.ShouldMigrateToSnowScript || !context.IsInsideScriptNode())
      return false;
    return node.Stat is SqlCreateIndex or SqlAlterIndex;
  }

  protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
  {
    PrettyPrinter.CommentOut(ctx.ItemInstance, node, default(ImmutableArray<string>));
    // The same node is returned, so the statement keeps its place in the output in commented-out
    // form.
    return [node];
  }
}
