using System;
using System.Collections.Generic;

namespace Miberia.Snow.SSISInventory.Models.Enums;

/// <summary>
/// Values follow the numeric data type codes found in package variables; the gaps at 9, 10, 12 and
/// 15 are codes that have no member, and the numbers must not be renumbered.
/// </summary>
public enum DtsxDataType
{
    Null = 1,
    SmallInt = 2,
    Integer = 3,
    Single = 4,
    Double = 5,
    Currency = 6,
    Date = 7,
    BSTR = 8,
    Boolean = 11,
    Object = 13,
    Decimal = 14,
    TinyInt = 16,
    UnsignedTinyInt = 17,
    UnsignedSmallInt = 18,
    UnsignedInt = 19,
    BigInt = 20,
    UnsignedBigInt = 21,
    IntegerDt = 22,
    UnsignedInteger = 23,
    FileTime = 64,
    GUID = 72,
    Char = 129,
    WChar = 130,
    Numeric = 131,
    DBDate = 133,
    DBTime = 134,
    DBTimeStamp = 135,
    VarNumeric = 139,
    DBTimeWithFraction = 145,
    DBTimeStampWithTimeZone = 146
}

/// <summary>
/// Extension methods for DtsxDataType enum to provide conversion utilities.
/// </summary>
public static class DtsxDataTypeExtensions
{
    /// <summary>
    /// Mapping dictionary from DTSX data types to SQL Server equivalents.
    /// </summary>
    private static readonly Dictionary<DtsxDataType, string> SqlServerTypeMap = new()
    {
        { DtsxDataType.Null, "SQL_VARIANT" },
        { DtsxDataType.SmallInt, "SMALLINT" },
        { DtsxDataType.Integer, "INT" },
        { DtsxDataType.Single, "REAL" },
        { DtsxDataType.Double, "FLOAT" },
        { DtsxDataType.Currency, "MONEY" },
        { DtsxDataType.Date, "DATE" },
        { DtsxDataType.BSTR, "NVARCHAR(MAX)" },
        { DtsxDataType.Boolean, "BIT" },
        { DtsxDataType.Object, "SQL_VARIANT" },
        { DtsxDataType.Decimal, "DECIMAL(18,0)" },
        { DtsxDataType.TinyInt, "TINYINT" },
        { DtsxDataType.UnsignedTinyInt, "TINYINT" },
        { DtsxDataType.UnsignedSmallInt, "SMALLINT" },
        { DtsxDataType.UnsignedInt, "INT" },
        { DtsxDataType.BigInt, "BIGINT" },
        { DtsxDataType.UnsignedBigInt, "BIGINT" },
        { DtsxDataType.IntegerDt, "INT" },
        { DtsxDataType.UnsignedInteger, "INT" },
        { DtsxDataType.FileTime, "DATETIME2" },
        { DtsxDataType.GUID, "UNIQUEIDENTIFIER" },
        { DtsxDataType.Char, "VARCHAR(MAX)" },
        { DtsxDataType.WChar, "NVARCHAR(MAX)" },
        { DtsxDataType.Numeric, "NUMERIC(18,0)" },
        { DtsxDataType.DBDate, "DATE" },
        { DtsxDataType.DBTime, "TIME" },
        { DtsxDataType.DBTimeStamp, "DATETIME2" },
        { DtsxDataType.VarNumeric, "NUMERIC(18,0)" },
        { DtsxDataType.DBTimeWithFraction, "TIME" },
        { DtsxDataType.DBTimeStampWithTimeZone, "DATETIMEOFFSET" }
    };

    /// <summary>
    /// Set of DTSX data types that require quotes in SQL declarations.
    /// </summary>
    private static readonly HashSet<DtsxDataType> TypesRequiringQuotes = new()
    {
        DtsxDataType.BSTR,
        DtsxDataType.Char,
        DtsxDataType.WChar,
        DtsxDataType.Date,
        DtsxDataType.FileTime,
        DtsxDataType.DBDate,
        DtsxDataType.DBTime,
        DtsxDataType.DBTimeStamp,
        DtsxDataType.DBTimeWithFraction,
        DtsxDataType.DBTimeStampWithTimeZone,
        DtsxDataType.GUID
    };

    /// <summary>
    /// Converts a DTSX data type to the corresponding SQL Server data type.
    /// </summary>
    /// <returns>The corresponding SQL Server type</returns>
    /// <exception cref="NotImplementedException">Thrown if the type has no mapping</exception>
    public static string ToSqlServerType(this DtsxDataType type)
    {
        // Decimal, Numeric and VarNumeric come back with a fixed precision and scale of 18 and 0,
        // so a value such as 12.5 would lose its fraction in the declared type.
        if (SqlServerTypeMap.TryGetValue(type,out var sqlType))
        {
            return sqlType;
        }
        // A code that parses to the enum but is not in the map, for example 9, throws rather than
        // falling back to a default type.
        throw new NotImplementedException($"Unexpected DTSX data type: {type}");
    }

    /// <summary>
    /// Determines if the DTSX data type requires quotes in SQL declarations.
    /// </summary>
    /// <returns>True if quotes are required, false otherwise</returns>
    public static bool NeedsQuotesInSqlDeclaration(this DtsxDataType type)
    {
        // Date and time types are quoted along with strings and GUID; Null and Object, which map
        // to SQL_VARIANT, are not.
        return TypesRequiringQuotes.Contains(type);
    }
}
