/*
 * Selects simple names that contain a bash variable or that CheckIdentMustChange flags, skipping
 * queries with a DBC reference. NewNode then applies the first matching rule in a fixed order:
 * volatile table name, column target, built-in variable, reserved word, bash variable. A name that
 * fits none of these is quoted.
 */
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Renames identifiers which are different in T12 and Snowflake with the same meaning.
/// Beware that this replacer should run only after identifying names of columns and tables, otherwise it could rename all the identifiers
/// and they would never be the same as the columns or tables identifiers.
/// </summary>
[Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
public class TdNameIdentRenameReplacer
	: TdSingleReplaceAstDelegate<SqlName, SqlName> {
	protected override bool IsApplicable(SqlName node, T12ToSnowReplacerContext context) {
		string name = node.GetName(NameFormat.Normalized);
		// A simple name whose direct parent is a column definition is excluded, so a column being
		// declared keeps its text.
		bool isSimpleName = node is SqlSimpleName && context.Parent is not SqlColumnDefinition;
		bool isEligible = TdsToSnowBashVariableReplacingUtils.ContainsBashVariable(name, context) 
			|| TdToSnowTransformationUtilities.CheckIdentMustChange(name, context);

		// Inside a query whose context has a DBC reference, no name is rewritten, even when it is
		// eligible.
		return !(context.IsWithinQueryWithContext() && context.GetQueryContext().HasDbcReference)
			&& isSimpleName
			&& isEligible;
	}

	protected override SqlName NewNode(SqlName node, T12ToSnowReplacerContext ctx) {
		var name = node.GetName(NameFormat.Normalized);

		// The volatile table mapping is tried only for table or query factors and update targets.
		// A null result from GetSnowflakeName falls through to the later checks.
		if (ctx.Parent is SqlTableOrQueryFactor or SqlUpdateTargetName
			&& TdVolatileTableNameHelper.GetSnowflakeName(name, ctx) is { } snowflakeName) {
			return Sql.SimpleName(snowflakeName);
		}
		else if (TdToSnowTransformationUtilities.CheckIfHasColumnTarget(name, ctx)) {
			return ReplaceNameWithColumnTarget(name, ctx);
		}
		else if (TdToSnowTransformationUtilities.CheckIfIsBuildInVariable(name, ctx)) {
			return ReplaceSSBuildInVariableName(name);
		}
		else if (TdToSnowTransformationUtilities.CheckIfReservedWordMustChange(name)) {
			return ReplaceReservedWord(name);
		}
		else if (TdsToSnowBashVariableReplacingUtils.ContainsBashVariable(name, ctx)) {
			return Sql.SimpleName(TdsToSnowBashVariableReplacingUtils.TransformIdentifier(name, ctx));
		}

		// This is reached when CheckIdentMustChange accepted the name but no rule above matched.
		// Example: normalized name abc becomes the quoted identifier "abc".
		return Sql.SimpleName(Sql.Ident("\"" + name + "\""));
	}

	private SqlName ReplaceSSBuildInVariableName(string name) {
		var t12VariableName = SSBuildInVariableNameUtils.GetVariableNameWithSuffix(name, "VAR");
		return Sql.SimpleName(t12VariableName);
	}

	private SqlName ReplaceNameWithColumnTarget(string name, T12ToSnowReplacerContext ctx) {
		// The name is resolved as a column symbol, and its ColumnTargetName becomes the new simple
		// name.
		var symbol = ((ISymbolResolver)ctx.SymbolResolver).GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name))
			as Miberia.AnsiSql.SymbolTable.Interfaces.IColumnSymbol;
		return Sql.SimpleName(symbol.ColumnTargetName);
	}

	private SqlName ReplaceReservedWord(string name) {
		// The indexer expects CheckIfReservedWordMustChange to have passed only names that are
		// keys of DbcWordsDictionary.
		return Sql.SimpleName(T12ReservedWordsMapping.DbcWordsDictionary[name]);
	}
}
