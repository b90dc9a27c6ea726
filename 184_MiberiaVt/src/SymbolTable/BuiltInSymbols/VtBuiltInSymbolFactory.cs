using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;

namespace Miberia.Vt.SymbolTable.BuiltInSymbols
{
    /// <summary>
    /// Instances a Vertica built-in symbol provider
    /// </summary>
    [Export]
    public class VtBuiltInSymbolFactory: SqlBuiltInSymbolFactory
    {
        /// <summary>
        /// Import zero or more Vertica symbol providers
        /// </summary>
        [ImportMany("Vertica")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
