namespace Snowflake.DataMigrator.Core.Infrastructure.Dtos;

/// <summary>
/// Snowflake settings. Use this for Snowflake connection configuration.
/// </summary>
public class SnowflakeSettingsDto
{
    /// <summary>
    /// Gets and sets Snowflake connection string. Example:
    /// "account=&lt;account&gt;;host=&lt;account&gt;.snowflakecomputing.com;user=&lt;user&gt;;password=&lt;password&gt;;role=&lt;role&gt;;warehouse=&lt;warehouse&gt;;Db=&lt;database&gt;;schema=&lt;schema&gt;;"
    /// </summary>
    public required string ConnectionString { get; init; }

    /// <summary>
    /// Optional Snowflake staging details.
    /// </summary>
    public SnowflakeStageDto Stage { get; init; }
}
