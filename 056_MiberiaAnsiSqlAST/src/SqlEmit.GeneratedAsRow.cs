/*
 * Builds a SqlGeneratedAsRow from the Aas and Row keywords and a start-or-end keyword.
 * Instance.StartEndKeyword turns the StartEndKeyword value into a node, and all three nodes
 * receive the same comments.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlGeneratedAsRow GeneratedAsRow(StartEndKeyword keyword, Comments comments = default) => CreateGeneratedAsRow(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments), Instance.StartEndKeyword(keyword, comments));

        [ExcludeFromCodeCoverage]
        internal SqlGeneratedAsRow CreateGeneratedAsRow(SqlKeyword aas, SqlKeyword row, SqlStartEndKeyword keyword)
            => new SqlGeneratedAsRow(aas, row, keyword);
    }
}
