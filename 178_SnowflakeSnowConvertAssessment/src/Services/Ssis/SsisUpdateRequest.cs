/*
 * Carries one package's update: a required path plus optional status, analysis and classification.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

public sealed record SsisUpdateRequest
{
    public required string PackagePath { get; init; }
    public string? Status { get; init; }
    public string? Analysis { get; init; }
    public string? Classification { get; init; }
}
