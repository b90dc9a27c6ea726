/*
 * Supplies the context for the Ora symbol loaders. It pairs the shared Ora type solver and type
 * analyzer with an Ora symbol factory, and exposes the scope loader through its Ora-specific
 * interface.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using System.ComponentModel.Composition;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Ora.Loader
{
	public interface IOraSymbolTableLoader : ISymbolTableLoader
	{
		new IOraScopeLoader SymbolTableLoader { get; set; }
	}

	public class OraSymbolLoaderContext : SqlSymbolLoaderContext, IOraSymbolTableLoader
	{
		public override ISqlSymbolFactory Factory { get; } = new OraSymbolFactory();

		public OraSymbolLoaderContext(ExceptionHandler exceptionHandler) : base(OraTypeSolver.Instance, OraTypeAnalyzer.Instance, exceptionHandler) { }

		public OraSymbolLoaderContext() : base(OraTypeSolver.Instance, OraTypeAnalyzer.Instance, null) { }

		public new IOraScopeLoader SymbolTableLoader
		{
			// Because this uses as, the getter yields null when the stored loader is not an
			// IOraScopeLoader. The setter writes the same base property.
			get => base.SymbolTableLoader as IOraScopeLoader;
			set => base.SymbolTableLoader = value;
		}
	}
}
