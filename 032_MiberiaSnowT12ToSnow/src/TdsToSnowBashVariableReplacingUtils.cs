/*
 * Finds shell-style variable references in script text and rewrites them into <%name%>
 * placeholders. Detection uses one of two shell-variable patterns, picked by whether the target is
 * Python. For SnowSql targets it also sets the context's HasBashVariableReference flag. Identifier
 * and literal transforms leave Python-target text unchanged when it already matches the shell
 * pattern. Otherwise they rewrite through one combined regex that accepts ${var}, {var}, $var and
 * @var@.
 */
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment.Teradata;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdsToSnowBashVariableReplacingUtils
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        public const string CliVarOpen = "<%";
        public const string CliVarClose = "%>";

        /// <summary>
        /// Returns true only when the text matches and the target is SnowSql or Python; any other
        /// target gets false even when a variable is present. The context flag is set only on the
        /// SnowSql path.
        /// </summary>
        public static bool ContainsBashVariable(string text, T12ToSnowReplacerContext context)
        {
            bool containsBashVariable = (context.IsScriptsTargetPython
                ? CommonUtils.TdShellVariablesRegex
                : CommonUtils.TdShellVariablesRegexForSQL).IsMatch(text);

            if (!containsBashVariable)
            {
                return false;
            }

            if (context.IsScriptTargetingSnowSql)
            {
                context.HasBashVariableReference = true;
                return true;
            }

            // Also handle Python scripts
            return context.IsScriptsTargetPython;
        }

        /// <summary>
        /// Each alternative names its capture "var", and .NET allows repeated group names, so
        /// Groups["var"] holds whichever form matched. A bare "{x}" without a dollar sign is also
        /// converted.
        /// </summary>
        private static readonly string[] BindingGrammars = new[]
        {
            @"\$?\{(?<var>[a-zA-Z_][a-zA-Z0-9_]*)\}",      // Bash ${var} or {var}
            @"\$(?<var>[a-zA-Z_][a-zA-Z0-9_]*)",            // Bash $var
            @"@(?<var>[a-zA-Z_][a-zA-Z0-9_]*)@",            // Hive @var@
        };
        private static readonly Regex BashVariableRegex = new Regex(@"(?:" + string.Join("|", BindingGrammars) + @")", RegexOptions.Compiled);

        /// <summary>
        /// The dollar sign and each brace are independently optional, so "x", "$x", "{x}", "${x}"
        /// and even "{x" all count as a single variable. For example, "${abc}" yields group 1 =
        /// "abc".
        /// </summary>
        private static readonly Regex SingleBashVariableRegex = new Regex(@"^\$?\{?([a-zA-Z_][a-zA-Z0-9_]*)\}?$", RegexOptions.Compiled);

        public static bool IsSingleBashVariable(string name) =>
            SingleBashVariableRegex.IsMatch(name);

        /// <summary>
        /// Returns the input unchanged when it is not a single variable, so callers always get a
        /// usable name.
        /// </summary>
        public static string ExtractVariableName(string name)
        {
            var match = SingleBashVariableRegex.Match(name);
            return match.Success ? match.Groups[1].Value : name;
        }

        /// <summary>
        /// For Python targets, text matching the shell pattern is kept as is; everything else gets
        /// &lt;%name%&gt; placeholders.
        /// </summary>
        public static string TransformIdentifier(
            string variableName,
            T12ToSnowReplacerContext context)
        {
            if (context.IsScriptsTargetPython && CommonUtils.TdShellVariablesRegex.IsMatch(variableName))
            {
                return variableName;
            }

            return ConvertBashToCliSyntax(variableName);
        }

        public static SqlLiteralExpr TransformLiteral(
            string literalText,
            T12ToSnowReplacerContext context)
        {
            if (context.IsScriptsTargetPython && CommonUtils.TdShellVariablesRegex.IsMatch(literalText))
            {
                return Sql.LiteralExpr(Sql.Literal(literalText, LiteralKind.String, default));
            }

            string convertedLiteral = ConvertBashToCliSyntax(literalText);

            return Sql.LiteralExpr(Sql.Literal(convertedLiteral, LiteralKind.String, default));
        }

        public static string ConvertBashToCliSyntax(string text)
        {
            MatchEvaluator evaluator = match =>
            {
                string bashVarName = match.Groups["var"].Value;
                // Falls back to the original matched text if no "var" capture was recorded.
                if (string.IsNullOrEmpty(bashVarName))
                {
                    return match.Value;
                }

                return $"{CliVarOpen}{bashVarName}{CliVarClose}";
            };

            return BashVariableRegex.Replace(text, evaluator);
        }
    }
}
