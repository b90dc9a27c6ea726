/*
 * Builds the PRIOR fetch orientation node from a single PRIOR keyword token that carries the given
 * comments, using the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchPrior FetchPrior(Comments comments = default)
    {
        return CreateFetchPrior(Instance.Keyword(AST.Keyword.Prior, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchPrior CreateFetchPrior(SqlKeyword prior)
    {
        return new SqlFetchPrior(prior);
    }
}
