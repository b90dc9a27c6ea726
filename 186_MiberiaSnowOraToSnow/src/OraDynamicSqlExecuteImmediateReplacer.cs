/*
 * Rewrites Oracle EXECUTE IMMEDIATE statements whose dynamic SQL has been analyzed, for the
 * Ora->Snow conversion. IsApplicable filters the nodes. ReplaceNode first tries the analyzed
 * lowering and otherwise falls back to the base replacer. PostProcessResolvedBody adjusts resolved
 * bodies that are concatenations.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Operators;

namespace Miberia.Snow.OraToSnow
{
   [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
   public class OraDynamicSqlExecuteImmediateReplacer : DynamicSqlExecuteReplacer
   {
      [ImportingConstructor]
      public OraDynamicSqlExecuteImmediateReplacer([Import(AllowDefault = true)] IEwiInformationService ewiInformation = null)
         : base(ewiInformation, null)
      {
      }

      protected override bool IsApplicable(ISqlDynamicSqlExecution node, ToSnowContext context)
      {
         // All four checks must pass, and the last one requires that the context records a run of
         // the dynamic SQL analyzer.
         return node is SqlExecute executeNode
            && executeNode.ExecuteStart is SqlExecuteImmediate
            && node.GetDynamicSqlExpression() is not null
            && DidAnalyzerRun(context);
      }

      protected override bool ReplaceNode(ISqlDynamicSqlExecution node, ToSnowContext ctx, out ICompound result)
      {
         if (node is SqlExecute executeNode
            && ctx is OraToSnowContext oraToSnowContext
            && OraToSSExecuteImmediateUsingReplacer.TryLowerAnalyzed(executeNode, oraToSnowContext, EwiProcessor, out var loweredNode))
         {
            // Decorations of the original execute node are copied onto the lowered node.
            // Diagnostics are then emitted through a ref, so loweredNode may be swapped before it
            // is returned.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(loweredNode, executeNode);
            EmitResolvedDynamicSqlDiagnostics(node, ref loweredNode, ctx);
            result = loweredNode;
            return true;
         }

         // The generic base replacement runs when the node is not a SqlExecute, when the context
         // is not an OraToSnowContext, or when the analyzed lowering fails.
         return base.ReplaceNode(node, ctx, out result);
      }

      protected override bool EmitsDynamicSqlNotParsedAtExecSite => true;

      protected override SqlExpr PostProcessResolvedBody(SqlExpr bodyExpr, ToSnowContext ctx)
      {
         // Only concatenation bodies are wrapped; any other expression passes through unchanged.
         if (bodyExpr is SqlConcatenation)
         {
            return OraConcatenationReplacer.WrapConcatenationForNullSafety(bodyExpr);
         }

         return bodyExpr;
      }
   }
}
