/*
 * Exports the built-in symbol factory for Calcite; MEF fills NonAnsiProviders with every
 * ISymbolProvider part exported under the "Calcite" contract name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.Cal.SymbolTable.BuiltInSymbols
{
    [Export]
	public class CalBuiltInSymbolFactory : SqlBuiltInSymbolFactory
    {
        [ImportMany("Calcite")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
