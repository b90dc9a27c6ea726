/*
 * For each CONNECT BY node, adds one symbol named LEVEL to the symbol table as a local variable of
 * the predefined Number type.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Loader;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Loader
{
	[Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
	public class OraConnectByLevelLoader : SymbolLoaderDelegate<OraConnectBy, OraSymbolLoaderContext>
	{

		/// <summary>
		/// This is the only name the loader defines. It is yielded once per CONNECT BY node and
		/// becomes the symbol's name.
		/// </summary>
		private const string Level = "LEVEL";

        public override int Priority => 1;

		protected override IEnumerable<SymbolData> CreateSymbolData(OraConnectBy node, OraSymbolLoaderContext ctx)
		{
			yield return new SymbolData(Level);
		}

		protected override ISymbol CreateSymbol(OraConnectBy node, OraSymbolLoaderContext ctx, ref SymbolData data)
		{
			return new LocalVariableSymbol(data.Key, data.Name, SqlPredefinedTypes.Number, false);
		}

	}
}
