/*
 * Builds a SqlCache node. Cache creates the Cache keyword through Instance.Keyword, attaching the
 * given comments to it, and hands that keyword with the numeric literal to CreateCache.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {
        [ExcludeFromCodeCoverage]
        public SqlCache Cache(SqlSignedNumericLiteral numericConstant, Comments comments = default) => CreateCache(Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cache, comments), numericConstant);

        [ExcludeFromCodeCoverage]
        internal SqlCache CreateCache(SqlKeyword cache, SqlSignedNumericLiteral numericConstant)
            => new SqlCache(cache, numericConstant);
    }
}
