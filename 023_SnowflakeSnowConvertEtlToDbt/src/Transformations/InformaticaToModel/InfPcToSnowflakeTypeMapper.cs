using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Transformations.InformaticaToModel;

/// <summary>
/// Mapper for Informatica data types to Snowflake data types
/// </summary>
public class InfPcToSnowflakeTypeMapper : BaseSnowflakeTypeMapper
{
    /// <summary>
    /// Mapping of Informatica types to Snowflake types
    /// </summary>
    private static readonly Dictionary<string, string> TypeMapping = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
    {
        // String types
        {"string", "VARCHAR"},
        {"nstring", "VARCHAR"},
        {"text", "TEXT"},

        // Numeric types
        {"int", "NUMBER"},
        {"integer", "NUMBER"},
        {"number", "NUMBER"},
        {"small integer", "NUMBER"},
        {"bigint", "NUMBER"},
        {"decimal", "NUMBER"},
        {"double", "FLOAT"},
        {"real", "FLOAT"},

        // Date/time types
        {"date", "DATE"},
        {"date/time", "TIMESTAMP"},
        {"datetime", "TIMESTAMP"},
        {"time", "TIME"},
        {"timestamp", "TIMESTAMP"},

        // Binary types
        {"binary", "BINARY"},
        {"varbinary", "BINARY"}
    };

    /// <summary>
    /// Singleton instance of the mapper
    /// </summary>
    public static InfPcToSnowflakeTypeMapper Instance { get; } = new InfPcToSnowflakeTypeMapper();

    /// <summary>
    /// Maps an Informatica data type to a Snowflake data type
    /// </summary>
    /// <param name="sourceType">Source type from Informatica</param>
    /// <returns>Corresponding Snowflake type</returns>
    public string MapToSnowflakeType(string sourceType)
    {
        // Null, empty and whitespace all map to VARCHAR, the same as unknown types. Use
        // IsKnownDataType to tell them apart.
        if (string.IsNullOrWhiteSpace(sourceType))
        {
            return "VARCHAR";
        }

        // Lookup ignores case and surrounding spaces, so " Date/Time " gives TIMESTAMP.
        if (TypeMapping.TryGetValue(sourceType.Trim(), out var snowflakeType))
        {
            return snowflakeType;
        }

        // Default to VARCHAR for unrecognized types
        return "VARCHAR";
    }

    /// <summary>
    /// Precision and scale are always reset to 0, whatever the caller passed in.
    /// </summary>
    public override string MapToSnowflakeType(string sourceType, ref int precision, ref int scale)
    {
        precision = 0;
        scale = 0;
        return MapToSnowflakeType(sourceType);
    }

    /// <summary>
    /// Determines if the data type is a string type
    /// </summary>
    /// <param name="sourceType">Source type</param>
    /// <returns>true if it is a string type</returns>
    public bool IsStringDataType(string sourceType)
    {
        // Unknown and blank types map to VARCHAR, so this returns true for them if VARCHAR is one
        // of the string types.
        var mappedType = MapToSnowflakeType(sourceType);
        return SnowflakeTypeUtils.StringTypes.Contains(mappedType);
    }

    /// <summary>
    /// Determines if the data type is a date/time type
    /// </summary>
    /// <param name="sourceType">Source type</param>
    /// <returns>true if it is a date/time type</returns>
    public bool IsDateDataType(string sourceType)
    {
        // The IsKnownDataType check stops the VARCHAR fallback for unknown types from being tested
        // as a date.
        return IsKnownDataType(sourceType)
            && SnowflakeTypeUtils.DateTimeTypes.Contains(MapToSnowflakeType(sourceType));
    }

    public bool IsDayTruncatableDataType(string sourceType)
    {
        return IsKnownDataType(sourceType)
            && SnowflakeTypeUtils.DayTruncatableTypes.Contains(MapToSnowflakeType(sourceType));
    }

    /// <summary>
    /// Determines if the data type is a numeric type
    /// </summary>
    /// <param name="sourceType">Source type</param>
    /// <returns>true if it is a numeric type</returns>
    public bool IsNumericDataType(string sourceType)
    {
        // This is never true for an unknown type, because the fallback is VARCHAR.
        var mappedType = MapToSnowflakeType(sourceType);
        return string.Equals(mappedType, "NUMBER", StringComparison.OrdinalIgnoreCase) ||
               string.Equals(mappedType, "FLOAT", StringComparison.OrdinalIgnoreCase);
    }

    public bool IsKnownDataType(string sourceType)
    {
        return !string.IsNullOrWhiteSpace(sourceType)
            && TypeMapping.ContainsKey(sourceType.Trim());
    }
}
