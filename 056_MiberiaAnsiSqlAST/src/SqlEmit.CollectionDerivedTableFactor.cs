/*
 * Builds a collection derived table factor from an unnest function and table factor options; the
 * internal creator then calls the constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlCollectionDerivedTableFactor CollectionDerivedTableFactor(SqlUnnestFunction unnestFunction = null, Sequence<ISqlTableFactorOption> options = null)
    {
        // A null unnest function is replaced by a default one from Instance.UnnestFunction(), and
        // null options by the empty sequence.
        return CreateCollectionDerivedTableFactor(unnestFunction ?? Instance.UnnestFunction(), options ?? Sequence<ISqlTableFactorOption>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlCollectionDerivedTableFactor CreateCollectionDerivedTableFactor(SqlUnnestFunction unnestFunction, Sequence<ISqlTableFactorOption> options)
    {
        return new SqlCollectionDerivedTableFactor(unnestFunction, options);
    }
}
