using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Decides whether a character data type keeps the decrypted plaintext of an encrypted value:
/// unsized TEXT/NTEXT, MAX-sized VARCHAR/NVARCHAR, and VARCHAR/NVARCHAR with a precision
/// when an explicit width is kept.
/// </summary>
public static class TSqlEncryptedPlaintextWidth
{
    public static bool PreservesEncryptedPlaintext(SqlDataType dataType, bool keepsAnExplicitWidth)
    {
        // Only simple data types qualify, so any other data type returns false.
        if (dataType is not SqlSimpleDataType sized)
        {
            return false;
        }

        // TEXT and NTEXT keep the plaintext only when no size is given.
        if (IsLargeObjectCharacterType(sized.Value))
        {
            return !sized.DataTypeSize.HasValue;
        }

        // VARCHAR and NVARCHAR with no size never qualify, so the explicit-width flag never
        // applies to them.
        if (!IsVariableLengthCharacterType(sized.Value) || !sized.DataTypeSize.HasValue)
        {
            return false;
        }

        var size = sized.DataTypeSize.Value;

        // MAX always keeps the plaintext, whatever keepsAnExplicitWidth says.
        if (size.TypePrecision is SqlMaxArgument)
        {
            return true;
        }

        return keepsAnExplicitWidth && size.HasPrecision;
    }

    private static bool IsVariableLengthCharacterType(SqlType type) =>
        type is SqlType.Varchar or SqlType.NVarchar;

    private static bool IsLargeObjectCharacterType(SqlType type) =>
        type is SqlType.Text or SqlType.NText;
}
