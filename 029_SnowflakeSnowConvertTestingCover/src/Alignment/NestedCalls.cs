using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment
{
    /// <summary>
    /// Reads the routine names that nested calls resolve to.
    /// </summary>
    /// <remarks>
    /// Statements are scanned as Snowflake SQL, and a call is only taken from a <see cref="SqlCall"/>
    /// node, never guessed from text.
    /// </remarks>
    internal static class NestedCalls
    {
        /// <summary>
        /// Adds the called routine's name once, compared without regard to case, so a routine
        /// called several times is listed a single time; a call with no readable name adds nothing.
        /// </summary>
        public static void Add(List<string> targets, ICompound call)
        {
            var name = CalleeName(call);
            if (name == null)
            {
                return;
            }

            if (!targets.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                targets.Add(name);
            }
        }

        /// <summary>
        /// The callee exactly as the SQL writes it, quotes and all: the first name found beneath the call,
        /// in its qualified form. Empty names come back as <c>null</c>.
        /// </summary>
        public static string CalleeAsWritten(ICompound call)
        {
            // The first non-null name found in a depth walk under the call is taken as the callee,
            // so the routine's name must come before any argument names in that order.
            var name = call.DescendentCompounds()
                .OfType<ISqlNamedElement>()
                .Select(named => named.GetName())
                .Where(name => name != null)
                .FirstOrDefault()
                ?.GetName(NameFormat.Qualified);
            return string.IsNullOrEmpty(name) ? null : name;
        }

        /// <summary>
        /// The name a statement calls, when the statement is a single call and nothing else: the scanned
        /// call must cover the whole statement text, comments aside.
        /// </summary>
        public static string CalleeOfStatement(string statementText)
        {
            var statements = SnowflakeSqlScanner.Scan(statementText);
            if (statements is not { Count: 1 } || statements[0].Node is not SqlCall call)
            {
                return null;
            }

            // Both sides are compared with comments, surrounding whitespace and trailing
            // semicolons removed, so "CALL p(); -- x" still counts as the bare call "CALL p()".
            if (Bare(statements[0].Text) != Bare(statementText))
            {
                // Some prefix the statement carries is not part of the call.
                return null;
            }

            return CalleeName(call);
        }

        /// <summary>
        /// Whether a statement, comments aside, begins with the <c>CALL</c> keyword.
        /// </summary>
        public static bool IsCallStatement(string statementText)
        {
            var text = Bare(statementText);
            // The character after CALL must be whitespace or the end, so a name such as CALLER is
            // not read as the keyword.
            return text.StartsWith("CALL", StringComparison.OrdinalIgnoreCase)
                && (text.Length == 4 || char.IsWhiteSpace(text[4]));
        }

        /// <summary>
        /// <para>Comments are blanked rather than removed.</para>
        /// <para>Blocks go first: <c>SELECT 1 /* -- c */ FROM t</c> must not also lose its <c>FROM t</c>.</para>
        /// </summary>
        private static readonly Regex BlockComment = new Regex(@"/\*.*?\*/",
            RegexOptions.Singleline | RegexOptions.Compiled);

        private static readonly Regex LineComment = new Regex(@"--[^\r\n]*",
            RegexOptions.Compiled);

        private static string Bare(string text) =>
            StripComments(text).Trim().TrimEnd(';').TrimEnd();

        internal static string StripComments(string text) =>
            LineComment.Replace(BlockComment.Replace(text, " "), " ");

        private static string CalleeName(ICompound call)
        {
            // Double quotes are dropped so that "Proc" and Proc give the same name; an empty
            // result is returned as null.
            var name = CalleeAsWritten(call)?.Replace("\"", string.Empty);
            return string.IsNullOrEmpty(name) ? null : name;
        }
    }
}
