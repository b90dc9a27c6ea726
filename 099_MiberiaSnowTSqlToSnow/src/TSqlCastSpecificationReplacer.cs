/*
 * Applies general fix-ups to a T-SQL CAST while keeping it a CAST. First the operand is truncated
 * when it may exceed a character target length. The result then passes through the integer-cast
 * truncator. Finally an UnknownCast EWI is attached before the cast when the target is BINARY,
 * VARBINARY or HIERARCHYID and the operand is not NULL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.TSqlToSnow {
  [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
  public class TSqlCastSpecificationReplacer : TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlCastSpecification, TSqlToSnowContext> {
    private const string CastString = "CAST";
    /// <summary>
    /// Matched case-insensitively against the normalized readable type name, so varbinary and
    /// VarBinary both match.
    /// </summary>
    private static HashSet<string> pendingDataTypes = new(StringComparer.OrdinalIgnoreCase) { "BINARY", "VARBINARY", "HIERARCHYID" };
    public override PriorityLevel SCPriority => PriorityLevel.Lower;

    protected override SqlCastSpecification NewNode(SqlCastSpecification node, TSqlToSnowContext ctx) {
      var result = this.TruncateFractionalOperand(TruncateCharacterOperand(node, ctx), ctx);
      // The EWI check looks at the incoming node's target and operand, not at the rewritten
      // result.
      if (this.ShouldAddEwi(node.Target) && !IsNullOperand(node.CastOperand)) {
        this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnknownCast, CommentPos.Pre, CastString, CastString);
      }

      return result;
    }

    private static SqlCastSpecification TruncateCharacterOperand(SqlCastSpecification node, TSqlToSnowContext ctx) {
      var original = node;
      // The length check reads the operand of the pre-rewrite cast when the context holds one,
      // while the truncation wraps the current operand.
      if (ctx.GetOriginalNode() is SqlCastSpecification originalCast) {
        original = originalCast;
      }

      // Any failing condition returns the node unchanged: a target that is not a data type, a
      // missing operand, no cast length, a cast inside a table element, or an operand that cannot
      // exceed the length within the enclosing SELECT.
      if (node.Target is not SqlCastTargetType {
            TypeTarget: SqlDataType target
          } || node.CastOperand.Operand is not {
            HasValue1: true
          } || original.CastOperand.Operand is not {
            HasValue1: true
          } ||
          TSqlCharacterStoreTruncation.CastLength(target) is not { } targetLength ||
          ctx.GetParents().HasOfType<SqlTableElement>(ctx) ||
          !TSqlCharacterStoreTruncation.MayExceed(original.CastOperand.Operand.Value1, targetLength,
            ctx.GetParents().FirstOfType<SqlSelect>(ctx), ctx)) {
        return node;
      }

      // Example: in CAST(name AS VARCHAR(10)), an operand that may be longer than 10 is wrapped by
      // Left with length 10.
      var truncatedCastOperand = TSqlCharacterStoreTruncation.Left(node.CastOperand.Operand.Value1, targetLength);
      return node.Copy(node.CastOperand.Copy(truncatedCastOperand, ctx), null, ctx);
    }

    private SqlCastSpecification TruncateFractionalOperand(SqlCastSpecification node, TSqlToSnowContext ctx) {
      // Nothing changes unless the context yields an original cast operand and target type.
      if (!TSqlIntegerCastTruncator.TryGetOriginalCast(ctx, out var operand, out var targetType)) {
        return node;
      }

      return TSqlIntegerCastTruncator.TruncateOperand(node, operand, targetType, ctx, this.EwiProcessor);
    }

    private bool ShouldAddEwi(SqlCastTarget castTarget) => ((SqlCastTargetType)castTarget).TypeTarget is SqlSimpleDataType sqlSimpleDataType &&
                                                           pendingDataTypes.Contains(sqlSimpleDataType.GetName(NameFormat.Normalized | NameFormat.Readable));

    private static bool IsNullOperand(SqlCastOperand castOperand) => castOperand.Operand switch {
      { HasValue1: true } op => op.Value1.IsNullExpression(),
      _ => false
    };
  }
}
