/*
 * Replaces a T-SQL cursor DECLARE statement during Snowflake Scripting migration. A declaration
 * with an unsupported updatability clause is kept as the original statement, with its property
 * errors marked. Otherwise the declaration handler files the cursor: a false result drops the
 * statement, and success yields snapshot assignments or an empty query. EnterNode opens a scope
 * for the statement, and each ReplaceNode path closes it.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow;

[Export(typeof(ITSqlStatHandler))]
public class TSqlToSSCursorDeclareReplacer : TSqlStatHandler
{
  private readonly ITSqlToSSCursorDeclarationHandler DeclarationHandler;
  private readonly ITSqlProcedureVariableTransformationProvider NameProvider;

  [ImportingConstructor]
  public TSqlToSSCursorDeclareReplacer(ITSqlToSSCursorDeclarationHandler declarationHandler, ITSqlProcedureVariableTransformationProvider nameProvider)
  {
    DeclarationHandler = declarationHandler;
    NameProvider = nameProvider;
  }

  public override bool AutoPreserveComment { get; set; }

  public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
  {
    return context.ShouldMigrateToSnowScript && node.Stat is SqlCursorDeclare;
  }

  public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
  {
    // Captured before the ref comment cut, which may swap node, so TryCloseScope gets the same
    // statement that EnterNode opened a scope for.
    var syNode = node.Stat;
    var embeddedComments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);
    var cursor = (SqlCursorDeclare)node.Stat;
    var originalNode = TSqlOriginalNodeUtils.GetOriginal<SqlCursorDeclare>(ctx.OriginalNode, cursor);
    // Clause support is judged on the original declaration, and the kept statement is also built
    // from it, with its embedded comments restored.
    if (TSqlCursorClauseSupport.HasUnsupportedDeclarationClause(originalNode.UpdatabilityClause.GetValueOrDefault()))
    {
      var cursorDeclaration = TSql.Stat(originalNode, true).AddOriginalComments(embeddedComments);
      cursorDeclaration = TSqlToSSCursorUtils.MarkCursorPropertiesErrors(cursorDeclaration,
        ctx, originalNode.CursorProperties.GetValueOrDefault(), originalNode.UpdatabilityClause.GetValueOrDefault());
      result = [cursorDeclaration];
      ctx.TryCloseScope(syNode);
      return true;
    }
    if (!DeclarationHandler.FileDeclaration(cursor, originalNode, ctx, embeddedComments))
    {
      // An empty result removes the statement.
      result = [];
      ctx.TryCloseScope(syNode);
      return true;
    }
    result = BuildSnapshotAssignments(originalNode, ctx);
    ctx.TryCloseScope(syNode);
    return true;
  }
  private SqlStat[] BuildSnapshotAssignments(SqlCursorDeclare cursor, TSqlToSnowContext context)
  {
    // Without the body snapshot decoration, the declaration becomes an empty query.
    if (!TSqlDecorations.IsCursorBindSnapshotInBody(cursor, context.ItemInstance))
      return [Sf.EmptyQuery()];
    List<SqlStat> assignments = [];
    var variables = TSqlDecorations.GetCursorBindSnapshotVariables(cursor, context.ItemInstance);
    // Variables come in (value, snapshot) pairs: [@A, @BOUND_A] gives one assignment of
    // transformed @A into transformed @BOUND_A, and an odd trailing entry is ignored.
    for (var i = 0; i + 1 < variables.Count; i += 2)
    {
      var value = NameProvider.TransformName(variables[i]);
      var snapshot = NameProvider.TransformName(variables[i + 1]);
      assignments.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(snapshot), Sql.SingleNameExpr(value)), true));
    }
    return [.. assignments];
  }

  public override void EnterNode(TSqlStat node, TSqlToSnowContext context)
  {
    context.TryOpenScope(node.Stat);
    base.EnterNode(node, context);
  }
}
