using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Helpers shared by rewriters that upgrade columns to a minimum required width
/// (e.g. keyword strings that outgrew their declared column type).
/// </summary>
public static class TSqlTargetWidth
{
    /// <summary>
    /// Smallest width a <c>SESSION_ID()</c>-derived column can hold.
    /// </summary>
    public const long SessionIdMinimumWidth = 16;

    /// <summary>
    /// Smallest width a <c>@@VERSION</c>-derived column can hold.
    /// </summary>
    public const long VersionMinimumWidth = 64;

    /// <summary>
    /// True when the declared AST type is a sized character or exact numeric
    /// data type whose declared width is below <paramref name="minimumWidth"/>,
    /// or a fixed character type (including a national one without a
    /// <c>VARYING</c> keyword) that declares no width at all.
    /// </summary>
    public static bool IsTooNarrow(SqlDataType dataType, long minimumWidth)
    {
        if (dataType is SqlNationalCharCharacterType nch)
        {
            // A national char with neither a VARYING keyword nor a size is fixed width with no
            // declared length, so it counts as too narrow.
            if (!nch.Varying.HasValue && !nch.Size.HasValue)
            {
                return true;
            }

            // A missing size or a negative precision cannot be compared, so the type is left as it
            // is.
            if (!nch.Size.HasValue || nch.Size.Value is not ITypeSize { Precision: >= 0 } nationalSize)
            {
                return false;
            }

            return nationalSize.Precision < minimumWidth;
        }

        if (dataType is not SqlSimpleDataType simple)
        {
            return false;
        }

        // A fixed CHAR or NCHAR with no size still counts as too narrow, even though it declares
        // no width at all.
        if (IsFixedCharacter(simple.Value) && !simple.DataTypeSize.HasValue)
        {
            return true;
        }

        // Sizes without a usable precision, such as a negative one, are never reported as too
        // narrow.
        if (!simple.DataTypeSize.HasValue || simple.DataTypeSize.Value is not ITypeSize { Precision: >= 0 } size)
        {
            return false;
        }

        if (IsCharacterType(simple.Value))
        {
            return size.Precision < minimumWidth;
        }

        if (IsExactNumeric(simple.Value))
        {
            // Only the integer digits count, so a scale of zero or below leaves the full
            // precision. For example, DECIMAL(18,4) keeps 14 digits, which is below 16 but not
            // below 64.
            long scale = 0;
            if (size.Scale > 0)
            {
                scale = size.Scale;
            }

            return size.Precision - scale < minimumWidth;
        }

        // Other types, such as float or date, are never widened here.
        return false;
    }

    /// <summary>
    /// True when the inferred symbol <paramref name="type"/> is a sized
    /// character or exact numeric data type whose declared width is below
    /// <paramref name="minimumWidth"/>, or a fixed character type without a
    /// declared width.
    /// </summary>
    public static bool IsTooNarrow(SqlSymbolType? type, long minimumWidth)
    {
        if (type is null)
        {
            return false;
        }

        // An inferred fixed character type with no precision is treated like an unsized CHAR.
        if (IsFixedCharacter(type.Value) && type.Size is not { HasPrecision: true })
        {
            return true;
        }

        if (type.Size is not { HasPrecision: true } size)
        {
            return false;
        }

        if (IsCharacterType(type.Value))
        {
            return size.Precision < minimumWidth;
        }

        if (IsExactNumeric(type.Value))
        {
            long scale = 0;
            // A scale counts only when it is present and positive, as in the AST overload.
            if (size.HasScale && size.Scale > 0)
            {
                scale = size.Scale;
            }

            return size.Precision - scale < minimumWidth;
        }

        return false;
    }

    private static bool IsFixedCharacter(SqlType type) =>
        type is SqlType.Char or SqlType.Character
            or SqlType.NChar or SqlType.NationalCharacter;

    private static bool IsCharacterType(SqlType type) =>
        type is SqlType.Char or SqlType.Character
            or SqlType.CharacterVarying or SqlType.CharVarying
            or SqlType.NChar or SqlType.NationalCharacterVarying
            or SqlType.NationalCharacter or SqlType.NationalCharacterVarying
            or SqlType.NVarchar or SqlType.Varchar;

    private static bool IsExactNumeric(SqlType type) =>
        type is SqlType.Dec or SqlType.Decimal
            or SqlType.Number or SqlType.Numeric;
}
