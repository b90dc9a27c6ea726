using Snowflake.SnowConvert.CodeUnitRegistry;
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Registry
{
    /// <summary>
    /// Reuses the Ids of the EXISTING registry entry's parts for corresponding
    /// new parts, matched by a caller-supplied key, so part ids stay stable
    /// across runs.
    /// </summary>
    public static class EtlPartIdReuse
    {
        /// <summary>
        /// Parts whose key is null never take part in matching, on either side.
        /// </summary>
        public static void CopyIds<TKey>(
            IEnumerable<Parts> existingParts,
            IEnumerable<Parts> newParts,
            Func<Parts, TKey?> keySelector,
            IEqualityComparer<TKey>? keyComparer = null)
            where TKey : class
        {
            // A null comparer uses the default equality for the key type.
            var idsByKey = new Dictionary<TKey, string>(keyComparer);
            foreach (var part in existingParts)
            {
                var key = keySelector(part);
                // Existing parts with no id have nothing to hand on; with duplicate keys the first
                // existing part wins through TryAdd.
                if (key != null && !string.IsNullOrEmpty(part.Id))
                {
                    idsByKey.TryAdd(key, part.Id);
                }
            }

            foreach (var part in newParts)
            {
                var key = keySelector(part);
                // New parts with no matching existing key keep whatever id they already carry.
                if (key != null && idsByKey.TryGetValue(key, out var id))
                {
                    part.Id = id;
                }
            }
        }
    }
}
