/*
 * Three ETL target dialect setting values, with "N/A" standing for not applicable.
 */
namespace Miberia.Snow.Common.Utils;

public static class ConversionSettingsEtlTargetDialectValue
{
    public const string NotApplicable = "N/A";
    public const string SnowflakeScripting = "snowflakeScripting";
    public const string Dbt = "dbt";
}
