using System.Collections.Generic;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Aggregate result of resolving supporting artifacts:
/// the artifact list AND the snapshot gating decision.
/// </summary>
public sealed record SupportingArtifactResolution(
    IReadOnlyList<SupportingArtifact> Artifacts,
    SnapshotGateDecision SnapshotGate);

/// <summary>
/// Decision on whether the snapshot may be in the deployed artifact set,
/// with an optional skip reason and path.
/// </summary>
public sealed record SnapshotGateDecision(
    bool Deploy,
    string? SkipReason = null,
    string? Path = null);
