/*
 * Specializes the user-provided symbol loader for Hive: MEF fills its non-ANSI providers from
 * exports under the "Hive" contract, and the base class does the loading.
 */
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Hv.SymbolTable.BuiltInSymbols
{
    [Export]
    public class HvUserProvidedSymbolFactory : UserProvidedSymbolLoader
    {
        [ImportMany("Hive")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
