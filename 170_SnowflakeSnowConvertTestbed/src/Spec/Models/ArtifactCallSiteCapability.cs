namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// A substitution fed into a callee parameter at a call site.
/// <see cref="Expression"/> is the substituted expression text;
/// <see cref="ValueKind"/> is its value category when known.
/// </summary>
public sealed record ArtifactNullSubstitution(
    string Expression,
    string? ValueKind = null);

/// <summary>
/// An argument observed for a callee parameter. ValueKind is the value
/// category when known.
/// </summary>
public sealed record ArtifactObservedArgument(
    string Expression,
    string? ValueKind = null);
