/*
 * Builds an ON join condition by creating the ON keyword with the given comments and pairing it
 * with the required condition expression in the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlOnCondition OnCondition(SqlExpr condition, Comments comments = default)
    {
        return CreateOnCondition(Instance.Keyword(AST.Keyword.On, comments), condition);
    }

    [ExcludeFromCodeCoverage]
    internal SqlOnCondition CreateOnCondition(SqlKeyword on, SqlExpr condition)
    {
        return new SqlOnCondition(on, condition);
    }
}
