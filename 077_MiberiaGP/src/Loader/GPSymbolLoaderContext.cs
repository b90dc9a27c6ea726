/*
 * Adapts the Pg loader context to Greenplum: it hands the base the GP type solver and analyzer
 * singletons and narrows its scope loader to the GP interface.
 */
using Microsoft.Extensions.Logging;

using Miberia.Pg.SymbolTable.Interfaces;
using Miberia.Pg.Loader;

using Miberia.GP.SymbolTable;
using Miberia.GP.SymbolTable.Interfaces;

using Miberia.AnsiSql.SymbolTable.Interfaces;

using Miberia.Common.SymbolTable.Interfaces;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;

namespace Miberia.GP.Loader
{
	public class GPSymbolLoaderContext: PgSymbolLoaderContext, IGPSymbolTableLoader
    {
		public GPSymbolLoaderContext(ExceptionHandler exceptionHandler): base(GPTypeSolver.Instance, GPTypeAnalyzer.Instance, exceptionHandler)
		{ }
		/// <summary>
		/// Passes a null exception handler to the base.
		/// </summary>
		public GPSymbolLoaderContext() : base(GPTypeSolver.Instance, GPTypeAnalyzer.Instance, null)
		{ }

		public new IGPScopeLoader SymbolTableLoader
		{
			get
			{
				// The as cast yields null when the stored loader does not implement
				// IGPScopeLoader.
				return base.SymbolTableLoader as IGPScopeLoader;
			}
			set
			{
				base.SymbolTableLoader = value;
			}
		}
	}
}
