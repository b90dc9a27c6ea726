#nullable enable
using System;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// INFERRED numerics for a procedure parameter: observed column types
/// (column_inference.parameter_columns).
/// </summary>
public sealed record ArtifactParameterColumn(
    string Column,
    string Type,
    int? Precision = null);
