using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

using Snowflake.SnowConvert.Results;

using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation
{
    /// <summary>
    /// Synthesizes a string value guaranteed absent from a column's own values, so a
    /// <see cref="Emit.ExecCaseCategory.Miss"/> arg fails at the database's own join semantics
    /// rather than at a type mismatch. The only input is the column's own bound values.
    /// </summary>
    internal sealed class StringMissSynthesizer : IMissSynthesizer
    {
        /// <summary>
        /// The alphabet's order decides which candidate wins, so the same column values always
        /// yield the same miss.
        /// </summary>
        private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz";

        public IPreparedMiss? Prepare(IReadOnlyList<object> columnValues)
        {
            // One fixed miss for the whole statement: a single-character value when the first
            // string seen is empty, otherwise a variant of that string with its last character
            // replaced, whichever is first absent from the column's values.
            var set = new HashSet<string>(StringComparer.Ordinal);
            string? seed = null;
            foreach (var value in columnValues)
            {
                if (value is string s)
                {
                    set.Add(s);
                    // The seed is the first string value only. Values that are not strings are
                    // neither seeds nor counted against candidates.
                    seed ??= s;
                }
            }

            if (seed == null)
            {
                // There is no string value to vary, either because the list is empty or because
                // none of its values are strings, so no miss is offered.
                return null;
            }

            var candidate = seed.Length == 0 ? FirstAbsentSingleChar(set) : FirstAbsentLastCharVariant(seed, set);
            return candidate != null ? new FixedPreparedMiss(candidate) : null;
        }

        private static string? FirstAbsentSingleChar(HashSet<string> set)
        {
            foreach (var c in Alphabet)
            {
                var candidate = c.ToString();
                if (!set.Contains(candidate))
                {
                    return candidate;
                }
            }

            return null;
        }

        private static string? FirstAbsentLastCharVariant(string seed, HashSet<string> set)
        {
            var chars = seed.ToCharArray();
            foreach (var c in Alphabet)
            {
                // Keeping the current last character would rebuild the seed, which is always in
                // the set. For seed "AB" the first try is "AA".
                if (c == chars[^1])
                {
                    continue;
                }

                chars[^1] = c;
                var candidate = new string(chars);
                if (!set.Contains(candidate))
                {
                    return candidate;
                }
            }

            // All 61 other last characters produce values already in the column.
            return null;
        }
    }
}
