/*
 * Carries the account id and user that the telemetry server adds to its common tags.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Telemetry.Models;

public class SetAccountMetadataRequest
{
    public string SnowflakeAccountId { get; set; } = string.Empty;
    public string SnowflakeUser { get; set; } = string.Empty;
}
