using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;

/// <summary>
/// Anchor facts: the anchor groups, the foundation set, and the set of reached ids.
/// </summary>
internal sealed record AnchorFacts(
    IReadOnlyList<AnchorGroup> Groups,
    IReadOnlySet<string> Foundation,
    IReadOnlySet<string> Reached);
