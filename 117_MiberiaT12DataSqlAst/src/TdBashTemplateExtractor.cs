/*
 * Scans text with one compiled regex and lazily yields a ShellVariableSite for each ${...} or
 * @...@ match, with every site tagged QualifiedName and given the fixed values 0 and 1 plus the
 * whole input text.
 */
using System.Text.RegularExpressions;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Extracts ${VAR} and @resource@ template placeholders from Bash scripts.
    /// </summary>
    public static class TdBashTemplateExtractor
    {
        /// <summary>
        /// Each alternative needs at least one character between its delimiters, so ${} and @@
        /// produce no match.
        /// </summary>
        private static readonly Regex BashVarPattern = new Regex(
            @"\$\{[^}]+\}|@[^@]+@",
            RegexOptions.Compiled);

        public static System.Collections.Generic.IEnumerable<ShellVariableSite> Extract(string text)
        {
            // Null or empty input yields an empty sequence instead of throwing.
            if (string.IsNullOrEmpty(text)) yield break;
            foreach (Match m in BashVarPattern.Matches(text))
            {
                yield return new ShellVariableSite(
                    m.Value,
                    ShellVariableSitePosition.QualifiedName,
                    0, 1, text);
            }
        }
    }
}
