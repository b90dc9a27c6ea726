/*
 * Builds the FIRST fetch orientation node from a single FIRST keyword token that carries the given
 * comments, using the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchFirst FetchFirst(Comments comments = default)
    {
        return CreateFetchFirst(Instance.Keyword(AST.Keyword.First, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchFirst CreateFetchFirst(SqlKeyword first)
    {
        return new SqlFetchFirst(first);
    }
}
