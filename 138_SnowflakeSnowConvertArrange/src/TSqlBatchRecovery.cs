using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Snowflake.SnowConvert.Arrange
{
    /// <summary>
    /// Recovers batches lost when a multi-batch script loses its <c>GO</c> separators and
    /// fails to parse as a whole.
    /// </summary>
    public static partial class TSqlBatchRecovery
    {
        /// <summary>
        /// Returns a value indicating whether a parse result produced no usable batches —
        /// either batches could not be produced at all or errors made them unsafe to consume.
        /// </summary>
        /// <param name="source">The parse result to evaluate.</param>
        /// <returns><see langword="true"/> when the parse result has no usable batches.</returns>
        public static bool IsUnusableParse(TSqlSource source)
        {
            // Any parse error makes the result unusable even when some batches were produced; a
            // null Errors list counts as no errors.
            return source.Root is null
                || source.Root.Batches.Count == 0
                || source.Errors?.Count > 0;
        }

        /// <summary>
        /// Returns a value indicating whether <paramref name="candidate"/> recovered at least
        /// one batch and failed with fewer errors than <paramref name="original"/>.
        /// </summary>
        /// <param name="candidate">The parse result obtained after a repair attempt.</param>
        /// <param name="original">The parse result before the repair attempt.</param>
        /// <returns><see langword="true"/> when the repair attempt strictly improved the parse.</returns>
        public static bool IsBetterParse(
            TSqlSource candidate,
            TSqlSource original)
        {
            // A repair that still produces no batches is never better, whatever its error count.
            if (candidate.Root is null || candidate.Root.Batches.Count == 0)
            {
                return false;
            }

            var originalHasBatches = original.Root is not null
                && original.Root.Batches.Count > 0;
            var originalErrorCount = original.Errors?.Count ?? 0;
            var candidateErrorCount = candidate.Errors?.Count ?? 0;
            // Any candidate with batches beats an original with none; otherwise it must have
            // strictly fewer errors, so an equal count keeps the original.
            return !originalHasBatches || candidateErrorCount < originalErrorCount;
        }

        /// <summary>
        /// Inserts a <c>GO</c> batch separator before each object header comment and after each
        /// <c>SET QUOTED_IDENTIFIER</c> statement in <paramref name="code"/>. A header comment at
        /// the very start of the code keeps its position.
        /// </summary>
        /// <param name="code">The source code to repair.</param>
        /// <returns>
        /// The repaired source code, or <paramref name="code"/> unchanged when no object
        /// boundary was found.
        /// </returns>
        public static string InsertBatchSeparators(string code)
        {
            ArgumentNullException.ThrowIfNull(code);

            var inserted = false;
            var repaired = BatchBoundary().Replace(code, match =>
            {
                if (match.Groups["marker"].Success)
                {
                    // A header at index 0 gets no GO, which would otherwise leave an empty batch
                    // before it.
                    if (match.Index == 0)
                    {
                        return match.Value;
                    }

                    inserted = true;
                    // A plain "\n" is used regardless of the script's own line endings; the parser
                    // accepts either.
                    return "GO" + "\n" + match.Value;
                }

                inserted = true;
                return match.Value + "\n" + "GO";
            });

            // Returning the original instance when nothing was inserted lets callers detect "no
            // boundary found" and skip a reparse.
            return inserted ? repaired : code;
        }

        [GeneratedRegex(
            @"(?im)(?<marker>^[ \t\uFEFF]*/\*+[ \t]*Object[ \t]*:)|^[ \t\uFEFF]*SET[ \t]+QUOTED_IDENTIFIER[ \t]+(?:ON|OFF)[ \t]*(?=\r?\n|\z)")]
        private static partial Regex BatchBoundary();
    }
}
