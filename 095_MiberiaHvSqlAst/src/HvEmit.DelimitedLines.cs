/*
 * Builds a delimited LINES option from the dialect LINES keyword, created with the caller's
 * comments, and a body made by DelimitedOptionBody. CreateDelimitedLines only calls the
 * constructor with both parts.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvDelimitedLines DelimitedLines(HvDelimitedOptionBody body, Comments comments = default)
        {
            return CreateDelimitedLines
            (
                lines: Instance.Keyword(Ast.Keyword.Lines, comments),
                body: body
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvDelimitedLines CreateDelimitedLines(HvKeyword lines, HvDelimitedOptionBody body)
        {
            return new HvDelimitedLines
            (
                lines: lines,
                body: body
            );
        }
    }
}
