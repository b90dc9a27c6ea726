/*
 * Exported factory for user-provided symbols whose non-ANSI providers are all the ISymbolProvider
 * parts MEF finds under the "Calcite" contract name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.Cal.SymbolTable.BuiltInSymbols
{
    [Export]
	public class CalUserProvidedSymbolFactory : UserProvidedSymbolLoader
    {
        [ImportMany("Calcite")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
