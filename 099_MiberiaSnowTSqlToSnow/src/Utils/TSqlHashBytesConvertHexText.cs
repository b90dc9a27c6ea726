using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// SQL Server CONVERT of a HASHBYTES digest (or of the conversions that emit the same digest
/// byte length) to character data has no Snowflake equivalent. Replaces such a CONVERT with
/// the same value SQL Server evaluates it to, composed from HEX_ENCODE, LEFT and RPAD.
/// Truncation or padding is applied only when the declared length is known.
/// </summary>
public static class TSqlHashBytesConvertHexText
{
    // Length assumed for a character target declared without one.
    private const int UnsizedCharConvertLength = 30;

    /// <summary>
    /// Passed as HEX_ENCODE's case argument so the digits are uppercase.
    /// </summary>
    private const int UpperCaseHex = 1;
    /// <summary>
    /// CONVERT style 1 keeps the 0x prefix and style 2 omits it; the two differ by exactly two
    /// characters of length.
    /// </summary>
    private const string PrefixedHexStyle = "1";
    private const string BareHexStyle = "2";
    private const string HexPrefix = "0x";
    private const string Blank = " ";
    private const int HexCharactersPerByte = 2;
    private const int BitsPerByte = 8;

    private static readonly SqlEmit Sql = SqlEmit.Instance;

    /// <summary>
    /// True when the node converts to a character type and its source is a HASHBYTES call
    /// or a digest of a known byte width.
    /// </summary>
    public static bool IsCharConvertOverDigest(
        SqlFunctionExpr node, TSqlToSnowContext ctx)
        => GetCharTarget(node) is not null &&
            (HasHashBytesSource(ctx) || TryGetDigestHexWidth(node, out _));

