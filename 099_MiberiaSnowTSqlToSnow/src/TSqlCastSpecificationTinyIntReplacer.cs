/*
 * Turns a T-SQL CAST to TINYINT into a to_number call on the operand. The integer-cast truncator
 * first reshapes the operand, and any EWI issue it reports is attached to the new call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Snowflake.SnowConvert.Testbed.Contracts;
using Miberia.Assessment.AssessmentMode;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow {
  [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
  //1) CAST (xx AS TINYINT): it is replaced by TO_NUMBER(xx)
  public class TSqlCastSpecificationTinyIntReplacer: TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, TSqlToSnowContext> {
    private const string TinyIntString = "Tinyint";
    private const string ToNumberString = "to_number";

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context) {
      // The alias text is compared case-insensitively, so TINYINT and tinyint both match, and a
      // cast without an operand value is skipped.
      if (node.Target is SqlCastTargetType { TypeTarget: SqlSimpleDataType { TypeAlias.Text: var aliasText } }
                        && aliasText.Equals(TinyIntString, StringComparison.OrdinalIgnoreCase)
                        && node.CastOperand.Operand is { HasValue1: true }) {
        return true;
      }

      return false;
    }

    protected override SqlExpr NewNode(SqlCastSpecification node, TSqlToSnowContext ctx) {
      var operand = node.CastOperand.Operand.Value1;
      // The success flag is not checked, and the out values are passed on as they come back.
      TSqlIntegerCastTruncator.TryGetOriginalCast(ctx, out var originalOperand, out var originalType);
      var renderedOperand = TSqlIntegerCastTruncator.RenderOperand(operand, originalOperand, originalType, ctx, out var ewiIssue);
      var toNumberFunction = Sql.FunctionExpr(Sql.SingleNameExpr(ToNumberString),
        Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(renderedOperand) }));

      if (ewiIssue is { } issue) {
        // The decoration is added only when RenderOperand reported an issue.
        this.EwiProcessor.AddEwiDecoration(toNumberFunction, ctx, issue);
      }

      return toNumberFunction;
    }
  }
}
