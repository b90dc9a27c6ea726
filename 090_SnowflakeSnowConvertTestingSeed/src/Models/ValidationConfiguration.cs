using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Configuration for the validation steps.
/// </summary>
internal class ValidationConfiguration
{
    /// <summary>
    /// Whether schema validation should be performed
    /// </summary>
    [YamlMember(Alias = "schema_validation")]
    public bool SchemaValidation { get; set; } = false;

    /// <summary>
    /// Whether row validation should be performed
    /// </summary>
    [YamlMember(Alias = "row_validation")]
    public bool RowValidation { get; set; } = false;

    /// <summary>
    /// Whether metrics validation should be performed
    /// </summary>
    [YamlMember(Alias = "metrics_validation")]
    public bool MetricsValidation { get; set; } = true;

    /// <summary>
    /// Maximum number of failed rows
    /// </summary>
    [YamlMember(Alias = "max_failed_rows_number")]
    public int MaxFailedRowsNumber { get; set; } = 100;

    /// <summary>
    /// Relative tolerance for DOUBLE comparisons
    /// </summary>
    [YamlMember(Alias = "tolerance")]
    public double Tolerance { get; set; } = 1e-2;
}
