#nullable enable
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// How a parameter maps onto table columns for the generated procedure call
/// (static_context.parameter_mappings). Several bindings on one parameter
/// mean it fans out to multiple columns (genuine divergence).
/// </summary>
public sealed record ArtifactParameterBinding(
    string Parameter,
    IReadOnlyList<ArtifactColumnBinding> Bindings,
    bool BranchLinked = false);
