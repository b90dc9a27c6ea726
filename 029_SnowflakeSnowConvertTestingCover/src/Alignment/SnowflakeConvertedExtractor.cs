using System.Collections.Generic;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Coverage.Models;
using Snowflake.SnowConvert.Testing.Coverage.Walkers.Converted;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment
{
    /// <summary>
    /// Extracts statement fragments and units from Snowflake (converted target) in-process AST.
    /// </summary>
    internal static class SnowflakeConvertedExtractor
    {
        /// <summary>
        /// Scans each fragment of the converted text as Snowflake SQL, emitting one <see cref="Models.ConvertedLeaf"/> per statement found.
        /// </summary>
        public static List<ConvertedLeaf> Extract(string convertedText, IScaiLogger logger = null)
        {
            var leaves = new List<ConvertedLeaf>();
            foreach (var fragment in EnumerateFragments(convertedText))
            {
                Emit(SnowflakeSqlScanner.ScanParsed(fragment, logger), leaves);
            }

            return leaves;
        }

        /// <summary>
        /// The pieces of a converted file to scan, in order: the normalized procedure body when there is
        /// one; otherwise the body between the <c>$$</c> tags followed by whatever comes after them; and
        /// the whole text when there are no such tags.
        /// </summary>
        internal static IEnumerable<string> EnumerateFragments(string sourceText)
        {
            // A normalized procedure body is the only fragment produced; the head and footer are
            // not scanned at all on this path.
            if (QuotedSqlProcedureBodyNormalizer.TryCreate(sourceText) is { } normalized)
            {
                yield return normalized.Text;
                yield break;
            }

            (var head, var body, _, var footer) = SplitOnDollarQuotes(sourceText);
            // With no usable pair of $$ tags, the whole text is scanned as one fragment.
            if (body is null)
            {
                yield return sourceText;
                yield break;
            }

            yield return body;

            // The footer is scanned only when it holds more than whitespace, so a trailing newline
            // after the closing tag produces no extra fragment.
            var remainder = footer.TrimStart();
            if (!string.IsNullOrWhiteSpace(remainder))
            {
                yield return remainder;
            }
        }

        private static void Emit(IEnumerable<SnowflakeSqlScanner.ScannedStatement> statements, List<ConvertedLeaf> leaves)
        {
            foreach (var (kind, text, node, _) in statements)
            {
                var table = AstTargetExtractor.ExtractTargetTable(node);
                // The leaf's index is the count of leaves already added, which keeps indexes
                // sequential across every fragment of the file.
                leaves.Add(new ConvertedLeaf(kind, table, text, leaves.Count,
                    StatementFingerprint.ComputeCanonicalKey(kind, node)));
            }
        }

        /// <summary>
        /// Splits a <c>CREATE FUNCTION … RETURNS … AS $$ … $$ LANGUAGE …</c> file into its head, its body, the body's offset in
        /// the original file, and the part after the closing tag.
        /// </summary>
        /// <remarks>
        /// No body is returned when the text holds no <c>$$</c>, or only one, since there is then no body to narrow to.
        /// </remarks>
        internal static (string Head, string Body, int Offset, string Footer) SplitOnDollarQuotes(string sourceText)
        {
            var open = sourceText.IndexOf("$$", System.StringComparison.Ordinal);
            if (open < 0)
            {
                return (sourceText, null, 0, string.Empty);
            }

            // The last $$ is used as the closing tag, so any $$ in between stays inside the body;
            // when only one $$ exists, close equals open and no body is returned.
            var close = sourceText.LastIndexOf("$$", System.StringComparison.Ordinal);
            if (close <= open)
            {
                return (sourceText, null, 0, string.Empty);
            }

            // The body offset skips the two tag characters, so for "AS $$x$$" with open at 3 the
            // body starts at 5 and is "x".
            var bodyStart = open + 2;
            return (
                sourceText[..open],
                sourceText[bodyStart..close],
                bodyStart,
                sourceText[(close + 2)..]);
        }
    }
}
