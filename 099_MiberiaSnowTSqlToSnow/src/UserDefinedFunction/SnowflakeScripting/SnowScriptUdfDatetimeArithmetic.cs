/*
 * Builds a Snowflake expression that adds or subtracts two datetime operands. The right operand is
 * measured in milliseconds from 1900-01-01 00:00:00, and that offset is applied to the left
 * operand. The nanosecond part of the result is then snapped to 0, 3, 7 or 10 ms within its 10 ms
 * window. AreDatetimeOperands and GetSourceType let callers check that both operands resolve to
 * datetime before calling Build.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

public static class SnowScriptUdfDatetimeArithmetic
{
  private const string Millisecond = "ms";
  private const string Nanosecond = "ns";
  private const int EpochYear = 1900;
  private const int NanosecondsPerTenMilliseconds = 10_000_000;
  private static SqlEmit Sql => SqlEmit.Instance;
  /// <summary>
  /// Each pair is read as a threshold and a target: a position at or above Upper nanoseconds within
  /// a 10 ms window is moved to Lower. The pairs are ordered from the highest threshold down.
  /// </summary>
  private static readonly (int Upper, int Lower)[] Ticks =
  [
    (8500000, 10000000),
    (5000000, 7000000),
    (1500000, 3000000)
  ];

  public static bool AreDatetimeOperands(SqlType leftType, SqlType rightType) =>
    leftType == SqlType.Datetime && rightType == SqlType.Datetime;

  /// <summary>
  /// Returns null when the type solver cannot resolve the operand's type.
  /// </summary>
  public static SqlType? GetSourceType(SqlExpr sourceOperand, TSqlToSnowContext ctx) =>
    TSqlTypeSolver.Instance.GetType(
      sourceOperand,
      key => ctx.SymbolResolver.GetSymbol(key))?.Value;

  public static SqlExpr Build(SqlExpr left, SqlExpr right, bool subtract)
  {
    var epoch = TSqlFunctionCallBuilder.Call("TIMESTAMP_NTZ_FROM_PARTS", [
      Sql.SignedNumericLiteral(EpochYear),
      Sql.SignedNumericLiteral(1),
      Sql.SignedNumericLiteral(1),
      Sql.SignedNumericLiteral(0),
      Sql.SignedNumericLiteral(0),
      Sql.SignedNumericLiteral(0)
    ]);
    // Milliseconds from the 1900 epoch to the right operand, which is the amount to shift the left
    // operand by.
    SqlExpr endTicks = TSqlFunctionCallBuilder.Call("DATEDIFF", [Sql.SingleNameExpr(Millisecond), epoch, right]);
    if (subtract)
    {
      // For subtraction the offset is negated, so DATEADD moves the left operand backward.
      endTicks = Sql.Negate(endTicks);
    }

    var start = TSqlFunctionCallBuilder.Call("DATEADD", [Sql.SingleNameExpr(Millisecond), endTicks, left]);
    // DATE_PART with ns gives nanoseconds within the second, and MOD 10,000,000 reduces that to
    // the position within the current 10 ms window.
    var nanoseconds = TSqlFunctionCallBuilder.Call(
      "MOD",
      [
        TSqlFunctionCallBuilder.Call(
          "DATE_PART",
          [
            Sql.SingleNameExpr(Nanosecond),
            start
          ]),
        Sql.SignedNumericLiteral(NanosecondsPerTenMilliseconds)
      ]);
    List<SqlCaseOption> cases = [];
    // CASE takes the first WHEN that matches, so the highest threshold is tested first.
    foreach (var (upper, lower) in Ticks)
    {
      cases.Add(Sql.CaseWhen(
        Sql.GtEq(nanoseconds, Sql.SignedNumericLiteral(upper)),
        Sql.SignedNumericLiteral(lower)));
    }
    cases.Add(Sql.CaseElse(Sql.SignedNumericLiteral(0)));
    // fraction is target minus current, so it can be negative or positive. For 4,200,000 ns, the
    // 1,500,000 row matches, giving 3,000,000 − 4,200,000 = −1,200,000 and a 3 ms result. For
    // 9,000,000 ns, the fraction is +1,000,000, which rounds up into the next window.
    var fraction = Sql.Minus(
      Sql.CaseExpr(null, Sequence.Create(cases)),
      nanoseconds);

    return TSqlFunctionCallBuilder.Call("DATEADD", [
      Sql.SingleNameExpr(Nanosecond),
      fraction,
      start
    ]);
  }
}
