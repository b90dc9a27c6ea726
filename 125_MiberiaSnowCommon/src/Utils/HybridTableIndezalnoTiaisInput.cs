/*
 * Immutable records passed into and out of HybridTableIndexAnalyzer. Primary key columns, foreign
 * key facts and source index facts form the input, and HybridIndexRecommendation carries each
 * suggested index with its origin and reason.
 */
using System.Collections.Generic;

namespace Miberia.Snow.Common.Utils;

public sealed record HybridSourceIndexFact(
    string Name,
    IReadOnlyList<string> Columns,
    IReadOnlyList<string>? IncludeColumns = null,
    bool IsUnique = false);

public sealed record HybridForeignKeyFact(
    IReadOnlyList<string> Columns,
    string? ConstraintName = null);

public sealed record HybridTableIndezalnoTiaisInput(
    IReadOnlyList<string> PrimaryKeyColumns,
    IReadOnlyList<HybridForeignKeyFact> ForeignKeys,
    IReadOnlyList<HybridSourceIndexFact> SourceIndexes);

public sealed record HybridIndexRecommendation(
    string IndexName,
    IReadOnlyList<string> Columns,
    IReadOnlyList<string> IncludeColumns,
    HybridIndexRecommendationSource Source,
    string Reason);
