/*
 * Declares immutable positional records for spec data, where predicate nodes nest through Children
 * and Filter to form a tree.
 */
using System.Collections.Generic;
using System.Text.Json;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record ArtifactRowByteBudget(int MaxRowBytes);

public sealed record ArtifactDateRange(string Low, string High);

/// <summary>
/// Period is nullable, so a range can leave it out; nothing here checks that Low is at most High.
/// </summary>
public sealed record ArtifactNumericRange(long Low, long High, long? Period);

public sealed record ArtifactForeignKey(IReadOnlyList<string> ChildColumns, string ParentTable, IReadOnlyList<string> ParentColumns, string ConstraintName = null);

public sealed record ArtifactPredicateDecomposition(string Raw, ArtifactPredicateNode Root, IReadOnlyList<ArtifactPredicateDiagnostic> Diagnostics = null);

/// <summary>
/// Only Kind is required and every other member defaults to null, so readers must null-check before
/// walking Children or Filter.
/// </summary>
public sealed record ArtifactPredicateNode(string Kind, IReadOnlyList<string> Columns = null, string Operator = null, IReadOnlyList<string> Values = null, IReadOnlyList<ArtifactPredicateNode> Children = null, string Parameter = null, string Table = null, string Aggregate = null, long? Operand = null, ArtifactPredicateNode Filter = null, ArtifactLikePattern Like = null, IReadOnlyList<string> GroupBy = null);
