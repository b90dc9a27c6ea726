using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;

[ExcludeFromCodeCoverage]
public static class ReaderWriterFormatUtils
{
    // Converts a directly configured type from the text type
    // To a type recognized by the SMA
    public static ReaderWriterFormat Parse(string value)
    {
        // Case-insensitive, so "csv" and "CSV" give the same member; any unmatched text maps to
        // UNKNOWN instead of failing.
        if (!Enum.TryParse(value, true, out ReaderWriterFormat configType))
        {
            return ReaderWriterFormat.UNKNOWN;
        }

        return configType;
    }
}
