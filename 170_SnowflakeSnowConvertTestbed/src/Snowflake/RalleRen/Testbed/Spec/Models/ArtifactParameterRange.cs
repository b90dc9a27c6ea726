#nullable enable

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// DECLARED numerics for a procedure parameter: explicit range_constraints.
/// </summary>
public sealed record ArtifactParameterRange(
    string Kind,
    string Low,
    string High,
    string? DerivedFrom = null,
    string? LimitType = null);
