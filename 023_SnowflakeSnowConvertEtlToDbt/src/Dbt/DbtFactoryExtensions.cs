/*
 * Picks the report output name from the query's source element output, else the transformation
 * default, else the literal DEFAULT.
 */
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration;
namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

public static class DbtFactoryExtensions
{
    private const string DefaultOutputNameForReport = "DEFAULT";

    public static string GetOutputNameForElementsReport(this ISqlQueryForDbt query)
    {
        return query.SourceElementOutput
            ?? query.Transformation?.DefaultOutputName
            ?? DefaultOutputNameForReport;
    }
}
