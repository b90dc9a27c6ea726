/*
 * Gives Greenplum its own scope loader type; all loading behaviour comes from PgScopeLoader, and
 * the constructor forwards its arguments unchanged.
 */
using Zenletia.Common.Store;

using Miberia.Pg.SymbolTable;

using Miberia.GP.SymbolTable.Interfaces;

using Miberia.Common.SymbolTable.Interfaces;

using Miberia.AnsiSql.SymbolTable;

namespace Miberia.GP.SymbolTable
{
	public class GPScopeLoader : PgScopeLoader, IGPScopeLoader
	{
		public GPScopeLoader(Repository repository, IScope scope, SqlSymbolKeyFactory keyFactory, string defaultSchema) : base(repository, scope, keyFactory, defaultSchema)
		{

		}
	}
}
