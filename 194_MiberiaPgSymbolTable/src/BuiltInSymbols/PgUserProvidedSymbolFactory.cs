using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Pg.SymbolTable.BuiltInSymbols;

namespace Miberia.Pg.SymbolTable.BuiltInSymbols
{
    /// <summary>
    /// Factory class for creating user provided symbol providers.
    /// </summary>
    [Export]
    public class PgUserProvidedSymbolFactory : UserProvidedSymbolLoader
    {
        /// <summary>
        /// Gets or sets the list of symbol providers that handle non-ANSI SQL.
        /// Used for backends providing dialects that deviate from ANSI SQL
        /// standards (e.g. T-SQL, PL/Pg).
        /// </summary>
        [ImportMany("PostgreSQL")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
    }
}
