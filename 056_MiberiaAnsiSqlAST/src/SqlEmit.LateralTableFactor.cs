/*
 * Builds a table factor from a derived table item, optionally preceded by LATERAL and followed by
 * table factor options.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST;

public partial class SqlEmit
{
    [ExcludeFromCodeCoverage]
    public SqlLateralTableFactor LateralTableFactor(ISqlDerivedTableItem derivedTable, bool? lateral = null, Sequence<ISqlTableFactorOption> options = null, Comments comments = default)
    {
        // A null lateral flag falls back to lateralTableFactorLateralDefaultValue, and only a true
        // result creates the LATERAL keyword. Null options become the empty sequence.
        return CreateLateralTableFactor((lateral ?? lateralTableFactorLateralDefaultValue) ? Instance.Keyword(AST.Keyword.Lateral, comments) : Option<SqlKeyword>.Empty, derivedTable, options ?? Sequence<ISqlTableFactorOption>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal SqlLateralTableFactor CreateLateralTableFactor(Option<SqlKeyword> lateral, ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options)
    {
        return new SqlLateralTableFactor(lateral, derivedTable, options);
    }
}
