#nullable enable

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Safe-forward proof for a parameter: which procedure forwards it and whether that is
/// resolved safe. An unresolved (non-file-local) forward means the producer could land
/// anywhere, so this parameter's output contract is unknown.
/// </summary>
public sealed record ArtifactParameterForward(
    string Procedure,
    string Parameter,
    bool? Resolved);
