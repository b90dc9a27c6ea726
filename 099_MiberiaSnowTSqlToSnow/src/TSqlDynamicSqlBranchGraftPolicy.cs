/*
 * For T-SQL and SQL Server sources, decides when a branch of emitted dynamic SQL is abandoned and
 * whether an abandoned branch runs untranslated. Every check works on the emitted text. It finds
 * marker comments by fixed prefixes, strips them, and normalizes the rest to upper case with
 * single spaces and no trailing semicolon. An unparseable branch is abandoned in two cases: a
 * marker splits a lexical run and the skeleton is a drop or truncate of one name, or the branch is
 * a variable IF. A parsed branch is abandoned only when it executes one unresolved name and
 * carries exactly one variable marker with a nonzero assignment id.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Text;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Snow.TSqlToSnow.DynamicSql;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(IDynamicSqlBranchGraftPolicy))]
    public class TSqlDynamicSqlBranchGraftPolicy : IDynamicSqlBranchGraftPolicy
    {
        // Statement heads whose only argument is an object name.
        private static readonly string[] ObjectNameOnlyStatements =
        {
            "DROP TABLE",
            "DROP TABLE IF EXISTS",
            "DROP VIEW",
            "DROP VIEW IF EXISTS",
            "TRUNCATE TABLE"
        };

        // The head keywords an EXECUTE branch opens with.
        private static readonly string[] ExecuteKeywords =
        {
            "EXEC",
            "EXECUTE"
        };

        private const string BareWrapOpenPrefix = "/*<<BARE:";
        private const string VariableWrapOpenPrefix = "/*<<@";
        private const string UnresolvedWrapOpenPrefix = "/*<<UNRESOLVED:";
        private const string UnresolvedWrapClosePrefix = "/*>>UNRESOLVED:";

        public bool Handles(SourceLanguage language)
        {
            return language == SourceLanguage.Transact
                || language == SourceLanguage.SqlServer;
        }

        public bool ShouldAbandonUnparseableBranch(string emittedBranchText)
        {
            if (!DynamicSqlBlockMarker.SplitsLexicalRun(emittedBranchText))
                return false;

            if (IsObjectNameOnlyStatement(DynamicSqlBlockMarker.ExtractStaticSkeleton(emittedBranchText)))
                return true;

            return IsVariableIfStatement(emittedBranchText);
        }

        public bool ShouldAbandonParsedBranch(string emittedBranchText)
        {
            return IsExecuteOfRuntimeName(emittedBranchText)
                && TryGetSingleAssignmentId(emittedBranchText, out _);
        }

        public bool AbandonedBranchRunsUntranslated(string emittedBranchText,
            out int translatingAssignmentId)
        {
            // When the branch runs untranslated but has no single usable id, the method still
            // returns true and the id stays 0.
            translatingAssignmentId = 0;

            if (IsVariableIfStatement(emittedBranchText) || IsExecuteOfRuntimeName(emittedBranchText))
            {
                if (TryGetSingleAssignmentId(emittedBranchText, out int assignmentId))
                    translatingAssignmentId = assignmentId;
                return true;
            }

            return false;
        }

        private static bool TryGetSingleAssignmentId(string emittedBranchText,
            out int assignmentId)
        {
            assignmentId = 0;

            int open = emittedBranchText.IndexOf(VariableWrapOpenPrefix,
                StringComparison.Ordinal);
            // A second variable marker anywhere after the first makes the branch ineligible.
            if (open < 0 || emittedBranchText.IndexOf(VariableWrapOpenPrefix, open + VariableWrapOpenPrefix.Length,
                StringComparison.Ordinal) >= 0)
                return false;

            int idStart = open + "/*<<".Length;
            int commentEnd = emittedBranchText.IndexOf("*/", idStart, StringComparison.Ordinal);
            if (commentEnd < 0)
                return false;

            ReadOnlySpan<char> token = emittedBranchText.AsSpan(idStart, commentEnd - idStart);
            int separator = token.IndexOf('~');
            if (separator >= 0)
                token = token.Slice(0, separator);

            int hash = token.LastIndexOf('#');
            return hash >= 0
                && int.TryParse(token.Slice(hash + 1), NumberStyles.None,
                    CultureInfo.InvariantCulture, out assignmentId)
                && assignmentId != 0;
        }

        // The emitted branch is EXEC or EXECUTE followed only by a single
        // unresolved-name marker.
        private static bool IsExecuteOfRuntimeName(string emittedBranchText)
        {
            int open = emittedBranchText.IndexOf(UnresolvedWrapOpenPrefix,
                StringComparison.Ordinal);
            if (open < 0 || emittedBranchText.IndexOf(UnresolvedWrapOpenPrefix,
                    open + UnresolvedWrapOpenPrefix.Length, StringComparison.Ordinal) >= 0)
                return false;

            int close = emittedBranchText.IndexOf(UnresolvedWrapClosePrefix, open,
                StringComparison.Ordinal);
            int markerEnd = -1;
            if (close >= 0)
                markerEnd = emittedBranchText.IndexOf("*/",
                    close + UnresolvedWrapClosePrefix.Length, StringComparison.Ordinal);
            if (markerEnd < 0)
                return false;

            string normalized = Normalize(MarkerCommentFilter.StripMarkerSubstrings(string.Concat(
                emittedBranchText.AsSpan(0, open),
                "\u0001".AsSpan(),
                emittedBranchText.AsSpan(markerEnd + 2))));

            foreach (string keyword in ExecuteKeywords)
            {
                // The length check of keyword plus 2 leaves room for only the single space and the
                // placeholder after the keyword.
                if (normalized.Length == keyword.Length + 2
                    && normalized.StartsWith(keyword, StringComparison.Ordinal)
                    && normalized[keyword.Length] == ' '
                    && normalized[normalized.Length - 1] == '\u0001')
                    return true;
            }
            return false;
        }

        private static bool IsVariableIfStatement(string emittedBranchText)
        {
            // The raw text, after leading whitespace, must open with a bare marker before any
            // stripping is done.
            if (!emittedBranchText.TrimStart().StartsWith(BareWrapOpenPrefix, StringComparison.Ordinal))
                return false;

            string normalized = Normalize(MarkerCommentFilter.StripMarkerSubstrings(emittedBranchText));
            const string @if = "IF";
            if (!normalized.StartsWith(@if, StringComparison.Ordinal))
                return false;

            // IF as a whole keyword, not an identifier continuing it.
            return normalized.Length == @if.Length
                || normalized[@if.Length] == ' ' || normalized[@if.Length] == '(';
        }

        private static bool IsObjectNameOnlyStatement(string skeleton)
        {
            string normalized = Normalize(skeleton);
            foreach (string head in ObjectNameOnlyStatements)
            {
                if (normalized.Length > head.Length
                    && normalized.StartsWith(head, StringComparison.Ordinal)
                    && normalized[head.Length] == ' '
                    && IsSingleNameSlot(normalized.AsSpan(head.Length + 1)))
                    return true;
            }
            return false;
        }

        // A placeholder run and only name characters in the slot.
        private static bool IsSingleNameSlot(ReadOnlySpan<char> slot)
        {
            bool sawPlaceholder = false;
            foreach (char c in slot)
            {
                // Normalize has already upper-cased the text, so only upper-case letters need
                // checking. Spaces, quotes and brackets reject the slot, and a slot without a
                // placeholder fails, so a fully static name does not count.
                if (c == 0x01)
                {
                    sawPlaceholder = true;
                    continue;
                }
                if ((c < 'A' || c > 'Z')
                    && (c < '0' || c > '9')
                    && c != '_' && c != '.')
                    return false;
            }
            return sawPlaceholder;
        }

        /// <summary>
        /// Leading and trailing whitespace vanish, because a pending space is set only after
        /// content and is written only before the next character. Inner runs collapse to one space.
        /// Example: "  drop   table x ;" gives "DROP TABLE X ;", then "DROP TABLE X"; only one
        /// trailing semicolon is removed.
        /// </summary>
        private static string Normalize(string skeleton)
        {
            var sb = new StringBuilder(skeleton.Length);
            bool pendingSpace = false;
            foreach (char c in skeleton)
            {
                if (char.IsWhiteSpace(c))
                {
                    pendingSpace = sb.Length > 0;
                    continue;
                }
                if (pendingSpace)
                {
                    sb.Append(' ');
                    pendingSpace = false;
                }
                sb.Append(char.ToUpperInvariant(c));
            }

            string text = sb.ToString();
            if (text.EndsWith(';'))
                text = text.Substring(0, text.Length - 1).TrimEnd();
            return text;
        }
    }
}
