using System;
using System.Collections.Generic;

namespace Miberia.Snow.SSISInventory.Models.Enums;

/// <summary>
/// Members are out of numeric order, SByte = 5 sits after UInt64, and codes 4, 8 and 17 are absent;
/// the values are stored codes, so keep them fixed.
/// </summary>
public enum SSISDataType
{
    Boolean = 3,
    Byte = 6,
    Int16 = 7,
    Int32 = 9,
    UInt32 = 10,
    Int64 = 11,
    UInt64 = 12,
    SByte = 5,
    Single = 13,
    Double = 14,
    Decimal = 15,
    DateTime = 16,
    String = 18
}

/// <summary>
/// Extension methods for SSISDataType enum to provide conversion utilities.
/// </summary>
public static class SSISDataTypeExtensions
{
    /// <summary>
    /// Mapping dictionary from SSIS data types to SQL Server equivalents.
    /// </summary>
    private static readonly Dictionary<SSISDataType, string> SqlServerTypeMap = new()
    {
        { SSISDataType.Boolean, "BIT" },
        { SSISDataType.Byte, "TINYINT" },
        { SSISDataType.Int16, "SMALLINT" },
        { SSISDataType.Int32, "INT" },
        { SSISDataType.UInt32, "INT" },
        { SSISDataType.Int64, "BIGINT" },
        { SSISDataType.UInt64, "BIGINT" },
        { SSISDataType.SByte, "TINYINT" },
        { SSISDataType.Single, "REAL" },
        { SSISDataType.Double, "FLOAT" },
        { SSISDataType.Decimal, "DECIMAL(18,0)" },
        { SSISDataType.DateTime, "DATETIME2" },
        { SSISDataType.String, "NVARCHAR(MAX)" }
    };

    /// <summary>
    /// Set of SSIS data types that require quotes in SQL declarations.
    /// </summary>
    private static readonly HashSet<SSISDataType> TypesRequiringQuotes = new()
    {
        SSISDataType.String,
        SSISDataType.DateTime
    };

    /// <summary>
    /// Converts an SSIS data type to the corresponding SQL Server data type.
    /// </summary>
    /// <returns>The corresponding SQL Server type</returns>
    /// <exception cref="NotImplementedException">Thrown if the type has no mapping</exception>
    public static string ToSqlServerType(this SSISDataType type)
    {
        // UInt32 and UInt64 map to signed columns of the same width, and SByte maps to TINYINT,
        // which has no negative range, so some values fall outside the declared type.
        if (SqlServerTypeMap.TryGetValue(type,out var sqlType))
        {
            return sqlType;
        }
        // Reached only for an integer cast to the enum that has no map entry; any new member needs
        // an entry here.
        throw new NotImplementedException($"Unexpected SSIS data type: {type}");
    }

    /// <summary>
    /// Determines if the SSIS data type requires quotes in SQL declarations.
    /// </summary>
    /// <returns>True if quotes are required, false otherwise</returns>
    public static bool NeedsQuotesInSqlDeclaration(this SSISDataType type)
    {
        // Only String and DateTime are quoted; numbers and Boolean are written bare.
        return TypesRequiringQuotes.Contains(type);
    }
}
