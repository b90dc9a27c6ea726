using System;
using System.Globalization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Reads a SQL Server hexadecimal integer literal as the value it holds.
/// </summary>
public static class TSqlHexIntegerLiteral
{
    /// <summary>Reported for an operand read as no integer, such as <c>BIT</c> or a string.</summary>
    public const int NoIntegerWidth = 0;

    /// <summary>The prefix marking a hexadecimal literal; the rest is its digits.</summary>
    private const string HexPrefix = "0x";

    /// <summary>The digits a hexadecimal literal may carry.</summary>
    private const string HexDigits = "0123456789abcdefABCDEF";

    /// <summary>Byte widths of the integer types an untyped integer literal reads as.</summary>
    private const int TinyintWidth = 1, SmallintWidth = 2, IntWidth = 4, BigintWidth = 8;

    /// <summary>
    /// Whether <paramref name="literal"/> is a <c>0x</c>-prefixed hexadecimal literal whose digits
    /// make whole bytes.
    /// </summary>
    public static bool IsHexLiteral(SqlLiteralExpr literal)
        => literal.Literal.Text is { Length: var length } text
           && text.StartsWith(HexPrefix, StringComparison.OrdinalIgnoreCase)
           && (length - HexPrefix.Length) % 2 == 0
           && text.AsSpan(HexPrefix.Length).IndexOfAnyExcept(HexDigits) < 0;

    /// <summary>
    /// The width in bytes of the integer type <paramref name="type"/> declares, or
    /// <see cref="NoIntegerWidth"/> when it is not one.
    /// </summary>
    public static int GetIntegerWidth(SqlSymbolType? type)
        => type?.Value switch
        {
            SqlType.Tinyint => TinyintWidth,
            SqlType.Smallint => SmallintWidth,
            SqlType.Integer => IntWidth,
            SqlType.Bigint => BigintWidth,
            _ => NoIntegerWidth
        };

    /// <summary>
    /// The two's-complement value the digits of <paramref name="literal"/> spell when truncated to
    /// their low <paramref name="width"/> bytes.
    /// </summary>
    /// <param name="literal">A hexadecimal literal, as <see cref="IsHexLiteral"/> reports.</param>
    /// <param name="width">The width in bytes of the integer type the operand declares, never <see cref="NoIntegerWidth"/>.</param>
    /// <returns>The literal's value, ready to spell with <see cref="CultureInfo.InvariantCulture"/>.</returns>
    public static long Fold(SqlLiteralExpr literal, int width)
    {
        // The digits are read after the prefix, so the literal must already satisfy IsHexLiteral.
        var digits = literal.Literal.Text.AsSpan(HexPrefix.Length);
        // Only the low bytes are kept: 0x1234 read at width 1 keeps the digits "34", which is 52.
        var keptDigits = Math.Min(digits.Length, width * 2);
        // A bare 0x has no digits and reads as zero.
        var magnitude = keptDigits > 0
            ? ulong.Parse(digits[^keptDigits..], NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture)
            : 0UL;

        // The narrowing casts reinterpret the low bits: 0xFFFF at width 2 gives -1, and at width 1
        // the byte cast gives 255, because tinyint has no sign.
        return width switch
        {
            TinyintWidth => (byte)magnitude,
            SmallintWidth => (short)magnitude,
            IntWidth => (int)magnitude,
            _ => (long)magnitude
        };
    }
}
