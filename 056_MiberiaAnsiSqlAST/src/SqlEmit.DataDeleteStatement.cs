/*
 * Wraps a delete statement in a data delete statement node.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlDataDeleteStatement DataDeleteStatement(SqlDeleteStatement delete = null)
    {
        // When no delete statement is given, a default one is obtained from
        // Instance.DeleteStatement().
        return CreateDataDeleteStatement(delete ?? Instance.DeleteStatement());
    }

    [ExcludeFromCodeCoverage]
    internal SqlDataDeleteStatement CreateDataDeleteStatement(SqlDeleteStatement delete)
    {
        return new SqlDataDeleteStatement(delete);
    }
}
