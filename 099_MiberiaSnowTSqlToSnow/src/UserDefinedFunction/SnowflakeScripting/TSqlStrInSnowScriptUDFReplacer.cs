/*
 * Rewrites a T-SQL STR(number, length, decimals) call inside a SnowScript UDF body as one
 * Snowflake CASE expression that builds the right-aligned text inline. IsApplicable limits the
 * rewrite to calls with at most three arguments, arguments that can be read more than once, and
 * results used as text. NewNode casts the number to float, works out the integer width and how
 * many decimals fit, rounds to 17 significant digits, and pads the result or returns asterisks.
 * The private helpers return SQL fragments that NewNode nests. Values of 1E21 and above get their
 * integer digits from an exact decimal rebuild of the float.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.SnowflakeScripting;

/// <summary>
/// Replaces T-SQL STR calls in SnowScript UDF bodies with an inline expression.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlStrInSnowScriptUdfReplacer : TSqlStrFunctionReplacer
{
   /// <summary>
   /// Limits and scales used while building the SQL. A missing length defaults to 10 and length
   /// must be between 1 and 8000. At most 16 decimals are emitted, and rounding keeps 17
   /// significant digits.
   /// </summary>
   private const int MaxArgumentCount = 3;
   private const int DefaultLength = 10;
   private const int MaxLength = 8000;
   private const int MaxDecimals = 16;
   private const int Precision = 38;
   private const int SignificantDigits = 17;
   private const int SmallValueScale = 37;
   private const int ResultScale = 16;
   private const int LogBase = 10;
   private const int BinaryBase = 2;
   private const int MantissaShift = 54;
   /// <summary>
   /// Magnitudes where integer digits stop coming from TO_VARCHAR of a truncated NUMBER: from 1E14
   /// the digit count uses a logarithm, and from 1E21 the digits come from LargeDigits.
   /// </summary>
   private const string LargeValue = "1E21";
   private const string LogCountedValue = "1E14";
   private const string Zero = "0";
   private const string Minus = "-";
   private const string DecimalPoint = ".";
   private const string Overflow = "*";
   private const string Pad = " ";

   public override PriorityLevel SCPriority => PriorityLevel.High3;

   /// <summary>
   /// Every argument expression appears many times in the output, so calls whose arguments cannot
   /// safely be read twice are left to the base replacer.
   /// </summary>
   protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
      => context.IsUdfUseInSnowScriptUDF
         && base.IsApplicable(node, context)
         && node.ArgumentList.Arguments.Count <= MaxArgumentCount
         && SnowScriptUdfInlineArgument.AreArgumentsReadTwiceSafe(node)
         && SnowScriptUdfStrTextConsumer.IsReadAsText(node, context);

   protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
   {
      // Checked again here because NewNode can be reached without IsApplicable; the base rewrite
      // is used in that case.
      if (!SnowScriptUdfInlineArgument.AreArgumentsReadTwiceSafe(node))
      {
         return base.NewNode(node, ctx);
      }

      ctx.MarkTransformed();
      var number = AsFloat(node.GetArgumentAt<SqlArgument>(0)!.Expr, ctx);
      // Missing length and decimals fall back to STR's defaults of 10 and 0.
      var length = (node.GetArgumentAt<SqlArgument>(1)?.Expr
         ?? Sql.SignedNumericLiteral(DefaultLength))
         .Group();
      var decimals = (node.GetArgumentAt<SqlArgument>(2)?.Expr
         ?? Sql.SignedNumericLiteral(0))
         .Group();
      var absolute = TSqlFunctionCallBuilder.Call("ABS", number);
      var isNegative = Sql.Lt(number, Sql.SignedNumericLiteral(0));
      var isLarge = Sql.GtEq(
         absolute,
         Sql.SignedNumericLiteral(SqlEmitExt.Literal(Sql, LargeValue, LiteralKind.Real)));
      // Integer digit count. For example, 0.5 gives 1, 123.45 gives the length of '123', which is
      // 3, and 5E15 gives FLOOR(LOG10)+1 = 16.
      var integerDigits = TSqlFunctionCallBuilder.Call(
         "IFF",
         Sql.Lt(absolute, Sql.SignedNumericLiteral(1)),
         Sql.SignedNumericLiteral(1),
         TSqlFunctionCallBuilder.Call(
            "IFF",
            Sql.Lt(
               absolute,
               Sql.SignedNumericLiteral(SqlEmitExt.Literal(Sql, LogCountedValue, LiteralKind.Real))),
            DigitCount(absolute),
            Sql.Plus(
               TSqlFunctionCallBuilder.Call("FLOOR", Log10(absolute))
                  .AsParameter(SqlTypeAlias.Int),
               Sql.SignedNumericLiteral(1))));
      var signWidth = TSqlFunctionCallBuilder.Call(
         "IFF",
         isNegative,
         Sql.SignedNumericLiteral(1),
         Sql.SignedNumericLiteral(0));
      var width = Sql.ParenthesizedExpr(
         new List<SqlExpr> { Sql.Plus(integerDigits, signWidth) });
      // Decimals actually emitted, from LEAST(NVL(decimals,0), 16, GREATEST(length-width-1, 0)).
      // For STR(-123.456, 8, 2), width is 4 (3 digits plus the sign), room is 8-4-1 = 3, so round
      // = 2.
      var round = TSqlFunctionCallBuilder.Call(
         "LEAST",
         TSqlFunctionCallBuilder.Call("NVL", decimals, Sql.SignedNumericLiteral(0)),
         Sql.SignedNumericLiteral(MaxDecimals),
         TSqlFunctionCallBuilder.Call(
            "GREATEST",
            Sql.Minus(
               Sql.Minus(length, width),
               Sql.SignedNumericLiteral(1)),
            Sql.SignedNumericLiteral(0)));
      var rounded = Rounded(absolute, round);
      var text = TSqlFunctionCallBuilder.Call("TO_VARCHAR", rounded);
      // The fractional digits are taken from the text after the decimal point, limited to round
      // characters. They are only used when round > 0.
      var fraction = TSqlFunctionCallBuilder.Call(
         "SUBSTR",
         text,
         Sql.Plus(
            TSqlFunctionCallBuilder.Call(
               "POSITION",
               Sql.LiteralExpr(DecimalPoint),
               text),
            Sql.SignedNumericLiteral(1)),
         round);
      // Sign, then integer digits, then an optional '.' and fraction. Large values get zeros as
      // their fraction. The example above gives '-123.46'.
      var body = Sql.Concatenation(
         Sql.Concatenation(
            TSqlFunctionCallBuilder.Call(
               "IFF",
               isNegative,
               Sql.LiteralExpr(Minus),
               Sql.LiteralExpr(string.Empty)),
            TSqlFunctionCallBuilder.Call(
               "IFF",
               isLarge,
               LargeDigits(absolute),
               TSqlFunctionCallBuilder.Call(
                  "TO_VARCHAR",
                  TSqlFunctionCallBuilder.Call("TRUNC", rounded)))),
         TSqlFunctionCallBuilder.Call(
            "IFF",
            Sql.Gt(round, Sql.SignedNumericLiteral(0)),
            Sql.Concatenation(
               Sql.LiteralExpr(DecimalPoint),
               TSqlFunctionCallBuilder.Call(
                  "IFF",
                  isLarge,
                  TSqlFunctionCallBuilder.Call(
                     "REPEAT",
                     Sql.LiteralExpr(Zero),
                     round),
                  fraction)),
            Sql.LiteralExpr(string.Empty)));
      // Any of these makes the whole result NULL: the null predicates on number or length, a
      // length outside 1..8000, or negative decimals.
      var isInvalid = Sql.Or(
         Sql.Or(
            Sql.Or(
               Sql.Or(
                  Sql.NullPredicate(number, Sql.NullPredicateIsNotNull(null)),
                  Sql.NullPredicate(length, Sql.NullPredicateIsNotNull(null))),
               Sql.Lt(length, Sql.SignedNumericLiteral(1))),
            Sql.Gt(length, Sql.SignedNumericLiteral(MaxLength))),
         Sql.Lt(decimals, Sql.SignedNumericLiteral(0)));

      // The order matters because invalid input must give NULL before the overflow test. In the
      // overflow case, STR(12345, 3) has width 5 > 3 and gives '***'. Otherwise the body is
      // left-padded with spaces, so the example becomes ' -123.46'.
      return Sql.CaseExpr(
         null,
         Sequence.Create<SqlCaseOption>(
            new List<SqlCaseOption>
            {
               Sql.CaseWhen(
                  isInvalid,
                  Sql.LiteralExpr(SqlLiteral.Null)),
               Sql.CaseWhen(
                  Sql.Or(
                     Sql.Gt(width, length),
                     Sql.Gt(TSqlFunctionCallBuilder.Call("LENGTH", body), length)),
                  TSqlFunctionCallBuilder.Call(
                     "REPEAT",
                     Sql.LiteralExpr(Overflow),
                     length)),
               Sql.CaseElse(
                  TSqlFunctionCallBuilder.Call(
                     "LPAD",
                     body,
                     length,
                     Sql.LiteralExpr(Pad))),
            }));
   }

   /// <summary>
   /// Skips the FLOAT cast when the original call's first argument already resolves to Float.
   /// </summary>
   private static SqlExpr AsFloat(SqlExpr value, TSqlToSnowContext ctx)
   {
      if (ctx.OriginalNode is SqlFunctionExpr function
         && function.GetArgumentAt<SqlArgument>(0)?.Expr is { } source
         && ctx.TypeSolver.GetType(source, key => ctx.SymbolResolver.GetSymbol(key), null, true)?.Value == SqlType.Float)
      {
         return value;
      }

      return value.AsParameter(SqlTypeAlias.Float);
   }

   /// <summary>
   /// Counts integer digits as the length of the truncated value rendered as NUMBER(38,17).
   /// </summary>
   private static SqlExpr DigitCount(SqlExpr absolute)
      => TSqlFunctionCallBuilder.Call(
         "LENGTH",
         TSqlFunctionCallBuilder.Call(
            "TO_VARCHAR",
            TSqlFunctionCallBuilder.Call(
               "TRUNC",
               absolute.AsNumber(Precision, SignificantDigits))));

   /// <summary>
   /// Rounds to 17 significant digits first, then to decimalCount, and always returns
   /// NUMBER(38,16).
   /// </summary>
   private static SqlExpr Rounded(SqlExpr absolute, SqlExpr decimalCount)
   {
      // For 0 < abs < 1 the scale is 16 - FLOOR(LOG10). For example, 0.000123 has FLOOR(LOG10) =
      // -4, so it is rounded to 20 decimals, which keeps 17 significant digits.
      var tiny = TSqlFunctionCallBuilder.Call(
         "ROUND",
         absolute.AsNumber(Precision, SmallValueScale),
         Sql.Minus(
               Sql.SignedNumericLiteral(ResultScale),
               TSqlFunctionCallBuilder.Call(
                  "FLOOR",
                  TSqlFunctionCallBuilder.Call(
                     "LOG",
                     Sql.SignedNumericLiteral(LogBase),
                     absolute)))
            .AsParameter(SqlTypeAlias.Int));
      // For other values the scale is 17 minus the integer digit count, so 123.456 is rounded to
      // 14 decimals.
      var rounded = TSqlFunctionCallBuilder.Call(
         "ROUND",
         absolute.AsNumber(Precision, SignificantDigits),
         Sql.Minus(Sql.SignedNumericLiteral(SignificantDigits), DigitCount(absolute)));
      // Zero fails this test, so it never takes the LOG branch.
      var small = Sql.And(
         Sql.Lt(absolute, Sql.SignedNumericLiteral(1)),
         Sql.Gt(absolute, Sql.SignedNumericLiteral(0)));

      return TSqlFunctionCallBuilder.Call(
         "IFF",
         small,
         TSqlFunctionCallBuilder.Call("ROUND", tiny, decimalCount).AsNumber(Precision, ResultScale),
         TSqlFunctionCallBuilder.Call("ROUND", rounded, decimalCount).AsNumber(Precision, ResultScale));
   }

   /// <summary>
   /// Rebuilds the float's value exactly as a DECFLOAT. It divides by 2^(FLOOR(LOG2)-54) to get an
   /// integer mantissa of about 55 bits, then multiplies it back by that power of two in decimal
   /// arithmetic. For 1E21 the exponent is 69-54 = 15 and the mantissa is 30517578125000000.
   /// </summary>
   private static SqlExpr ExactValue(SqlExpr absolute)
   {
      var exponent = Sql.Minus(
         TSqlFunctionCallBuilder.Call(
            "FLOOR",
            TSqlFunctionCallBuilder.Call(
               "LOG",
               Sql.SignedNumericLiteral(BinaryBase),
               absolute)),
         Sql.SignedNumericLiteral(MantissaShift));
      var shifted = Sql.Div(
            absolute,
            TSqlFunctionCallBuilder.Call(
               "POWER",
               Sql.SignedNumericLiteral(BinaryBase),
               exponent))
         .AsNumber(Precision, 0);

      return Sql.Mult(
         TSqlFunctionCallBuilder.Call("TO_DECFLOAT", shifted),
         TSqlFunctionCallBuilder.Call(
            "POWER",
            TSqlFunctionCallBuilder.Call(
               "TO_DECFLOAT",
               Sql.SignedNumericLiteral(BinaryBase)),
            exponent));
   }

   private static SqlExpr Log10(SqlExpr absolute)
      => TSqlFunctionCallBuilder.Call(
            "LOG",
            Sql.SignedNumericLiteral(LogBase),
            ExactValue(absolute))
         .AsParameter(SqlTypeAlias.Float);

   /// <summary>
   /// Decimal exponent of the exact value. For 1E21 this is 21.
   /// </summary>
   private static SqlExpr LargeExponent(SqlExpr absolute)
      => TSqlFunctionCallBuilder.Call(
         "FLOOR",
         TSqlFunctionCallBuilder.Call(
            "LOG",
            Sql.SignedNumericLiteral(LogBase),
            ExactValue(absolute)));

   /// <summary>
   /// Writes the 17 leading significant digits as an integer, followed by exponent zeros. For 1E21,
   /// exponent = 21-16 = 5 and the significand is 1E16, so the result is '10000000000000000'
   /// followed by '00000', a 22-character '1' and 21 zeros.
   /// </summary>
   private static SqlExpr LargeDigits(SqlExpr absolute)
   {
      var exponent = Sql.Minus(
         LargeExponent(absolute),
         Sql.SignedNumericLiteral(SignificantDigits - 1));
      var significand = TSqlFunctionCallBuilder.Call(
         "ROUND",
         Sql.Div(
            ExactValue(absolute),
            TSqlFunctionCallBuilder.Call(
               "POWER",
               TSqlFunctionCallBuilder.Call(
                  "TO_DECFLOAT",
                  Sql.SignedNumericLiteral(LogBase)),
               exponent)));

      return Sql.Concatenation(
         TSqlFunctionCallBuilder.Call(
            "TO_VARCHAR",
            significand.AsNumber(Precision, 0)),
         TSqlFunctionCallBuilder.Call(
            "REPEAT",
            Sql.LiteralExpr(Zero),
            exponent.AsParameter(SqlTypeAlias.Int)));
   }
}
