/*
 * Validates the 17-column Spark mapping table. Each row gets the shared checks, then column 14
 * must be exactly TRUE or FALSE, and unless it parses as true, SNOWPARK_CONNECT_EWI must be
 * non-blank.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;

public class SparkConversionStatusValidator : ConversionStatusValidator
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
        "EWICode",
        "IS_SNOWPARK_CONNECT_SUPPORTED",
        "IS_SNOWPARK_CONNECT_TOOL_SUPPORTED",
        "SNOWPARK_CONNECT_EWI"
    };

    protected override int ExpectedColumnCount => 17;

    protected override void VerifyRow(string[] row, ICollection<string> fullNames, int line)
    {
        this.VerifyCommonRowAttributes(row, fullNames, line);
        var isScosSupported = row.GetValueAtIndex(ConversionStatusValidationUtils.IsScosSupportedColumnIndex);
        this.VerifyBooleanColumns(isScosSupported, "IS_SCOS_SUPPORTED", line);
        var scosEwi = row.GetValueAtIndex(ConversionStatusValidationUtils.ScosEwiColumnIndex);
        this.VerifyScosEwi(scosEwi, isScosSupported, line);
    }

    private void VerifyScosEwi(string scosEwi, string isScosSupported, int line)
    {
        // TryParse ignores letter case and leaves false when parsing fails, so an empty or invalid
        // value also requires an EWI. For example, FALSE with a blank EWI adds an error.
        bool.TryParse(isScosSupported, out var isScosSupportedBoolean);

        if ( !isScosSupportedBoolean && string.IsNullOrWhiteSpace(scosEwi) )
        {
            this.AddError($"The SNOWPARK_CONNECT_EWI column must have a value when IS_SCOS_SUPPORTED is False. Line: {line}");
        }
    }
}
