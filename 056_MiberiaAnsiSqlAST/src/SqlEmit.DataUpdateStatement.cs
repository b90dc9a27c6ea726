/*
 * Wraps a required update statement in a data update statement node. The public method adds no
 * defaults or tokens and forwards the statement directly to the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlDataUpdateStatement DataUpdateStatement(SqlUpdateStatement update)
    {
        return CreateDataUpdateStatement(update);
    }

    [ExcludeFromCodeCoverage]
    internal SqlDataUpdateStatement CreateDataUpdateStatement(SqlUpdateStatement update)
    {
        return new SqlDataUpdateStatement(update);
    }
}
