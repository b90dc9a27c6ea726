#nullable enable

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// One column a parameter binds to, with how it compares (= / LIKE) and, for
/// range-predicate columns, which paired parameter forms its window.
/// </summary>
public sealed record ArtifactColumnBinding(
    string Table,
    string Column,
    string Operator,
    int? Rank = null,
    string? PairedWith = null,
    string? ViaVariable = null,
    string? ValueKind = null,
    ArtifactValueExpression? Transform = null);
