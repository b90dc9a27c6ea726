/*
 * Converts a top-level TdRenameTable into an SfAlterTableRename that keeps the new name, uses the
 * old name as its only table, and leaves ifExists null.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdRenameTableReplacer
	: TopLevelUnitReplaceAstDelegate<TdRenameTable, SfAlterTableRename, T12ToSnowReplacerContext> {
	protected override bool ReplaceTopLevel(
		TdRenameTable node,
		T12ToSnowReplacerContext ctx,
		out SfAlterTableRename? result) {
		var replaceTo = Sf.AlterTableRename(
			newTableName: node.NewName,
			ifExists: null,
			tableName: new List<SqlName> { node.OldName },
			null);

		result = replaceTo;
		// True is returned for every TdRenameTable, with result already set.
		return true;
	}
}
