/*
 * Rewrites a T-SQL CAST whose target is the DATETIME type into a Snowflake expression chosen by
 * the operand's resolved type. TIME operands and numeric operands each go to their own UDF call,
 * and every other operand becomes a TO_TIMESTAMP_NTZ call. IsApplicable filters the node first.
 * NewNode then resolves the operand type through the context's symbol resolver and picks one of
 * the two builders. Both builders reuse the CAST's own parenthesis tokens in the new argument
 * list.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;
using Snowflake.SnowConvert.Testbed.Contracts;


using Miberia.Common.SymbolTable.Interfaces;


namespace Miberia.Snow.TSqlToSnow {
  [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
  public class TSqlCastSpecificationDatetimeTypeReplacer : TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, TSqlToSnowContext> {
    private const string CastNumericToTimestampUdf = "CAST_NUMERIC_TO_TIMESTAMP_TZ_UDF";
    private const string CastTimeToTimestampUdf = "CAST_TIME_TO_TIMESTAMP_TZ_UDF";

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context) {
      // A CAST of a bare untyped NULL is never rewritten by this delegate.
      if (node.IsCastOfUntypedNull()) {
        return false;
      }

      return node.Target is SqlCastTargetType {
        TypeTarget: SqlDateTimeType {
          DateTime: TSqlDateTimes { Alias.Kind: Miberia.Transact.Sql.Ast.Keyword.Datetime }
        }
      };
    }

    protected override SqlExpr NewNode(SqlCastSpecification node, TSqlToSnowContext ctx) {
      var operandType = this.GetOperantType(node.CastOperand, ctx);

      // Example: CAST(@t AS DATETIME) with @t resolved as TIME becomes
      // CAST_TIME_TO_TIMESTAMP_TZ_UDF(@t).
      if (operandType is { Value: SqlType.Time }) {
        return ReplaceCastWithUdf(node, node.CastOperand.Operand.Value1, CastTimeToTimestampUdf, ctx);
      }

      if (operandType is { Value: var v } && v.IsIsNumeric()) {
        return ReplaceCastWithUdf(node, node.CastOperand.Operand.Value1, CastNumericToTimestampUdf, ctx);
      }

      // Reached when the type is unresolved (null) or is neither TIME nor numeric.
      return ReplaceCastToTimestamp(node);
    }

    private SqlSymbolType? GetOperantType(SqlCastOperand operand, TSqlToSnowContext ctx) =>
      operand.Operand.HasValue1 ? TSqlTypeSolver.Instance.GetType(operand.Operand.Value1, key => ctx.SymbolResolver.GetSymbol(key)) : null;

    private static SqlExpr ReplaceCastToTimestamp(SqlCastSpecification node) =>
      Sql.FunctionExpr(
        Sql.SingleNameExpr("TO_TIMESTAMP_NTZ"),
        Sql.ArgumentList(
          node.Lpar,
          new List<SqlArgumentBase> { Sql.Argument(node.CastOperand.Operand.Value1) },
          node.Rpar));

    private SqlExpr ReplaceCastWithUdf(SqlCastSpecification node, SqlExpr inputExpression, string udfName, TSqlToSnowContext ctx) {
      var args = new List<SqlArgumentBase> {
        Sql.Argument(inputExpression)
      };

      var argList = Sql.ArgumentList(node.Lpar, args, node.Rpar);
      // If the context has no UdfManager, the null-conditional call makes the result null.
      return ctx.UdfManager?.GetUdfInvocation(udfName, argList, ctx);
    }
  }
}
