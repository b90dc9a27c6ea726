/*
 * Builds the NEXT fetch orientation node from a single NEXT keyword token that carries the given
 * comments, using the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchNext FetchNext(Comments comments = default)
    {
        return CreateFetchNext(Instance.Keyword(AST.Keyword.Next, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchNext CreateFetchNext(SqlKeyword next)
    {
        return new SqlFetchNext(next);
    }
}
