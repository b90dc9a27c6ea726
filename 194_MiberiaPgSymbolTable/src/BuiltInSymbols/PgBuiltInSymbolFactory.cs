using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Pg.SymbolTable.BuiltInSymbols;

namespace Miberia.Pg.SymbolTable.BuiltInSymbols
{
    /// <summary>
    /// A factory class that provides the built-in symbols for PostgreSQL.
    /// </summary>
    [Export]
    public class PgBuiltInSymbolFactory : SqlBuiltInSymbolFactory
    {
        /// <summary>
        /// Gets or sets a list of symbol providers that are specific to Postgres
        /// </summary>
        [ImportMany("PostgreSQL")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
