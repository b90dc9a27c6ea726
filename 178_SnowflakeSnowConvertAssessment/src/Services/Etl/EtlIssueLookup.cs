namespace Snowflake.SnowConvert.Assessment.Services.Etl;

/// <summary>
/// Issue lookup entry holding a severity.
/// </summary>
public sealed record EtlIssueLookup(
    string Severity)
{
}
