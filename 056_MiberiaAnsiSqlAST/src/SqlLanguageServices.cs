/*
 * Configures the shared language-services base for ANSI SQL: its name, comment markers and
 * line-ending characters.
 */
using Zenletia.Common.AST;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlLanguageServices : LanguageServices
    {
        protected override string InitName => "AnsiSql";

        protected override ImmutableArray<string> InitLineCommentMarks()
        {
            return ImmutableArray.Create(new string[] { "--" });
        }

        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
        {
            // A single block-comment pair, slash-star to star-slash.
            var result = ImmutableArray.Create(new (string, string)[]
            {
                ("/*", "*/")
            });

            return result;
        }

        protected override (string, string, string?) InitCommentedAstMarks()
        {
            // Both marks are the line-comment dashes; the third is absent.
            return ("--", "--", null);
        }

        /// <summary>
        /// Besides CR and LF, Unicode next-line, line-separator and paragraph-separator also end
        /// lines.
        /// </summary>
        protected override Common.Text.EolFinder CreateEolFinder() =>
            new(true, true, ['\r', '\n', '\u0085', '\u2028', '\u2029']);
    }
}
