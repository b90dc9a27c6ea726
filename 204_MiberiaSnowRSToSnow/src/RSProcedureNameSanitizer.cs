using System;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// One segment of a procedure name, after sanitization.
    /// </summary>
    /// <param name="Text">The segment's non-quoted form.</param>
    /// <param name="Status">How the segment was handled.</param>
    public readonly record struct RSProcedureNameSegment(
        string Text,
        RSProcedureNameSegmentStatus Status);
    
    /// <summary>
    /// Folds the non-quoted forms in which an RS identifier can be written into the shape a bare
    /// Snowflake identifier has.
    /// </summary>
    /// <remarks>
    /// A name is an ordered list of segments, each either a quoted or a non-quoted identifier.
    /// Hyphens become underscores and a leading digit gets an underscore in front of it.
    /// </remarks>
    [Export(typeof(IRSProcedureNameSanitizer))]
    public class RSProcedureNameSanitizer : IRSProcedureNameSanitizer
    {
        private const char Hyphen = '-';
        private const char Underscore = '_';

        /// <summary>Sanitizes one segment of a procedure name.</summary>
        /// <param name="segment">The segment as written, possibly quoted.</param>
        /// <returns>The status of the given segment and its text, rewritten if it was sanitized.</returns>
        public RSProcedureNameSegment Sanitize(string segment)
        {
            // Null or empty input is returned as is, marked not renderable.
            if (string.IsNullOrEmpty(segment))
            {
                return new RSProcedureNameSegment(segment, RSProcedureNameSegmentStatus.NotRenderable);
            }

            // Length above 2 means a bare "" pair is treated as unquoted text rather than an empty
            // quoted name.
            var quoted = segment.Length > 2 && CommonUtils.StartsAndEndsWithDoubleQuotes(segment);
            var inner = quoted ? segment[1..^1] : segment;

            // A bare word the compiler already reads back as itself.
            if (!quoted && IsBareSnowflakeIdentifier(inner))
            {
                return new RSProcedureNameSegment(segment, RSProcedureNameSegmentStatus.AlreadyValid);
            }

            // A `.` inside the quotes cannot be rendered as a bare identifier.
            if (inner.Contains('.'))
            {
                return new RSProcedureNameSegment(segment, RSProcedureNameSegmentStatus.NotRenderable);
            }

            var rewritten = inner.Replace(Hyphen, Underscore);
            // After the length checks above, inner and so rewritten are never empty here, so
            // rewritten[0] exists.
            if (char.IsAsciiDigit(rewritten[0]))
            {
                // "2fa-job" becomes "_2fa_job".
                rewritten = Underscore + rewritten;
            }

            // Text that still fails, such as a reserved keyword or other characters, is refused
            // rather than emitted.
            if (!IsBareSnowflakeIdentifier(rewritten))
            {
                return new RSProcedureNameSegment(segment, RSProcedureNameSegmentStatus.NotRenderable);
            }

            // When nothing changed and the segment was not quoted, it is reported valid rather
            // than sanitized.
            return string.Equals(rewritten, segment, StringComparison.Ordinal)
                ? new RSProcedureNameSegment(segment, RSProcedureNameSegmentStatus.AlreadyValid)
                : new RSProcedureNameSegment(rewritten, RSProcedureNameSegmentStatus.Sanitized);
        }

        /// <summary>
        /// Whether the text is accepted as an identifier without the quotes: it matches Snowflake's
        /// bare identifier pattern and is not a reserved keyword.
        /// </summary>
        private static bool IsBareSnowflakeIdentifier(string text)
        {
            return PgBareSnowflakeIdentifier.IsMatch(text) &&
                !SnowflakeReservedKeywords.Instance.IsAnAnsiOrSnowflakeReservedKeyword(text);
        }
    }
}
