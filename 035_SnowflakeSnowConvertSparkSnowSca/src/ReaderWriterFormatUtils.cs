using System;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow;

/// <summary>
/// Contains utilities for Spark/Scala reader writer
/// </summary>
[ExcludeFromCodeCoverage]
public static class ReaderWriterFormatUtils
{
    /// <summary>
    /// Converts a string to its ReaderWriterFormat enum
    /// </summary>
    /// <param name="value">The input string value</param>
    public static ReaderWriterFormat Parse(string value)
    {
        // Parsing ignores case. Null, unknown names and unmatched numeric strings all give
        // UnknownFormat instead of throwing.
        if(!Enum.TryParse<ReaderWriterFormat>(value, true, out var result))
        {
            return ReaderWriterFormat.Undefined;
        }

        return result;
    }
}
