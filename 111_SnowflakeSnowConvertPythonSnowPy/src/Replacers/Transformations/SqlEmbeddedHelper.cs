using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Python.SymbolTable;
using System.Linq;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations
{
    /// <summary>
    /// Detects SQL text built with str.format or f-strings and converts its placeholders to neutral
    /// ${idN} ids and back, numbering from 1 in order of appearance.
    /// </summary>
    public static class SqlEmbeddedHelper
    {
        public enum InterpolationKind
        {
            None,
            Format,
            FString
        }

        public static readonly PyLiteralResolver LitResolver = new PyLiteralResolver(true);

        /// <summary>
        /// Pattern to validate if the literal value is a valid string literal
        /// </summary>
        private const string SqlLiteralStringPattern =
            @"^([fru]{0,3})(['""]{3}|['""]{1})([\s\S]*?)\2$";

        /// <summary>
        /// Regex pattern for identifying all string format placeholders
        /// </summary>
        private const string FormatPlaceholderPattern = @"\{\}";

        /// <summary>
        /// Regex pattern for identifying all FString placeholders
        /// </summary>
        private const string FStringPlaceholderPattern = @"\{(.*?)\}";

        /// <summary>
        /// Regex pattern for identifying all SnowConvert id placeholders
        /// </summary>
        private const string SnowConvertPlaceholderWithIdPattern = @"\$\{id\d+\}";

        /// <summary>
        /// Regex pattern for identifying all SnowConvert id placeholders, capturing the id number
        /// </summary>
        private const string SnowConvertPlaceholderWithIdPattern2 = @"\$\{id(\d+)\}";

        /// <summary>
        /// Checks if the literal result is valid and is supported for inlining
        /// </summary>
        public static bool IsValidAndSupportedScenario(PyLiteralInfo info)
        {
            // A literal that is both concatenated and uses format interpolation is rejected, so it
            // is never marked for inlining.
            var isAnInvalidFString = info.HasConcatenation && info.HasFormatInterpolation;

            return info.IsValidLiteral && !isAnInvalidFString;
        }

        /// <summary>
        /// Verifies if the expression is an SQL string or a concatenation of SQL
        /// </summary>
        public static void MarkIfInterpolation(PyExpr expr, IPySclReplacerContext ctx)
        {
            // Stays empty on the format path, so only kind and prefixes are stored there; the
            // f-string path replaces it with the placeholder map.
            var kinResults = new Dictionary<string, string>();

            var litResult = LitResolver.Resolve(expr);

            var litValue = litResult.PrefixedLiteralValue;

            if (!IsValidAndSupportedScenario(litResult)) return;

            // Format is checked first; if it matches, the f-string check never runs and kind and
            // prefixes come from the format check.
            if (CheckIsFormatInterpolation(expr, litValue, ctx, out var kind, out var prefixes) ||
                CheckIsFStringInterpolation(expr, litValue, ctx, out kind, out prefixes, out kinResults))
            {
                // Add throws on a duplicate key, so these names must never match a placeholder
                // key; placeholder keys are always idN.
                kinResults.Add("kind", kind.ToString());
                kinResults.Add("prefixes", prefixes);

                expr.MarkSqlInterpolation(ctx.ItemInstance, kinResults);
            }

        }

        /// <summary>
        /// Check if the PyFuncCall is a string format call is passed literal is a valid format string
        /// </summary>
        private static bool CheckIsFormatInterpolation(PyExpr expr, string litValue, IPySclReplacerContext ctx,
                        out InterpolationKind kind,out string prefixes)
        {
            kind = InterpolationKind.None;
            prefixes = string.Empty;

            var isFormatInterpolation = false;

            var hasFormatCall = expr
                .DescendentCompounds(false)
                .OfType<PyPrimaryAtomElem>()
                .Where(p => p.AtomElem is PyAtomStrings)
                .SelectMany(p => p.Tail.OfType<PyTailFuncCall>()
                        .Where(t => t.FuncCall.Name.Text == "format")
                        .Select(t => ctx.PySymbolResolver.GetSymbolWithParent(t, p)))
                .Any(symbol => symbol?.FullName == "str.format");

            if (hasFormatCall)
            {
                // A literal with an f prefix and {} is left unmarked here, since the braces belong
                // to the f-string and cannot be treated as format slots.
                if (HasAnyFormatPlaceholders(litValue) && 
                    HasFStringPrefix(litValue, out prefixes))
                {
                    return false;
                }

                isFormatInterpolation = true;
                kind = InterpolationKind.Format;
            }

            return isFormatInterpolation;
        }

        /// <summary>
        /// Check i of the literal value is a valid F-String
        /// </summary>
        private static bool CheckIsFStringInterpolation(PyExpr expr, string litValue, IPySclReplacerContext ctx, 
                                                        out InterpolationKind kind, out string prefixes, out Dictionary<string, string> placeholderDict)
        {
            kind = InterpolationKind.None;
            prefixes = string.Empty;
            // Callers always get a non-null map, even when the literal is not an f-string.
            placeholderDict = [];

            var isFStringInterpolation = false;

            if (HasFStringPrefix(litValue, out prefixes) && 
                HasAnyFStringPlaceholders(litValue, out placeholderDict))
            {
                kind = InterpolationKind.FString;
                isFStringInterpolation = true;
            }

            return isFStringInterpolation;
        }

        /// <summary>
        /// Gets previously stored attributes related to a string interpolation, from a <see cref="PyExpr" />
        /// </summary>
        public static (InterpolationKind, string, Dictionary<string,string>) GetSqlInterpolation(ICompound node, IDecorable decorable)
        {
            // Missing or unknown stored values fall back to None and an empty prefix string.
            var kind = InterpolationKind.None;
            var prefixes = string.Empty;
            var results = Decorations.GetSqlInterpolation(node, decorable);
            if (results.ContainsKey("kind"))
            {
                kind = results["kind"] switch
                {
                    "Format" => InterpolationKind.Format,
                    "FString" => InterpolationKind.FString,
                    _ => InterpolationKind.None
                };
            }

            if (results.ContainsKey("prefixes"))
            {
                prefixes = results["prefixes"];
            }

            // The returned dictionary still holds the kind and prefixes entries beside the idN
            // placeholders.
            return (kind, prefixes, results);
        }

        /// <summary>
        /// Check is it is a valid literal string using regex matching
        /// </summary>
        public static bool CheckIsValidLiteral(string literalValue)
        {
            // Group 1 takes up to three of f, r, u in any case; group 2 is a triple or single
            // quote that must close the literal through the \2 backreference.
            return Regex.Match(literalValue, SqlLiteralStringPattern, RegexOptions.IgnoreCase).Success;
        }
        
        /// <summary>
        /// Remove prefix and enclosing quotes from string literal.
        /// </summary>
        public static string RemovePrefixAndEnclosingQuotes(string literalValue)
        {
            // If the pattern does not match, the input comes back unchanged, quotes included.
            return Regex.Replace(literalValue, SqlLiteralStringPattern, "$3", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Retrieves and concatenates all unique prefixes from a string literal value.
        /// </summary>
        public static string GetStringPrefixes(string literalValue)
        {
            string prefixes = string.Empty;

            if (string.IsNullOrEmpty(literalValue))
            {
                return prefixes;
            }

            // The pattern is anchored at both ends, so at most one match is found and prefixes
            // come from that single literal.
            MatchCollection matches = Regex.Matches(literalValue, SqlLiteralStringPattern, RegexOptions.IgnoreCase);

            foreach (Match match in matches)
            {
                prefixes += match.Groups[1].Value;
            }

            // Lowercased and sorted so that casing and order do not matter, e.g. "Rf" and "fR"
            // both give "fr".
            prefixes = prefixes.ToLower();
            prefixes = new string(prefixes.OrderBy(c => c).ToArray());

            return prefixes;
        }

        public static bool HasFStringPrefix(string literalValue, out string prefixes)
        {
            prefixes = GetStringPrefixes(literalValue);

            return prefixes.Contains('f');
        }
        
        /// <summary>
        /// Verify if the given string has any string format placeholders
        /// </summary>
        /// <param name="literal"></param>
        public static bool HasAnyFormatPlaceholders(string literal)
        {
            // Only empty braces count; "{0}" or "{name}" are not format placeholders here.
            return literal.Contains("{}");
        }

        /// <summary>
        /// This method checks if there are any placeholders with the pattern {anything inside}.
        /// </summary>
        /// <param name="literal">The input string to check for placeholders.</param>
        /// <returns>True if any placeholder was found; each placeholder is added to the dictionary with its id as key</returns>
        public static bool HasAnyFStringPlaceholders(string literal, out Dictionary<string, string> placeholderDict)
        {
            placeholderDict = [];

            foreach (Match match in Regex.Matches(literal, FStringPlaceholderPattern))
            {
                var value = match.Groups[1].Value;
                // Keys follow match order, e.g. "{a} and {b}" gives id1 -> "a", id2 -> "b"; the
                // same expression repeated gets its own id.
                var key = $"id{placeholderDict.Count + 1}";

                // The lazy pattern stops at the first closing brace, so nested braces such as
                // "{d['k']}" are cut at the inner brace.
                placeholderDict.Add(key, value);
            }

            return placeholderDict.Count > 0;
        }
        
        /// <summary>
        /// Replace all format placeholders with a SnowConvert format placeholder
        /// </summary>
        public static string ReplaceFormatPlaceholdersToSnowConvert(string literal)
        {
            var counter = 1;

            // Each {} in order becomes ${id1}, ${id2} and so on; the counter is local, so
            // numbering restarts on every call.
            return Regex.Replace(literal, FormatPlaceholderPattern, _ => $"${{id{counter++}}}");
        }

        /// <summary>
        /// Replaces all FString placeholders with id placeholders
        /// </summary>
        public static string ReplaceFStringPlaceholdersToSnowConvert(string literal)
        {
            var counter = 1;

            // Numbering must match HasAnyFStringPlaceholders so that ${idN} maps back to the same
            // dictionary entry.
            return Regex.Replace(literal, FStringPlaceholderPattern, match => $"${{id{counter++}}}");
        }

        /// <summary>
        /// Replace all SnowConvert placeholders with Literal placeholders
        /// </summary>
        public static string ReplaceSnowConvertPlaceholdersToFormat(string literal)
        {
            // Every id becomes {} whatever its number, so the order of ids in the text sets
            // argument order.
            return Regex.Replace(literal, SnowConvertPlaceholderWithIdPattern, "{}");
        }

        /// <summary>
        /// Replace all SnowConvert placeholders with Literal placeholders
        /// </summary>
        public static string ReplaceSnowConvertPlaceholdersToFString(string literal, Dictionary<string, string> placeHolderDict)
        {
            return Regex.Replace(literal, SnowConvertPlaceholderWithIdPattern2, match =>
            {
                var id = "id" + match.Groups[1].Value;

                // An id missing from the map is written as "{id" plus the whole match, e.g. ${id7}
                // becomes "{id${id7}}".
                return placeHolderDict.ContainsKey(id) 
                    ? "{" + placeHolderDict[id] + "}"
                    : "{id" + match.Value + "}";
            });
        }
    }
}
