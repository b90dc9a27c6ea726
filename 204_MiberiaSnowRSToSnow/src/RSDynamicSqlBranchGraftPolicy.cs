using System;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.DynamicSql.Tree;
using System.ComponentModel.Composition;
using System.Text;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Redshift <see cref="IDynamicSqlBranchGraftPolicy"/>.
    ///
    /// A branch whose static skeleton is an object-name-only statement (DROP TABLE / DROP VIEW / TRUNCATE TABLE followed
    /// only by a name slot) is abandoned when the emitted text splits a lexical run; a parsed branch is abandoned when its
    /// skeleton is a TRUNCATE TABLE.
    /// </summary>
    [Export(typeof(IDynamicSqlBranchGraftPolicy))]
    public class RSDynamicSqlBranchGraftPolicy : IDynamicSqlBranchGraftPolicy
    {
        /// <summary>
        /// Skeleton verbs whose statement is made up of the verb and an object name only.
        /// </summary>
        public static readonly string[] ObjectNameOnlyStatements = { "DROP TABLE", "DROP TABLE IF EXISTS", "DROP VIEW", "DROP VIEW IF EXISTS", "TRUNCATE TABLE" };

        /// <inheritdoc/>
        public bool Handles(SourceLanguage language) => language == SourceLanguage.RedShift;

        /// <inheritdoc/>
        public bool ShouldAbandonUnparseableBranch(string emittedBranchText)
        {
            // The skeleton is taken before the lexical-run test, but both conditions must hold for
            // the branch to be abandoned.
            string skeleton = DynamicSqlBlockMarker.ExtractStaticSkeleton(emittedBranchText);
            return DynamicSqlBlockMarker.SplitsLexicalRun(emittedBranchText) && IsObjectNameOnlyStatement(skeleton);
        }

        /// <inheritdoc/>
        public bool ShouldAbandonParsedBranch(string emittedBranchText)
        {
            // After normalizing, "truncate   table  x ;" becomes "TRUNCATE TABLE X".
            string skeleton = Normalize(DynamicSqlBlockMarker.ExtractStaticSkeleton(emittedBranchText));
            // The second test catches a skeleton that is the bare verb with nothing after it.
            return skeleton.StartsWith("TRUNCATE TABLE ", StringComparison.Ordinal) || skeleton.Equals("TRUNCATE TABLE", StringComparison.Ordinal);
        }

        // The skeleton is compared with whitespace collapsed and case folded. After the verb, the name slot may hold only
        // value markers (\x01) and identifier characters, and must contain at least one marker.
        private static bool IsObjectNameOnlyStatement(string skeleton)
        {
            string normalized = Normalize(skeleton);
            // The longer IF EXISTS verbs also match through the shorter ones, since the slot
            // accepts "IF EXISTS \x01" only if all of it passes the slot test; it fails on the
            // spaces.
            foreach (string verb in ObjectNameOnlyStatements)
            {
                // The verb must be followed by a space, so "DROP TABLES" does not match "DROP
                // TABLE".
                if (normalized.Length <= verb.Length ||
                    !normalized.StartsWith(verb, StringComparison.Ordinal) ||
                    normalized[verb.Length] != ' ')
                {
                    continue;
                }

                // The slot starts after the single space that Normalize leaves.
                if (IsSingleNameSlot(normalized.AsSpan(verb.Length + 1)))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsSingleNameSlot(ReadOnlySpan<char> slot)
        {
            bool sawMarker = false;
            foreach (char c in slot)
            {
                if (c == '\x01')
                {
                    sawMarker = true;
                    continue;
                }

                // Only upper case letters are tested, which works because Normalize has already
                // folded case; a space, quote or hyphen ends the match.
                bool identifier =
                    (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_' || c == '.';
                if (!identifier)
                {
                    return false;
                }
            }

            // A slot of plain identifier characters with no marker is a static name, not a name
            // slot.
            return sawMarker;
        }

        private static string Normalize(string skeleton)
        {
            var builder = new StringBuilder(skeleton.Length);
            bool pendingSpace = false;
            foreach (char c in skeleton)
            {
                if (char.IsWhiteSpace(c))
                {
                    // Leading whitespace is dropped, and a run of whitespace becomes one space
                    // only when text follows it, so no trailing space is kept.
                    pendingSpace = builder.Length > 0;
                    continue;
                }

                if (pendingSpace)
                {
                    builder.Append(' ');
                    pendingSpace = false;
                }

                builder.Append(char.ToUpperInvariant(c));
            }

            string normalized = builder.ToString();
            if (normalized.EndsWith(";", StringComparison.Ordinal))
            {
                // Only one trailing semicolon is removed, along with any space before it.
                normalized = normalized[..^1].TrimEnd();
            }

            return normalized;
        }
    }
}
