/*
 * Immutable record pairing a constraint kind and its list of parameter names with one limit
 * string, plus optional derivation, limit type and unit.
 */
#nullable enable
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record ArtifactJointConstraint(
    string Kind,
    IReadOnlyList<string> Parameters,
    string Limit,
    string? DerivedFrom = null,
    string? LimitType = null,
    string? Unit = null);
