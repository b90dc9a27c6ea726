/*
 * Rewrites dotted names whose first part is dbc, except dbc.SysExecSQL, by mapping the first two
 * parts through DbcWordsDictionary and copying the remaining parts. If the second part has no
 * mapping, the node is kept and an unsupported-name EWI is added. Mapped columnsv and databasesv
 * names get permission or hierarchy EWIs unless their parent is a TdLockingSimpleConfig.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdRenameDbcDotNameReplacer
	: TdSingleReplaceAstDelegate<SqlDotName, SqlDotName> {
	/// <summary>
	/// These constants are compared case-insensitively against the parts of the normalized name.
	/// </summary>
	private const string ColumnsV = "columnsv";
	private const string DatabasesV = "databasesv";
	private const string Dbc = "dbc";
	private const string SysExecSql = "SysExecSQL";
	private const char Dot = '.';

	protected override bool IsApplicable(SqlDotName node, T12ToSnowReplacerContext context) {
		// The normalized name is split on dots. Example: dbc.ColumnsV.ColumnName gives dbc,
		// ColumnsV and ColumnName.
		var fragments = node.GetName(NameFormat.Normalized).Split(Dot);
		if (fragments[0].Equals(Dbc, StringComparison.OrdinalIgnoreCase)
			&& !fragments[1].Equals(SysExecSql, StringComparison.OrdinalIgnoreCase)) {
			context.Visitor.SkipChildren(false);
			return true;
		}

		return false;
	}

	protected override SqlDotName NewNode(SqlDotName node, T12ToSnowReplacerContext ctx) {
		SqlDotName replacement;
		var fragments = node.GetName(NameFormat.Normalized).Split(Dot);
		bool isDotNameUnsupported = false;
		bool isDotNameFromColumnsV = false;
		bool isDotNameFromDatabasesV = false;

		SqlDotName? sqlDotNameToReplace = null;

		// IsApplicable has ensured the first part equals dbc, so it is always mapped through the
		// dictionary.
		var SqlIntroducer = Sql.SimpleName(T12ReservedWordsMapping.DbcWordsDictionary[fragments[0]]);

		if (T12ReservedWordsMapping.DbcWordsDictionary.ContainsKey(fragments[1])) {
			var name = T12ReservedWordsMapping.DbcWordsDictionary[fragments[1]];
			sqlDotNameToReplace = Sql.DotName(SqlIntroducer, Sql.SimpleName(name));
			// Parts after the second are kept verbatim and nested to the left. Example:
			// dbc.columnsv.ColumnName becomes DotName(DotName(mapped dbc, mapped columnsv),
			// ColumnName).
			for (int i = 2; i < fragments.Length; i++) {
				sqlDotNameToReplace = Sql.DotName(sqlDotNameToReplace, Sql.SimpleName(fragments[i]));
			}

			if (fragments[1].Equals(ColumnsV, StringComparison.OrdinalIgnoreCase)) {
				isDotNameFromColumnsV = true;
			}
			if (fragments[1].Equals(DatabasesV, StringComparison.OrdinalIgnoreCase)) {
				isDotNameFromDatabasesV = true;
			}
		}
		else {
			isDotNameUnsupported = true;
		}

		if (isDotNameUnsupported) {
			// The original node stays in the tree, and the issue receives the full normalized name
			// as its argument.
			replacement = node;
			ctx.EwiProcessor.AddEwiDecoration(replacement, ctx, Issues.IssueName.T12DictProtoUnsupportedDotName, default, node.GetName(NameFormat.Normalized));
		}
		else {
			replacement = sqlDotNameToReplace!;
			// Under a TdLockingSimpleConfig, the mapped name is used without the permission or
			// hierarchy EWIs.
			if (ctx.Parent is not TdLockingSimpleConfig) {
				if (isDotNameFromColumnsV) {
					ctx.EwiProcessor.AddEwiDecoration(replacement, ctx, Issues.IssueName.T12EnterprisePermissionsNotSupported);
				}
				if (isDotNameFromDatabasesV) {
					ctx.EwiProcessor.AddEwiDecoration(replacement, ctx, Issues.IssueName.T12EnterpriseHierarchyNotSupported);
				}
			}
		}

		return replacement;
	}
}
