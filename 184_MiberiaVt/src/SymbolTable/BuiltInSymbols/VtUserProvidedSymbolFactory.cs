using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Vt.SymbolTable.BuiltInSymbols
{
    /// <summary>
    /// Instances a Vertica user-provided symbol provider
    /// </summary>
    [Export]
    public class VtUserProvidedSymbolFactory : UserProvidedSymbolLoader
    {
        /// <summary>
        /// Import providers of symbols for Vertica.
        /// </summary>
        [ImportMany("Vertica")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
