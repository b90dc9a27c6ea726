using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Replacer responsible the migration between a date-like cast and a Snowflake expression.
/// Functions are related to this expression:
/// 1. CAST(N AS DATE)
/// 2. CONVERT( DATE, value )
/// </summary>
/// <remarks>
/// <para>
/// <b>Snowflake translations (destination):</b>
/// </para>
/// <para>
/// <c>CAST(N AS TIMESTAMP_NTZ)<br/>
/// CONVERT(&apos;TIMESTAMP_NTZ&apos;,N);</c>
/// &#160;&#10132;&#160; <c>TO_TIMESTAMP_NTZ(N)</c>
/// </para>
/// <para>
/// <c><![CDATA[CAST('<packed literal>' AS DATE)  ->  TO_DATE('<packed literal>', 'YYYYMMDD')]]></c>
/// </para>
/// <para>
/// <c><![CDATA[CAST(<value> AS DATE)  ->  COALESCE(TRY_TO_DATE(TRIM(TO_VARCHAR(<value>)), 'YYYYMMDD'), <short-year probe>, <4-digit probe>, <delimited probe>)]]></c>
/// </para>
/// <para>
/// <c><![CDATA[CAST(<expr> AS DATE)               ->  TO_DATE(<expr>)           [VALUES rows]]]></c>
/// </para>
/// <para>
/// <c><![CDATA[CAST(GETDATE() AS DATE)            ->  CURRENT_DATE]]></c>
/// </para>
/// </remarks>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCastSpecificationDateReplacer : TSqlSingleReplaceAstDelegate<SqlCastSpecification, SqlExpr, TSqlToSnowContext>
{
  /// <summary>
  /// T-SQL <c>GETDATE()</c> has no Snowflake spelling; Snowflake's system date
  /// function is <c>CURRENT_DATE</c>.
  /// </summary>
  /// <remarks>
  /// SQL:
  /// <code>
  /// CAST(GETDATE() AS DATE)
  /// CONVERT(DATE,GETDATE())
  /// </code>
  /// =&gt;
  /// SNOWFLAKE:
  /// <code>
  /// CURRENT_DATE
  /// </code>
  /// </remarks>
  private const string CurrentDateFunction = "CURRENT_DATE";

  /// <summary>
  /// Format of eight packed digits: year, month and day.
  /// </summary>
  private const string PackedDateFormat = "YYYYMMDD";

  /// <summary>
  /// Matches a four-digit year.
  /// </summary>
  private const string FourDigitPattern = "^[0-9]{4}$";

  /// <summary>
  /// Matches a six-digit value that starts with a two-digit year.
  /// </summary>
  private const string SixDigitPattern = "^[0-9]{6}$";

  /// <summary>
  /// Matches text made of digits only.
  /// </summary>
  private const string UnseparatedDigitsPattern = "^[0-9]+$";

  /// <summary>
  /// Month and day appended to a four-digit year.
  /// </summary>
  private const string JanuaryFirst = "0101";

  /// <summary>
  /// Maps a target type name to the Snowflake conversion function that replaces the cast.
  /// </summary>
  private readonly Dictionary<string, string> equivalenceMapping = new()
  {
    { "TIMESTAMP_NTZ", "TO_TIMESTAMP_NTZ" },
    { "TIME", "TO_TIME" },
  };

  public override PriorityLevel SCPriority => PriorityLevel.High;

  protected override bool IsApplicable(SqlCastSpecification node, TSqlToSnowContext context)
  {
    // A cast of an untyped NULL is left untouched, so no date conversion is wrapped around it.
    if (ExpressionUtils.IsCastOfUntypedNull(node)) return false;
    // Casts to TIMESTAMP and DATETIMEOFFSET are never claimed by this replacer; every other T-SQL
    // date/time target is.
    return node.Target is SqlCastTargetType target
      && target.TypeTarget is SqlDateTimeType typeTarget
      && typeTarget.DateTime is TSqlDateTimes dateTime
      && dateTime.Alias.Kind is not (Miberia.Transact.Sql.Ast.Keyword.Timestamp or Miberia.Transact.Sql.Ast.Keyword.Datetimeoffset);
  }

  /// <inheritdoc/>
  protected override SqlExpr NewNode(SqlCastSpecification node, TSqlToSnowContext ctx)
  {
    // The target type and the GETDATE() operand are read off the cast as IsApplicable saw it: in the rebuilt node the
    // type replacers have made DATETIME a TIMESTAMP, and GETDATE() is already converted.
    var original = ctx.OriginalNode as SqlCastSpecification ?? node;
    var sqlType = (SqlDateTimeType)((SqlCastTargetType)original.Target!).TypeTarget;
    // For TIMESTAMP_NTZ the token text is used, because the name is the key into
    // equivalenceMapping.
    var name = sqlType.DateTime is SqlTimestampNTZ timestamp
      ? timestamp.Timestamp_NTZ.Text
      : sqlType.GetName();
    // Without a type name, the cast is returned unchanged.
    if (string.IsNullOrEmpty(name)) return node;
    // GETDATE() maps to CURRENT_DATE only for a DATE target; other targets fall through to the
    // mapping.
    if (TSqlDateCastShape.IsGetDateOperand(original) && sqlType.DateTime.Value == SqlType.Date)
    {
      var currentDate = Sql.FunctionExpr(Sql.SingleNameExpr(CurrentDateFunction), null);
      EwiProcessor!.AddEwiDecoration(
        currentDate, ctx, IssueName.FunctionMappingDiffers, CommentPos.Right, "GETDATE()");
      return currentDate;
    }

    // Targets other than DATE are looked up by name in equivalenceMapping; an unmapped one (DATETIME, whose
    // replacer runs later) is returned unchanged.
    return sqlType.DateTime.Value == SqlType.Date
      ? NewDateConversion(node, ctx)
      : equivalenceMapping.TryGetValue(name, out var function) ? NewConversionCall(node, function) : node;
  }

  /// <summary>
  /// Converts a DATE cast. A string literal becomes a single TO_DATE call, a value
  /// inside a VALUES row becomes TO_DATE with an EWI, and any other operand becomes
  /// a COALESCE over several date probes, also marked with an EWI.
  /// </summary>
  /// <remarks>
  /// SQL:
  /// <code>
  /// CAST(@value AS DATE)
  /// CONVERT(DATE,@value)
  /// </code>
  /// SNOWFLAKE:
  /// <code>
  /// COALESCE(TRY_TO_DATE(TRIM(TO_VARCHAR(@value)), 'YYYYMMDD'),
  ///   &lt;short-year probe&gt;, &lt;4-digit probe&gt;, &lt;delimited probe&gt;)
  /// </code>
  /// </remarks>
  protected virtual SqlExpr NewDateConversion(SqlCastSpecification node, TSqlToSnowContext ctx)
  {
    var literal = TSqlDateCastShape.GetStringLiteralOperand(node);
    if (literal is not null)
    {
      var replacement = NewLiteralDateConversion(node, literal, out var issue);
      if (issue.HasValue)
        EwiProcessor!.AddEwiDecoration(replacement, ctx, issue.Value);
      return replacement;
    }

    // Inside VALUES rows the probe chain is not emitted; a plain TO_DATE is flagged instead.
    if (IsValuesListValue(ctx))
    {
      var valuesListCall = NewConversionCall(node, "TO_DATE");
      EwiProcessor!.AddEwiDecoration(
        valuesListCall, ctx, IssueName.DateNotReady);
      return valuesListCall;
    }

    // The same operand node is embedded in every probe, so its expression is rendered several
    // times in the output.
    var operand = Sql.Argument(node.CastOperand.Operand.Value1);
    var text = VarcharArgument(operand);
    // COALESCE keeps the first non-null probe, so the order sets precedence. Packed eight digits
    // win; each later probe yields NULL unless the text has its own shape.
    var candidates = new List<SqlArgumentBase>
    {
      Sql.Argument(NewTryToDate(text, PackedDateFormat)),
      Sql.Argument(NewShortYearProbe(operand)),
      Sql.Argument(NewFourDigitYear(operand)),
      Sql.Argument(NewDelimitedDate(operand)),
    };
    // The cast's own parentheses are reused, so the COALESCE keeps the source's surrounding
    // tokens.
    var dynamicFallback = Sql.FunctionExpr(
      Sql.SingleNameExpr("COALESCE"),
      Sql.ArgumentList(node.Lpar, candidates, node.Rpar));
    EwiProcessor!.AddEwiDecoration(
      dynamicFallback, ctx, IssueName.ChangingFunctionBehavior);
    return dynamicFallback;
  }

  /// <summary>
  /// The operand is passed through as the only argument; the cast's parentheses are reused.
  /// </summary>
  protected static SqlExpr NewConversionCall(SqlCastSpecification node, string functionName)
  {
    var arguments = new List<SqlArgumentBase>
    {
      Sql.Argument(node.CastOperand!.Operand.Value1),
    };
    return Sql.FunctionExpr(
      Sql.SingleNameExpr(functionName),
      Sql.ArgumentList(node.Lpar, arguments, node.Rpar));
  }

  private static bool IsValuesListValue(TSqlToSnowContext ctx)
  {
    // The nearest of these three ancestors decides the result. A SqlSelectBody stops the search,
    // so a cast inside a query nested in VALUES is not treated as a row value.
    var parent = ctx.GetParents().FirstOrDefault(ctx, static (_ , node) =>
      node is TSqlTableValueConstructor
      or TSqlInsertIntoValues
      or SqlSelectBody);
    return parent switch
    {
      TSqlTableValueConstructor => true,
      TSqlInsertIntoValues values =>
        !TSqlDecorations.IsInsertIntoValuesQueries(values, ctx.ItemInstance),
      _ => false,
    };
  }

  private static SqlExpr NewLiteralDateConversion(
    SqlCastSpecification node,
    SqlLiteralExpr literal,
    out IssueName? marker)
  {
    // A null marker means the caller adds no EWI.
    marker = null;
    var sourceText = LiteralEmitterUtils.RemoveQuotes(literal.Literal.Text);
    var text = sourceText.Trim();
    SqlExpr expr = literal;
    string? packedFormat = null;
    // The trimmed text replaces the literal only when trimming changed it. Blank text keeps the
    // original literal and gets no format.
    if (text.Length != 0 && text != sourceText)
      expr = Sql.LiteralExpr(text);

    if (text.Length != 0 && text.All(char.IsAsciiDigit))
    {
      if (text.Length == 8)
      {
        // Packed digits are already Snowflake's unseparated-year form.
        packedFormat = PackedDateFormat;
      }
      else if (TryExpandDefaultYearCutoff(text, out var packed))
      {
        // The expanded eight digits replace the literal. The result is flagged because the
        // two-digit year cutoff may differ from the source's.
        expr = Sql.LiteralExpr(packed);
        packedFormat = PackedDateFormat;
        marker = IssueName.ChangingFunctionBehavior;
      }
      else if (text.Length == 4)
      {
        // A bare year becomes January 1st. For example, '1999' is emitted as '19990101'.
        expr = Sql.LiteralExpr(text + JanuaryFirst);
        packedFormat = PackedDateFormat;
      }
      // Other digit counts have no packed form; they are only flagged.
      else if (text.Length != 0)
      {
        marker = IssueName.DateNotReady;
      }
    }

    var finalArguments = new List<SqlArgumentBase>
    {
      Sql.Argument(expr),
    };
    // Without a packed format, TO_DATE gets a single argument and uses Snowflake's default
    // formats.
    if (packedFormat is not null)
      finalArguments.Add(Sql.Argument(Sql.LiteralExpr(packedFormat)));

    return Sql.FunctionExpr(
      Sql.SingleNameExpr("TO_DATE"),
      Sql.ArgumentList(node.Lpar, finalArguments, node.Rpar));
  }

  /// <summary>
  /// Expands a six-digit value with the two-digit year cutoff: years '00'-'49'
  /// become 20xx and years '50'-'99' become 19xx.
  /// </summary>
  private static bool TryExpandDefaultYearCutoff(string text, out string expanded)
  {
    expanded = text;
    // Callers pass digit-only text, so the two-digit parse succeeds for any six-digit input. For
    // example, '991231' becomes '19991231' and '051231' becomes '20051231'.
    if (text.Length != 6 || !int.TryParse(text[..2], out var year)) return false;
    var century = year <= 49 ? "20" : "19";
    expanded = century + text;
    return true;
  }

  /// <summary>
  /// Reads a six-digit value as a two-digit year followed by month and day; years
  /// above 49 get the '19' century, the others '20'.
  /// </summary>
  /// <remarks>
  /// SQL:
  /// <code>
  /// CAST(@value AS DATE)
  /// CONVERT(DATE,@value)
  /// </code>
  /// SNOWFLAKE:
  /// <code>
  /// IFF(REGEXP_LIKE(TRIM(TO_VARCHAR(@value)), '^[0-9]{6}$'),
  /// IFF(TRY_TO_NUMBER(LEFT(TRIM(TO_VARCHAR(@value)), 2)) &gt; 49,
  /// TRY_TO_DATE('19' || TRIM(TO_VARCHAR(@value)), 'YYYYMMDD'),
  /// TRY_TO_DATE('20' || TRIM(TO_VARCHAR(@value)), 'YYYYMMDD')), NULL)
  /// </code>
  /// </remarks>
  private static SqlExpr NewShortYearProbe(SqlArgumentBase operand)
  {
    // TRY_TO_NUMBER yields NULL instead of failing on non-numeric text. The regex guard already
    // limits this to six digits.
    var leadingYear = Sql.FunctionExpr(Sql.SingleNameExpr("TRY_TO_NUMBER"), Sql.ArgumentList(
      new List<SqlArgumentBase>
      {
        Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("LEFT"), Sql.ArgumentList(
          new List<SqlArgumentBase>
          {
            VarcharArgument(operand),
            Sql.Argument(Sql.LiteralExpr(2)),
          }))),
      }));
    // Years above 49 get '19' and the rest get '20', matching the literal path's cutoff.
    var centuryChoice = Sql.FunctionExpr(Sql.SingleNameExpr("IFF"), Sql.ArgumentList(
      new List<SqlArgumentBase>
      {
        Sql.Argument(Sql.Gt(leadingYear, Sql.LiteralExpr(49))),
        Sql.Argument(NewPrefixedDate("19", operand)),
        Sql.Argument(NewPrefixedDate("20", operand)),
      }));
    // The century choice is used only for exactly six digits; any other text gives NULL here.
    return NewWhenDigitsMatch(operand, SixDigitPattern, centuryChoice);
  }

  /// <summary>
  /// Reads a four-digit value as a year on January 1st.
  /// </summary>
  private static SqlExpr NewFourDigitYear(SqlArgumentBase operand) =>
    NewWhenDigitsMatch(operand, FourDigitPattern,
      NewTryToDate(Sql.Argument(Sql.Concatenation(
        VarcharOf(operand), Sql.LiteralExpr(JanuaryFirst))),
        PackedDateFormat));

  private static SqlExpr NewWhenDigitsMatch(
    SqlArgumentBase operand,
    string pattern,
    SqlExpr match)
  {
    var isMatch = Sql.FunctionExpr(Sql.SingleNameExpr("REGEXP_LIKE"), Sql.ArgumentList(
      new List<SqlArgumentBase>
      {
        VarcharArgument(operand),
        Sql.Argument(Sql.LiteralExpr(pattern)),
      }));
    // NULL on a mismatch lets COALESCE move on to the next probe.
    return Sql.FunctionExpr(Sql.SingleNameExpr("IFF"), Sql.ArgumentList(
      new List<SqlArgumentBase>
      {
        Sql.Argument(isMatch),
        Sql.Argument(match),
        Sql.Argument(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
      }));
  }

  /// <summary>
  /// Leaves digit-only values to the other probes and parses any other text with
  /// Snowflake's default date formats.
  /// </summary>
  /// <remarks>
  /// SQL:
  /// <code>
  /// CAST(@value AS DATE)
  /// CONVERT(DATE,@value)
  /// </code>
  /// SNOWFLAKE:
  /// <code>
  /// IFF(REGEXP_LIKE(TRIM(TO_VARCHAR(@value)), '^[0-9]+$'),
  /// NULL, TO_DATE(@value))
  /// </code>
  /// </remarks>
  private static SqlExpr NewDelimitedDate(SqlArgumentBase operand)
  {
    // The digit-only guard keeps TO_DATE away from digit strings, which the earlier probes handle.
    // For example, '2023' reaches only the four-digit probe.
    var isDigits = Sql.FunctionExpr(Sql.SingleNameExpr("REGEXP_LIKE"), Sql.ArgumentList(
      new List<SqlArgumentBase>
      {
        VarcharArgument(operand),
        Sql.Argument(Sql.LiteralExpr(UnseparatedDigitsPattern)),
      }));
    return Sql.FunctionExpr(Sql.SingleNameExpr("IFF"), Sql.ArgumentList(
      new List<SqlArgumentBase>
      {
        Sql.Argument(isDigits),
        Sql.Argument(Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))),
        Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("TO_DATE"), Sql.ArgumentList(
          new List<SqlArgumentBase> { operand }))),
      }));
  }

  /// <summary>
  /// Prefixes the century to the text of the operand and parses the result as
  /// packed digits.
  /// </summary>
  private static SqlExpr NewPrefixedDate(string century, SqlArgumentBase operand) =>
    NewTryToDate(Sql.Argument(Sql.Concatenation(
      Sql.LiteralExpr(century),
      VarcharOf(operand))), PackedDateFormat);

  /// <summary>
  /// TRIM after TO_VARCHAR lets padded values still match the anchored patterns.
  /// </summary>
  private static SqlExpr VarcharOf(SqlArgumentBase operand)
  {
    var text = Sql.FunctionExpr(Sql.SingleNameExpr("TO_VARCHAR"),
      Sql.ArgumentList(new List<SqlArgumentBase> { operand }));
    return Sql.FunctionExpr(Sql.SingleNameExpr("TRIM"),
      Sql.ArgumentList(new List<SqlArgumentBase> { Sql.Argument(text) }));
  }

  /// <summary>
  /// Wraps the trimmed text of the operand as a function argument.
  /// </summary>
  private static SqlArgument VarcharArgument(SqlArgumentBase operand) =>
    Sql.Argument(VarcharOf(operand));

  /// <summary>
  /// TRY_TO_DATE gives NULL instead of an error on invalid digits, such as a thirteenth month, so
  /// COALESCE can continue.
  /// </summary>
  private static SqlExpr NewTryToDate(SqlArgumentBase operandText, string format) =>
    Sql.FunctionExpr(Sql.SingleNameExpr("TRY_TO_DATE"),
      Sql.ArgumentList(new List<SqlArgumentBase>
      {
        operandText,
        Sql.Argument(Sql.LiteralExpr(format)),
      }));
}
