/*
 * Rebuilds an Oracle ROLLBACK for Snowflake keeping only its WORK/TRANSACTION keyword. It adds
 * warnings above the result for dropped options and for use outside a pairable autonomous routine.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraRollbackReplacer : OraTopLevelObjectReplaceAstDelegate<SqlRollback, SqlRollback>
{
  protected override SqlRollback NewNode(SqlRollback node, OraToSnowContext ctx)
  {
    SqlRollback result = Sql.Rollback(
      node.WorkOrTransaction.Value,
      comments: new Comments());

    // Options are read from the original node; a SAVEPOINT clause or a FORCE string is not carried
    // into the result, so it triggers a general syntax warning.
    if (((SqlRollback)ctx.OriginalNode).Options.Any(
        x => x is SqlSavepointClause or OraForceString))
    {
      EwiProcessor.AddEwiDecoration(
        convertedNode: result,
        context: ctx,
        issue: IssueName.GeneralSyntaxEwi,
        position: CommentPos.Above,
        node.GetFriendlyName());
    }

    // Same autonomous-transaction check that OraCommitReplacer applies to COMMIT.
    if (!OraAutonomousScopedTransactionHelper.IsPairableAutonomousRoutine(ctx))
    {
      EwiProcessor.AddEwiDecoration(
        convertedNode: result,
        context: ctx,
        issue: IssueName.ControlStatementOutsideAutonomousTransaction,
        position: CommentPos.Above,
        node.GetFriendlyName());
    }

    return result;
  }
}
