/*
 * Builds a SqlNoMinValueNoSpaces from the single NoMinValue keyword instead of the No and Minvalue
 * pair. The comments go to that one keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlNoMinValueNoSpaces NoMinValueNoSpaces(Comments comments = default) => CreateNoMinValueNoSpaces(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.NoMinValue, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNoMinValueNoSpaces CreateNoMinValueNoSpaces(SqlKeyword noMinValue)
            => new SqlNoMinValueNoSpaces(noMinValue);
    }
}
