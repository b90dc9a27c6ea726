using System;
using System.Linq;
using System.Text.Json;

using Snowflake.SnowConvert.Results;

using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation
{
    /// <summary>
    /// Synthetic width constants and the width-fit helper for testbed-authored string values.
    /// </summary>
    public static class SyntheticStringWidths
    {
        /// <summary>
        /// The fallback string width for variants the testbed authors itself rather than
        /// deriving from a captured literal.
        /// </summary>
        public const int Default = 8;

        /// <summary>
        /// The maximum width for synthesized strings.
        /// </summary>
        public const int Max = 256;

        /// <summary>
        /// Returns <paramref name="value"/> cut to at most <paramref name="width"/>
        /// characters with surrounding whitespace removed, or <paramref name="value"/> unchanged
        /// if it already fits.
        /// </summary>
        public static string FitToWidth(string value, int width)
        {
            // A negative width never takes this path, because no length is below zero.
            if (value.Length <= width)
            {
                return value;
            }

            // Clamping to zero keeps Substring from throwing, so a width of -3 yields an empty
            // string.
            var maxWidth = Math.Max(width, 0);
            var trimmedStart = value.TrimStart();
            // Leading spaces are skipped before cutting. With "  ab cd" and width 3, the cut gives
            // "ab ", and trimming the end leaves "ab".
            var candidate = (trimmedStart.Length > maxWidth
                ? trimmedStart.Substring(0, maxWidth)
                : trimmedStart).TrimEnd();

            // When trimming leaves nothing, fall back to the untrimmed prefix of the value.
            return candidate.Length > 0 ? candidate : value.Substring(0, maxWidth);
        }
    }
}
