/*
 * Wraps a data change delta table as a table factor with options. Null options become the empty
 * sequence before the internal creator calls the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlDataChangeFactor DataChangeFactor(SqlDataChangeDeltaTable dataChange, Sequence<ISqlTableFactorOption> options = null)
    {
        return CreateDataChangeFactor(dataChange, options ?? Sequence<ISqlTableFactorOption>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlDataChangeFactor CreateDataChangeFactor(SqlDataChangeDeltaTable dataChange, Sequence<ISqlTableFactorOption> options)
    {
        return new SqlDataChangeFactor(dataChange, options);
    }
}
