/*
 * Rewrites BTEQ status keywords into Snow expressions, but only when the context supports
 * script-to-Snow output. ACTIVITY_COUNT becomes a plain name. ERRORCODE becomes an array access on
 * the status object. WARNINGCODE gets the same treatment when it is decorated to be treated as an
 * error code. For ERRORCODE, ShouldEmitErrorCodeMismatchNorvevex decides whether to add a mismatch
 * issue comment, which can include the compared literal.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Keyword = Miberia.T12Data.Script.Ast.Keyword;

namespace Miberia.Snow.T12ToSnow
{
  [Export("Script->Snow", typeof (IExtensibleAstDelegate))]
  public class TdsToSSStatusCodeKeyWordTransformer : 
    TdBaseTransformAstDelegate<TdsStatusCodeKeyWord, T12ScriptsToSnowTransformerContext>
  {
    /// <summary>
    /// Both keys map to "SQLCODE". The ActivityCount entry only affects IsApplicable, because
    /// Transform handles that keyword before any lookup.
    /// </summary>
    private Dictionary<Keyword, string> BteqToSnowStatusVariableMapping { get; set; } = new Dictionary<Keyword, string>()
    {
      {
        Keyword.ErrorCode,
        "SQLCODE"
      },
      {
        Keyword.ActivityCount,
        "SQLCODE"
      }
    };

    public override PriorityLevel SCPriority => (PriorityLevel) 10;

    protected override bool IsApplicable(
      TdsStatusCodeKeyWord delegator,
      T12ScriptsToSnowTransformerContext context)
    {
      // WarningCode is not a map key, so it is applicable only with the treat-as-error-code
      // decoration.
      return context.IsSupportedScriptToSnow && (this.BteqToSnowStatusVariableMapping.ContainsKey(delegator.Keyword.Kind) || delegator.Keyword.Kind == Keyword.WarningCode && TdDecorations.IsTreatAsErrorCode(delegator, context.ItemInstance));
    }

    protected override void Transform(
      TdsStatusCodeKeyWord node,
      IBuilderSlot target,
      T12ScriptsToSnowTransformerContext ctx)
    {
      if (node.Keyword.Kind == Keyword.ActivityCount)
      {
        TargetUtils.Add<SqlSingleNameExpr>(target, Sql.SingleNameExpr((SqlIdent) "ACTIVITY_COUNT"));
      }
      else
      {
        Keyword key = node.Keyword.Kind;
        // Example: a decorated WARNINGCODE becomes the ErrorCode key, so it looks up "SQLCODE" and
        // can get the mismatch comment.
        if (key == Keyword.WarningCode && TdDecorations.IsTreatAsErrorCode(node, ctx.ItemInstance))
          key = Keyword.ErrorCode;
        string name = this.BteqToSnowStatusVariableMapping[key];
        SqlArrayAccess sqlArrayAccess = TdsStatusObjectHelper.BuildStatusObjectArrayAccess(ctx, name);
        string tdLiteralText;
        // The mismatch warning is attached only for ERRORCODE when ShouldEmitErrorCodeMismatchNorvevex
        // allows it.
        if (key == Keyword.ErrorCode && this.ShouldEmitErrorCodeMismatchNorvevex(node, ctx, out tdLiteralText))
          sqlArrayAccess = this.ProccessWarningErrorCodeMismatchEwi(sqlArrayAccess, ctx, tdLiteralText);
        TargetUtils.Add<SqlArrayAccess>(target, sqlArrayAccess);
      }
    }

    private SqlArrayAccess ProccessWarningErrorCodeMismatchEwi(
      SqlArrayAccess sqlExpr,
      T12ScriptsToSnowTransformerContext ctx,
      string tdLiteralText)
    {
      string ewiComment = this.EwiProcessor.ProcessEWI(sqlExpr, ctx, IssueName.BteqWarningErrorCodeMismatch, Array.Empty<object>());
      if (!string.IsNullOrEmpty(tdLiteralText))
      {
        // When the issue text ends with " **", the literal goes before that marker, so "X **" with
        // literal "5" becomes "X: 5 **"; otherwise ": 5" is appended.
        if (ewiComment.EndsWith(" **"))
          ewiComment = ewiComment[..^" **".Length] + ": " + tdLiteralText + " **";
        else
          ewiComment = ewiComment + ": " + tdLiteralText;
      }
      return NodeCommentsUtils.ApplyBlockCommentToSqlNodeRight<SqlArrayAccess>(sqlExpr, ewiComment, null);
    }

    private bool ShouldEmitErrorCodeMismatchNorvevex(
      TdsStatusCodeKeyWord node,
      T12ScriptsToSnowTransformerContext ctx,
      out string tdLiteralText)
    {
      tdLiteralText = null;
      // Inside a binary operation, the other operand decides: an integer literal 0 gives no
      // comment, a nonzero integer gives a comment with its text, and anything else gives a
      // comment without text.
      if (ctx.Parent is TdsBinaryOperation parent)
      {
        var otherSide = parent.Left == node ? parent.Right : parent.Left;
        if (otherSide is TdsLiteralExpr literalExpr && int.TryParse(literalExpr.Literal.Text, out int literalValue))
        {
          if (literalValue == 0)
            return false;
          tdLiteralText = literalExpr.Literal.Text;
          return true;
        }
        return true;
      }
      // Outside a binary operation, the comment is added unless some ancestor is an exit or quit.
      return !ctx.GetParents().HasOfType<TdsExitOrQuit>(ctx);
    }
  }
}
