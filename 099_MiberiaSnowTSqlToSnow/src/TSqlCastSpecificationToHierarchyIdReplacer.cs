/*
 * Rewrites CAST(... AS HIERARCHYID) when the operand is a character literal, a binary value or a
 * string value. IsApplicable stores the solved operand type in the local context, and NewNode
 * reads it back. Binary operands go to BINARY_TO_HIERARCHY_UDF. Literals and strings come back as
 * the bare operand, with the cast dropped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using SelveDor.Lineage;
using Miberia.Transact.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.TSqlToSnow {
  /// <summary>
  /// Exported only for the TSql-&gt;Snow contract.
  /// </summary>
  [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
  public class TSqlCastSpecificationToHierarchyIdReplacer : SingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, TSqlToSnowContext, CastToHierarchyIdLocalContext> {
    private const string HierarchyId = "HIERARCHYID";
    private const string BinaryUdf = "BINARY_TO_HIERARCHY_UDF";

    protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context, out CastToHierarchyIdLocalContext localCtx) {
      // The reset leaves OperandType null on the character-literal path, which NewNode relies on.
      localCtx = default;

      var isHierarchyIdTarget = node.Target is SqlCastTargetType castTargetType &&
                                castTargetType.TypeTarget.GetTypeName().Equals(HierarchyId, StringComparison.OrdinalIgnoreCase);

      if (!(node.CastOperand.Operand.HasValue1 && isHierarchyIdTarget)) {
        return false;
      }

      //Detect
      if (node.CastOperand.Operand.Value1 is SqlLiteralExpr { Literal.Kind: LiteralKind.Char }) {
        return true;
      }

      localCtx.OperandType = TSqlTypeSolver.Instance.GetType(node.CastOperand.Operand.Value1, key => context.SymbolResolver.GetSymbol(key));

      if (localCtx.OperandType is null) {
        return false;
      }

      // A non-literal operand is rewritten only when its type is listed as binary or string in the
      // context mappings.
      return context.Mappings.BinaryTypes.Contains(localCtx.OperandType.Value) || context.Mappings.StringTypes.Contains(localCtx.OperandType.Value);
    }

    protected override SqlExpr NewNode(SqlCastSpecification node, TSqlToSnowContext ctx, ref CastToHierarchyIdLocalContext localCtx) {
      if (localCtx.OperandType is null || !ctx.Mappings.BinaryTypes.Contains(localCtx.OperandType.Value)) {
        // Example: CAST(@s AS HIERARCHYID), with @s of a string type, returns just @s.
        return node.CastOperand.Operand.Value1;
      }

      var args = new List<SqlArgumentBase> {
        Sql.Argument(node.CastOperand.Operand.Value1)
      };

      var argList = Sql.ArgumentList(args);
      // If the context has no UdfManager, the result is null.
      return ctx.UdfManager?.GetUdfInvocation(BinaryUdf, argList, ctx);
    }
  }
}
