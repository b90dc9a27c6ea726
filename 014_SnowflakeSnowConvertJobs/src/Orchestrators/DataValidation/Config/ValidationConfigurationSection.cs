/*
 * Holds the YAML switches for which validation kinds run; when keys are absent, schema and metrics
 * validation stay on and row validation stays off.
 */
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Config;

public class ValidationConfigurationSection
{
    [YamlMember(Alias = "row_validation")]
    public bool RowValidation { get; set; } = false;

    [YamlMember(Alias = "schema_validation")]
    public bool SchemaValidation { get; set; } = true;

    [YamlMember(Alias = "metrics_validation")]
    public bool MetricsValidation { get; set; } = true;
}
