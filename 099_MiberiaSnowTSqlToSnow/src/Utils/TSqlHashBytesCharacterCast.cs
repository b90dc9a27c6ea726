/*
 * Recognizes digest operands and character target types: HASHBYTES, or MD5_BINARY, SHA1_BINARY or
 * SHA2_BINARY by converted name, and fixed or varying, national or plain character types.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Functions;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Shared recognition of digest operands and character target types.
/// </summary>
public static class TSqlHashBytesCharacterCast
{
    /// <summary>
    /// The operand is unwrapped with GetExpr first, and a null operand yields false.
    /// </summary>
    public static bool WrapsDigestBytes(SqlExpr? operand)
        => operand?.GetExpr() is SqlFunctionExpr { } f &&
            (TSqlFunctionIdentity.HasDirectAsciiName(f, "HASHBYTES") ||
             TSqlFunctionIdentity.HasDirectConvertedName(f, "MD5_BINARY") ||
             TSqlFunctionIdentity.HasDirectConvertedName(f, "SHA1_BINARY") ||
             TSqlFunctionIdentity.HasDirectConvertedName(f, "SHA2_BINARY"));

    public static bool IsCharacterTarget(SqlDataType? target) => target?.Value is
        SqlType.Char or SqlType.Character or SqlType.CharVarying or SqlType.CharacterVarying or
        SqlType.NChar or SqlType.NationalCharacter or SqlType.NVarchar or SqlType.NationalCharacterVarying or SqlType.NText or SqlType.Text;
}
