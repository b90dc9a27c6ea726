/*
 * Builds the ALL fetch orientation node from a single ALL keyword token that carries the given
 * comments, using the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchAll FetchAll(Comments comments = default)
    {
        return CreateFetchAll(Instance.Keyword(AST.Keyword.All, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchAll CreateFetchAll(SqlKeyword all)
    {
        return new SqlFetchAll(all);
    }
}
