namespace Miberia.Snow.T12ToSnow
{
  using Miberia.AnsiSql.AST;
  using Miberia.Snow.Assessment.Decorations;
  using Miberia.Snow.AnsiToSnow;
  using Miberia.Snow.Common;
  using Miberia.Common.Collections;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Text.RegularExpressions;

  /// <summary>
  /// Common core for the replacers converting a Teradata TO_DSINTERVAL day
  /// prefix into a day interval text accepted by Snowflake's TO_DSINTERVAL.
  /// </summary>
  public abstract class TdToDsIntervalTextReplacerBase : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, T12ToSnowReplacerContext>
  {
    /// <summary>
    /// Same shape as the anchored DayPrefix regex in the day prefix base, but without anchors, so
    /// it can be embedded in a larger pattern.
    /// </summary>
    protected const string DayPrefixPattern = " *(?<sign>[+-]?) *(?<day>[0-9]+) +";
    protected const int FractionDigits = 6;
    /// <summary>
    /// Both texts are 21 characters: a five-character day field, a space, and a fifteen-character
    /// time with six fractional digits.
    /// </summary>
    protected const string NegativeZeroIntervalText = "   -0 00:00:00.000000";
    protected const string ZeroIntervalText = "    0 00:00:00.000000";

    /// <summary>
    /// The five-character field that TryFormatDayField produces for a negative sign and an all-zero
    /// day value.
    /// </summary>
    private const string NegativeZeroDayField = "   -0";

    private const string SignGroup = "sign";
    private const string DayGroup = "day";
    private const string NegativeSign = "-";
    private const string VarcharTypeName = "VARCHAR";

    // Only a VARCHAR CAST at least as wide as an interval text is converted.
    private const int IntervalTextWidth = 21;
    private const int DayFieldWidth = 5;
    /// <summary>
    /// A sign and four digits fill the five-character day field. Wider day values are rejected
    /// rather than overflowing the field.
    /// </summary>
    private const int MaximumDayDigits = 4;

    public override PriorityLevel SCPriority { get { return PriorityLevel.Custom; } }

    protected override object SelectionKey { get { return "TO_DSINTERVAL"; } }

    protected override bool IsApplicable(SqlFunctionExpr node, T12ToSnowReplacerContext context)
    {
      if (!base.IsApplicable(node, context)) return false;
      // Only the single-argument form is converted.
      if (node.ArgumentList.Arguments.Count != 1) return false;

      var argument = node.ArgumentList.Arguments.First.ToRegularArgument()?.Expr;
      if (argument == null) return false;

      // Only an interval text that is the direct operand of a wide enough
      // VARCHAR CAST is converted.
      return IsDirectVarcharCastOperand(context) && IsConvertibleArgument(argument);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
      // IsApplicable has already checked this argument, but NewNode still falls back to the
      // original node if it is missing.
      var argument = node.ArgumentList.Arguments.First.ToRegularArgument()?.Expr;
      if (argument == null) return node;

      var intervalText = BuildIntervalText(argument);
      if (intervalText == null) return node;

      // The migration marker is set only when the original node is a function call.
      if (ctx.OriginalNode is SqlFunctionExpr originalNode)
      {
        originalNode.SetMigrationStatus(ctx.ItemInstance,
          Miberia.Snow.Assessment.FunctionMigrationStatus.Pending);
      }

      return intervalText;
    }

    /// <summary>
    /// Determines whether the argument is a day prefix immediately followed
    /// by a time, such as '-00 ' || time.
    /// </summary>
    protected abstract bool IsConvertibleArgument(SqlExpr argument);

    /// <summary>
    /// Builds the Snowflake day interval text, or null when the argument
    /// cannot be converted.
    /// </summary>
    protected abstract SqlExpr BuildIntervalText(SqlExpr argument);

    protected static bool TryGetCharacterLiteral(SqlExpr expression, [NotNullWhen(true)] out string text)
    {
      if (expression is SqlLiteralExpr { Literal: { Kind: LiteralKind.CharacterString or LiteralKind.UnicodeString } } literal)
      {
        text = literal.GetLiteral();
        return true;
      }

      text = null;
      return false;
    }

    protected static bool TryFormatDayField(Match match, [NotNullWhen(true)] out string dayField)
    {
      dayField = null;

      // Leading zeros are removed before the length check, so "00012" counts as two digits. An
      // all-zero value becomes "0".
      var digits = match.Groups[DayGroup].Value.TrimStart('0');
      if (digits.Length > MaximumDayDigits) return false;
      if (digits.Length == 0) digits = "0";

      // A '+' sign is dropped. Only '-' is kept in the field.
      if (match.Groups[SignGroup].Value.Equals(NegativeSign, System.StringComparison.Ordinal))
      {
        digits = NegativeSign + digits;
      }

      // Right-align the day number in a field of DayFieldWidth characters.
      dayField = digits.PadLeft(DayFieldWidth);
      return true;
    }

    protected static bool IsNegativeZeroDayField(string dayField)
    {
      return NegativeZeroDayField.Equals(dayField, System.StringComparison.Ordinal);
    }

    /// <summary>
    /// True when the node is the operand, possibly wrapped in parentheses, of
    /// a CAST without FORMAT whose target is a VARCHAR type wide enough to
    /// hold an interval text.
    /// </summary>
    private static bool IsDirectVarcharCastOperand(T12ToSnowReplacerContext ctx)
    {
      var parents = ctx.GetParents();

      // Parentheses between the call and the CAST are skipped. The first other ancestor must be
      // the CAST operand.
      var castOperand = parents.FirstOrDefault(ctx, (_, n) => n is not SqlParenthesizedExpr) as SqlCastOperand;
      if (castOperand == null) return false;

      var cast = parents.FirstOfType<SqlCastSpecification>(ctx);
      // The CAST found must own that same operand. A CAST with FORMAT is excluded.
      if (cast == null || cast.CastOperand != castOperand || CastSpecificationUtils.GetFormatAttribute(cast) != null) return false;

      var targetType = cast.GetTargetDataType()?.GetName(NameFormat.Simple);
      if (!VarcharTypeName.Equals(targetType, System.StringComparison.OrdinalIgnoreCase)) return false;

      var typeWidth = cast.GetStringTargetWidth();
      return typeWidth >= IntervalTextWidth;
    }
  }
}
