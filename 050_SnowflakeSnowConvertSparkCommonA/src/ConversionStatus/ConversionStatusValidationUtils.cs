/*
 * Fixes the zero-based column positions of the Spark and Pandas mapping tables that the shared row
 * checks read, and offers one entry point per table. Each call builds a fresh validator, so errors
 * from one call never carry into the next.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public static class ConversionStatusValidationUtils
{
    /// <summary>
    /// Positions 14 to 16 exist only in the 17-column Spark table.
    /// </summary>
    public const int CategoryIndex = 0;
    public const int ApiFullyQualifiedNameColumnIndex = 1;
    public const int SnowparkFullNameColumnIndex = 5;
    public const int SnowparkNameColumnIndex = 6;
    public const int ToolSupportedColumnIndex = 9;
    public const int SnowflakeSupportedColumnIndex = 10;
    public const int MappingStatusColumnIndex = 11;
    public const int WorkAroundColumnIndex = 12;
    public const int EwiCodeColumnIndex = 13;
    public const int IsScosSupportedColumnIndex = 14;
    public const int IsScosToolSupportedColumnIndex = 15;
    public const int ScosEwiColumnIndex = 16;

    public static IEnumerable<StatusErrorInfo> VerifyConversionStatusSpark(IEnumerable<string[]> data)
    {
        var validator = new SparkConversionStatusValidator();
        return validator.VerifyConversionStatus(data);
    }

    public static IEnumerable<StatusErrorInfo> VerifyConversionStatusPandas(IEnumerable<string[]> data)
    {
        var validator = new PandasConversionStatusValidator();
        return validator.VerifyConversionStatus(data);
    }
}
