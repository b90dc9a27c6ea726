/*
 * Supplies the Hv built-in symbol factory with providers found by composition under the Spark
 * contract name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;

namespace Miberia.Spark.SymbolTable.BuiltInSymbols
{
    [Export]
    public class SparkBuiltInSymbolFactory : Hv.SymbolTable.BuiltInSymbols.HvBuiltInSymbolFactory
    {
        /// <summary>
        /// MEF fills this with every ISymbolProvider export whose contract name is "Spark",
        /// replacing the inherited provider set.
        /// </summary>
        [ImportMany("Spark")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
