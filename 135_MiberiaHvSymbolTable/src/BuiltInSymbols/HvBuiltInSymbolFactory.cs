/*
 * Specializes the ANSI built-in symbol factory for Hive: MEF fills the extra non-ANSI providers
 * from exports under the "Hive" contract, and keys come from the Hive key factory singleton.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Hv.SymbolTable.BuiltInSymbols
{
    [Export]
    public class HvBuiltInSymbolFactory : SqlBuiltInSymbolFactory
    {
        [ImportMany("Hive")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
        public override SqlSymbolKeyFactory KeyFactory { get; } = HvSymbolKeyFactory.Instance;
    }
}
