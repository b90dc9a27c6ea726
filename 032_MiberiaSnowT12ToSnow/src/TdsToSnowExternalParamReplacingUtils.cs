/*
 * Rewrites @name@ external parameters into <%name%> placeholders. Detection reports a match only
 * for SnowSql targets and then sets the same HasBashVariableReference flag used for shell
 * variables. Conversion runs DeploymentPlaceholderCliSyntax first and then replaces any remaining
 * @name@ forms.
 */
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdsToSnowExternalParamReplacingUtils
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        private static readonly Regex AtTemplateRegex = new Regex(@"@([A-Za-z_][A-Za-z0-9_]*)@", RegexOptions.Compiled);

        public static bool ContainsExternalParam(string text, T12ToSnowReplacerContext context)
        {
            // Null or empty text returns false before the regex runs.
            if (string.IsNullOrEmpty(text) || !AtTemplateRegex.IsMatch(text))
            {
                return false;
            }

            if (context.IsScriptTargetingSnowSql)
            {
                context.HasBashVariableReference = true;
                return true;
            }

            return false;
        }

        public static string ConvertExternalParamsToCliSyntax(string text)
        {
            string converted = DeploymentPlaceholderCliSyntax.ConvertToCliSyntax(text);

            // For example, "@env@_db" becomes "<%env%>_db" after the first pass.
            return AtTemplateRegex.Replace(converted, match => $"<%{match.Groups[1].Value}%>");
        }

        public static SqlLiteralExpr TransformLiteral(string literalText, T12ToSnowReplacerContext context)
        {
            string converted = ConvertExternalParamsToCliSyntax(literalText);

            return Sql.LiteralExpr(Sql.Literal(converted, LiteralKind.String, default));
        }
    }
}
