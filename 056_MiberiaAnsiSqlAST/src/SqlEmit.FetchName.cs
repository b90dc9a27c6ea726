/*
 * Wraps a name in a fetch name node. The public method adds nothing and forwards the name to the
 * internal creator.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchName FetchName(SqlName name)
    {
        return CreateFetchName(name);
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchName CreateFetchName(SqlName name)
    {
        return new SqlFetchName(name);
    }
}
