/*
 * Exports a user-provided symbol loader for BigQuery that gathers BigQuery-contract symbol
 * providers through MEF.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.BQ.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.BQ.SymbolTable.BuiltInSymbols
{
    [Export]
    public class BqUserProvidedSymbolTable: UserProvidedSymbolLoader
    {
        [ImportMany("BigQuery")]
        protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }

        public override SqlSymbolType CreateSqlSymbolType(string stringType, IData symbolData)
        {
            // Type names from user data are read against the BQType enum, not the ANSI types.
            return this.CreateSqlSymbolType<BQType>(stringType, symbolData);
        }
    }
}
