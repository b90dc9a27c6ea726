/*
 * Rewrites labeled statement blocks for SnowScript output inside script nodes. A label recorded as
 * a backward GOTO loop target is never handled here. Forward-skip labels, exit labels and any
 * label inside a procedure with GOTO labels are rebuilt unchanged. Every other label has its
 * statements wrapped by the branch guard and gets an issue decoration. In a routine body with no
 * GOTO at all, a non-loop label is flagged as a terminal statement and commented out. Otherwise it
 * is flagged as a control-flow construct.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSLabeledStatReplacer : TSqlSingleReplaceAstDelegate<
  TSqlLabeledMultiStat, TSqlLabeledMultiStat, TSqlToSnowContext>
{
  public override PriorityLevel SCPriority => PriorityLevel.Normal;

  protected override bool IsApplicable(TSqlLabeledMultiStat node, TSqlToSnowContext context)
  {
    if (!context.IsInsideScriptNode() || !context.ShouldMigrateToSnowScript)
      return false;
    return !IsRetryLoopLabel(node, context);
  }

  /// <summary>
  /// A null label, or a null label name, gives null here and the method returns false. So does a
  /// context without a backward-label map.
  /// </summary>
  private static bool IsRetryLoopLabel(TSqlLabeledMultiStat node, TSqlToSnowContext context)
  {
    var cleanName = node.Label?.LabelName?.GetName();
    return cleanName is not null &&
           (context.GotoBackwardLoopLabels?.ContainsKey(cleanName) ?? false);
  }

  private static bool IsForwardSkipLabel(TSqlLabeledMultiStat node, TSqlToSnowContext context)
  {
    // The label name is read from the node returned by TSqlLabeledStatSource.Original, not from
    // the node passed in.
    var original = TSqlLabeledStatSource.Original(node, context);
    var cleanName = original.Label?.LabelName?.GetName();
    return (context.GotoForwardSkipClaim?.ContainsLabel(cleanName) ?? false) ||
           context.IsExitLabel(cleanName);
  }

  protected override TSqlLabeledMultiStat NewNode(
    TSqlLabeledMultiStat node, TSqlToSnowContext ctx)
  {
    // A fresh labeled node is built from the same label and statements, with no guard and no
    // decoration.
    var unchanged = TSql.LabeledMultiStat(node.Label, node.Statements);
    if (ctx.IsInsideProcedureWithGotoLabel || IsForwardSkipLabel(node, ctx))
      return unchanged;

    var changed = node.Copy(null,
      TSqlSnowScriptBranchGuard.GuardStatements(node.Statements, ctx), ctx);

    // Loop labels always take the else branch, even in a procedure without GOTO, so they are never
    // commented out.
    if (IsLabelOnlyProcedure(ctx) && !TSqlDecorations.IsLoopLabel(node))
    {
      EwiProcessor.AddEwiDecoration(node.Label!, ctx, IssueName.TerminalStatement);
      Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, node.Label!);
    }
    else
      EwiProcessor.AddEwiDecoration(node.Label!, ctx, IssueName.ControlFlowConstruct);

    return changed;
  }

  private static bool IsLabelOnlyProcedure(TSqlToSnowContext ctx)
  {
    if (ctx.IsInsideProcedureWithAnyGoto)
      return false;

    // This finds the nearest TSqlRoutineBody ancestor. If there is none, the label does not count
    // as label-only.
    var parents = ctx.GetParents().FirstOrDefault(ctx, (_, item) => item is TSqlRoutineBody);
    return parents is TSqlRoutineBody body && !ContainsAnyGoto(body);
  }

  /// <summary>
  /// This is a depth-first search through nested ICompound children. It returns true at the first
  /// SqlGoto found at any depth.
  /// </summary>
  private static bool ContainsAnyGoto(ICompound node)
  {
    foreach (var child in node.Children())
    {
      if (child is SqlGoto)
        return true;
      if (child is ICompound compound && ContainsAnyGoto(compound))
        return true;
    }
    return false;
  }
}
