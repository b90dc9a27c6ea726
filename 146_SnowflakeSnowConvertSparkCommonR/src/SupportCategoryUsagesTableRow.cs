/*
 * An unchangeable report row with a name and its count and percentage, both given as already
 * formatted strings.
 */
namespace Snowflake.SnowConvert.SparkCommon.Reports;

public class SupportCategoryUsagesTableRow
{
    public SupportCategoryUsagesTableRow(string name, string supportCategoriesCount,
        string supportCategoriesPercentage)
    {
        Name = name;
        SupportCategoriesCount = supportCategoriesCount;
        SupportCategoriesPercentage = supportCategoriesPercentage;
    }

    public string Name { get; }
    public string SupportCategoriesCount { get; }
    public string SupportCategoriesPercentage { get; }
}
