/*
 * Specializes the ANSI built-in symbol factory for T-SQL: MEF fills the extra symbol providers
 * from exports under the "Transact" contract, refilling them on recomposition, and the T-SQL key
 * factory makes the keys.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.SymbolTable.BuiltInSymbols;

[Export]
public class TSqlBuiltInSymbolFactory : SqlBuiltInSymbolFactory
{
    [ImportMany("Transact", AllowRecomposition = true)]
    protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; } = default!;

    /// <summary>
    /// Type strings become TSqlType-based symbol types through the base generic overload.
    /// </summary>
    public override SqlSymbolType CreateSqlSymbolType(string stringType, IData symbolData) =>
        base.CreateSqlSymbolType<TSqlType>(stringType, symbolData);

    public override SqlSymbolKeyFactory KeyFactory => TSqlSymbolKeyFactory.Instance;
}
