namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// A code unit that was discovered but skipped from test generation.
/// Reasons include: missing execution data, low length score,
/// unsupported execution method, or structural fingerprint match.
/// </summary>
/// <param name="Id">The code unit identifier.</param>
/// <param name="Name">The code unit display name.</param>
/// <param name="Reason">The skip reason (e.g., "No executions")</param>
public sealed record SkippedCodeUnitInfo(string Id, string Name, string Reason);
