/*
 * Holds one edge's Id and IsMissing, fixed at construction, and appends relation types in
 * first-seen order, dropping repeats by ordinal comparison.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry
{
    /// <summary>
    /// Collects one dependency edge's identity and its ordered, de-duplicated relation types.
    /// </summary>
    internal sealed class DependencyAccumulator
    {
        private readonly HashSet<string> seen = new HashSet<string>(StringComparer.Ordinal);

        public DependencyAccumulator(string? id, bool? isMissing)
        {
            Id = id;
            IsMissing = isMissing;
            RelationTypes = new List<string>();
        }

        public string? Id { get; }

        public bool? IsMissing { get; }

        public List<string> RelationTypes { get; }

        public void AddRelationType(string? relationType)
        {
            // A null relation type is stored as an empty string, so null and "" count as the same
            // type and only the first is kept.
            var value = relationType ?? string.Empty;
            if (seen.Add(value))
            {
                RelationTypes.Add(value);
            }
        }
    }
}
