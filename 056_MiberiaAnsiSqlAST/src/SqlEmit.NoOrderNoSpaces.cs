/*
 * Builds a SqlNoOrderNoSpaces from the single NoOrder keyword rather than separate No and Order
 * keywords. The comments go to that one keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlNoOrderNoSpaces NoOrderNoSpaces(Comments comments = default) => CreateNoOrderNoSpaces(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.NoOrder, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNoOrderNoSpaces CreateNoOrderNoSpaces(SqlKeyword noOrder)
            => new SqlNoOrderNoSpaces(noOrder);
    }
}
