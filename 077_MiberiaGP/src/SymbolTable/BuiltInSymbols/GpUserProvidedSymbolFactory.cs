/*
 * Reuses the Pg user-provided symbol factory, with MEF filling its non-ANSI providers from every
 * export registered under the Greenplum contract name.
 */
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Pg.SymbolTable.BuiltInSymbols;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.GP.SymbolTable.BuiltInSymbols
{
	[Export]
	public class GpUserProvidedSymbolFactory : PgUserProvidedSymbolFactory
	{
		[ImportMany("Greenplum")]
		protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
	}
}
