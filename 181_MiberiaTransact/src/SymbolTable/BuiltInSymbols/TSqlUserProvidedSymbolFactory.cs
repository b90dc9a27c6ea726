/*
 * Wires the user-provided symbol loader for T-SQL, with providers imported under the "Transact"
 * contract and keys from the T-SQL key factory.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.Transact.SymbolTable.BuiltInSymbols;

[Export]
public class TSqlUserProvidedSymbolFactory : UserProvidedSymbolLoader
{
    [ImportMany("Transact", AllowRecomposition = true)]
    protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; } = default!;
    public override SqlSymbolKeyFactory KeyFactory => TSqlSymbolKeyFactory.Instance;
}
