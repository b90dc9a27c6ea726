/*
 * Recognizes one interval shape, INTERVAL MINUTE(4) TO SECOND(0), in the SQL syntax tree, together
 * with the expressions built around it: timestamp differences cast to that interval, sums and
 * differences of such terms, text casts, EXTRACT of MINUTE or SECOND, timestamp plus or minus a
 * name, and MINUTE TO SECOND literals turned into whole seconds. The public predicates only
 * inspect nodes and return what they matched through out parameters. TryReadAssignment is the one
 * method that records work: it appends each matched node and its rewrite kind to a list the caller
 * owns. The only shared state is the compiled literal regex, which is read-only.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Utilities;

public static class TdSecondsIntervalShape
{
    /// <summary>
    /// Equals 9999 * 60 + 59, the largest count of seconds with four minute digits, as in
    /// LeadingPrecision, and seconds below SecondsPerMinute.
    /// </summary>
    public const int MaximumSeconds = 599_999;
    public const int TextLength = 8;
    public const int SecondsPerMinute = 60;

    private const int LeadingPrecision = 4;
    private const int FractionalPrecision = 0;
    private const int DefaultLiteralLeadingPrecision = 2;
    private const int DefaultTimestampPrecision = 6;

    private const string MinuteField = "MINUTE";
    private const string SecondField = "SECOND";
    /// <summary>
    /// Allows any number of minute digits and exactly two second digits, with surrounding
    /// whitespace; TryReadLiteralSeconds limits the minute digit count afterwards.
    /// </summary>
    private static readonly Regex MinuteToSecondLiteral = new Regex(
        @"^\s*(?<minutes>\d+):(?<seconds>\d{2})\s*$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Both precisions must be written out: ReadPrecision gives null when one is missing, and null
    /// never equals 4 or 0, so a plain MINUTE TO SECOND is rejected.
    /// </summary>
    public static bool IsSelectedQualifier(SqlIntervalQualifier qualifier)
    {
        return qualifier != null
            && qualifier.To.HasValue
            && qualifier.End.HasValue
            && IsField(qualifier.Start, DatetimeKeyword.Minute)
            && ReadPrecision(qualifier.Start) == LeadingPrecision
            && IsField(qualifier.End.Value, DatetimeKeyword.Second)
            && ReadPrecision(qualifier.End.Value) == FractionalPrecision;
    }

    public static bool IsSelectedIntervalType(SqlDataType type)
    {
        return type is SqlIntervalType interval
            && interval.IntervalQualifier.HasValue
            && IsSelectedQualifier(interval.IntervalQualifier.Value);
    }

    /// <summary>
    /// Accepts only TIMESTAMP with no time zone clause. precision stays 6 when no precision is
    /// written, and also when false is returned, so callers should read it only after true.
    /// </summary>
    public static bool IsTimestampType(SqlDataType type, out int precision)
    {
        precision = DefaultTimestampPrecision;
        if (type is not SqlDateTimeType dateTimeType
            || dateTimeType.DateTime is not SqlTimestamp timestamp
            || timestamp.WithWithoutTimeZone.HasValue)
        {
            return false;
        }

        if (!timestamp.TimePrecision.HasValue)
        {
            return true;
        }

        var value = ReadPrecision(timestamp.TimePrecision.Value);
        if (value.HasValue)
        {
            precision = value.Value;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Accepts two shapes: (end - start) with the selected qualifier on the parenthesized pair, or
    /// end - start where start carries the qualifier. For (t2 - t1) MINUTE(4) TO SECOND(0), start
    /// is t1 and end is t2. Operand types are not checked here.
    /// </summary>
    public static bool TryReadDifference(SqlExpr expr, [NotNullWhen(true)] out SqlSingleNameExpr start,
        [NotNullWhen(true)] out SqlSingleNameExpr end)
    {
        start = null;
        end = null;

        if (expr is SqlValueExpressionInterval literal
            && literal.ValueExpressionPrimary is SqlParenthesizedExpr parenthesized
            && parenthesized.Expr is { Count: 1 })
        {
            if (IsSelectedQualifier(literal.IntervalQualifier)
                && parenthesized.Expr[0] is SqlMinus expression
                && expression.Left is SqlSingleNameExpr leftEnd
                && expression.Right is SqlSingleNameExpr rightStart)
            {
                start = rightStart;
                end = leftEnd;
                return true;
            }

            // An interval over a single parenthesized expression that fails these checks is
            // rejected at once; it could not match the second shape anyway, because that shape
            // needs a minus at the top.
            return false;
        }

        if (expr is SqlMinus operation
            && operation.Left is SqlSingleNameExpr left
            && operation.Right is SqlValueExpressionInterval right
            && right.ValueExpressionPrimary is SqlSingleNameExpr rightName)
        {
            if (!IsSelectedQualifier(right.IntervalQualifier))
            {
                return false;
            }

            start = rightName;
            end = left;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works recursively. Any bare name counts, as do differences, single-item parentheses and plus
    /// or minus whose two sides both qualify. For example, (a - b) MINUTE(4) TO SECOND(0) + c is
    /// true, and a * b is false.
    /// </summary>
    public static bool IsSecondsExpression(SqlExpr expr)
    {
        if (TryReadDifference(expr, out _, out _)
            || expr is SqlSingleNameExpr)
        {
            return true;
        }

        return expr switch
        {
            SqlParenthesizedExpr { Expr: { Count: 1 } } parenthesized => IsSecondsExpression(parenthesized.Expr[0]),
            SqlPlus or SqlMinus => expr is SqlCalculationOperation operation
                                   && IsSecondsExpression(operation.Left)
                                   && IsSecondsExpression(operation.Right),
            _ => false
        };
    }

    /// <summary>
    /// Accepts a single term, or one plus or minus of two terms. Each term is either a self
    /// reference, counted in selfReferences, or a difference of two timestamp operands, which is
    /// recorded as Difference. Entries are appended as terms match, so a false result may still
    /// leave a Difference entry from the left term in rewrites.
    /// </summary>
    public static bool TryReadAssignment(SqlExpr rhs, Func<SqlSingleNameExpr, bool> isSelf,
        Func<SqlSingleNameExpr, bool> isTimestampOperand,
        List<(ICompound Node, SecondsIntervalRewriteKind Kind)> rewrites, out int selfReferences)
    {
        selfReferences = 0;
        var expression = Unwrap(rhs);
        if (TryReadTerm(expression, isSelf, isTimestampOperand, rewrites, ref selfReferences))
        {
            return true;
        }

        // Only one level is handled. In a + b + c the left side is itself an operation, which
        // TryReadTerm rejects.
        var isCalculation = expression is SqlPlus or SqlMinus;
        if (isCalculation)
        {
            var operation = (SqlBinaryOperation)expression;
            if (TryReadTerm(Unwrap(operation.Left), isSelf, isTimestampOperand, rewrites, ref selfReferences)
                && TryReadTerm(Unwrap(operation.Right), isSelf, isTimestampOperand, rewrites, ref selfReferences))
            {
                // The Arithmetic entry is added after both terms' entries, so inner nodes come
                // before the operation that contains them.
                rewrites.Add((operation, SecondsIntervalRewriteKind.Arithmetic));
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Splits the right-hand side into the same terms that TryReadAssignment inspects.
    /// </summary>
    public static IEnumerable<SqlExpr> ReadTerms(SqlExpr rhs)
    {
        var expression = Unwrap(rhs);
        // The difference check must come first. The second difference shape is itself a minus, and
        // without this check it would be split into its name and interval operands.
        if (TryReadDifference(expression, out _, out _))
        {
            yield return expression;
            yield break;
        }

        if (expression is (SqlPlus or SqlMinus) and SqlCalculationOperation operation)
        {
            yield return Unwrap(operation.Left);
            yield return Unwrap(operation.Right);
            yield break;
        }

        yield return expression;
    }

    /// <summary>
    /// Matches a cast of a bare name to CHAR(8), CHARACTER(8) or VARCHAR(n) with n of at least 8.
    /// The type must have no scale, no length unit and, on the T12 target type, no column
    /// attributes.
    /// </summary>
    public static bool TryReadTextCast(SqlCastSpecification cast,
        [NotNullWhen(true)] out SqlSingleNameExpr operand)
    {
        operand = null;
        if (cast.CastOperand.Operand.Value1 is not SqlSingleNameExpr name)
        {
            return false;
        }

        if (cast.Target is Miberia.T12Data.Sql.Ast.TdCastTargetType { ColumnAttributes.Count: > 0 }
            || cast.Target is not SqlCastTargetType { TypeTarget: SqlSimpleDataType type }
            || !type.DataTypeSize.HasValue)
        {
            return false;
        }

        var size = type.DataTypeSize.Value;
        if (size.Scale.HasValue
            || size.LengthUnit.HasValue
            || !ReadPrecision(size).HasValue)
        {
            return false;
        }

        var length = ReadPrecision(size).Value;
        // For example, VARCHAR(10) is valid but CHAR(10) is not, because CHAR needs exactly
        // TextLength.
        var valid = type.Value switch
        {
            SqlType.Char or SqlType.Character => length == TextLength,
            SqlType.Varchar => length >= TextLength,
            _ => false
        };

        // operand is set even when valid is false, so callers must check the return value before
        // using it.
        operand = name;
        return valid;
    }

    /// <summary>
    /// Matches EXTRACT(MINUTE FROM x) or EXTRACT(SECOND FROM x): one composite argument with no
    /// pre-arguments and a single FROM post-argument naming x. The function name and the field name
    /// are compared without regard to case.
    /// </summary>
    public static bool TryReadExtract(SqlFunctionExpr function, [NotNullWhen(true)] out SqlSingleNameExpr operand,
        out SecondsIntervalRewriteKind kind)
    {
        operand = null;
        kind = SecondsIntervalRewriteKind.None;
        if (!FunctionArgumentUtils.CompareFunctionName(function, "EXTRACT", StringComparison.OrdinalIgnoreCase)
            || function.ArgumentList.Arguments.Count != 1
            || FunctionArgumentUtils.GetArgumentAt<SqlCompositeArgument>(function, 0) is not
            {
                PreArguments.Count: 0,
                PostArguments.Count: 1
            } argument
            || FunctionArgumentUtils.GetPostArgumentAt<SqlFromExprPostArgument>(argument.PostArguments, 0) is not
            {
                Expr: SqlSingleNameExpr from
            }
            || FunctionArgumentUtils.GetExpression<SqlSingleNameExpr>(argument) is not { } fieldName)
        {
            return false;
        }

        var field = fieldName.GetName(NameFormat.CaseInsensitive);
        if (field.Equals(MinuteField, StringComparison.OrdinalIgnoreCase))
        {
            kind = SecondsIntervalRewriteKind.ExtractMinute;
        }
        else if (field.Equals(SecondField, StringComparison.OrdinalIgnoreCase))
        {
            kind = SecondsIntervalRewriteKind.ExtractSecond;
        }
        else
        {
            return false;
        }

        operand = from;
        return true;
    }

    /// <summary>
    /// Checks only the shape, name plus or minus name, without checking types. The left name is
    /// returned as the timestamp and the right name as the interval, so callers must verify that
    /// they really are those types.
    /// </summary>
    public static bool TryReadTimestampShift(SqlCalculationOperation operation,
        [NotNullWhen(true)] out SqlSingleNameExpr timestamp, [NotNullWhen(true)] out SqlSingleNameExpr interval,
        out SecondsIntervalRewriteKind kind)
    {
        timestamp = null;
        interval = null;
        kind = operation switch
        {
            SqlPlus => SecondsIntervalRewriteKind.TimestampPlus,
            SqlMinus => SecondsIntervalRewriteKind.TimestampMinus,
            _ => SecondsIntervalRewriteKind.None
        };

        if (kind == SecondsIntervalRewriteKind.None
            || operation.Left is not SqlSingleNameExpr left
            || operation.Right is not SqlSingleNameExpr right)
        {
            return false;
        }

        timestamp = left;
        interval = right;
        return true;
    }

    /// <summary>
    /// Accepts any MINUTE TO SECOND qualifier. The leading precision defaults to 2, and the
    /// fractional part of SECOND is not examined. For example, '12:34' gives 12 * 60 + 34 = 754,
    /// and -754 with a minus sign. '123:00' fails under the default precision because 3 digits
    /// exceed 2.
    /// </summary>
    public static bool TryReadLiteralSeconds(SqlIntervalLiteral literal, out int seconds)
    {
        seconds = 0;
        if (!literal.IntervalQualifier.HasValue
            || literal.IntervalQualifier.Value is not { To.HasValue: true, End.HasValue: true } qualifier
            || !IsField(qualifier.Start, DatetimeKeyword.Minute)
            || !IsField(qualifier.End.Value, DatetimeKeyword.Second))
        {
            return false;
        }

        var leadingPrecision = DefaultLiteralLeadingPrecision;
        if (qualifier.Start.IntervalPrecision.HasValue)
        {
            // A leading precision that is written but unreadable rejects the literal instead of
            // falling back to the default.
            if (ReadPrecision(qualifier.Start) is not { } precision)
            {
                return false;
            }

            leadingPrecision = precision;
        }

        var match = MinuteToSecondLiteral.Match(literal.Literal.Text.Trim('\''));
        if (!match.Success
            || match.Groups["minutes"].Value.Length > Math.Min(leadingPrecision, LeadingPrecision)
            || !int.TryParse(match.Groups["minutes"].Value, NumberStyles.None, CultureInfo.InvariantCulture,
                out var minutes)
            || !int.TryParse(match.Groups["seconds"].Value, NumberStyles.None, CultureInfo.InvariantCulture,
                out var fraction)
            || fraction >= SecondsPerMinute)
        {
            return false;
        }

        seconds = minutes * SecondsPerMinute + fraction;
        if (literal.Sign.HasValue && literal.Sign.Value is SqlMinusOperator)
        {
            seconds = -seconds;
        }

        return true;
    }

    /// <summary>
    /// Strips any depth of single-item parentheses. Any other expression, including a parenthesized
    /// list of several items, is returned unchanged.
    /// </summary>
    public static SqlExpr Unwrap(SqlExpr expr)
    {
        while (expr is SqlParenthesizedExpr { Expr: { Count: 1 } } parenthesized)
        {
            expr = parenthesized.Expr[0];
        }

        return expr;
    }

    private static bool TryReadTerm(SqlExpr term, Func<SqlSingleNameExpr, bool> isSelf,
        Func<SqlSingleNameExpr, bool> isTimestampOperand,
        List<(ICompound Node, SecondsIntervalRewriteKind Kind)> rewrites, ref int selfReferences)
    {
        // Self references are tested first, so a matching name is only counted and never recorded
        // as a rewrite.
        if (term is SqlSingleNameExpr name && isSelf(name))
        {
            selfReferences++;
            return true;
        }

        if (TryReadDifference(term, out var start, out var end) && isTimestampOperand(start)
                                                                && isTimestampOperand(end))
        {
            rewrites.Add((term, SecondsIntervalRewriteKind.Difference));
            return true;
        }

        return false;
    }

    private static bool IsField(SqlSingleDateTimeField field, DatetimeKeyword keyword)
    {
        // A field with no keyword never matches. Otherwise its keyword kind is cast to
        // DatetimeKeyword and compared.
        return field.Keyword.HasValue && (DatetimeKeyword)field.Keyword.Value.Kind == keyword;
    }

    private static int? ReadPrecision(SqlSingleDateTimeField field)
    {
        return field.IntervalPrecision.HasValue
            ? ReadPrecision(field.IntervalPrecision.Value)
            : null;
    }

    /// <summary>
    /// Only literal precisions are read. With NumberStyles.None, text with a sign, spaces or
    /// separators fails to parse and gives null.
    /// </summary>
    private static int? ReadPrecision(SqlDataTypeSize size)
    {
        return size.Precision.HasValue
               && size.Precision.Value is SqlLiteralPrecision precision
               && int.TryParse(precision.GetPrecisionValue(), NumberStyles.None, CultureInfo.InvariantCulture,
                   out var value)
            ? value
            : null;
    }
}
