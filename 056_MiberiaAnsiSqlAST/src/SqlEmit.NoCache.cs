/*
 * Builds a SqlNoCache from two separate keywords, No then Cache, both created with the same
 * comments. NoCacheNoSpaces differs in using the single NoCache keyword instead.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlNoCache NoCache(Comments comments = default) => CreateNoCache(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cache, comments));

        [ExcludeFromCodeCoverage]
        internal SqlNoCache CreateNoCache(SqlKeyword no, SqlKeyword cache)
            => new SqlNoCache(no, cache);
    }
}
