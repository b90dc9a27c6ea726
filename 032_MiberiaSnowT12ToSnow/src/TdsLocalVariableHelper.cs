/*
 * Turns text holding &name placeholders into Snowflake SQL pieces: a concatenation of literals and
 * host parameters, a session-variable identifier, an IDENTIFIER(:name) call and a string variable
 * declaration. BuildVariableDeclaration passes its full name to BuildConcatExpression, which
 * splits the input with PlaceholderPattern, gives each literal gap to AddLiteralPart and then lets
 * RemoveTrailingWhitespaceLiteral trim the list.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Provides T12Data specific helpers that emit or detect Snowflake session variable placeholders.
    /// </summary>
    [Export(typeof(ITdsLocalVariableHelper))]
    public class TdsLocalVariableHelper : ITdsLocalVariableHelper
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;
        private static readonly Regex PlaceholderPattern = new Regex(@"&\w+", RegexOptions.Compiled);
        /// <summary>
        /// Anchored form: "&amp;v" matches but "&amp;v.t" does not, since the whole input must be a
        /// single placeholder.
        /// </summary>
        private static readonly Regex ExactPlaceholderPattern = new Regex(@"^&\w+$", RegexOptions.Compiled);

        public bool ContainsLocalVariablePlaceholder(string input, bool isMload)
        {
            // Outside the mload case this is always false, even when a placeholder is present.
            return isMload && PlaceholderPattern.IsMatch(input);
        }

        public SqlExpr BuildConcatExpression(string input)
        {
            var matches = PlaceholderPattern.Matches(input);
            var parts = new List<SqlExpr>();
            var currentPosition = 0;

            // Matches are visited left to right, and the literal gap before each one is emitted
            // first; "&db.tbl" gives host parameter db, then literal tbl.
            foreach (Match match in matches)
            {
                if (match.Index > currentPosition)
                {
                    AddLiteralPart(input[currentPosition..match.Index], parts);
                }

                var variableName = match.Value[1..];
                parts.Add(Sql.HostParameterName(Sql.SingleNameExpr(variableName)));

                currentPosition = match.Index + match.Length;
                // A single dot right after a placeholder acts as its separator and is dropped, so
                // it never reaches a literal part.
                if (currentPosition < input.Length && input[currentPosition] == '.')
                {
                    currentPosition++;
                }
            }

            if (currentPosition < input.Length)
            {
                AddLiteralPart(input[currentPosition..], parts);
            }

            RemoveTrailingWhitespaceLiteral(parts);

            // At least one part is required, because an empty input leaves the list empty and
            // indexing it throws; parts fold left, so a,b,c becomes ((a||b)||c).
            SqlExpr result = parts[0];
            for (var index = 1; index < parts.Count; index++)
            {
                result = Sql.Concatenation(result, parts[index]);
            }

            return result;
        }

        public string BuildSetVariableIdentifier(string input)
        {
            // The order of replacements matters: ".." must become "_dot_" before single dots turn
            // into "_"; "&a..b" gives "_a_dot_b".
            var normalized = input
                .Replace("&", "_")
                .Replace("..", "_dot_")
                .Replace(".", "_")
                .Replace("__", "_");

            // This avoids a doubled underscore: "_x" and "x" both end up as "sc_x".
            return (normalized.StartsWith("_") ? "sc" : "sc_") + normalized;
        }

        public bool IsNotConcatenated(string input)
        {
            return ExactPlaceholderPattern.IsMatch(input);
        }

        public string BuildNormalizedLocalVariableName(string input)
        {
            return LiteralEmitterUtils.RemoveMultipleQuotes(input.Replace("&", string.Empty));
        }

        public string BuildIdentifierFunctionCall(string normalizedName)
        {
            return $"IDENTIFIER(:{normalizedName})";
        }

        public SqlDeclarationItemWithSemiColon BuildVariableDeclaration(string fullName, string normalizedName)
        {
            // The concatenation built from the full name is the initial value of a string variable
            // declared under the normalized name.
            SqlExpr value = BuildConcatExpression(fullName);

            return Sql.DeclarationItemWithSemiColon(
                Sql.LocalVariableDeclare(
                    Sql.NameList(new List<SqlName>
                    {
                        Sql.SimpleName(normalizedName)
                    }),
                    Sql.DataTypeAttribute(Sf.StringType()),
                    Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)), value)
                )
            );
        }

        private static void AddLiteralPart(string literalText, List<SqlExpr> parts)
        {
            // A literal ending in ".." keeps the text before the dots and adds one "." literal, so
            // "abc.." yields 'abc' then '.'.
            if (literalText.EndsWith(".."))
            {
                var beforeDot = LiteralEmitterUtils.RemoveMultipleQuotes(literalText[..^2]);
                if (!string.IsNullOrEmpty(beforeDot))
                {
                    parts.Add(Sql.LiteralExpr(beforeDot));
                }

                parts.Add(Sql.LiteralExpr("."));
                return;
            }

            var cleaned = LiteralEmitterUtils.RemoveMultipleQuotes(literalText);
            if (!string.IsNullOrEmpty(cleaned))
            {
                parts.Add(Sql.LiteralExpr(cleaned));
            }
        }

        private static void RemoveTrailingWhitespaceLiteral(List<SqlExpr> parts)
        {
            // Only a trailing literal is removed, and never when it is the only part, so the
            // result keeps at least one element.
            if (parts.Count <= 1 || parts[^1] is not SqlLiteralExpr literalExpr)
            {
                return;
            }

            // Quotes are stripped before the whitespace test, and a null literal counts as empty.
            var literalText = literalExpr.Literal?.Text?.Replace("'", string.Empty) ?? string.Empty;
            if (string.IsNullOrWhiteSpace(literalText))
            {
                parts.RemoveAt(parts.Count - 1);
            }
        }
    }
}
