using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;
using Miberia.Ora.Sql.Ast;
using LiteralValue = Miberia.AnsiSql.AST.LiteralValue;

namespace Miberia.Snow.OraToSnow
{
   [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
   public class OraPercentBooleanReplacer : OraSingleReplaceAstDelegate<OraPlSqlPercentBoolean, SqlExpr, OraToSnowContext>
   {
      /// <summary>
      /// FOUND and NOTFOUND map to named built-ins, ISOPEN maps to FALSE, and any other keyword
      /// becomes NULL. That NULL carries the original text in a comment plus an issue marker.
      /// </summary>
      protected override SqlExpr NewNode(OraPlSqlPercentBoolean node, OraToSnowContext ctx)
      {
         if (node.Keyword.Text.Equals("FOUND", StringComparison.OrdinalIgnoreCase))
            return EmitImplicitCursorBuiltIn("SQLFOUND", ctx);

         if (node.Keyword.Text.Equals("NOTFOUND", StringComparison.OrdinalIgnoreCase))
            return EmitImplicitCursorBuiltIn("SQLNOTFOUND", ctx);

         // %ISOPEN refers to the IMPLICIT SQL cursor, which is always open during execution. Snowflake has no equivalent of this attribute.
         // Per OraDoc spec: "%ISOPEN never returns TRUE, because the cursor is closed by the SQL engine immediately after it is executed."
         // Therefore, emit FALSE as a semantically correct and predictable replacement.
         if (node.Keyword.Text.Equals("ISOPEN", StringComparison.OrdinalIgnoreCase))
               return OraCursorIsOpenEmitHelper.FalseLiteral(); // %ISOPEN from implicit SQL always returns false

         // Default path where Keyword == Unrecognized:
         var replacedByNull = Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))
            .ApplyBlockCommentToSqlNodeRight(CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator, true, false, null), null);

         EwiProcessor.AddEwiDecoration(
               replacedByNull,
               ctx,
               Miberia.Snow.Issues.IssueName.OraCursorAttrNotHandLedEXPSNW001,
               CommentPos.Below,
               node.GetFriendlyName());

         return replacedByNull;
      }

      /// <summary>
      /// The emitted name is still marked with an issue, so every FOUND or NOTFOUND conversion is
      /// flagged for manual review.
      /// </summary>
      private SqlExpr EmitImplicitCursorBuiltIn(string builtInName, OraToSnowContext ctx)
      {
         var built = Sql.SingleNameExpr(builtInName);

         EwiProcessor.AddEwiDecoration(
               built,
               ctx,
               Miberia.Snow.Issues.IssueName.OraImplicitCursorBuiltInNotImplementedSNW002,
               CommentPos.Below);

         return built;
      }
   }
}
