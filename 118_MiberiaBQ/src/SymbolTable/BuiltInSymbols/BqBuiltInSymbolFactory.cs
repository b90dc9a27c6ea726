/*
 * Exports a built-in symbol factory whose non-ANSI symbol providers are every export under the
 * BigQuery contract name.
 */
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.BQ.SymbolTable.BuiltInSymbols
{
    [Export]
    public class BqBuiltInSymbolFactory : SqlBuiltInSymbolFactory
    {
        [ImportMany("BigQuery")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
