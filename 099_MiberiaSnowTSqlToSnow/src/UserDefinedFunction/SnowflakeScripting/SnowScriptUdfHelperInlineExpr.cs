/*
 * Small expression builders used when a UDF call is inlined into Snowflake scripting. They cover
 * casts to a parameter type or a sized NUMBER, and wrapping operator expressions in parentheses.
 * They also cover escaping text into a scripting string literal and computing a day number for the
 * start of the week from the current date. MarkTransformed records on the original function node
 * that the call was migrated by transformation.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

public static class SnowScriptUdfHelperInlineExpr
{
  private static SqlEmit Sql => SqlEmit.Instance;
  private const char Backslash = '\\';
  private const char Quote = '\'';
  private const string DayOfWeekPart = "dayofweek";
  private const string Sunday = "su";
  private const int DaysInWeek = 7;

  /// <summary>
  /// Only a function-call node is marked; any other original node is left untouched.
  /// </summary>
  public static void MarkTransformed(TSqlToSnowContext ctx)
  {
    if (ctx.OriginalNode is SqlFunctionExpr function)
    {
      function.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
    }
  }

  /// <summary>
  /// Wraps the argument in CAST(argument AS parameterType).
  /// </summary>
  public static SqlExpr AsParameter(this SqlExpr argument, SqlTypeAlias parameterType) =>
    Sql.CastSpecification(
      Sql.CastOperand(argument),
      Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(parameterType))));

  /// <summary>
  /// Casts the argument to NUMBER(precision, scale); for example, 38 and 0 give NUMBER(38, 0).
  /// </summary>
  public static SqlExpr AsNumber(this SqlExpr argument, int precision, int scale)
  {
    var target = Sql.DataTypeSize(Sql.LiteralPrecision(precision), true, Sql.LiteralPrecision(scale));

    return Sql.CastSpecification(
      Sql.CastOperand(argument),
      Sql.CastTargetType(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Number), target)));
  }

  /// <summary>
  /// Binary, unary and predicate expressions are put in parentheses so that embedding them in a
  /// larger expression keeps their grouping. For example, a + b placed before * 2 stays (a + b) *
  /// 2. Every other expression is returned unchanged.
  /// </summary>
  public static SqlExpr Group(this SqlExpr operand)
  {
    return operand is SqlBinaryOperation or SqlUnaryExpr or SqlPredicate
      ? Sql.ParenthesizedExpr((Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { operand })
      : operand;
  }

  public static SqlExpr ScriptingLiteral(string text) => Sql.LiteralExpr(ToScriptingLiteralBody(text));

  /// <summary>
  /// Each backslash becomes four backslashes and each single quote is doubled; all other characters
  /// are copied as they are. For example, it's becomes it''s, and a\b becomes a\\\\b. The extra 8
  /// is only an initial capacity hint.
  /// </summary>
  public static string ToScriptingLiteralBody(string text)
  {
    StringBuilder builder = new(text.Length + 8);
    foreach (var character in text)
    {
      if (character == Backslash)
      {
        builder.Append(Backslash, 4);
        continue;
      }
      if (character == Quote)
      {
        builder.Append(Quote);
      }

      builder.Append(character);
    }

    return builder.ToString();
  }

  /// <summary>
  /// Builds CASE on the day-of-week of the next Sunday. If that value is 0 the result is 7;
  /// otherwise it is MOD(DAYOFWEEKISO − DAYOFWEEK + 7, 7) + 1 for the current date. The offset
  /// ranges from −6 to 7, so the ELSE branch always yields a value from 1 to 7. For example, an
  /// offset of 0 gives 1 and an offset of −1 gives 7.
  /// </summary>
  public static SqlExpr WeekStart()
  {
    var sunday = SundayPart();
    var offset = Sql.Minus(
      TSqlFunctionCallBuilder.Call("DAYOFWEEKISO", CurrentDate()),
      TSqlFunctionCallBuilder.Call("DAYOFWEEK", CurrentDate()));
    var nextSunday = Sql.Plus(
      TSqlFunctionCallBuilder.Call("MOD", Sql.Plus(offset, Sql.SignedNumericLiteral(DaysInWeek)), Sql.SignedNumericLiteral(DaysInWeek)),
      Sql.SignedNumericLiteral(1));

    return Sql.CaseExpr(
      sunday,
      Sequence.Create<SqlCaseOption>(
        Sql.CaseWhen(Sql.SignedNumericLiteral(0), Sql.SignedNumericLiteral(DaysInWeek)),
        Sql.CaseElse(nextSunday)));
  }

  public static SqlFunctionExpr DayOfWeek(SqlExpr date) =>
    TSqlFunctionCallBuilder.Call("DATE_PART", Sql.SingleNameExpr(DayOfWeekPart), date);

  public static SqlFunctionExpr SundayPart() =>
    DayOfWeek(TSqlFunctionCallBuilder.Call("NEXT_DAY", CurrentDate(), Sql.LiteralExpr(Sunday)));

  private static SqlFunctionExpr CurrentDate() => TSqlFunctionCallBuilder.Call("CURRENT_DATE");
}
