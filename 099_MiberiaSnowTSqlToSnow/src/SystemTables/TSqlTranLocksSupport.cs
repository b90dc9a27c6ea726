/*
 * Holds the shared helpers for translating references to the sys.dm_tran_locks catalog view to
 * Snowflake's SHOW LOCKS. One group builds the EXECUTE IMMEDIATE 'SHOW LOCKS' command. Another
 * tells whether a table factor names that view and resolves to a built-in catalog object. The rest
 * emit Snowflake expressions that take apart the quoted "resource" column of the lock rows. Those
 * expression helpers nest: SPLIT_PART picks a '.'-separated field, REPLACE removes double quotes,
 * UPPER normalises case, and the part match compares the result with a literal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.SystemTables
{
	public static class TSqlTranLocksSupport
	{
		/// <summary>
		/// Matched either as the whole upper-cased name or as its ending after a dot, as
		/// IsTranLocksName shows.
		/// </summary>
		internal const string TranLocksSuffix = "SYS.DM_TRAN_LOCKS";
		internal const string ResourceAssociatedEntityIdColumn = "RESOURCE_ASSOCIATED_ENTITY_ID";
		internal const string ResourceDatabaseIdColumn = "RESOURCE_DATABASE_ID";
		/// <summary>
		/// The double quotes stay in the constant, so the emitted reference is a quoted lowercase
		/// identifier rather than one folded to upper case.
		/// </summary>
		internal const string ShowLocksResourceColumn = "\"resource\"";
		internal const string ShowLocksCommand = "SHOW LOCKS";

		internal static SqlExecute BuildShowLocksCommand()
		{
			SqlEmit sql = SqlEmit.Instance;
			return sql.Execute(
				sql.ExecuteImmediate(),
				sql.ExecuteBodyExpr(sql.LiteralExpr(ShowLocksCommand)));
		}

		internal static SqlStat BuildShowLocksStatement()
		{
			return TSqlEmit.Instance.Stat(BuildShowLocksCommand(), true);
		}

		internal static bool IsTranLocksFactor(
			SqlTableOrQueryFactor? node,
			IAnsiSymbolResolver symbolResolver,
			ISystemCatalogMapper systemCatalogMapper)
		{
			// A missing resolver or mapper answers false rather than throwing, so callers may pass
			// null.
			if (node == null || symbolResolver == null || systemCatalogMapper == null)
			{
				return false;
			}

			string? name = node.TableOrQuery?.GetName(NameFormat.UpperFull);
			if (string.IsNullOrEmpty(name) || !IsTranLocksName(name))
			{
				return false;
			}

			// Both checks must pass: the name must match as text, and the resolved symbol must be
			// a built-in view or table.
			IDdlSymbol symbol = symbolResolver.GetSymbol<IDdlSymbol>(name!);
			return systemCatalogMapper.IsBuiltinViewOrTable(symbol);
		}

		internal static bool IsTranLocksName(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}

			string normalized = name!.ToUpperInvariant();
			// For example, "MASTER.SYS.DM_TRAN_LOCKS" matches through the dotted ending, while
			// "MYSYS.DM_TRAN_LOCKS" does not, because the ending needs a dot right before SYS.
			return normalized.Equals(TranLocksSuffix, StringComparison.Ordinal)
				|| normalized.EndsWith("." + TranLocksSuffix, StringComparison.Ordinal);
		}

		internal static SqlExpr BuildResourceColumnReference(string? columnQualifier)
		{
			SqlEmit sql = SqlEmit.Instance;
			// With alias "L" this gives L."resource"; with a null or empty qualifier it gives just
			// "resource".
			return string.IsNullOrEmpty(columnQualifier)
				? sql.SingleNameExpr(ShowLocksResourceColumn)
				: sql.SingleNameExpr(columnQualifier + "." + ShowLocksResourceColumn);
		}

		internal static SqlExpr BuildResourceNamePart(string? columnQualifier, int part)
		{
			SqlEmit sql = SqlEmit.Instance;
			SqlArgumentList args = sql.ArgumentList(new List<SqlArgumentBase>
			{
				sql.Argument(BuildResourceColumnReference(columnQualifier)),
				sql.Argument(sql.LiteralExpr(".")),
				sql.Argument(sql.LiteralExpr(part))
			});
			// Gives SPLIT_PART(resource, '.', part), where the part numbers start at 1, so part 1
			// is the first field, which BuildLockDatabaseIdentifier uses.
			return sql.FunctionExpr(sql.SingleNameExpr("SPLIT_PART"), args);
		}

		// Rebuilds an upper-cased two-part name (`<schema>.<object-name>`) from a SHOW LOCKS `resource`
		// string-literal constant, or returns false when the text is not a resolvable two-part name.
		internal static bool TryNormalizeObjectName(string literalText, out string qualifiedObjectName)
		{
			qualifiedObjectName = null;
			if (string.IsNullOrEmpty(literalText))
			{
				return false;
			}

			// Only single quotes at the ends are trimmed; a quote or bracket left inside makes the
			// delimiter check fail. For example, "'dbo.Orders'" becomes "dbo.Orders", splits into
			// two parts, and yields "DBO.ORDERS".
			string text = literalText!.Trim('\'');
			if (text.IndexOfAny(DelimiterCharacters) >= 0)
			{
				return false;
			}

			string[] parts = text.Split(NameSeparator);
			if (parts.Length != 2)
			{
				return false;
			}

			for (int originalIndex = 0; originalIndex < parts.Length; originalIndex++)
			{
				// Trailing spaces are dropped, but a leading space counts as whitespace in the
				// check below, so "dbo .Orders" passes while "dbo. Orders" fails.
				parts[originalIndex] = parts[originalIndex].TrimEnd(' ');
				if (parts[originalIndex].Length == 0 || parts[originalIndex].Any(IsUnresolvableNameCharacter))
				{
					return false;
				}
			}

			qualifiedObjectName = (parts[0] + "." + parts[1]).ToUpperInvariant();
			return true;
		}

		// Compares a single '.'-separated field of the lock row's `resource` value, undelimited and
		// upper-cased, with an expected name.
		internal static SqlExpr BuildResourceNamePartMatch(string? columnQualifier, int part, string expectedName)
		{
			SqlEmit sql = SqlEmit.Instance;
			// expectedName is compared as given while the column side is upper-cased, so the
			// literal must already be upper case, as TryNormalizeObjectName produces.
			return sql.Eql(
				BuildNormalizedIdentifier(BuildResourceNamePart(columnQualifier, part)),
				sql.LiteralExpr(expectedName));
		}

		// Removes double-quote delimiters from a SHOW LOCKS identifier.
		internal static SqlExpr BuildUndelimitedIdentifier(SqlExpr identifier)
		{
			SqlEmit sql = SqlEmit.Instance;
			SqlArgumentList args = sql.ArgumentList(new List<SqlArgumentBase>
			{
				sql.Argument(identifier),
				sql.Argument(sql.LiteralExpr("\"")),
				sql.Argument(sql.LiteralExpr(string.Empty))
			});
			return sql.FunctionExpr(sql.SingleNameExpr("REPLACE"), args);
		}

		internal static SqlExpr BuildLockDatabaseIdentifier(string? columnQualifier)
		{
			return BuildUndelimitedIdentifier(BuildResourceNamePart(columnQualifier, 1));
		}

		internal static SqlExpr BuildNormalizedIdentifier(SqlExpr identifier)
		{
			SqlEmit sql = SqlEmit.Instance;
			SqlArgumentList args = sql.ArgumentList(new List<SqlArgumentBase>
			{
				sql.Argument(BuildUndelimitedIdentifier(identifier))
			});
			// Gives UPPER(REPLACE(x, '"', '')), so the quoted identifier "Orders" compares as
			// ORDERS.
			return sql.FunctionExpr(sql.SingleNameExpr("UPPER"), args);
		}

		private static bool IsUnresolvableNameCharacter(char character)
		{
			return char.IsWhiteSpace(character) || char.IsControl(character);
		}

		private static readonly char[] DelimiterCharacters = new[] { '"', '\'', '[', ']', '`' };
		private static readonly char[] NameSeparator = new[] { '.' };

		internal static string GetFactorQualifier(SqlTableOrQueryFactor? factor)
		{
			// An unaliased or null factor gives an empty string, which makes
			// BuildResourceColumnReference emit an unqualified column.
			return factor?.GetTableAlias()?.GetName() ?? string.Empty;
		}

		internal static string GetColumnName(SqlExprName? name)
		{
			List<string>? names = name?.Names?.ToList();
			if (names == null || names.Count == 0)
			{
				return string.Empty;
			}

			// Only the last name part is kept, so L.resource_database_id gives
			// "RESOURCE_DATABASE_ID"; null or empty input gives an empty string.
			return names[names.Count - 1].ToUpperInvariant();
		}
	}
}
