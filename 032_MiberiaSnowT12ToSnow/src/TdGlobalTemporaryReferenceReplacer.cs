/*
 * Adds a global-temporary EWI to a table name inside a table factor when its resolved symbol is a
 * global temporary table. The name itself is returned unchanged.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdGlobalTemporaryReferenceReplacer
	: TdSingleReplaceAstDelegate<SqlName, SqlName> {
	public override PriorityLevel SCPriority => PriorityLevel.High;

	protected override bool IsApplicable(SqlName node, T12ToSnowReplacerContext context) {
		// Only names sitting directly under a SqlTableFactor are looked up, so column and other
		// names never trigger a symbol lookup.
		if (context.Parent is not SqlTableFactor)
			return false;

		// The lookup uses the normalized name. A missing symbol, or one that is not a
		// SqlTableSymbol, returns false.
		if (context.SymbolResolver.GetSymbol<ISymbol>(node.GetName(NameFormat.Normalized))
			is not SqlTableSymbol symbol)
			return false;

		return symbol?.IsGlobalTemporary == true;
	}

	protected override SqlName NewNode(SqlName node, T12ToSnowReplacerContext ctx) {
		// The node goes back as is; the decoration is the only effect of this replacer.
		CommonUtils.AddGlobalTemporaryEwi(node, ctx, EwiProcessor);
		return node;
	}
}
