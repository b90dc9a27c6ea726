/*
 * Validates the 14-column Pandas mapping table, whose header is the Spark header without its three
 * SNOWPARK_CONNECT columns; each row gets only the shared checks in VerifyCommonRowAttributes.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public class PandasConversionStatusValidator : ConversionStatusValidator
{
    protected override IReadOnlyCollection<string> ExpectedHeader => new[]
    {
        "CATEGORY",
        "SPARK_FULLY_QUALIFIED_NAME",
        "SPARK_NAME",
        "SPARK_CLASS",
        "SPARK_DEF",
        "SNOWPARK_FULLY_QUALIFIED_NAME",
        "SNOWPARK_NAME",
        "SNOWPARK_CLASS",
        "SNOWPARK_DEF",
        "TOOL_SUPPORTED",
        "SNOWFLAKE_SUPPORTED",
        "MAPPING_STATUS",
        "WORKAROUND_COMMENT",
        "EWICode"
    };

    /// <summary>
    /// Must equal the 14 names in ExpectedHeader.
    /// </summary>
    protected override int ExpectedColumnCount => 14;
    protected override void VerifyRow(string[] row, ICollection<string> fullNames, int line)
    {
        this.VerifyCommonRowAttributes(row, fullNames, line);
    }
}
