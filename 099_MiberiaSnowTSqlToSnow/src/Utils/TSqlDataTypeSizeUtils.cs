/*
 * Reads the declared length off a simple, character-varying or national character type, and
 * compares two types by kind, precision and scale.
 */
using System;
using System.Globalization;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlDataTypeSizeUtils
{
    private const string MaxPrecision = "MAX";

    public static bool TryGetDeclaredLength(SqlDataType dataType, long unsizedLength, out long length)
    {
        // An unsized or sizeless type keeps the caller's unsizedLength and still succeeds.
        length = unsizedLength;

        Zenletia.Common.AST.Option<SqlDataTypeSize> sizeOption;
        SqlDataTypeSize? size;

        switch (dataType)
        {
            case SqlSimpleDataType simple:
                sizeOption = simple.DataTypeSize;
                break;
            case SqlCharacterVaryingType characterVarying:
                sizeOption = characterVarying.Size;
                break;
            case SqlNationalCharCharacterType national:
                sizeOption = national.Size;
                break;
            default:
                // Any other data type reports no length, and length stays unsizedLength.
                return false;
        }

        if (!sizeOption.HasValue || (size = sizeOption.Value) == null || !size.Precision.HasValue)
        {
            return true;
        }

        var precision = size.TypePrecision.GetPrecisionValue();

        if (precision.Equals(MaxPrecision, StringComparison.OrdinalIgnoreCase))
        {
            // A MAX size, matched case-insensitively, maps to long.MaxValue.
            length = long.MaxValue;
            return true;
        }

        // NumberStyles.None accepts only plain digits, so "10" yields 10 while "+10" or " 10" fail
        // and leave length 0.
        return long.TryParse(precision, NumberStyles.None, CultureInfo.InvariantCulture, out length);
    }

    public static bool DeclaresTheSameType(SqlDataType left, SqlDataType right)
    {
        var leftSize = left.GetSize();
        var rightSize = right.GetSize();

        // Two types without a size compare equal on precision and scale.
        return left.Value == right.Value &&
               leftSize?.Precision == rightSize?.Precision &&
               leftSize?.Scale == rightSize?.Scale;
    }
}
