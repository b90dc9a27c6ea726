/*
 * Inserts analyzer-recommended secondary indexes into a Hybrid Table's element list. TrySplice
 * builds analyzer input from the elements using the configured name comparer and asks the shared
 * analyzer for recommendations. It turns each recommendation into a synthesized index through the
 * factory and may place a comment above it. The indexes go just before the first FOREIGN KEY
 * constraint, or at the end when there is none. The return value is the number of indexes
 * inserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Utils
{
    /// <summary>
    /// Splices analyzer-recommended secondary indexes into Hybrid Table element lists.
    /// </summary>
    public static class HybridTableSecondaryIndexSplicer
    {
        private static readonly HybridTableIndexAnalyzer Analyzer = new();

        /// <summary>
        /// Returns 0 with result still the unchanged input when secondary indexes are disabled or
        /// nothing is recommended; otherwise returns the recommendation count and a copied element
        /// list.
        /// </summary>
        public static int TrySplice(
            SqlTableElementList elements,
            IMigrationDataService migrationDataService,
            IReplacerEwiProcessorContext ctx,
            out SqlTableElementList result)
        {
            ArgumentNullException.ThrowIfNull(elements);
            ArgumentNullException.ThrowIfNull(migrationDataService);
            ArgumentNullException.ThrowIfNull(ctx);

            // The out parameter is assigned before any early return, so callers always get a
            // usable list.
            result = elements;
            if (!migrationDataService.EnableHybridSecondaryIndexes)
            {
                return 0;
            }

            IdentifierNameComparer comparer = migrationDataService.HybridTableNameComparer;
            HybridTableIndezalnoTiaisInput input = HybridTableIndezalnoTiaisInputBuilder.Build(elements, comparer);
            IReadOnlyList<HybridIndexRecommendation> recommendations =
                Analyzer.Analyze(input, enableSecondaryIndexes: true, comparer);

            if (recommendations.Count == 0)
            {
                return 0;
            }

            // For elements [colA, colB, PK, FK] the insert index is 3, so the output is [colA,
            // colB, PK, idx1, idx2, FK]; the loops copy the prefix, add the indexes, then copy the
            // remainder.
            int insertIndex = FindInsertIndex(elements.TableElements);
            List<ISqlTableElement> spliced = new(elements.TableElements.Count + recommendations.Count);

            // A context that is not a ToSnowContext gives null here, which is passed on to the
            // comment helper.
            ToSnowContext? toSnowContext = ctx as ToSnowContext;
            for (int i = 0; i < insertIndex; i++)
            {
                spliced.Add(elements.TableElements[i]);
            }

            foreach (HybridIndexRecommendation recommendation in recommendations)
            {
                SqlSecondaryIndex synthesizedIndex = HybridTableSecondaryIndexFactory.Create(
                    recommendation.IndexName,
                    recommendation.Columns,
                    recommendation.IncludeColumns);

                string comment = FormatIndexComment(recommendation);
                if (!string.IsNullOrWhiteSpace(comment))
                {
                    synthesizedIndex = NodeCommentsUtils.AddCommentInPosition(
                        synthesizedIndex,
                        CommentPos.Above,
                        comment,
                        toSnowContext);
                }

                spliced.Add(synthesizedIndex);
            }

            for (int i = insertIndex; i < elements.TableElements.Count; i++)
            {
                spliced.Add(elements.TableElements[i]);
            }

            result = elements.Copy(spliced, null);
            return recommendations.Count;
        }

        private static int FindInsertIndex(IList<ISqlTableElement> tableElements)
        {
            for (int i = 0; i < tableElements.Count; i++)
            {
                if (IsForeignKeyConstraint(tableElements[i]))
                {
                    return i;
                }
            }

            return tableElements.Count;
        }

        private static bool IsForeignKeyConstraint(ISqlTableElement element)
        {
            if (element is SqlTableConstraintDefinition direct &&
                direct.TableConstraint is SqlReferentialConstraintDefinition)
            {
                return true;
            }

            // Elements that are not direct constraint definitions are probed by reflection for an
            // Item member whose Constraint member holds the definition, so wrapped constraints are
            // recognized too.
            object? item = HybridTableConstraintReflection.TryGetMemberValue(element, "Item");
            if (item is not null &&
                HybridTableConstraintReflection.TryGetMemberValue(item, "Constraint")
                    is SqlTableConstraintDefinition named)
            {
                return named.TableConstraint is SqlReferentialConstraintDefinition;
            }

            return false;
        }

        /// <summary>
        /// Foreign-key-sourced recommendations get a fixed comment; others use the analyzer's
        /// Reason, and a blank reason attaches no comment.
        /// </summary>
        private static string FormatIndexComment(HybridIndexRecommendation recommendation)
        {
            if (recommendation.Source != HybridIndexRecommendationSource.ForeignKey)
            {
                return recommendation.Reason;
            }

            return "Auto-generated index for FOREIGN KEY columns";
        }
    }
}
