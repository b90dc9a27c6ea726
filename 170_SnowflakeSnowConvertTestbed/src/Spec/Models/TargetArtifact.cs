using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

// Structural projections surfaced on a converted artifact.

/// A string segment: an offset from the end (0 = the end itself), the width
/// fixed there, and the domain of its value.
public sealed record ArtifactStringSegment(int OffsetFromEnd = 0, int Width = 0, string? ValueDomain = null);

/// A generated index with its member columns in key order.
public sealed record ArtifactIndex(
    IReadOnlyList<string> Columns,
    string? Name = null,
    bool IsUnique = false,
    bool IsClustered = false);

/// A generated INSERT's projection: its target, its target columns, and the
/// columns the statement fixes as constants.
public sealed record ArtifactInsertTarget(
    string TargetTable,
    IReadOnlyList<ArtifactInsertTargetColumn> Columns,
    IReadOnlyList<string>? StatementConstantColumns = null,
    IReadOnlyList<string>? GroupByColumns = null,
    bool? GroupByComplete = null,
    IReadOnlyList<ArtifactInsertColumnDerivation>? Derivations = null);

/// A column derivation: the value one target column is computed as.
/// FromColumn names the source column; Expression is the derivation, or null
/// with Unevaluable naming why.
public sealed record ArtifactInsertColumnDerivation(
    string TargetColumn,
    string FromColumn,
    ArtifactValueExpression? Expression = null,
    string? Unevaluable = null);

/// One target column of an INSERT and the source column its values carry.
public sealed record ArtifactInsertTargetColumn(
    string TargetColumn,
    string SourceTable,
    string SourceColumn,
    bool? CarriesWidth = null,
    bool? CarriesIdentity = null);

/// The target's index key byte ceilings.
public sealed record ArtifactIndexKeyByteBudget(int ClusteredBytes, int NonClusteredBytes);
