using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// Classifier and expression builders for rewriting a Teradata
/// <c>EXTRACT(&lt;part&gt; FROM &lt;date&gt; ± &lt;numeric&gt;)</c> node.
/// The date must be a literal date or a calendar-date expression and the
/// offset a scalar numeric or a whole day or year interval.
/// </summary>
public static class TdExtractFromDateArithmeticHelper
{
    internal const string PendingReviewMessageFormat = "EXTRACT({0} FROM {1})";
    private const string PendingReviewExpressionPlaceholder = "Expression";
    private const string IsoCalendarDateFormat = "yyyy-MM-dd";
    private const int IsoCalendarDateLength = 10;

    private static readonly HashSet<string> DayIntervalUnits = new(StringComparer.OrdinalIgnoreCase)
    {
        "DAY",
        "DAYS"
    };
    private static readonly HashSet<string> YearIntervalUnits = new(StringComparer.OrdinalIgnoreCase)
    {
        "YEAR"
    };
    private static readonly HashSet<string> SupportedExtractParts = new(StringComparer.OrdinalIgnoreCase)
    {
        "MONTH",
        "YEAR",
        "DAY"
    };
    private const string DayIntervalUnit = "DAY";
    private const string DaysIntervalUnit = "DAYS";
    private const string YearIntervalUnit = "YEAR";

    private static SqlEmit Sql => SqlEmit.Instance;

    /// <summary>
    /// Classifies <c>EXTRACT(&lt;part&gt; FROM &lt;date&gt; {+|-} &lt;numeric&gt;)</c>:
    /// a supported part, a literal-date or calendar-date operand, and a scalar
    /// numeric offset. Matches nothing else, including non-numeric offsets.
    /// </summary>
    internal static bool TryMatchDateLiteralNumericArithmetic(
        SqlFunctionExpr extract,
        T12ToSnowReplacerContext context,
        out TdExtractFromDateArithmeticMatch match)
    {
        match = default;
        if (!TryGetExtractArithmetic(extract, out var extractType, out var compositeArgument, out var arithmetic))
        {
            return false;
        }

        if (GetPlusOrMinusOperands(arithmetic) is not { } operands)
        {
            return false;
        }

        if (!TryGetDateAndOffsetOperands(arithmetic, operands, out var dateOperand, out var offsetOperand, out var offsetPrecedesDate))
        {
            return false;
        }

        // A null type means the resolver could not type the offset, and the expression is then
        // left unmatched rather than guessed at.
        var originalOffsetType = ResolveOriginalTypeValue(offsetOperand, context);
        if (originalOffsetType is not { } offsetType)
        {
            return false;
        }

        // Both integer and non-integer numeric offsets are accepted; IsInteger is carried in the
        // match for callers deciding later how to treat a fractional offset.
        var isInteger = TdTypeSolver.Instance.IsIntegerType(offsetType);
        if (!isInteger && !TdTypeSolver.Instance.IsNumericType(offsetType))
        {
            return false;
        }

        match = new TdExtractFromDateArithmeticMatch(
            dateOperand,
            offsetOperand,
            extractType.ToUpperInvariant(),
            compositeArgument,
            isInteger,
            DayIntervalUnit,
            offsetPrecedesDate);
        return true;
    }

    /// <summary>
    /// Resolves the DATEADD offset: the negated right operand of a date-first
    /// subtraction, or the offset operand of an addition as it stands.
    /// Returns false for an offset-first subtraction or any other shape.
    /// </summary>
    internal static bool TryResolveNumericOffset(
        SqlFunctionExpr extract,
        TdExtractFromDateArithmeticMatch match,
        [NotNullWhen(true)] out SqlExpr? offsetExpr)
    {
        offsetExpr = null;
        if (!TryGetExtractArithmetic(extract, out _, out _, out var arithmetic))
        {
            return false;
        }

        // The sign lives in the arithmetic, so a date-first subtraction becomes an addition of the
        // negated right operand. For offset-first subtraction (n - date) no DATEADD form is
        // produced here, so null signals the caller to fall back.
        offsetExpr = arithmetic switch
        {
            SqlMinus minus when !match.OffsetPrecedesDate => NegateOffset(minus.Right),
            SqlMinus => null,
            SqlPlus plus when match.OffsetPrecedesDate => plus.Left,
            SqlPlus plus => plus.Right,
            _ => null
        };

        return offsetExpr is not null;
    }

