/*
 * Wraps a required insert statement in a data insert statement node. The public method adds no
 * defaults or tokens and forwards the statement directly to the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlDataInsertStatement DataInsertStatement(SqlInsertStatement insert)
    {
        return CreateDataInsertStatement(insert);
    }

    [ExcludeFromCodeCoverage]
    internal SqlDataInsertStatement CreateDataInsertStatement(SqlInsertStatement insert)
    {
        return new SqlDataInsertStatement(insert);
    }
}
