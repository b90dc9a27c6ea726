/*
 * Converts hexadecimal SQL literals into text or numbers: a literal counts as hex either by its
 * node type or by text starting with X; the X prefix and quotes are stripped, odd-length digit
 * strings are padded with a zero, and each pair of digits is decoded into a character, with
 * "\x"-escaped pairs as the fallback when decoding fails.
 */
using System.Globalization;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

public static class HexadecimalUtils
{
     public static bool IsTdHexadecimalLiteral(SqlLiteralExpr literal)
        => literal is ISqlHexadecimalValue;
    /// <summary>
    /// Case-insensitive, so X'41' and x'41' both match; any literal text that starts with X counts.
    /// </summary>
    public static bool IsSqlHexadecimalLiteral(SqlLiteralExpr literal)
        => literal.Literal.Text.StartsWith("X", true, null);

    /// <summary>
    /// Builds one escape per byte: "414" is padded to "4140" and becomes \x41\x40; the digits are
    /// not checked here.
    /// </summary>
    public static string TdHexCharLiteralToSnowString(string hexString)
    {
        var newHexString = FixCharacterHexadecimalValues(hexString);
        return Enumerable.Range(0, newHexString.Length / 2)
            .Select(i => newHexString.Substring(i * 2, 2))
            .Aggregate(string.Empty, (acc, x) => acc + "\\x" + x);
    }

    /// <summary>
    /// "41 42" becomes "4142" and then "AB"; any parse error, such as a non-hex digit, is rethrown
    /// as FormatException.
    /// </summary>
    public static string HexToCharString(string hexString)
    {
        try
        {
            var newHexString = FixCharacterHexadecimalValues(hexString);
            return Enumerable.Range(0, newHexString.Length / 2)
                .Select(i => newHexString.Substring(i * 2, 2))
                .Aggregate(string.Empty, (acc, x) => acc + (char)Int32.Parse(x, NumberStyles.AllowHexSpecifier));
        }
        catch (Exception)
        {
            throw new FormatException("Input is not a valid Hexadecimal value");
        }
    }
    
    /// <summary>
    /// Odd-length input is padded on the left, so "FFF" reads as "0FFF" = 4095; input longer than
    /// eight digits also ends up as FormatException.
    /// </summary>
    public static int HexToDecimalNumberString(string hexString)
    {
        try
        {
            var newHexString = FixNumericHexadecimalValues(hexString);
            return Int32.Parse(newHexString, NumberStyles.AllowHexSpecifier);
        }
        catch (Exception)
        {
            throw new FormatException("Input is not a valid Hexadecimal value");
        }
    }


    /// <summary>
    /// Pads on the right (a trailing half byte), whereas the numeric form below pads on the left so
    /// the value is kept.
    /// </summary>
    public static string FixCharacterHexadecimalValues(string hexString)
    {
        var newHexString = hexString.Replace(" ", string.Empty);
        return newHexString + (newHexString.Length % 2 != 0 ? "0" : string.Empty);
    }

    public static string FixNumericHexadecimalValues(string hexString)
    {
        var newHexString = hexString.Replace(" ", string.Empty);
        newHexString = (newHexString.Length % 2 != 0 ? "0" : string.Empty) + newHexString;
        return newHexString;
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so this means a typed hex character literal, or any
    /// literal whose text starts with X.
    /// </summary>
    public static bool IsHexadecimalCharacterLiteral(SqlLiteralExpr node)
        => node is ISqlHexadecimalValue hexLiteral && (hexLiteral is ISqlCharacterStringLiteral) ||  IsSqlHexadecimalLiteral(node);

    public static bool IsHexadecimalLiteral(SqlLiteralExpr node)
        => IsTdHexadecimalLiteral(node) || IsSqlHexadecimalLiteral(node);

    public static string TransformHexadecimalCharacterLiteralToSnowString(SqlLiteralExpr node)
    {
        var hexString = string.Empty;
        try
        {
            hexString = node.Literal.Text;
            // Typed hex character literals have no X prefix to remove; for the others, leading X/x
            // characters are trimmed before the quotes.
            if(!(node is ISqlHexadecimalValue hexLiteral && hexLiteral is ISqlCharacterStringLiteral))
            {
                hexString = hexString.TrimStart('X', 'x');
            }
            hexString = hexString.Trim('\'');
            return HexToCharString(hexString);
        }
        catch
        {
            // Uses hexString as last assigned, normally the trimmed digits, so undecodable input
            // still yields escaped pairs.
            return TdHexCharLiteralToSnowString(hexString);
        }
    }
}
