/*
 * Rewrites BigQuery JSON_EXTRACT_SCALAR and JSON_VALUE calls into JSON_EXTRACT_PATH_TEXT calls.
 * NewNode keeps the first argument as the JSON source and builds the path argument from the last
 * one. A literal path is rewritten at translation time by SanitizeJsonPath, which strips the
 * leading "$" and quotes segments that need it, with SanitizeJsonPathInternal handling bracketed,
 * escaped and dashed segments. A non-literal path is passed through Sf.Ltrim with a "$." literal
 * instead.
 */
using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class BQJsonExtractScalarFunctionReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, BQToSnowContext>
    {
        protected override object[] GetSelectionKeys()
        {
            return new object[] { "JSON_EXTRACT_SCALAR", "JSON_VALUE" };
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, BQToSnowContext ctx)
        {
            var functionName = Sql.SingleNameExpr("JSON_EXTRACT_PATH_TEXT");

            // The first argument is reused unchanged as the JSON source in every rewritten form.
            var firstArg = node.ArgumentList.Arguments.First;


            // With only the JSON argument, an empty path literal (the root) is passed as the path
            // so the call still has two arguments.
            if (node.ArgumentList.Arguments.Count == 1)
            {
                var args = Sql.ArgumentList(
                    firstArg,
                    Sql.Argument(Sql.LiteralExpr("")));
                return node.Copy(functionName, args, ctx);
            }

            SqlExpr jsonPath;
            // The path is taken from the last argument, and only a plain literal can be sanitized
            // here, since only then is its text known.
            if (node.ArgumentList.Arguments.Last is SqlArgument { Expr: SqlLiteralExpr { Literal: var atom } })
            {
                jsonPath = Sql.LiteralExpr(SanitizeJsonPath(atom.Text));
            }
            else
            {
                // A computed path has no text at translation time, so it is handed to Sf.Ltrim
                // with the "$." literal rather than sanitized.
                jsonPath = Sf.Ltrim(((SqlArgument) node.ArgumentList.Arguments.Last).Expr, true, Sql.LiteralExpr("$."));
            }
            var argumentList = Sql.ArgumentList(
                firstArg,
                Sql.Argument(jsonPath));
            return Sql.FunctionExpr(functionName, argumentList);
        }

        public static string SanitizeJsonPath(string jsonPath)
        {
            jsonPath = LiteralEmitterUtils.RemoveQuotes(jsonPath);

            // "$." is removed first and then a bare "$", so "$.a" and "$a" both become "a" and
            // "$[0]" becomes "[0]".
            var modified = jsonPath.StartsWith("$.") ? jsonPath.Substring(2) : jsonPath;
            modified = modified.StartsWith("$") ? modified.Substring(1) : modified;
            modified = Regex.Replace(modified, "\\$\\[([0-9]+)\\](.*)", "\"$1\"$2");

            // Splitting on '.' picks the route: one segment goes through the single-part checks,
            // several are handled one by one and rejoined with '.'.
            var parts = modified.Split('.');
            if (parts.Length == 1)
            {
                // A lone double index such as [0][1] becomes "0"[1], with the first index quoted
                // as a key.
                if (Regex.IsMatch(modified, "^\\[([0-9]+)\\](\\[[0-9]+\\])$"))
                {
                    modified = Regex.Replace(modified, "\\[([0-9]+)\\](\\[[0-9]+\\])", "\"$1\"$2");
                    return modified;
                }
                // Other single segments go through SanitizeJsonPathInternal, and if none of its
                // forms apply the text is returned as is, without the quoting the multi-part loop
                // applies.
                if (SanitizeJsonPathInternal(modified, out var jsonPathTransformed))
                {
                    return jsonPathTransformed;
                }
                return modified;
            }
            for (var i = 0; i < parts.Length; i++)
            {
                var jsonPathPart = parts[i];
                // Only the first segment may be a bare index, e.g. [3].a becomes "3".a.
                if (i == 0 && Regex.IsMatch(jsonPathPart, "^\\[([0-9]+)\\]$"))
                {
                    parts[i] = Regex.Replace(jsonPathPart, "\\[([0-9]+)\\]", "\"$1\"");
                }
                else if (SanitizeJsonPathInternal(jsonPathPart, out var transformedJsonPath))
                {
                    parts[i] = transformedJsonPath;
                }
                else if (Regex.IsMatch(jsonPathPart, @"[^a-zA-Z0-9_]|^\d"))
                {
                    parts[i] = "\"" + jsonPathPart + "\"";
                }
            }
            return String.Join(".", parts);
        }

        /// <summary>
        /// Returns true with the rewritten segment when one of its forms matches; on false,
        /// transformed is the unchanged input and the caller decides.
        /// </summary>
        private static bool SanitizeJsonPathInternal(string part, out string transformed)
        {
            // Segments already in double quotes are kept as they are.
            if (part.StartsWith("\"") && part.EndsWith("\""))
            {
                transformed = part;
                return true;
            }
            // A segment with a dash is quoted, dropping surrounding brackets first: both [a-b] and
            // a-b give "a-b".
            if (part.Contains("-"))
            {
                if (part.StartsWith('[') && part.EndsWith(']'))
                {
                    transformed = "\"" + part.Trim('[', ']') + "\"";
                    return true;
                }

                transformed = "\"" + part + "\"";
                return true;
            }

            // Matches a bracketed key written with backslash-escaped single quotes, such as
            // [\'key\'], and replaces it with "key".
            if (Regex.IsMatch(part, "\\[\\\\\\'([a-zA-Z_0-9]+)\\\\'\\]"))
            {
                transformed = Regex.Replace(part, "\\[\\\\\\'([a-zA-Z_0-9]+)\\\\'\\]", "\"$1\"");
                return true;
            }
            // A name followed by two indexes, e.g. items[0][1], becomes items."0"[1].
            if (Regex.IsMatch(part, @"([a-zA-Z_]+)\[([0-9]+)\](\[[0-9]+\])"))
            {
                transformed = Regex.Replace(part, @"([a-zA-Z_]+)\[([0-9]+)\](\[[0-9]+\])", "$1.\"$2\"$3");
                return true;
            }
            // A name with one index, e.g. items[0], is kept but reported as handled so the caller
            // does not quote it.
            if (Regex.IsMatch(part, @"[a-zA-Z0-9_]+\[[0-9]+\]"))
            {
                transformed = part;
                return true;
            }
            transformed = part;
            return false;
        }
    }
}
