/*
 * Rewrites select lists that read from unnested collections. It gathers the aliases of table
 * factors under the FROM clause that are collection-derived or a TABLE(FLATTEN(...)) call. It then
 * replaces each qualified column reference whose prefix is one of those aliases with alias.VALUE,
 * aliased back to the original column name. Bodies with no such alias come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow
{
	[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
	public class DrSelectBodyWithUnnestReplacer : SingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, DrToSnowContext>
	{
		public DrSelectBodyWithUnnestReplacer()
		{
		}

		protected override SqlSelectBody NewNode(SqlSelectBody node, DrToSnowContext ctx)
		{
			var unnestTableAliases = GetUnnestTableAliases(node);
			if (unnestTableAliases.Count == 0)
			{
				return node;
			}

			// Unqualified columns, and qualified ones whose prefix is not an unnest alias, pass
			// through as they are.
			var rewrittenColumns = node.Columns.Select(column => RewriteColumn(column, unnestTableAliases)).ToList();

			return node.Copy(
				null,
				rewrittenColumns,
				null,
				ctx);
		}

		private static HashSet<string> GetUnnestTableAliases(SqlSelectBody node)
		{
			// Case-insensitive, so a prefix written U matches an alias declared as u.
			var aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			// Only the first FROM clause is searched, but factors nested anywhere below it count,
			// via Descendants.
			var fromClause = node.SelectBodyClauses.OfType<SqlFromClause>().FirstOrDefault();
			if (fromClause == null)
			{
				return aliases;
			}

			foreach (var factor in fromClause.Descendants().OfType<SqlTableFactor>())
			{
				if (!IsUnnestFactor(factor))
				{
					continue;
				}

				// A factor without an AS correlation name adds nothing, so its columns are never
				// rewritten.
				var alias = factor.GetOption<SqlAsCorrelationName>()?.CorrelationName.Value?.GetName(NameFormat.SimpleQualified);
				if (alias != null)
				{
					aliases.Add(alias);
				}
			}

			return aliases;
		}

		private static bool IsUnnestFactor(SqlTableFactor factor)
		{
			if (factor is SqlCollectionDerivedTableFactor)
			{
				return true;
			}

			// A TABLE(...) call counts only when its first argument is a function expression named
			// FLATTEN, compared case-insensitively.
			if (factor is SqlTableValuedFunctionCall function &&
				function.Name.GetName(NameFormat.SimpleQualified).Equals("TABLE", StringComparison.OrdinalIgnoreCase) &&
				function.ArgumentList.Arguments.Count > 0)
			{
				var argument = function.ArgumentList.Arguments.First.GetExpr() as SqlFunctionExpr;
				return argument != null && FunctionArgumentUtils.GetFunctionName(argument).Equals("FLATTEN", StringComparison.OrdinalIgnoreCase);
			}

			return false;
		}

		private static SqlExpr RewriteColumn(SqlExpr column, HashSet<string> unnestTableAliases)
		{
			if (!(column is SqlQualifiedNameExpr qualifiedColumn))
			{
				return column;
			}

			var prefix = qualifiedColumn.GetLeftPart()?.GetName(NameFormat.SimpleQualified);
			var columnName = qualifiedColumn.GetRightPart()?.GetName(NameFormat.SimpleQualified);
			if (prefix == null || columnName == null || !unnestTableAliases.Contains(prefix))
			{
				return column;
			}

			// Example: with unnest alias f, the column f.city becomes f.VALUE AS city.
			var valueRef = Sql.QualifiedNameExpr(Sql.SingleNameExpr(prefix), Sql.SingleNameExpr("VALUE"));
			return Sql.ExprAlias(valueRef, Sql.AsClause(Sql.SimpleName(columnName), true));
		}
	}
}