    /// <summary>
    /// Classifies <c>EXTRACT(&lt;part&gt; FROM &lt;calendar-date&gt; - INTERVAL 'n' DAY[S])</c>
    /// with an unsigned, non-negative whole magnitude n.
    /// </summary>
    internal static bool TryMatchDateMinusDayInterval(
        SqlFunctionExpr extract,
        out TdExtractFromDateArithmeticMatch match)
    {
        match = default;
        if (!TryGetExtractArithmetic(extract, out var extractType, out var compositeArgument, out var arithmetic))
        {
            return false;
        }

        if (arithmetic is not SqlMinus minus)
        {
            return false;
        }

        var dateExpr = minus.Left?.GetExpr();
        if (dateExpr is null || minus.Right?.GetExpr() is not SqlIntervalLiteral interval)
        {
            return false;
        }

        if (!IsCalendarDateExpression(dateExpr))
        {
            return false;
        }

        // The magnitude must be an unsigned whole number; a signed or fractional interval is not
        // matched, so the negated offset below is always the exact day count.
        if (!TryGetWholeMagnitude(interval, DayIntervalUnits, out var magnitude))
        {
            return false;
        }

        match = new TdExtractFromDateArithmeticMatch(
            dateExpr,
            BuildNegatedOffset(magnitude),
            extractType.ToUpperInvariant(),
            compositeArgument,
            true,
            DayIntervalUnit,
            false);
        return true;
    }

