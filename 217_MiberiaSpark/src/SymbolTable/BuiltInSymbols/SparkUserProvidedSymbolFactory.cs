/*
 * Variant of the Hv user-provided symbol factory that takes its providers from composition under
 * the Spark contract.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Spark.SymbolTable.BuiltInSymbols
{
    [Export]
    public class SparkUserProvidedSymbolFactory : Hv.SymbolTable.BuiltInSymbols.HvUserProvidedSymbolFactory
    {
        /// <summary>
        /// Receives every ISymbolProvider exported with the "Spark" contract name.
        /// </summary>
        [ImportMany("Spark")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
