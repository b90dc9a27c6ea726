/*
 * Wraps an only/outer specification as a table factor with options. Null options become the empty
 * sequence before the internal creator calls the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlOnlyOuterSpecFactor OnlyOuterSpecFactor(SqlOnlyOuterSpec onlySpec, Sequence<ISqlTableFactorOption> options = null)
    {
        return CreateOnlyOuterSpecFactor(onlySpec, options ?? Sequence<ISqlTableFactorOption>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlOnlyOuterSpecFactor CreateOnlyOuterSpecFactor(SqlOnlyOuterSpec onlySpec, Sequence<ISqlTableFactorOption> options)
    {
        return new SqlOnlyOuterSpecFactor(onlySpec, options);
    }
}
