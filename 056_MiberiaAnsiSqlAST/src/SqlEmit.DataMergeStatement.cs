/*
 * Wraps a required merge statement in a data merge statement node. The public method adds no
 * defaults or tokens and forwards the statement directly to the internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlDataMergeStatement DataMergeStatement(SqlMergeStatement merge)
    {
        return CreateDataMergeStatement(merge);
    }

    [ExcludeFromCodeCoverage]
    internal SqlDataMergeStatement CreateDataMergeStatement(SqlMergeStatement merge)
    {
        return new SqlDataMergeStatement(merge);
    }
}
