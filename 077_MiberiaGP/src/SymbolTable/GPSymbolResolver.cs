/*
 * Gives Greenplum its own symbol resolver type that also satisfies IGPSymbolResolver; all
 * resolution logic is inherited from PgSymbolResolver.
 */
using Zenletia.Common.Store;

using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.BuiltInSymbols;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

using Microsoft.Extensions.Logging;

using Miberia.Pg.SymbolTable;

using Miberia.GP.SymbolTable.Interfaces;

namespace Miberia.GP.SymbolTable
{
	public class GPSymbolResolver : PgSymbolResolver, IGPSymbolResolver
	{
		/// <summary>
		/// Arguments pass straight to the base; here scope comes before repository, the reverse of
		/// GPScopeLoader's order.
		/// </summary>
		public GPSymbolResolver(IScope scope, Repository repository, SqlSymbolKeyFactory keyFactory, string defaultSchema, ILogger logger) : base(scope, repository, keyFactory, defaultSchema, logger)
		{

		}
	}
}
