/*
 * Defines a numbered set of attribute data types and two lookups on them. One lookup maps each
 * type to a SQL Server type name. The other tells whether a literal of that type takes quotes in a
 * SQL declaration. Both are static tables, built once when the extension class is first used and
 * only read after that. Every enum member has a map entry, so ToSqlServerType throws only for an
 * integer cast to the enum that names no member.
 */
using System;
using System.Collections.Generic;

namespace Miberia.Snow.SSISInventory.Models.Enums;

public enum AttributeDataType
{
    Str = 1,
    WStr = 2,
    Text = 3,
    NText = 4,
    I1 = 5,
    I2 = 6,
    I4 = 7,
    I8 = 8,
    UI1 = 9,
    UI2 = 10,
    UI4 = 11,
    UI8 = 12,
    R4 = 13,
    R8 = 14,
    Cy = 15,
    Numeric = 16,
    Decimal = 17,
    Date = 18,
    DbTime = 19,
    DbTimeStamp = 20,
    FileTime = 21,
    DbDate = 22,
    Bool = 23,
    Bytes = 24,
    Image = 25,
    Guid = 26,
    Variant = 27,
    DbTimeStampOffset = 28,
    Empty = 29
}

public static class AttributeDataTypeExtensions
{
    /// <summary>
    /// Several types share a name. Signed and unsigned integers of one width map alike, so UI4 and
    /// I4 both give INT, and Date and DbDate both give DATE. Empty maps to the keyword NULL.
    /// </summary>
    private static readonly Dictionary<AttributeDataType, string> SqlServerTypeMap = new()
    {
        { AttributeDataType.Str, "VARCHAR" },
        { AttributeDataType.WStr, "NVARCHAR" },
        { AttributeDataType.Text, "TEXT" },
        { AttributeDataType.NText, "NTEXT" },
        { AttributeDataType.I1, "TINYINT" },
        { AttributeDataType.I2, "SMALLINT" },
        { AttributeDataType.I4, "INT" },
        { AttributeDataType.I8, "BIGINT" },
        { AttributeDataType.UI1, "TINYINT" },
        { AttributeDataType.UI2, "SMALLINT" },
        { AttributeDataType.UI4, "INT" },
        { AttributeDataType.UI8, "BIGINT" },
        { AttributeDataType.R4, "REAL" },
        { AttributeDataType.R8, "FLOAT" },
        { AttributeDataType.Cy, "MONEY" },
        { AttributeDataType.Numeric, "NUMERIC" },
        { AttributeDataType.Decimal, "DECIMAL" },
        { AttributeDataType.Date, "DATE" },
        { AttributeDataType.DbTime, "TIME" },
        { AttributeDataType.DbTimeStamp, "DATETIME2" },
        { AttributeDataType.FileTime, "DATETIME" },
        { AttributeDataType.DbDate, "DATE" },
        { AttributeDataType.Bool, "BIT" },
        { AttributeDataType.Bytes, "VARBINARY" },
        { AttributeDataType.Image, "IMAGE" },
        { AttributeDataType.Guid, "UNIQUEIDENTIFIER" },
        { AttributeDataType.Variant, "SQL_VARIANT" },
        { AttributeDataType.DbTimeStampOffset, "DATETIMEOFFSET" },
        { AttributeDataType.Empty, "NULL" }
    };

    /// <summary>
    /// Strings, date and time kinds and Guid are listed. Numbers, Bool, Bytes, Image, Variant and
    /// Empty are not, so those return false.
    /// </summary>
    private static readonly HashSet<AttributeDataType> TypesRequiringQuotes = new()
    {
        AttributeDataType.Str,
        AttributeDataType.WStr,
        AttributeDataType.Text,
        AttributeDataType.NText,
        AttributeDataType.Date,
        AttributeDataType.DbTime,
        AttributeDataType.DbTimeStamp,
        AttributeDataType.FileTime,
        AttributeDataType.DbDate,
        AttributeDataType.DbTimeStampOffset,
        AttributeDataType.Guid
    };

    public static string ToSqlServerType(this AttributeDataType type)
    {
        if (SqlServerTypeMap.TryGetValue(type,out var sqlType))
        {
            return sqlType;
        }
        // A value outside the map, for example (AttributeDataType)0, ends here with
        // NotImplementedException.
        throw new NotImplementedException($"Unexpected dataType attribute value: {type}");
    }

    public static bool NeedsQuotesInSqlDeclaration(this AttributeDataType type)
    {
        return TypesRequiringQuotes.Contains(type);
    }
}
