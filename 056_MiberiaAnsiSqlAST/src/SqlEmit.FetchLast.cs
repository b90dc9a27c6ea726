/*
 * Builds the LAST fetch orientation node from a single LAST keyword token that carries the given
 * comments, using the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchLast FetchLast(Comments comments = default)
    {
        return CreateFetchLast(Instance.Keyword(AST.Keyword.Last, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchLast CreateFetchLast(SqlKeyword last)
    {
        return new SqlFetchLast(last);
    }
}
