/*
 * Builds the INTO action of a fetch statement. When no into node is given, a default one comes
 * from Instance.Into() before the internal creator calls the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlFetchStatementInto FetchStatementInto(SqlInto into = null)
    {
        return CreateFetchStatementInto(into ?? Instance.Into());
    }

    [ExcludeFromCodeCoverage]
    internal SqlFetchStatementInto CreateFetchStatementInto(SqlInto into)
    {
        return new SqlFetchStatementInto(into);
    }
}
