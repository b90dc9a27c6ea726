/*
 * Turns T-SQL CONVERT(character type, date value, style) calls into Snowflake TO_VARCHAR(value,
 * format) calls, and builds current-date and current-time expressions with optional casts.
 * IsApplicable decides whether a CONVERT call qualifies. One of the TryGet…Style methods then
 * pulls a style string from the third argument. Replace turns that style into a format literal,
 * wrapping the call in LEFT when the target type has a size. Style extraction accepts bare numeric
 * literals or integer constant expressions folded at conversion time, often checked against the
 * keys of TSqlGetDateFormat.Formats.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlConvertGetDateUtility
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly TSqlEmit TSql = TSqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    /// <summary>
    /// The four character types accepted as CONVERT's target by IsVarchar; any other first argument
    /// makes IsApplicable return false.
    /// </summary>
    private static readonly HashSet<SqlType> StringTypes = new()
    {
        SqlType.Char,
        SqlType.NChar,
        SqlType.NVarchar,
        SqlType.Varchar
    };

    /// <summary>
    /// Only the three-argument form (target type, value, style) is handled, so the style argument
    /// always sits at index FunctionArgCount - 1 = 2.
    /// </summary>
    private const int FunctionArgCount = 3;
    private const string DatetimeoffsetStyle121Format = "yyyy-mm-dd hh:mi:ss.ff7 tzh:tzm";
    private const string Style121 = "121";

    /// <summary>
    /// The call must have exactly three arguments and a character-type first argument. It is then
    /// accepted either when the solver resolves the value's type to a date/time type, or when the
    /// value is an explicit cast of a CURRENT_TIMESTAMP call (case-insensitive) to a timestamp date
    /// type.
    /// </summary>
    public static bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;
        if (arguments.Count != FunctionArgCount || !IsVarchar(arguments[0]))
        {
            return false;
        }
        
        // An unresolved symbol yields a null type, which IsValidDateTimeType rejects, so control
        // falls through to the cast check.
        if (IsValidDateTimeType(GetSymbolType(arguments[1], ctx)?.Value))
        {
            return true;
        }

        // Check for the special case of CAST(CURRENT_TIMESTAMP AS DATETIME2(7))
        var isValidTimestampExpr = ValidTimestampExpr(arguments[1], out var outCast, out var outNameExpr)
            && outNameExpr!.Name.GetText().Equals("CURRENT_TIMESTAMP", StringComparison.InvariantCultureIgnoreCase)
            && outCast!.DataType is SqlDateTimeType { DateTime: SqlTimestamp or SqlTimestampTime };

        return isValidTimestampExpr;
    }

    /// <summary>
    /// Asks TSqlTypeSolver for the argument's type, resolving symbol keys through the context's
    /// symbol resolver; the result may be null.
    /// </summary>
    private static SqlSymbolType? GetSymbolType(SqlArgumentBase argument, TSqlToSnowContext ctx)
    {
        return TSqlTypeSolver.Instance.GetType(
            argument,
            (ISymbolKey key) => ctx.SymbolResolver.GetSymbol(key));
    }

    /// <summary>
    /// True only when the trimmed style equals "121" and the source value either carries an
    /// interval time-zone specifier or resolves to Timestamp_LTZ; a source with fewer than two
    /// arguments gives false.
    /// </summary>
    private static bool IsDatetimeoffsetStyle121(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        string style)
    {
        if (!style.Trim().Equals(Style121, StringComparison.Ordinal))
        {
            return false;
        }

        // When the source expression has been rewritten (for example GETDATE() to SYSDATE()),
        // classify the preserved original source expression instead of the replacement node.
        var source = (ctx.OriginalNode as SqlFunctionExpr) ?? node;
        if (source.ArgumentList.Arguments.Count < 2)
        {
            return false;
        }

        var sourceArgument = source.ArgumentList.Arguments[1];
        // The time-zone form is recognised from the syntax tree alone, without asking the type
        // solver.
        if (sourceArgument is SqlArgument
            {
                Expr: SqlDateTimeFactor
                {
                    TimeZone:
                    {
                        Specifier: SqlIntervalTimeZoneSpecifier
                    }
                }
            })
        {
            return true;
        }

        var sourceSymbolType = GetSymbolType(sourceArgument, ctx)?.Value;
        return sourceSymbolType == SqlType.Timestamp_LTZ;
    }

    private static bool IsValidDateTimeType(SqlType? type)
    {
        return type is SqlType.Datetime or SqlType.DateTime2 or SqlType.SmallDateTime or SqlType.Date or SqlType.Time or SqlType.Timestamp_LTZ;
    }

    /// <summary>
    /// Parse the CONVERT(...) function, returning a TO_VARCHAR(...) snowflake function
    /// </summary>
    public static SqlFunctionExpr Replace(SqlFunctionExpr node, TSqlToSnowContext ctx, string style)
    {
        // The format for the style is looked up first, then replaced by the offset format when the
        // value qualifies for the special style-121 case.
        var sql = Sql;
        var format = TSqlGetDateFormat.GetFormat(style);
        if (IsDatetimeoffsetStyle121(node, ctx, style))
        {
            format = DatetimeoffsetStyle121Format;
        }

        var literal = sql.LiteralExpr(sql.Literal(format));

        // The value argument at index 1 becomes TO_VARCHAR's first argument; the style argument is
        // dropped because the format literal now carries its meaning.
        var newNodes = new List<SqlArgumentBase>
        {
            node.ArgumentList.Arguments[1],
            sql.Argument(literal)
        };

        var fExpr = sql.FunctionExpr(sql.SingleNameExpr("TO_VARCHAR"), sql.ArgumentList(newNodes));

        // Only a sized simple type such as VARCHAR(10) adds truncation, giving
        // LEFT(TO_VARCHAR(value, format), 10); an unsized type returns fExpr unchanged.
        if (node.ArgumentList.Arguments.First is TSqlDataTypeArgument
            {
                DataType: SqlSimpleDataType
                {
                    DataTypeSize.HasValue: true
                } simpleDataType
            })
        {
            return CreateLeftFunction(fExpr, simpleDataType);
        }

        return fExpr;
    }

    /// <summary>
    /// Maps a T-SQL type name (case-insensitive) to a current-date/time function and a cast type,
    /// sized by the precision when one is given. For example, ("datetime2", 3) gives
    /// CURRENT_TIMESTAMP cast to TimestampNTZ with precision 3. A null or unknown name falls back
    /// to CURRENT_TIMESTAMP cast to Timestamp. With emitCast false, the bare call is returned.
    /// </summary>
    public static SqlExpr TransformGetDate(string? type, int? precision = null, bool emitCast = true)
    {
        var size = precision != null ? Sql.DataTypeSize(Sql.LiteralPrecision(precision.Value)) : null;
        // The (SqlDateTime?) cast on the TIME arm gives every arm a common nullable type, so the
        // DATE arm's null target fits.
        var (function, targetType) = type?.ToUpper() switch
        {
            "DATE" => ("CURRENT_DATE", null),
            "TIME" => ("CURRENT_TIME", (SqlDateTime?)Sql.Time(size)),
            "DATETIME" => ("CURRENT_TIMESTAMP", Sql.TimestampNTZ(size)),
            "DATETIME2" => ("CURRENT_TIMESTAMP", Sql.TimestampNTZ(size)),
            "SMALLDATETIME" => ("CURRENT_TIMESTAMP", Sql.TimestampNTZ(size)),
            "DATETIMEOFFSET" => ("CURRENT_TIMESTAMP", Sf.TimestampTZ(size)),
            _ => ("CURRENT_TIMESTAMP", Sql.Timestamp(size))
        };
        var result = Sql.FunctionExpr(TSql.SingleNameExpr(function));
        if (!emitCast) return result;

        return AddDateTimeCast(result, targetType);
    }

    public static SqlExpr ToSysdateFunction()
    {
        return Sql.FunctionExpr(TSql.SingleNameExpr("SYSDATE"));
    }

    public static SqlExpr ToSysdateFunction(int precision)
    {
        var size = Sql.DataTypeSize(Sql.LiteralPrecision(precision));
        // SYSDATE is cast to the NTZ timestamp type with the requested precision, for example
        // SYSDATE cast to TimestampNTZ(3).
        return AddDateTimeCast(ToSysdateFunction(), Sql.TimestampNTZ(size));
    }

    public static SqlSignedNumericLiteral? GetNumericValue(SqlArgumentBase arg)
    {
        // Strips at most one layer of parentheses, so (120) gives the literal but ((120)) gives
        // null; a signed literal is still returned.
        return UnwrapStyleArgument(arg, stripAllParentheses: false) as SqlSignedNumericLiteral;
    }

    /// <summary>
    /// Extracts an unsigned literal numeric value from the given expression.
    /// </summary>
    /// <returns>The unsigned literal numeric. <c>null</c> if the argument is not a literal.</returns>
    /// <param name="arg">Argument.</param>
    public static SqlSignedNumericLiteral? GetDateTimeLiteralStyle(SqlArgumentBase arg)
    {
        // Unlike GetLiteralStyle, this strips every layer of parentheses: ((120)) yields 120,
        // while a literal with a sign yields null.
        return AsUnsignedLiteral(UnwrapStyleArgument(arg, stripAllParentheses: true));
    }

    /// <summary>
    /// Extracts an unsigned literal numeric value from the given expression.
    /// </summary>
    /// <returns>The unsigned literal numeric. <c>null</c> if the argument is not a literal.</returns>
    /// <param name="arg">Argument.</param>
    public static SqlSignedNumericLiteral? GetLiteralStyle(SqlArgumentBase arg)
    {
        // Strips only one parenthesis layer before rejecting signed literals, so ((120)) yields
        // null here.
        return AsUnsignedLiteral(GetNumericValue(arg));
    }

    public static bool TryGetDateStyle(SqlArgumentBase arg, out string style)
    {
        style = string.Empty;

        // A numeric literal is taken as is, without checking the format table.
        var literal = GetNumericValue(arg);
        if (literal != null)
        {
            style = literal.Literal.Text;
            return true;
        }

        // A non-literal constant is folded first and kept only if it is a known style; for
        // example, (100 + 20) folds to "120" and succeeds only if Formats has that key.
        return TryFoldStyle(arg, out var candidate) && TryResolveMappedStyle(candidate, out style);
    }

    public static bool TryGetTypedSourceStyle(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        out string style)
    {
        var styleArg = node.ArgumentList.Arguments[FunctionArgCount - 1];
        // On the literal path, an unmapped style fails. The offset style-121 case also fails
        // unless the CONVERT target has a size.
        var literal = GetDateTimeLiteralStyle(styleArg);
        if (literal == null)
        {
            // A non-literal style goes through folding, where the offset style-121 case is
            // rejected even for sized targets.
            return TryGetFoldedTextStyle(node, ctx, styleArg, out style);
        }

        if (!TryResolveMappedStyle(literal.Literal.Text, out style) ||
            (IsDatetimeoffsetStyle121(node, ctx, style) && !HasSizedTarget(node)))
        {
            style = string.Empty;
            return false;
        }

        return true;
    }

    public static bool TryGetUnresolvedSourceStyle(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        out string style)
    {
        var styleArg = node.ArgumentList.Arguments[FunctionArgCount - 1];
        // Any unsigned literal (one parenthesis layer) is accepted without checking the format
        // table; otherwise the folded, table-checked path applies.
        var literal = GetLiteralStyle(styleArg);
        if (literal != null)
        {
            style = literal.Literal.Text;
            return true;
        }

        return TryGetFoldedTextStyle(node, ctx, styleArg, out style);
    }

    public static bool TryGetUnsignedStyle(SqlArgumentBase arg, out string style)
    {
        style = string.Empty;

        // An unsigned literal, or failing that any non-negative folded constant, is accepted with
        // no format-table check.
        if (GetNumericValue(arg) is { Sign.HasValue: false } literal)
        {
            style = literal.Literal.Text;
            return true;
        }

        return TryFoldStyle(arg, out style);
    }

    private static bool HasSizedTarget(SqlFunctionExpr node)
    {
        return node.ArgumentList.Arguments.First is TSqlDataTypeArgument
        {
            DataType: SqlSimpleDataType { DataTypeSize.HasValue: true }
        };
    }

    private static bool TryResolveMappedStyle(string candidate, out string style)
    {
        // Succeeds only when the candidate text is a key of TSqlGetDateFormat.Formats, and leaves
        // style empty otherwise.
        if (!TSqlGetDateFormat.Formats.ContainsKey(candidate))
        {
            style = string.Empty;
            return false;
        }

        style = candidate;
        return true;
    }

    private static bool TryGetFoldedTextStyle(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        SqlArgumentBase styleArg,
        out string style)
    {
        style = string.Empty;
        // All three checks must pass, and style is cleared on any failure, because
        // TryResolveMappedStyle may already have set it.
        if (!TryFoldStyle(styleArg, out var candidate) ||
            !TryResolveMappedStyle(candidate, out style) ||
            IsDatetimeoffsetStyle121(node, ctx, style))
        {
            style = string.Empty;
            return false;
        }

        return true;
    }

    internal static bool IsLiteralStyle(SqlArgumentBase arg)
    {
        return UnwrapStyleArgument(arg, stripAllParentheses: true) is SqlSignedNumericLiteral;
    }

    private static bool TryFoldStyle(SqlArgumentBase arg, out string style)
    {
        style = string.Empty;
        // Plain literals at any parenthesis depth are refused so that callers handle them on their
        // literal paths; negative results also fail, so 3 - 5 folds to -2 and returns false, while
        // -(-5) gives "5".
        if (IsLiteralStyle(arg) || arg is not SqlArgument
            {
                Expr: { } expr
            } || !TryFoldIntegerConstant(expr, out var value) || value < 0)
        {
            return false;
        }

        style = value.ToString(CultureInfo.InvariantCulture);
        return true;
    }

    /// <summary>
    /// Recursively evaluates unary plus and minus, +, - and * over integer literals, following
    /// parentheses only when they hold exactly one element. Every intermediate result must stay
    /// within int range.
    /// </summary>
    private static bool TryFoldIntegerConstant(SqlExpr expr, out long value)
    {
        value = 0;
        switch (expr)
        {
            case SqlParenthesizedExpr
            {
                Expr: { Count: 1 } sequence
            }:
                return TryFoldIntegerConstant(sequence.First, out value);
            case SqlSignedNumericLiteral literal:
            {
                // NumberStyles.None rejects decimal points, exponents, whitespace and signs inside
                // the text, so a literal like 1.5 cannot be folded.
                if (!int.TryParse(
                        literal.Literal.Text,
                        NumberStyles.None,
                        CultureInfo.InvariantCulture,
                        out var parsed))
                {
                    return false;
                }

                value = parsed;
                // The sign is stored apart from the literal text, so it is applied after parsing.
                if (literal.Sign is
                    {
                        HasValue: true,
                        Value: SqlMinusOperator
                    })
                {
                    value = -value;
                }

                return true;
            }
            case SqlNegate negate:
            {
                if (!TryFoldIntegerConstant(negate.Expr, out var operand))
                {
                    return false;
                }

                value = -operand;
                // Negating int.MinValue, for example from 0 - 2147483647 - 1, leaves int range and
                // is rejected here.
                return IsInt(value);
            }
            case SqlPositive positive:
                return TryFoldIntegerConstant(positive.Expr, out value);
            case SqlBinaryOperation
            {
                Left: var left,
                Right: var right
            } operation
                when operation is SqlPlus or SqlMinus or SqlMult:
            {
                if (!TryFoldIntegerConstant(left, out var leftValue) ||
                    !TryFoldIntegerConstant(right, out var rightValue))
                {
                    return false;
                }

                // Both operands are within int range, so even their product fits in a long and
                // IsInt can check the result reliably.
                value = operation switch
                {
                    SqlPlus => leftValue + rightValue,
                    SqlMinus => leftValue - rightValue,
                    _ => leftValue * rightValue
                };
                return IsInt(value);
            }
            default:
                return false;
        }
    }

    private static bool IsInt(long value)
    {
        return value is >= int.MinValue and <= int.MaxValue;
    }

    private static bool ValidTimestampExpr(SqlArgumentBase node,
        out SqlExplicitCast? outCast,
        out TSqlSingleNameExpr? nameExpr)
    {
        outCast = null;
        nameExpr = null;
        // Only the shape is matched here: an explicit cast of a function call with a single-part
        // name; the name and the cast type are checked by IsApplicable.
        if (node is SqlArgument
            {
                Expr: SqlExplicitCast
                {
                    Expr: SqlFunctionExpr
                    {
                        Name: TSqlSingleNameExpr name
                    }
                } cast
            })
        {
            outCast = cast;
            nameExpr = name;
            return true;
        }

        return false;
    }

    internal static bool IsVarchar(SqlArgumentBase arg)
    {
        // Only a data-type argument can match; an expression argument returns false.
        if (arg is TSqlDataTypeArgument { DataType: SqlSimpleDataType { Value: var value } })
        {
            return StringTypes.Contains(value);
        }

        return false;
    }

    private static SqlExpr? UnwrapStyleArgument(SqlArgumentBase arg, bool stripAllParentheses)
    {
        // A non-SqlArgument, or one with a null Expr, yields null, so every caller sees "not a
        // literal".
        if (arg is not SqlArgument { Expr: { } expr })
        {
            return null;
        }

        // Only the first element of a parenthesized sequence is followed here, whereas
        // TryFoldIntegerConstant requires a single element.
        while (expr is SqlParenthesizedExpr { Expr.First: var inner })
        {
            expr = inner;
            if (!stripAllParentheses)
            {
                break;
            }
        }

        return expr;
    }

    private static SqlSignedNumericLiteral? AsUnsignedLiteral(SqlExpr? expr)
    {
        // A literal carrying a sign, such as -120, is not treated as a style.
        return expr is SqlSignedNumericLiteral { Sign.HasValue: false } literal
            ? literal
            : null;
    }

    /// <summary>
    /// Add a datetime cast to the given date type
    /// </summary>
    /// <param name="expression">The function expression.</param>
    /// <param name="castType">The date type to cast.</param>
    private static SqlExpr AddDateTimeCast(SqlExpr expression, SqlDateTime? castType)
    {
        // A null cast type, as for DATE in TransformGetDate, leaves the expression uncast.
        if (castType == null)
        {
            return expression;
        }

        return Sql.ExplicitCast(expression, Sql.DateTimeType(castType));
    }

    public static SqlFunctionExpr CreateLeftFunction(SqlExpr param, SqlSimpleDataType simpleDataType)
    {
        // The length comes from the type's size precision and is emitted as an identifier name
        // expression, so VARCHAR(10) gives LEFT(param, 10).
        var length = simpleDataType.DataTypeSize!.Value.Precision!.Value.GetPrecisionValue();
        var literal = Sql.Ident(length);
        var newNodes = new List<SqlArgumentBase>
        {
            Sql.Argument(param),
            Sql.Argument(Sql.SingleNameExpr(literal))
        };

        return Sql.FunctionExpr(Sql.SingleNameExpr("LEFT"), Sql.ArgumentList(newNodes));
    }
}
