/*
 * Builds a SqlNoCacheNoSpaces from the single NoCache keyword rather than separate No and Cache
 * keywords. The comments go to that one keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlNoCacheNoSpaces NoCacheNoSpaces(Comments comments = default) => CreateNoCacheNoSpaces(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.NoCache, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNoCacheNoSpaces CreateNoCacheNoSpaces(SqlKeyword noCache)
            => new SqlNoCacheNoSpaces(noCache);
    }
}
