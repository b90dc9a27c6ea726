/*
 * Rebuilds an Oracle COMMIT for the Snowflake output, keeping only its WORK/TRANSACTION keyword,
 * and puts warning comments above the result for a dropped body and for use outside a pairable
 * autonomous routine.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using static Miberia.Assessment.AssessmentMode.AssessmentExtensions;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Used for replacing transaction control commit statement.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraCommitReplacer : TopLevelUnitReplaceAstDelegate<OraCommit, OraCommit, OraToSnowContext>
{
  /// <summary>
  /// Oracle emitter.
  /// </summary>
  private static OraEmit Ora => OraEmit.Instance;

  /// <inheritdoc/>
  protected override bool ReplaceTopLevel(OraCommit node, OraToSnowContext ctx, out OraCommit result)
  {
    node.MarkTransformation(ctx);
    OraEmit ora = Ora;
    SqlWorkTransactionKeyword workTransaction = node.WorkTransaction.Value;
    // AND NO CHAIN and the commit body are not carried over: both are passed to the emitter as
    // null.
    SqlAndNoChain andNoChain = null;
    OraCommitBody body = null;
    var comment = new Comments();
    result = ora.Commit(workTransaction, andNoChain, body, comment);

    // Because the body is dropped, a source COMMIT that had one gets a general syntax warning
    // above the result.
    if (node.Body.HasValue)
    {
      EwiProcessor.AddEwiDecoration(
        convertedNode: result,
        context: ctx,
        issue: IssueName.GeneralSyntaxEwi,
        position: CommentPos.Above,
        node.GetFriendlyName());
    }

    // In a routine that OraAutonomousScopedTransactionHelper does not accept as a pairable
    // autonomous routine, the commit is flagged as a control statement outside an autonomous
    // transaction. This warning and the body warning can both appear on the same result.
    if (!OraAutonomousScopedTransactionHelper.IsPairableAutonomousRoutine(ctx))
    {
      EwiProcessor.AddEwiDecoration(
        convertedNode: result,
        context: ctx,
        issue: IssueName.ControlStatementOutsideAutonomousTransaction,
        position: CommentPos.Above,
        node.GetFriendlyName());
    }

    return true;
  }
}