    /// <summary>
    /// Classifies <c>EXTRACT(YEAR FROM CURRENT_TIMESTAMP - INTERVAL 'n' YEAR)</c>,
    /// emitted as a year DATEADD with the offset -n.
    /// </summary>
    internal static bool TryMatchCurrentTimestampMinusYearInterval(
        SqlFunctionExpr extract,
        out TdExtractFromDateArithmeticMatch match)
    {
        match = default;
        if (!TryGetExtractArithmetic(extract, out var extractType, out var compositeArgument, out var arithmetic))
        {
            return false;
        }

        // Only YEAR extraction is matched here because a year shift leaves the year field changed
        // by exactly n for any timestamp.
        if (!string.Equals(extractType, YearIntervalUnit, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (arithmetic is not SqlMinus minus)
        {
            return false;
        }

        var dateExpr = minus.Left?.GetExpr();
        // CURRENT_TIMESTAMP is accepted with at most one argument, the precision form.
        if (dateExpr is null || !IsDateTimeBuiltin(dateExpr, "CURRENT_TIMESTAMP", 1))
        {
            return false;
        }

        if (minus.Right?.GetExpr() is not SqlIntervalLiteral interval)
        {
            return false;
        }

        if (!TryGetWholeMagnitude(interval, YearIntervalUnits, out var magnitude))
        {
            return false;
        }

        match = new TdExtractFromDateArithmeticMatch(
            dateExpr,
            BuildNegatedOffset(magnitude),
            extractType.ToUpperInvariant(),
            compositeArgument,
            true,
            YearIntervalUnit,
            false);
        return true;
    }

    /// <summary>
    /// Replaces the EXTRACT operand with DATEADD(&lt;datepart&gt;, &lt;offset&gt;, &lt;date&gt;),
    /// keeping the original EXTRACT part argument, and marks the original node
    /// as fully changed.
    /// </summary>
    internal static SqlFunctionExpr EmitDateAddExtract(
        SqlFunctionExpr node,
        TdExtractFromDateArithmeticMatch match,
        T12ToSnowReplacerContext ctx)
    {
        // The status is set on the original node, not on the copy being returned, so assessment
        // reporting sees the source construct as changed.
        if (ctx.OriginalNode is SqlFunctionExpr originalExtract)
        {
            originalExtract.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        var dateAdd = Sql.FunctionExpr(
            Sql.SingleNameExpr("DATEADD"),
            Sql.ArgumentList(
                new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr(match.DateAddPart)),
                    Sql.Argument(match.OffsetExpr),
                    Sql.Argument(ResolveDateExpr(node, match))
                }));

        // The composite argument keeps its part argument and only its FROM post-argument is
        // swapped, so any other post-arguments are dropped.
        return node.Copy(node.Name, Sql.ArgumentList(
            new List<SqlArgumentBase>
            {
                match.CompositeArgument.Copy(argument: match.CompositeArgument.Argument,
                    postArguments: new List<ISqlPostArgument> { Sql.FromExprPostArgument(dateAdd) })
            }),
            ctx);
    }

    /// <summary>
    /// EWI reviewable original text: the retained EXTRACT construct with the
    /// arithmetic sub-expression standing in.
    /// </summary>
    internal static string FormatPendingReviewMessage(string extractType)
    {
        return string.Format(
            PendingReviewMessageFormat,
            extractType,
            PendingReviewExpressionPlaceholder);
    }

    /// <summary>
    /// Attaches the EWI 0025 reviewable comment to an EXTRACT node the migration
    /// cannot rewrite as a provably equivalent date expression.
    /// </summary>
    internal static SqlFunctionExpr AddPendingReviewComment(
        SqlFunctionExpr node,
        T12ToSnowReplacerContext ctx,
        IEwiProcessor ewiProcessor,
        string extractType)
    {
        var comment = ewiProcessor.ProcessEWI(
            node,
            ctx,
            Miberia.Snow.Issues.IssueName.PendingFunctionalEquivalenceReview,
            FormatPendingReviewMessage(extractType));

        return NodeCommentsUtils.AddCommentInPosition(
            node,
            CommentPos.Before,
            comment,
            SqlEmit.Instance,
            ctx.ItemInstance,
            ctx);
    }

    private static bool TryGetExtractArithmetic(
        SqlFunctionExpr extract,
        [NotNullWhen(true)] out string? extractType,
        [NotNullWhen(true)] out SqlCompositeArgument? compositeArgument,
        [NotNullWhen(true)] out SqlExpr? arithmetic)
    {
        extractType = null;
        compositeArgument = null;
        arithmetic = null;

        var partArgument = extract.GetArgumentAt(0);
        if (partArgument == null)
        {
            return false;
        }
        
        var part = partArgument.GetExpression<SqlSingleNameExpr>()?.Name.Text;
        if (part == null || !SupportedExtractParts.Contains(part))
        {
            return false;
        }

        // The part name and the composite argument are both read from argument 0, one as a name
        // expression and one as a composite; both reads must succeed.
        var argument = extract.GetArgumentAt<SqlCompositeArgument>(0);
        if (argument == null)
        {
            return false;
        }

        // Only the first FROM post-argument is examined; its inner expression is the arithmetic
        // node.
        var compositeExpression = argument.PostArguments.GetPostArgumentAt<SqlFromExprPostArgument>(0)?.Expr?.GetExpr();
        if (compositeExpression == null)
        {
            return false;
        }

        extractType = part;
        compositeArgument = argument;
        arithmetic = compositeExpression;
        return true;
    }

    private static (SqlExpr Left, SqlExpr Right)? GetPlusOrMinusOperands(SqlExpr arithmetic)
    {
        return arithmetic switch
        {
            SqlMinus minus => (minus.Left, minus.Right),
            SqlPlus plus => (plus.Left, plus.Right),
            _ => null
        };
    }

    /// <summary>
    /// Splits a plus-or-minus pair into its date and offset operands. A literal
    /// date on the left is taken first; an addition with a literal date on the
    /// right swaps the roles; a subtraction accepts a calendar-date left operand.
    /// </summary>
    private static bool TryGetDateAndOffsetOperands(
        SqlExpr arithmetic,
        (SqlExpr Left, SqlExpr Right) operands,
        out SqlExpr dateOperand,
        out SqlExpr offsetOperand,
        out bool offsetPrecedesDate)
    {
        offsetPrecedesDate = false;
        // A literal date on the left wins even for subtraction, so DATE 'x' - n keeps
        // OffsetPrecedesDate false and is negated later.
        if (IsDateLiteral(operands.Left))
        {
            dateOperand = operands.Left;
            offsetOperand = operands.Right;
            return true;
        }

        if (arithmetic is SqlPlus && IsDateLiteral(operands.Right))
        {
            dateOperand = operands.Right;
            offsetOperand = operands.Left;
            offsetPrecedesDate = true;
            return true;
        }

        // Only a subtraction may take a non-literal calendar date on the left; an addition whose
        // date side is not a literal date is never matched.
        if (arithmetic is SqlMinus && operands.Left.GetExpr() is { } dateCandidate
            && IsCalendarDateExpression(dateCandidate))
        {
            dateOperand = dateCandidate;
            offsetOperand = operands.Right;
            return true;
        }

        // No date operand recognised.
        dateOperand = operands.Left;
        offsetOperand = operands.Right;
        return false;
    }

    /// <summary>
    /// A literal-date operand is a SqlDateLiteral, possibly wrapped in a
    /// SqlDateTimeFactor.
    /// </summary>
    private static bool IsDateLiteral(SqlExpr expr)
    {
        var atom = expr.GetExpr();
        if (atom is SqlDateTimeFactor factor)
        {
            atom = factor.Primary.GetExpr();
        }

        return atom is SqlDateLiteral;
    }

    /// <summary>
    /// A calendar-date operand is a literal date, CURRENT_DATE, a rewritten
    /// calendar-date expression or a plain date cast.
    /// </summary>
    private static bool IsCalendarDateExpression(SqlExpr expr)
    {
        return IsDateLiteral(expr)
            || IsDateTimeBuiltin(expr, "CURRENT_DATE")
            || UsesRewrittenCalendarDate(expr)
            || expr is SqlCast cast && IsPlainDateCast(cast);
    }

    /// <summary>
    /// A rewritten calendar date: a cast with a date target that is not a plain
    /// date cast, or a TO_DATE call.
    /// </summary>
    private static bool UsesRewrittenCalendarDate(SqlExpr expr)
    {
        // Plain date casts are excluded here so the two predicates never both hold for the same
        // cast.
        return expr is SqlCast cast
                ? CastSpecificationUtils.IsTargetDate(cast) && !IsPlainDateCast(cast)
                : IsToDateCall(expr);
    }

    private static bool IsToDateCall(SqlExpr expr)
    {
        return expr is SqlFunctionExpr call
            && string.Equals(
                call.GetName()?.GetName(),
                "TO_DATE",
                StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A CURRENT_DATE name becomes a CURRENT_DATE() call; a rewritten calendar
    /// date is re-read from the extract's subtraction when available; any other
    /// date operand is kept as matched.
    /// </summary>
    private static SqlExpr ResolveDateExpr(SqlFunctionExpr extract, TdExtractFromDateArithmeticMatch match)
    {
        // A bare CURRENT_DATE name is turned into a call with an empty argument list so the
        // emitted DATEADD argument is a function call.
        if (match.DateExpr is SqlSingleNameExpr
            && IsDateTimeBuiltin(match.DateExpr, "CURRENT_DATE"))
        {
            return Sql.FunctionExpr(
                Sql.SingleNameExpr("CURRENT_DATE"),
                Sql.ArgumentList(new List<SqlArgumentBase>()));
        }

        // When the match's date came from a rewritten cast or TO_DATE, the current tree's
        // subtraction left operand is used instead if present; an addition yields null and the
        // matched expression is kept.
        return UsesRewrittenCalendarDate(match.DateExpr)
            ? ReadRewrittenIntervalDate(extract) ?? match.DateExpr
            : match.DateExpr;
    }

    /// <summary>
    /// Re-reads the left operand of the extract's subtraction, or null when the
    /// operand is not a subtraction.
    /// </summary>
    private static SqlExpr? ReadRewrittenIntervalDate(SqlFunctionExpr extract)
    {
        return TryGetExtractArithmetic(extract, out _, out _, out var arithmetic)
            ? arithmetic switch
            {
                SqlMinus rewrittenDate => rewrittenDate.Left?.GetExpr(),
                _ => null
            }
            : null;
    }

    private static bool IsDateTimeBuiltin(
        SqlExpr expr,
        string functionName,
        int? maxArgumentCount = null)
    {
        if (expr is SqlFunctionExpr intrinsic)
        {
            if (!string.Equals(
                    intrinsic.GetName()?.GetName(),
                    functionName,
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return !maxArgumentCount.HasValue
                || intrinsic.ArgumentList.Arguments.Count <= maxArgumentCount.Value;
        }

        // A name expression with no parentheses also counts, since CURRENT_DATE and
        // CURRENT_TIMESTAMP may appear without an argument list; the argument limit does not apply
        // then.
        return expr is SqlSingleNameExpr single
            && string.Equals(single.Name.Text, functionName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// A plain date cast: a date target with no format attribute whose operand
    /// is null, a date or timestamp literal, or an ISO date string literal.
    /// </summary>
    private static bool IsPlainDateCast(SqlCast cast)
    {
        // A FORMAT attribute may change how the operand is parsed, so such casts are not treated
        // as plain.
        if (!CastSpecificationUtils.IsTargetDate(cast) || CastSpecificationUtils.GetFormatAttribute(cast) is not null)
        {
            return false;
        }

        return CastSpecificationUtils.ObtainCastOperandExpr(cast)?.GetExpr() is { } operand
            && (ExpressionUtils.IsNullExpression(operand)
                || IsDateLiteral(operand)
                || operand is SqlTimestampLiteral
                || IsUnprefixedIsoDateLiteral(operand));
    }

    /// <summary>
    /// An ISO yyyy-MM-dd character literal without a character set.
    /// </summary>
    private static bool IsUnprefixedIsoDateLiteral(SqlExpr operand)
    {
        if (operand is not SqlLiteralExpr { Literal: { } literal } literalExpr || literal.Kind is
            not (Miberia.AnsiSql.AST.LiteralKind.String or Miberia.AnsiSql.AST.LiteralKind.NlString or Miberia.AnsiSql.AST.LiteralKind.NLiteral))
        {
            return false;
        }

        // A string with an explicit character set is excluded even when its text is an ISO date.
        return literalExpr is not TdCharacterStringLiteral { CharacterSet.HasValue: true }
            && IsIsoCalendarDateText(literalExpr.GetUnquotedLiteral());
    }

    private static bool IsIsoCalendarDateText(string text)
    {
        var trimmed = text.Trim();
        // The length check rejects forms such as 2024-1-5 that would be a different length;
        // TryParseExact also rejects invalid days like 2023-02-30.
        return trimmed.Length == IsoCalendarDateLength
            && DateTime.TryParseExact(
                trimmed,
                IsoCalendarDateFormat,
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out _);
    }

    /// <summary>
    /// Reads a non-negative whole magnitude from an unsigned single-field
    /// interval literal, e.g. '4' DAY, whose unit is one of the given units.
    /// </summary>
    private static bool TryGetWholeMagnitude(
        SqlIntervalLiteral literal,
        HashSet<string> units,
        out int magnitude)
    {
        magnitude = 0;
        if (!literal.IntervalQualifier.HasValue)
        {
            return false;
        }

        var qualifier = literal.IntervalQualifier.Value;
        // Only a single-field interval with no precision and no TO range qualifies, e.g. INTERVAL
        // '4' DAY, not INTERVAL '4' DAY(3) or DAY TO HOUR.
        if (qualifier.End.HasValue || qualifier.To.HasValue
            || !qualifier.Start.Keyword.HasValue || qualifier.Start.IntervalPrecision.HasValue
            || !units.Contains(qualifier.Start.Keyword.Value.Text))
        {
            return false;
        }

        if (literal.Sign.HasValue)
        {
            return false;
        }

        // NumberStyles.None rejects signs, decimals, separators and inner spaces, so '4' parses to
        // 4 while '-4', '4.0' and '1,000' fail; values over int.MaxValue also fail.
        return int.TryParse(
            literal.GetStringRepresentation().Trim().Trim('\''),
            NumberStyles.None,
            CultureInfo.InvariantCulture,
            out magnitude);
    }

    /// <summary>
    /// Builds the negated magnitude: 0 for magnitude zero, otherwise -n.
    /// </summary>
    private static SqlExpr BuildNegatedOffset(int magnitude)
    {
        // Zero is emitted unsigned so the output never contains -0; for magnitude 4 the offset is
        // -4.
        return magnitude == 0
            ? Sql.SignedNumericLiteral(0)
            : Sql.SignedNumericLiteral(magnitude, Sql.MinusOperator());
    }

    /// <summary>
    /// Negates an offset. A self-delimited shape (unsigned numeric, host
    /// parameter, name, parenthesised expression, function call or cast) is
    /// negated as it stands; any other shape is wrapped in parentheses first.
    /// </summary>
    private static SqlExpr NegateOffset(SqlExpr offset)
    {
        // Wrapping keeps precedence intact: negating a - b as it stands would yield -a - b,
        // whereas the parenthesised form gives -(a - b).
        return IsSelfDelimitedOffset(offset)
            ? Sql.Negate(offset)
            : Sql.Negate(Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(offset)));
    }

    private static bool IsSelfDelimitedOffset(SqlExpr offset)
    {
        return offset switch
        {
            SqlSignedNumericLiteral signed => !signed.Sign.HasValue,
            SqlHostParameterName => true,
            SqlSingleNameExpr => true,
            SqlParenthesizedExpr => true,
            SqlFunctionExpr => true,
            SqlCast => true,
            _ => false
        };
    }

    /// <summary>
    /// The operand's type as resolved by the Teradata type solver through the
    /// context's symbol resolver.
    /// </summary>
    private static SqlType? ResolveOriginalTypeValue(
        SqlExpr expr,
        T12ToSnowReplacerContext context)
    {
        return TdTypeSolver.Instance
            .GetType(
                expr,
                key => context.SymbolResolver.GetSymbol(key))?.Value;
    }
}
