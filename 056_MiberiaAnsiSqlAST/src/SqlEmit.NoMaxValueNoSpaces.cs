/*
 * Builds a SqlNoMaxValueNoSpaces from the single NoMaxValue keyword instead of the No and Maxvalue
 * pair. The comments go to that one keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlNoMaxValueNoSpaces NoMaxValueNoSpaces(Comments comments = default) => CreateNoMaxValueNoSpaces(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.NoMaxValue, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNoMaxValueNoSpaces CreateNoMaxValueNoSpaces(SqlKeyword noMaxValue)
            => new SqlNoMaxValueNoSpaces(noMaxValue);
    }
}
