/*
 * Turns a table's non-unique source indexes and its foreign keys into hybrid index
 * recommendations, or returns an empty list when secondary indexes are disabled. Source indexes
 * are processed first, then foreign keys, and both share one set of ordered column keys. So a
 * foreign key whose columns match an already recommended index, in the same order, is dropped.
 * Foreign keys whose columns all lie in the primary key are skipped. Column names are compared in
 * the canonical form of an IdentifierNameComparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Utils;

/// <summary>
/// Recommends secondary indexes for a hybrid table from its source indexes and foreign keys.
/// </summary>
public sealed class HybridTableIndexAnalyzer
{
    private const string FkIndexNamePrefix = "idx_fk_";

    public IReadOnlyList<HybridIndexRecommendation> Analyze(
        HybridTableIndezalnoTiaisInput input,
        bool enableSecondaryIndexes,
        IdentifierNameComparer? nameComparer = null)
    {
        // These checks run before the enableSecondaryIndexes test, so malformed input throws even
        // when the result would be empty.
        ArgumentNullException.ThrowIfNull(input);
        ArgumentNullException.ThrowIfNull(input.PrimaryKeyColumns);
        ArgumentNullException.ThrowIfNull(input.ForeignKeys);
        ArgumentNullException.ThrowIfNull(input.SourceIndexes);

        if (!enableSecondaryIndexes)
        {
            return Array.Empty<HybridIndexRecommendation>();
        }

        var comparer = nameComparer ?? new IdentifierNameComparer(SqlSymbolKeyFactory.Instance);
        var recommendations = new List<HybridIndexRecommendation>();
        // A key holds canonical column names in their given order, so (a, b) and (b, a) count as
        // different indexes, and the first entry to claim a key wins.
        var seenKeys = new HashSet<string>(StringComparer.Ordinal);
        var primaryKeySet = BuildColumnSet(input.PrimaryKeyColumns, comparer);

        foreach (var sourceIndex in input.SourceIndexes)
        {
            ArgumentNullException.ThrowIfNull(sourceIndex);
            ArgumentException.ThrowIfNullOrEmpty(sourceIndex.Name);
            ArgumentNullException.ThrowIfNull(sourceIndex.Columns);

            if (sourceIndex.Columns.Count == 0)
            {
                throw new ArgumentException("Source index columns must be non-empty.", nameof(input));
            }

            // Unique indexes are neither recommended nor recorded in seenKeys, so a foreign key on
            // the same columns can still get its own index.
            if (sourceIndex.IsUnique)
            {
                continue;
            }

            var key = BuildOrderedKey(sourceIndex.Columns, comparer);
            if (seenKeys.Add(key))
            {
                // A null include list becomes empty, so no recommendation carries a null
                // IncludeColumns.
                var includeColumns = sourceIndex.IncludeColumns ?? Array.Empty<string>();
                recommendations.Add(new HybridIndexRecommendation(
                    sourceIndex.Name,
                    sourceIndex.Columns,
                    includeColumns,
                    HybridIndexRecommendationSource.SourceIndex,
                    "Converted from source index '" + sourceIndex.Name + "'"));
            }
        }

        foreach (var foreignKey in input.ForeignKeys)
        {
            ArgumentNullException.ThrowIfNull(foreignKey);
            ArgumentNullException.ThrowIfNull(foreignKey.Columns);

            if (foreignKey.Columns.Count == 0)
            {
                throw new ArgumentException("Foreign key columns must be non-empty.", nameof(input));
            }

            if (IsSubsetOfPrimaryKey(foreignKey.Columns, primaryKeySet, comparer))
            {
                continue;
            }

            var key = BuildOrderedKey(foreignKey.Columns, comparer);
            if (seenKeys.Add(key))
            {
                // The name uses SnowflakeIdentifierComparer, not the supplied comparer. For
                // columns (a, b) it is "idx_fk_" plus the canonical a, then "_", then the
                // canonical b.
                var indexName = BuildFkIndexName(foreignKey.Columns);
                recommendations.Add(new HybridIndexRecommendation(
                    indexName,
                    foreignKey.Columns,
                    Array.Empty<string>(),
                    HybridIndexRecommendationSource.ForeignKey,
                    "Auto-generated index for FOREIGN KEY columns"));
            }
        }

        return recommendations;
    }

    private static HashSet<string> BuildColumnSet(IReadOnlyList<string> columns, IdentifierNameComparer comparer)
    {
        var set = new HashSet<string>(StringComparer.Ordinal);
        foreach (var column in columns)
        {
            set.Add(comparer.Canonicalize(column));
        }

        return set;
    }

    private static bool IsSubsetOfPrimaryKey(
        IReadOnlyList<string> foreignKeyColumns,
        HashSet<string> primaryKeySet,
        IdentifierNameComparer comparer)
    {
        if (primaryKeySet.Count == 0)
        {
            return false;
        }

        // Order and count don't matter: foreign key (b, a) against primary key (a, b, c) counts as
        // a subset, so it is skipped.
        foreach (var column in foreignKeyColumns)
        {
            if (!primaryKeySet.Contains(comparer.Canonicalize(column)))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The U+001F separator keeps names that contain commas or underscores from running together,
    /// e.g. [a_b] and [a, b] give different keys.
    /// </summary>
    private static string BuildOrderedKey(IReadOnlyList<string> columns, IdentifierNameComparer comparer)
        => string.Join('\u001F', columns.Select(comparer.Canonicalize));

    private static string BuildFkIndexName(IReadOnlyList<string> columns)
    {
        var canonicalColumns = columns.Select(SnowflakeIdentifierComparer.Canonicalize);
        return FkIndexNamePrefix + string.Join('_', canonicalColumns);
    }
}
