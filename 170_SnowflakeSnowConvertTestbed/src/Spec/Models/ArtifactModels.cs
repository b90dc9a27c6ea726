using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>An operand expression tree: a function applied to argument expressions, a column,
/// a parameter, or a literal, with its type and canonical form.</summary>
public sealed record ArtifactValueExpression(
    string? Fn = null,
    IReadOnlyList<ArtifactValueExpression>? Args = null,
    string? Column = null,
    string? Literal = null,
    string? Parameter = null,
    string? Type = null,
    string? Canonical = null
);

/// <summary>A comparison between a source column and its values or operand expressions.
/// *LatestOf* is the value-source subtree.</summary>
public sealed record ArtifactPredicate(
    string Table,
    string Column,
    string Operator,
    IReadOnlyList<string> Values,
    string? ValueKind = null,
    ArtifactValueExpression? Value = null,
    IReadOnlyList<string>? DependsOn = null,
    IReadOnlyList<ArtifactValueExpression>? Operands = null,
    ArtifactLikePattern? Like = null,
    ArtifactPredicateNode? LatestOf = null
);

/// <summary>One enclosed branch condition, with the columns it references.</summary>
public sealed record ArtifactBranch(
    string ConstructKind,
    int Line,
    string PredicateText,
    IReadOnlyList<ArtifactColumnRef> Columns,
    int? BranchId = null,
    ArtifactPredicateNode? Predicate = null
);

/// <summary>One referenced column with its type, the variable it is read through, its source,
/// its scale, and flags for the integer, number, date and datetime type classes.</summary>
public sealed record ArtifactColumnRef(
    string Table,
    string Column,
    string Type,
    string? ViaVariable = null,
    string? Source = null,
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsDate = false,
    int? Scale = null,
    bool IsDatetime = false
);
