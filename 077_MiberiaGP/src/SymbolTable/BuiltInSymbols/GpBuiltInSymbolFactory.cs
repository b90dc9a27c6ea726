/*
 * Reuses the Pg built-in symbol factory, but MEF fills its non-ANSI providers from exports named
 * Greenplum.
 */
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.Pg.SymbolTable.BuiltInSymbols;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.GP.SymbolTable.BuiltInSymbols
{
	[Export]
	public class GpBuiltInSymbolFactory : PgBuiltInSymbolFactory
	{
		[ImportMany("Greenplum")]
		protected override IEnumerable<ISymbolProvider> NonAnsiProviders { get; set; }
	}
}
