/*
 * Decides whether an @-name expression denotes a session-wide system variable, using a shared
 * mapping table and the symbol resolver.
 */
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

public static class TSqlSystemVariableUtils
{
	private static readonly TSqlMappings Mappings = new TSqlMappings();
	public static string? GetSourceName(TSqlAtNameExpr node)
	{
		return node.Name!.Text;
	}

	public static bool IsSessionGlobal(TSqlAtNameExpr node, ISymbolResolverContext context)
	{
		// A local variable or parameter with a predefined name shadows the system variable, so it
		// is not treated as global.
		return Mappings.PredefinedSingleAccess.ContainsKey(GetSourceName(node)!) && !SymbolUtils.IsLocalOrParameterSymbol(node, context.SymbolResolver);
	}
}
