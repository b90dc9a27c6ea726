using Zenletia.Common.AST;
using Miberia.Common.Text;
using System.Collections.Immutable;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The language services for the Oracle SQL language.
    /// </summary>
    public partial class OraLanguageServices : LanguageServices
    {
        /// <inheritdoc/>
        protected override string InitName
            => "OraSQL";

        /// <inheritdoc/>
        protected override ImmutableArray<string> InitLineCommentMarks()
            => ImmutableArray.Create("--");

        /// <inheritdoc/>
        protected override ImmutableArray<(string, string)> InitBlockCommentMarks()
            => ImmutableArray.Create(("/*", "*/"));

        /// <inheritdoc/>
        protected override (string, string, string?) InitCommentedAstMarks()
            => ("--", "--", null);

        /// <inheritdoc/>
        protected override EolFinder CreateEolFinder()
            => new(true, true, '\r', '\n', '\x0085', '\x2028', '\x2029');
    }
}
