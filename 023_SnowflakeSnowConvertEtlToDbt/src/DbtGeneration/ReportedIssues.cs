// Written from its caller (no file of the first commit holds it): FlatFileSourceTranslator's issue names, the
// 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class ReportedIssues
{
    public const IssueName FlatFileSourceDelimitedAttributeUsesConnectionDefault = IssueName.SSISFlatFileFeatureNotSupported;
    public const IssueName FlatFileSourceConnectionManagerMissingFileName = IssueName.SSISFlatFileStagePathRequiresMapping;
    public const IssueName NotPortedConnectionManagerPropertyExpression = IssueName.SSISPropertyExpressionNotSupported;
    public const IssueName FlatFileSourceHeaderRowDelimiterIgnored = IssueName.SSISFlatFileNonStandardHeaderRowDelimiter;
    public const IssueName ColumnTypeForErrorOutputWillUseNonDefaultLength = IssueName.SSISFlatFileErrorOutputRawRow;
    public const IssueName ConnectionManagerNotFound = IssueName.SSISFlatFileConnectionManagerNotFound;
    public const IssueName FlatFileSourceUnsupportedFormat = IssueName.SSISFlatFileFormatNotSupported;
    public const IssueName FlatFileSourceFixedWidthRequiresCompleteLayout = IssueName.SSISFlatFileFixedWidthLayoutIncomplete;
}
