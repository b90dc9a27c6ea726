/*
 * Three dbt consolidation setting values; Default is spelled in upper case, the other two in
 * PascalCase.
 */
namespace Miberia.Snow.Common.Utils;

public static class ConversionSettingsDbtConsolidationOptionValue
{
    public const string Default = "DEFAULT";
    public const string ConsolidateDbtProjects = "ConsolidateDbtProjects";
    public const string ConsolidateAsSingleDbtProject = "ConsolidateAsSingleDbtProject";
}
