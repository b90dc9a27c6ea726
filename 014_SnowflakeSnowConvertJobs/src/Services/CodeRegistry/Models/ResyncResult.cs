namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry.Models;

/// <summary>
/// The code units a resync picked up; empty when no modified file was found.
/// </summary>
public record ResyncResult(IReadOnlyList<ResyncedCodeUnit> ResyncedCodeUnits);
