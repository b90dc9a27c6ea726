/*
 * Rewrites an Oracle TO_NCHAR call as a Snowflake TO_VARCHAR call. Replace first classifies the
 * call from its untrimmed arguments and from the resolved type of the first argument. It then cuts
 * the argument list to value and format, wraps the value in TO_NUMBER when the classification asks
 * for it, and builds the TO_VARCHAR node. A call classified as Reported gets an issue decoration.
 * Every result then goes through the NLS parameter check, which receives the original node. Type
 * checks use the first argument of ctx.OriginalNode when that is a function call, so they see the
 * Oracle expression rather than the translated one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Functions;

public static class OraToNcharFunctionReplacer
{
    /// <summary>
    /// Matched case-insensitively by IsApplicable; IsCharacterValue also uses it, together with
    /// TO_VARCHAR, to treat a nested conversion call as character output.
    /// </summary>
    private const string ToNchar = "TO_NCHAR";
    /// <summary>
    /// Value plus format. Later arguments are dropped from the output, and ClassifyCall reports any
    /// call that has more than this.
    /// </summary>
    private const int MaxToVarcharArguments = 2;
    /// <summary>
    /// Precision given to TO_NUMBER only when the mask's scale is above zero.
    /// </summary>
    private const string NumberCastPrecision = "38";
    /// <summary>
    /// Accepted anywhere in a number mask as a two-letter token, in any letter case.
    /// </summary>
    private const string NumberMaskFillModeModifier = "FM";

    private enum MaskModel { Number, Datetime }
    /// <summary>
    /// Reported converts but adds an issue; SameShape keeps the arguments as built; NumberCastValue
    /// wraps the first argument in TO_NUMBER.
    /// </summary>
    private enum VarcharForm { Reported, SameShape, NumberCastValue }

    /// <summary>
    /// Scale is set only for NumberCastValue; the other forms carry 0.
    /// </summary>
    private readonly record struct CallForm(VarcharForm Form, int Scale);

    public static bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // Matches on the name alone; argument count and types are judged later, in ClassifyCall.
        return FunctionArgumentUtils.GetFunctionName(node).Equals(
            ToNchar, StringComparison.OrdinalIgnoreCase);
    }

    public static SqlFunctionExpr Replace(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        SqlEmit sql = SqlEmit.Instance;
        // Classification reads node's own argument list before any trimming, so TO_NCHAR(x, 'fmt',
        // 'nls') is reported even though the output keeps only two arguments.
        CallForm call = ClassifyCall(node, ctx);
        // Trimming and literal rewriting happen whatever the classification is, so reported calls
        // still get a two-argument TO_VARCHAR.
        SqlArgumentList argumentList = GetArgumentForVarcharFunction(
            node.ArgumentList, ctx, sql);
        if (call.Form == VarcharForm.NumberCastValue)
        {
            // Cast the value to a number with the mask's scale before
            // applying the mask unchanged.
            argumentList = WithNumberCastValue(argumentList, call.Scale, sql);
        }
        SqlFunctionExpr varcharExpr = sql.FunctionExpr(
            sql.SingleNameExpr(sql.Ident("TO_VARCHAR")),
            argumentList);
        if (call.Form == VarcharForm.Reported)
        {
            ctx.EwiManager.AddEwiDecoration(
                varcharExpr,
                ctx,
                IssueName.ObjectOraFunctionReplaced);
        }

        // varcharExpr is passed by ref, so the expression returned below may be one that this call
        // substituted.
        OraNlsParameterUtils.AddNlsParamEwiDecoration(
            node, ctx, ref varcharExpr, dateLanguageIsReproduced: false);

        return varcharExpr;
    }

    /// <summary>
    /// Returns the input list unchanged unless it has more than two arguments or its first
    /// argument, out of at least two, is a numeric literal. For example, TO_NCHAR('12.5', '99.9')
    /// becomes ('12.5' unquoted, '99.9'), and (x, 'fmt', 'nls') becomes (x, 'fmt').
    /// </summary>
    public static SqlArgumentList GetArgumentForVarcharFunction(
        SqlArgumentList argumentList,
        OraToSnowContext ctx,
        SqlEmit sql)
    {
        Sequence<SqlArgumentBase, SqlComma> arguments = argumentList.Arguments;
        if (arguments.Count == 0)
        {
            return argumentList;
        }

        // Keep only the first 2 args (firstarg and format)
        var kept = arguments.Take(MaxToVarcharArguments).ToList();

        // Fix the case where the *first* arg is a numeric literal, quoted or not.
        if (arguments.Count > 1
            && kept[0] is SqlArgument firstArg
            && firstArg.Expr is SqlLiteralExpr literalExpr
            && double.TryParse(
                UnquoteNumber(literalExpr.Literal.Text),
                System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture,
                out double _))
        {
            // A quoted number loses its quotes and surrounding spaces: "' 42 '" becomes 42 of kind
            // Number, and "'1e3'" becomes 1e3 of kind Real because it contains an e. A lone
            // numeric literal with no format is left as it was.
            string valueNumberStr = UnquoteNumber(literalExpr.Literal.Text);
            kept[0] = sql.Argument(sql.LiteralExpr(
                sql.Literal(valueNumberStr, GetNumberKind(valueNumberStr))));
            return sql.ArgumentList(kept);
        }

        if (arguments.Count > MaxToVarcharArguments)
        {
            // More than value + format, and the first argument does not need fixing.
            return sql.ArgumentList(kept);
        }

        return argumentList;
    }

    /// <summary>
    /// Classifies the forms Oracle's TO_NCHAR takes that Snowflake's
    /// TO_VARCHAR replicates: a number or datetime value with a common
    /// format mask, a character value with a common number mask, and a
    /// character or literal value with no format. Anything else is reported.
    /// </summary>
    private static CallForm ClassifyCall(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        Sequence<SqlArgumentBase, SqlComma> arguments = node.ArgumentList.Arguments;
        // An empty call, or one carrying NLS parameters, is never forwarded silently.
        if (arguments.Count == 0 || arguments.Count > MaxToVarcharArguments)
        {
            return Report();
        }

        if (arguments[0] is not SqlArgument value)
        {
            return Report();
        }

        SqlExpr originalValue = value.Expr;
        // Only type resolution uses this original expression; the literal and conversion-function
        // checks below still look at the translated value.
        if (ctx.OriginalNode is SqlFunctionExpr original
            && original.ArgumentList.Arguments.FirstOrDefault() is SqlArgument originalValueArgument)
        {
            originalValue = originalValueArgument.Expr;
        }

        // With no mask, a value that is neither character nor literal (say a number column) is
        // reported.
        if (arguments.Count == 1)
        {
            // A bare character or literal value converts as it is.
            return (IsCharacterValue(value.Expr, originalValue, ctx) || IsLiteralValue(value.Expr))
                ? Forward()
                : Report();
        }

        // A quoted number such as '12' counts as a number literal here, because UnquoteNumber
        // strips the quotes before parsing, so it needs a number mask.
        if (IsLiteralValue(value.Expr))
        {
            // A number literal needs a number mask, a datetime literal a
            // datetime one; any other literal is reported.
            if (IsNumericLiteralSpelling(value.Expr))
            {
                return ForwardWhen(
                    CommonFormatMask(arguments[1], MaskModel.Number) is not null);
            }

            // Only the unsigned literal is checked: -DATE '2000-01-01' unwraps to a negation, not
            // a date literal, so it falls through to Report.
            SqlExpr literalValue = value.Expr.GetExpr();
            if (literalValue is SqlDateLiteral or SqlTimestampLiteral)
            {
                return ForwardWhen(
                    CommonFormatMask(arguments[1], MaskModel.Datetime) is not null);
            }

            return Report();
        }

        // Example: a VARCHAR2 column with mask '999.99' gives scale 2, so the output is
        // TO_VARCHAR(TO_NUMBER(col, 38, 2), '999.99').
        if (IsCharacterValue(value.Expr, originalValue, ctx))
        {
            // A character value is cast to a number carrying the mask's
            // fractional digits before it is formatted.
            string castMask = CommonFormatMask(
                arguments[1], MaskModel.Number);
            return castMask is null
                ? Report()
                : new CallForm(VarcharForm.NumberCastValue,
                    MaskFractionalDigits(castMask));
        }

        // An unresolved type comes back null, matches neither predicate below, and ends in Report.
        SqlSymbolType valueType = ResolveType(originalValue, ctx);
        if (IsNumericType(valueType))
        {
            return (CommonFormatMask(arguments[1], MaskModel.Number) is not null)
                ? Forward()
                : Report();
        }

        if (IsDatetimeType(valueType))
        {
            return (CommonFormatMask(arguments[1], MaskModel.Datetime) is not null)
                ? Forward()
                : Report();
        }

        return Report();
    }

    private static CallForm Report() => new(VarcharForm.Reported, 0);

    private static CallForm Forward() => new(VarcharForm.SameShape, 0);

    private static CallForm ForwardWhen(bool maskIsCommon) =>
        maskIsCommon ? Forward() : Report();

    /// <summary>
    /// The character-literal contents of the format argument when they compose
    /// from the common mask elements; otherwise null.
    /// </summary>
    private static string CommonFormatMask(SqlArgumentBase format, MaskModel model)
    {
        if (format is not SqlArgument argument)
        {
            return null;
        }

        if (argument.Expr?.GetExpr() is not SqlLiteralExpr literal)
        {
            return null;
        }

        string text = literal.Literal.Text;
        // The length check keeps a lone quote character from reaching the slice with an end before
        // its start.
        if (text is null || text.Length < 2
            || !text.StartsWith('\'') || !text.EndsWith('\''))
        {
            return null;
        }

        string mask = text[1..^1];
        return IsCommonMaskSpelling(mask, model) ? mask : null;
    }

    private static bool IsCommonMaskSpelling(string mask, MaskModel model)
    {
        // An empty mask ('') is never common, for either model.
        if (mask.Length == 0)
        {
            return false;
        }

        return model == MaskModel.Number
            ? IsCommonNumberMaskSpelling(mask)
            : IsCommonDatetimeMaskSpelling(mask);
    }

    private static bool IsCommonNumberMaskSpelling(string mask)
    {
        int pos = 0;
        while (pos < mask.Length)
        {
            // Upper-casing means the character table only needs capital letters, so 'd', 'g' and
            // 's' also pass. For example, "fm9,990.00" is accepted, and "9EEEE" fails at the first
            // E.
            char c = char.ToUpperInvariant(mask[pos]);
            if (CommonNumberMaskCharacters.Contains(c))
            {
                pos++;
            }
            else if (mask.AsSpan(pos).StartsWith(
                NumberMaskFillModeModifier, StringComparison.OrdinalIgnoreCase))
            {
                // The FM fill mode modifier.
                pos += NumberMaskFillModeModifier.Length;
            }
            else
            {
                return false;
            }
        }

        return true;
    }

    // The common datetime mask elements, longest first so the
    // fractional-second elements win over their FF prefix.
    private static readonly string[] CommonDatetimeMaskElements =
    {
        "YYYY", "HH24", "HH12",
        "FF9", "FF8", "FF7", "FF6", "FF5", "FF4", "FF3", "FF2", "FF1", "FF",
        "YY", "MM", "DD", "MI", "SS", "AM", "PM",
    };

    /// <summary>
    /// Each separator is skipped one character at a time, so "YYYY-MM-DD HH24:MI:SS" and "DD/MM/YY"
    /// both pass.
    /// </summary>
    private static readonly char[] DatetimeMaskSeparators = { '-', '/', ':', '.', ' ' };

    private static readonly char[] RealNumberMarkers = { '.', 'e', 'E' };
    /// <summary>
    /// Checked against the raw mask in MaskFractionalDigits, which does not upper-case, so
    /// lowercase d is listed too.
    /// </summary>
    private static readonly char[] MaskDecimalMarkers = { '.', 'D', 'd' };
    private static readonly char[] CommonNumberMaskCharacters =
    {
        '0', '9', '.', ',', 'D', 'G', '$', 'S', ' ',
    };

    private static bool IsCommonDatetimeMaskSpelling(string mask)
    {
        int pos = 0;
        while (pos < mask.Length)
        {
            if (DatetimeMaskSeparators.Contains(mask[pos]))
            {
                pos++;
                continue;
            }

            // Takes the first element in list order that matches at pos. The comparison covers the
            // whole candidate length, so a shorter tail such as "Y" never matches "YYYY". With
            // "FF3", FF3 is found before FF.
            string element = CommonDatetimeMaskElements.FirstOrDefault(candidate =>
                string.Compare(mask, pos, candidate, 0, candidate.Length,
                    StringComparison.OrdinalIgnoreCase) == 0);
            if (element is null)
            {
                return false;
            }

            pos += element.Length;
        }

        return true;
    }

    /// <summary>
    /// Digits after the mask's last decimal point: the scale the numeric
    /// cast carries.
    /// </summary>
    private static int MaskFractionalDigits(string mask)
    {
        // Example: "99G990D00" has its last marker, D, at index 6, and two 0 digits follow, giving
        // 2. "FM999" has no marker and gives 0. With "9.99.9" only the digit after the last dot
        // counts, giving 1.
        int decimalMark = mask.LastIndexOfAny(MaskDecimalMarkers);
        return decimalMark < 0
            ? 0
            : mask.Skip(decimalMark + 1)
                .Count(character => character == '0' || character == '9');
    }

    /// <summary>
    /// Wraps the first argument in TO_NUMBER(value, 38, scale) when the scale
    /// is positive, otherwise in TO_NUMBER(value).
    /// </summary>
    private static SqlArgumentList WithNumberCastValue(
        SqlArgumentList argumentList, int scale, SqlEmit sql)
    {
        var arguments = argumentList.Arguments.ToList();
        // A list that is empty or starts with a non-plain argument is returned untouched.
        if (arguments.Count == 0 || arguments[0] is not SqlArgument value)
        {
            return argumentList;
        }

        var castArguments = new List<SqlArgumentBase>
        {
            sql.Argument(value.Expr),
        };
        // Scale 0 gives TO_NUMBER(value) with no precision, so a mask like '999' casts to an
        // integer.
        if (scale > 0)
        {
            castArguments.Add(sql.Argument(sql.LiteralExpr(
                sql.Literal(NumberCastPrecision, LiteralKind.Number))));
            castArguments.Add(sql.Argument(sql.LiteralExpr(
                sql.Literal(scale.ToString(
                    System.Globalization.CultureInfo.InvariantCulture),
                    LiteralKind.Number))));
        }

        SqlFunctionExpr castValue = sql.FunctionExpr(
            sql.SingleNameExpr(sql.Ident("TO_NUMBER")),
            sql.ArgumentList(castArguments));
        // The format and any other argument stay in place; only the value slot is replaced.
        arguments[0] = sql.Argument(castValue);
        return sql.ArgumentList(arguments);
    }

    /// <summary>The value itself, sign aside, is a literal.</summary>
    private static bool IsLiteralValue(SqlExpr value) =>
        UnsignedLiteral(value) is not null;

    private static SqlLiteralExpr UnsignedLiteral(SqlExpr value)
    {
        // Only one level of sign is unwrapped; --5 is not treated as a literal.
        return value?.GetExpr() switch
        {
            SqlLiteralExpr literal => literal,
            SqlNegate negate => negate.Expr?.GetExpr() as SqlLiteralExpr,
            SqlPositive positive => positive.Expr?.GetExpr() as SqlLiteralExpr,
            _ => null,
        };
    }

    /// <summary>Whether an unsigned literal spells a plain number.</summary>
    private static bool IsNumericLiteralSpelling(SqlExpr value)
    {
        SqlLiteralExpr literal = UnsignedLiteral(value);
        return literal is not null
            && double.TryParse(
                UnquoteNumber(literal.Literal.Text),
                System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.InvariantCulture,
                out _);
    }

    /// <summary>
    /// The value is a TO_NCHAR or TO_VARCHAR call, or its original expression
    /// resolves to a character type.
    /// </summary>
    private static bool IsCharacterValue(SqlExpr value, SqlExpr originalValue, OraToSnowContext ctx)
    {
        // The nested-call test uses the translated value, so a TO_NCHAR that has already become
        // TO_VARCHAR still counts.
        if (value?.GetExpr() is SqlFunctionExpr conversionFunction)
        {
            string conversionName = FunctionArgumentUtils.GetFunctionName(conversionFunction);
            if (conversionName.Equals(ToNchar, StringComparison.OrdinalIgnoreCase)
                || conversionName.Equals("TO_VARCHAR", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return IsCharacterType(ResolveType(originalValue, ctx));
    }

    private static SqlSymbolType ResolveType(SqlExpr value, OraToSnowContext ctx)
    {
        // A null value resolves to null, which every type predicate below maps to false.
        if (value is null)
        {
            return null;
        }

        return OraTypeSolver.Instance.GetType(
            value,
            key => ctx.SymbolResolver.GetSymbol(key));
    }

    /// <summary>
    /// Json counts as character here, so a JSON value with a number mask takes the TO_NUMBER cast
    /// path.
    /// </summary>
    private static bool IsCharacterType(SqlSymbolType type) => type?.Value switch
    {
        SqlType.String
            or SqlType.NCharVarying
            or SqlType.NChar
            or SqlType.Clob
            or SqlType.NClob
            or SqlType.Char
            or SqlType.Character
            or SqlType.CharVarying
            or SqlType.NVarchar
            or SqlType.NVarChar2
            or SqlType.Varchar
            or SqlType.Varchar2
            or SqlType.Json
            => true,
        _ => false,
    };

    private static bool IsNumericType(SqlSymbolType type) => type?.Value switch
    {
        SqlType.Number
            or SqlType.Numeric
            or SqlType.Int
            or SqlType.Int8
            or SqlType.Integer
            or SqlType.Float
            or SqlType.Double
            or (SqlType)Miberia.Ora.Sql.Ast.OraType.BinaryFloat
            or (SqlType)Miberia.Ora.Sql.Ast.OraType.BinaryDouble
            or SqlType.AproxNumeric
            or SqlType.Decimal
            or SqlType.Dec
            or SqlType.Real
            or SqlType.Smallint
            or SqlType.Bigint
            => true,
        _ => false,
    };

    /// <summary>
    /// Interval is grouped with datetimes, so it is forwarded only with a common datetime mask.
    /// </summary>
    private static bool IsDatetimeType(SqlSymbolType type) => type?.Value switch
    {
        SqlType.Date
            or SqlType.Datetime
            or SqlType.Time
            or SqlType.Timestamp
            or SqlType.Timestamp_LTZ
            or SqlType.Timestamptz
            or SqlType.Interval
            => true,
        _ => false,
    };

    private static string UnquoteNumber(string literalText)
    {
        // All leading and trailing quotes go first, then whitespace: "'  3.5 '" becomes 3.5.
        return literalText.Trim('\'').Trim();
    }

    private static LiteralKind GetNumberKind(string number)
    {
        // Any dot or exponent letter makes the literal Real: "2.0" is Real and "20" is Number.
        return number.IndexOfAny(RealNumberMarkers) >= 0
            ? LiteralKind.Real
            : LiteralKind.Number;
    }
}
