/*
 * Builds an INNER join type node from a single INNER keyword token that carries the given
 * comments, using the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlInner Inner(Comments comments = default)
    {
        return CreateInner(Instance.Keyword(AST.Keyword.Inner, comments));
    }

    [ExcludeFromCodeCoverage]
    internal SqlInner CreateInner(SqlKeyword inner)
    {
        return new SqlInner(inner);
    }
}
