using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// Mode and default classification of emitted procedure parameters, so
/// "OUT" and "DEFAULT" are decided from the same implementation.
/// </summary>
public static class TSqlEmittedParameter
{
    // A FLOAT keeps a declared decimal default exact only up to this many
    // significant digits.
    private const long MaxFloatExactDigits = 15;

    /// <summary>
    /// Whether the parameter is a cursor marked with the T-SQL
    /// <c>OUT</c>/<c>OUTPUT</c> modifier.
    /// </summary>
    public static bool IsCursorOutput(TSqlProcedureParameter parameter)
        => parameter.OutOrOutput.HasValue && parameter.DataType.Value == SqlType.Cursor;

    /// <summary>
    /// Whether the parameter emits the Snowflake <c>OUT</c> mode keyword.
    /// </summary>
    public static bool EmitsOutMode(TSqlProcedureParameter parameter)
    {
        // A cursor marked OUTPUT is excluded, so it never gets the Snowflake OUT keyword even
        // though the source marks it as output.
        return parameter.OutOrOutput.HasValue && !IsCursorOutput(parameter);
    }

    /// <summary>
    /// Whether the parameter emits a <c>DEFAULT</c> clause; an OUT parameter
    /// cannot carry one.
    /// </summary>
    public static bool EmitsDefault(TSqlProcedureParameter parameter)
    {
        // An OUT or OUTPUT parameter drops its source default, so a parameter is never classified
        // as both OUT and defaulted.
        return parameter.Default.HasValue && !parameter.OutOrOutput.HasValue;
    }

    /// <summary>
    /// Whether the emitted declaration's default is guaranteed to produce the
    /// source parameter's value: <c>NULL</c>, string literals that fit the
    /// declared length, and unsigned numeric literals that fit the declared
    /// type qualify.
    /// </summary>
    public static bool EmittedDefaultReproducesSourceValue(IParameterSymbol parameter)
    {
        var def = parameter.DefaultValue;
        if (def == null) return false;
        if (ExpressionUtils.IsNullExpression(def)) return true;
        if (def is ISqlLiteral &&
            parameter.Type?.Value.IsString() == true &&
            parameter.Type.Size is { HasPrecision: true } size)
        {
            // Doubled quotes count as a single character of the value.
            var literal = ((ISqlLiteral)def)
                .GetLiteral(default(LiteralFormat))
                .Replace("''", "'", StringComparison.Ordinal);
            // Example: for VARCHAR(3), 'a''b' counts as a'b, three characters, and qualifies,
            // while 'abcd' does not.
            return literal.Length <= size.Precision;
        }

        // Only a plain literal on a resolved type can reach the numeric checks; any other
        // expression or unknown type is rejected.
        if (parameter.Type is not SqlSymbolType valueType ||
            def is not SqlLiteralExpr literalExpr) return false;

        var text = literalExpr.Literal.Text;

        // Integer targets skip the precision and scale check, since the one-to-nine digit rule
        // alone guarantees a fit.
        if (valueType.Value is SqlType.Int or SqlType.Integer)
        {
            return IsWholeNumberWithinInt(text);
        }

        // Without both precision and scale declared, the digit limits cannot be derived, so the
        // default is rejected.
        if (parameter.Type.Size is not { HasPrecision: true, HasScale: true } sizeInfo) return false;
        var precision = sizeInfo.Precision;
        var scale = sizeInfo.Scale;

        // Example: DECIMAL(5,2) allows three integer and two fraction digits, so 123.45 qualifies
        // but 1234.5 and 1.234 do not.
        return EmittedTypeHoldsExactValue(valueType.Value, precision, scale) &&
               IsUnsignedDecimalWithin(text, integerDigits: precision - scale, fractionDigits: scale);
    }

    /// <summary>
    /// Classifies a source parameter by its emitted mode and default.
    /// </summary>
    public static SnowflakeParameterKind Classify(TSqlProcedureParameter parameter)
        => SnowflakeParameterOrder.Classify(EmitsOutMode(parameter), EmitsDefault(parameter));

    /// <summary>
    /// Classifies a parameter symbol; an output parameter without a known
    /// type cannot be classified.
    /// </summary>
    public static SnowflakeParameterKind? Classify(IParameterSymbol parameter)
    {
        // Input parameters keep their default in the classification; only an out or in-out
        // parameter can be emitted as OUT.
        if (parameter.Mode is not (ParameterModeKind.Out or ParameterModeKind.InOut))
        {
            return SnowflakeParameterOrder.Classify(false, parameter.DefaultValue != null);
        }

        // An output parameter with an unknown type returns null because cursor and non-cursor
        // outputs classify differently.
        if (parameter.Type is not SqlSymbolType type) return null;

        // A cursor output is classified as neither OUT nor defaulted, which matches EmitsOutMode
        // leaving cursors out.
        return SnowflakeParameterOrder.Classify(type.Value != SqlType.Cursor, false);
    }

    /// <summary>
    /// A digits-only literal of one to nine digits, which always fits the
    /// signed 32-bit range.
    /// </summary>
    private static bool IsWholeNumberWithinInt(string? text)
    {
        // Null, empty and ten-digit text fail here, since ten digits can exceed the signed 32-bit
        // maximum.
        if (text is not { Length: >= 1 and <= 9 }) return false;
        foreach (var ch in text)
        {
            // A sign, decimal point or exponent rejects the literal, so only unsigned whole
            // numbers pass.
            if (!char.IsAsciiDigit(ch))
            {
                return false;
            }
        }

        return true; // at most 999999999 < 2147483647
    }

    /// <summary>
    /// Whether the precision and scale are valid and the type holds such a
    /// value exactly: a <c>DECIMAL</c> always does, a 64-bit float only for
    /// whole numbers or up to 15 significant digits.
    /// </summary>
    private static bool EmittedTypeHoldsExactValue(SqlType type, long precision, long scale)
    {
        // Out-of-range precision or a scale larger than the precision rejects the default before
        // the type is considered.
        if (precision is < 1 or > 38 || scale is < 0 || scale > precision) return false;
        return type switch
        {
            SqlType.Decimal => true,
            SqlType.Float => scale == 0 || precision <= MaxFloatExactDigits,
            _ => false,
        };
    }

    /// <summary>
    /// A digits-only unsigned decimal whose integer and fraction digits fit
    /// the given counts.
    /// </summary>
    private static bool IsUnsignedDecimalWithin(string? text, long integerDigits, long fractionDigits)
    {
        if (string.IsNullOrEmpty(text)) return false;
        ReadOnlySpan<char> body = text.AsSpan();
        var dot = body.IndexOf('.');
        var integer = body;
        var fraction = ReadOnlySpan<char>.Empty;
        if (dot >= 0)
        {
            integer = body[..dot];
            fraction = body[(dot + 1)..];
            // A trailing dot such as "12." is rejected rather than read as a whole number.
            if (fraction.IsEmpty) return false;
        }

        // A leading dot such as ".5" fails on the empty integer part, and signs or exponents fail
        // the digit checks.
        return !integer.IsEmpty &&
               integer.Length <= integerDigits &&
               fraction.Length <= fractionDigits &&
               !integer.ContainsAnyExceptInRange('0', '9') &&
               !fraction.ContainsAnyExceptInRange('0', '9');
    }
}
