/*
 * Builds a derived table factor from a derived table item and table factor options. The item is
 * required and passed through unchanged, while null options become the empty sequence.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlDerivedTableFactor DerivedTableFactor(ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options = null)
    {
        return CreateDerivedTableFactor(derivedTable, options ?? Sequence<ISqlTableFactorOption>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlDerivedTableFactor CreateDerivedTableFactor(ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options)
    {
        return new SqlDerivedTableFactor(derivedTable, options);
    }
}
