/*
 * Builds a joined table node from a table reference and a join element. Both are required and are
 * passed unchanged through the internal creator to the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlJoinedTable JoinedTable(SqlTableReference tableReference, SqlJoinElement join)
    {
        return CreateJoinedTable(tableReference, join);
    }

    [ExcludeFromCodeCoverage]
    internal SqlJoinedTable CreateJoinedTable(SqlTableReference tableReference, SqlJoinElement join)
    {
        return new SqlJoinedTable(tableReference, join);
    }
}