    /// <summary>
    /// Outcome.HexText is returned only when hexText has been replaced; on every other outcome
    /// hexText remains the original node.
    /// </summary>
    public static Outcome TryBuildHexText(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        out SqlExpr hexText)
    {
        hexText = node;
        if (GetCharTarget(node) is not { } mappedTarget)
            return Outcome.Refused;

        // A source that is not a digest of a known width is left to another handler.
        if (!TryGetDigestHexWidth(node, out var expectedHexLength))
            return Outcome.DigestAlreadyMarked;

        // Only styles 1 and 2 give hex text; any other or missing style is refused.
        if (!TryGetHexStyle(node, out var style))
            return Outcome.Refused;

        // Argument 1 is known to exist because TryGetDigestHexWidth required at least two
        // arguments.
        var hex = BuildHexEncode(
            FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]));
        // Widened to long so that adding the prefix length is compared against the declared length
        // without int arithmetic.
        var composedLength = (long)expectedHexLength;
        if (style.Equals(PrefixedHexStyle, StringComparison.Ordinal))
        {
            hex = Sql.Concatenation(
                Sql.LiteralExpr((SqlLiteral)HexPrefix),
                hex);
            composedLength += HexPrefix.Length;
        }

        // Truncate or blank-pad to a known target length; only the original node's declared
        // length may truncate.
        var sourceTarget = GetSourceCharTarget(ctx);
        // The original node's own target wins; the mapped target only supplies a length when the
        // original is not a character CONVERT.
        var lengthTarget = sourceTarget ?? mappedTarget;
        if (!TSqlDataTypeSizeUtils.TryGetDeclaredLength(lengthTarget, UnsizedCharConvertLength, out var targetLength))
            return Outcome.Refused;

        if (targetLength < composedLength)
        {
            // A length taken only from the mapped target is never allowed to truncate, since it
            // may not be the length SQL Server would apply.
            if (sourceTarget is null)
                return Outcome.Refused;

            hex = BuildTruncation(hex, targetLength, IsFixedWidth(lengthTarget));
        }
        else if (IsFixedWidth(lengthTarget) && targetLength > composedLength)
        {
            hex = BuildRightPad(hex, targetLength);
        }

        // Recorded only on success, so a refused rewrite leaves the computed column type
        // untouched.
        SetTextVirtualColumnType(ctx);
        hexText = hex;
        return Outcome.HexText;
    }

    private static void SetTextVirtualColumnType(TSqlToSnowContext ctx)
    {
        // The replaced expression's computed column type becomes an unsized VARCHAR.
        if (ctx.OriginalNode is SqlExpr original)
        {
            TSqlDecorations.SetComputedColumnType(
                original,
                Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar), null),
                ctx.ItemInstance);
        }
    }

    // True only when the original node's source is a SQL Server HASHBYTES call.
    private static bool HasHashBytesSource(TSqlToSnowContext ctx)
        => ctx.OriginalNode is SqlFunctionExpr { ArgumentList.Arguments.Count: > 1 } original &&
            FunctionArgumentUtils.GetExpression(original.ArgumentList.Arguments[1]) is
                SqlFunctionExpr source && TSqlFunctionIdentity.HasDirectAsciiName(source, "HASHBYTES");

    public static bool TryGetEmittedDigestByteWidth(SqlFunctionExpr digest, out int width)
    {
        width = 0;
        if (TSqlFunctionIdentity.HasDirectConvertedName(digest, "MD5_BINARY"))
        {
            width = 16;
            return true;
        }

        if (TSqlFunctionIdentity.HasDirectConvertedName(digest, "SHA1_BINARY"))
        {
            width = 20;
            return true;
        }

        // SHA2's bit length must be an unsigned integer literal divisible by 8; for example 256
        // gives a width of 32 bytes. A signed or computed length is not recognised.
        if (TSqlFunctionIdentity.HasDirectConvertedName(digest, "SHA2_BINARY") &&
            FunctionArgumentUtils.GetArgumentAt<SqlArgument>(digest, 1) is
                { Expr: SqlSignedNumericLiteral { Sign.HasValue: false } lengthLiteral } &&
            int.TryParse(
                lengthLiteral.Literal.Text,
                NumberStyles.None,
                CultureInfo.InvariantCulture,
                out var sha2Length) &&
            sha2Length > 0 &&
            sha2Length % BitsPerByte == 0)
        {
            width = sha2Length / BitsPerByte;
            return true;
        }

        return false;
    }

    private static bool TryGetDigestHexWidth(SqlFunctionExpr node, out int width)
    {
        width = 0;
        if (node.ArgumentList.Arguments.Count < 2 ||
            FunctionArgumentUtils.GetExpression(node.ArgumentList.Arguments[1]) is not
                SqlFunctionExpr digest ||
            !TryGetEmittedDigestByteWidth(digest, out var byteWidth))
        {
            return false;
        }

        // Each byte becomes two hex characters, so an MD5 digest of 16 bytes gives 32 characters.
        width = byteWidth * HexCharactersPerByte;
        return true;
    }

    private static bool TryGetHexStyle(SqlFunctionExpr node, out string style)
    {
        style = string.Empty;
        return node.ArgumentList.Arguments.Count >= 3 &&
            TSqlConvertGetDateUtility.TryGetUnsignedStyle(
                node.ArgumentList.Arguments[2], out style) &&
            (style.Equals(PrefixedHexStyle, StringComparison.Ordinal) ||
             style.Equals(BareHexStyle, StringComparison.Ordinal));
    }

    // The character target type of a CONVERT; null when its first argument is not one.
    private static SqlDataType? GetCharTarget(SqlFunctionExpr node)
    {
        if (node.ArgumentList.Arguments.Count >= 2 &&
            node.ArgumentList.Arguments[0] is TSqlDataTypeArgument
            {
                DataType: { } target,
            } &&
            TSqlHashBytesCharacterCast.IsCharacterTarget(target))
        {
            return target;
        }

        return null;
    }

    private static bool IsFixedWidth(SqlDataType target) => target.Value is
        SqlType.Char or SqlType.Character or SqlType.NChar or SqlType.NationalCharacter;

    private static SqlDataType? GetSourceCharTarget(TSqlToSnowContext ctx)
        => ctx.OriginalNode is SqlFunctionExpr original ? GetCharTarget(original) : null;

    // Cuts on an even boundary so no hex byte is split; a fixed-width result is padded back
    // to the declared length.
    private static SqlExpr BuildTruncation(SqlExpr text, long declaredLength, bool isFixedWidth)
    {
        // Rounds an odd length down to even; for example 31 keeps 30 hex characters, and a
        // fixed-width target then pads back to 31 with one blank.
        var charLength = declaredLength - declaredLength % HexCharactersPerByte;
        var truncated = BuildLeft(text, charLength);
        return isFixedWidth && charLength < declaredLength
            ? BuildRightPad(truncated, declaredLength)
            : truncated;
    }

    // LEFT(Left, number_of_characters) returns the leftmost characters of the string.
    private static SqlExpr BuildLeft(SqlExpr text, long length)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"LEFT"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(text),
                Sql.Argument(Sql.SignedNumericLiteral((int)length)),
            }));

    // HEX_ENCODE(expression [ , case ] ) encodes the string as a hexadecimal string.
    private static SqlExpr BuildHexEncode(SqlExpr digest)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"HEX_ENCODE"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(digest),
                Sql.Argument(Sql.SignedNumericLiteral(UpperCaseHex)),
            }));

    // RPAD( <exp_string> , <padded_length> [, <pad_string> ]) appends padding to right.
    private static SqlExpr BuildRightPad(SqlExpr text, long length)
        => Sql.FunctionExpr(
            Sql.SingleNameExpr((SqlIdent)"RPAD"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(text),
                Sql.Argument(Sql.SignedNumericLiteral((int)length)),
                Sql.Argument(Sql.LiteralExpr((SqlLiteral)Blank)),
            }));

    /// <summary>
    /// DigestAlreadyMarked tells the caller the source was not a digest of known width, which is
    /// distinct from a refusal.
    /// </summary>
    public enum Outcome
    {
        HexText,
        Refused,
        DigestAlreadyMarked,
    }
}
