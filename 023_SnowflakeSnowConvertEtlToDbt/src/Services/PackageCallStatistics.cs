/*
 * Record holding a single mutable call counter, starting at zero.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Services;

internal sealed record PackageCallStatistics
{
    public int CallCount { get; set; } = 0;
}
