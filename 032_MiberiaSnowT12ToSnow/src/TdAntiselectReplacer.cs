using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using Miberia.Snow.T12ToSnow.PreProcess;

namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Replaces Teradata's ANTISELECT table operator, which returns all columns of its ON
	/// source except those listed in its EXCLUDE argument, with a derived table:
	///
	///     SELECT * FROM (SELECT * EXCLUDE (col1, col2) FROM <source>) AS dt
	///
	/// A distribution or ordering clause in the operator's ON clause has no counterpart and
	/// is flagged on the rewritten select list.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdAntiselectReplacer : TdSingleReplaceAstDelegate<TdTableOperator, SqlFromElement, T12ToSnowReplacerContext>
	{
		private const string AntiselectName = "ANTISELECT";

		// The argument of the ANTISELECT table operator that lists the columns to project out.
		private const string ExcludeArgument = "EXCLUDE";
		private const string Asterisk = "*";

		// Token syntax: "[3:6]" is a column index range, "-qty" is a negation.
		// "idx:" excludes from idx up to the last column.
		private const char RangeSeparator = ':';
		private const char NegationPrefix = '-';
		private const char IndexOpen = '[';
		private const char IndexClose = ']';

		private readonly ITdAlteredTableIndex alteredTables;

		[ImportingConstructor]
		public TdAntiselectReplacer(ITdAlteredTableIndex alteredTables)
		{
			this.alteredTables = alteredTables;
		}

		protected override bool IsApplicable(TdTableOperator node, T12ToSnowReplacerContext context)
		{
			if (node.Name is SqlSimpleName)
			{
				// An unqualified name is matched on its own. A qualified name matches only under
				// TD_SYSFNLIB, so a same-named function in another database is left alone.
				return node.Name.GetName().Equals(AntiselectName, System.StringComparison.OrdinalIgnoreCase);
			}

			return node.Name is SqlDotName qualifiedName
				&& qualifiedName.Right.GetName().Equals(AntiselectName, System.StringComparison.OrdinalIgnoreCase)
				&& qualifiedName.Left.GetName().Equals("TD_SYSFNLIB", System.StringComparison.OrdinalIgnoreCase);
		}

		protected override SqlFromElement NewNode(TdTableOperator node, T12ToSnowReplacerContext ctx)
		{
			var onClause = node.TableOperatorOnClauseSequence.First;
			var excludeSpec = FindUsingSpec(node, ExcludeArgument);
			if (onClause == null || excludeSpec == null)
			{
				// Returning the original node leaves the operator unchanged.
				return node;
			}

			// Checked before any issue is recorded, so these forms stay untouched and unflagged.
			if (node.ExecuteMap.HasValue || node.OutTableSequence.HasValue)
			{
				return node; // execute maps and output tables are not handled by this rewrite
			}

			var tokens = ReadExcludeTokens(excludeSpec);
			if (!tokens.Any())
			{
				return node;
			}

			var source = onClause.OnExpression.Expression;
			var sourceColumns = ResolveSourceColumns(source, ctx);

			// Column ranges and index brackets can only be expanded when the source's
			// columns are known.
			if (sourceColumns == null && tokens.Any(RequiresSourceColumns))
			{
				EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UndocumentedAntiselect);
				return node;
			}

			if (!TryResolveExcludedColumns(tokens, sourceColumns, out var excludedColumns))
			{
				EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UndocumentedAntiselect);
				return node;
			}

			var asterisk = BuildExcludeAsterisk(excludedColumns);

			// A distribution or ordering clause has no counterpart; the query is flagged
			// only when one is present.
			if (HasRowDistributionClause(onClause))
			{
				// The issue is attached to the new select list so it stays with the rewritten
				// query. Returning the node would lose it.
				EwiProcessor.AddEwiDecoration(asterisk, ctx, IssueName.AntiselectDistributionClauseIgnored);
			}

			var selectInner = BuildExcludeSelect(source, asterisk);
			if (selectInner == null)
			{
				// This point is reached only for source shapes that BuildExcludeSelect does not
				// handle.
				EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedFeature, default(CommentPos), AntiselectName);
				return node;
			}

			var derivedTableOptions = new List<ISqlTableFactorOption>();
			if (node.AsCorrelationName != null && node.AsCorrelationName.Name != null)
			{
				// The operator's correlation name moves to the new derived table so that outer
				// references still resolve.
				derivedTableOptions.Add(Sql.AsCorrelationName(null, node.AsCorrelationName.Name));
			}

			// The source becomes an inner select with EXCLUDE, wrapped as a derived table in place
			// of the operator.
			return Sql.DerivedTableFactor(Sql.SubQuery(selectInner, true, true), derivedTableOptions);
		}

		private static TdUsingSpec FindUsingSpec(TdTableOperator node, string argName)
		{
			if (!node.UsingNameValues.HasValue)
			{
				return null;
			}
			else
			{
				return node.UsingNameValues.Value.UsingSpecs.FirstOrDefault(
					spec => spec.Name.GetName().Equals(argName, System.StringComparison.OrdinalIgnoreCase));
			}
		}

		private static List<string> ReadExcludeTokens(TdUsingSpec excludeSpec)
		{
			var tokens = new List<string>();
			foreach (var expr in excludeSpec.ExpressionList)
			{
				if (expr.GetExpr() is SqlLiteralExpr literal)
				{
					// The surrounding quotes are removed first, then whitespace inside them.
					// Arguments that are not literals are skipped.
					var unquoted = literal.Literal.Text.Trim('\'').Trim();
					if (!string.IsNullOrEmpty(unquoted))
					{
						tokens.Add(unquoted);
					}
				}
			}
			return tokens;
		}

		private static bool RequiresSourceColumns(string token)
		{
			// Every leading '-' is stripped, so a negated range still counts as needing the source
			// columns.
			var effective = token.TrimStart(NegationPrefix);
			return effective.IndexOf(RangeSeparator) >= 0 || IsBracketed(effective);
		}

		private static bool IsBracketed(string token)
		{
			// Requiring more than two characters means "[]" is not bracketed. It then has no
			// separator and is treated as a plain column name.
			return token.Length > 2 && token[0] == IndexOpen && token[token.Length - 1] == IndexClose;
		}

		private static bool HasRowDistributionClause(TdTableOperatorOnClause onClause)
		{
			return onClause.HashOrPartitionOrDimension.HasValue || onClause.OrderBy.HasValue;
		}

		private List<string> ResolveSourceColumns(SqlExpr source, T12ToSnowReplacerContext ctx)
		{
			if (source is ISqlName sourceName)
			{
				return ResolveTableColumns(sourceName, ctx);
			}

			// The shapes accepted here match those in BuildExcludeSelect. A new source shape has
			// to be added to both methods, or its columns go unresolved.
			var sourceSelect = FindSourceSelect(source);
			if (sourceSelect == null)
			{
				return null;
			}
			else
			{
				// A "SELECT * FROM t" source inherits t's columns from the symbol table. Other
				// selects rely on their declared output names.
				var soleTable = FindStarOnlyTable(sourceSelect.SelectBody);
				if (soleTable != null)
				{
					return ResolveTableColumns(soleTable, ctx);
				}
				else
				{
					var declaredColumns = TdSelectOutputNames.Get(sourceSelect);
					return declaredColumns == null ? null : declaredColumns.ToList();
				}
			}
		}

		private static SqlSelect FindSourceSelect(SqlExpr source)
		{
			switch (source)
			{
				case SqlSubQuery subQueryExpr when subQueryExpr.QueryExpression is SqlSelect select:
					return select;
				case SqlSelectExpr selectExpr when selectExpr.Select is SqlSelect existsSelect:
					return existsSelect;
				case SqlParenthesizedExpr parenthesized when parenthesized.Expr != null
						&& parenthesized.Expr.Count == 1
						&& parenthesized.Expr.First is SqlSelectExpr innerSelect
						&& innerSelect.Select is SqlSelect subquerySelect:
					return subquerySelect;
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns the only table of a select that projects nothing but an unqualified '*'
		/// from exactly one table, or null otherwise.
		/// </summary>
		private static ISqlName FindStarOnlyTable(SqlSelectBody selectBody)
		{
			// A qualified star, an existing exclusion, or more than one table means the output
			// columns cannot be taken from a single table.
			if (selectBody.Columns.Count != 1
				|| !(selectBody.Columns.First is ISqlSelectAllColumns starColumn)
				|| !starColumn.HasAsterisk
				|| starColumn.ReferencedTable != ""
				|| (starColumn.IgnoredColumns != null && starColumn.IgnoredColumns.Count > 0)
				|| selectBody.FromClause?.Tables is not { Count: 1 } fromClauseList
				|| !(fromClauseList[0] is SqlTableOrQueryFactor tableFactor))
			{
				return null;
			}
			else
			{
				return tableFactor.GetName();
			}
		}

		private List<string> ResolveTableColumns(ISqlName tableName, T12ToSnowReplacerContext ctx)
		{
			// The second lookup strips identifier delimiters from the simple name. This is needed
			// when the symbol was registered without the quotes used in the query.
			var columns = LookupColumns(tableName.GetName(NameFormat.IdentifierCaseInsensitive), ctx);

			if (columns == null)
			{
				columns = LookupColumns(CommonUtils.StripIdentifierDelimiters(tableName.GetName(NameFormat.Simple) ?? string.Empty), ctx);
			}

			return columns;
		}

		/// <summary>
		/// Returns null when the columns are unknown. Range tokens then make the rewrite fail with
		/// an issue.
		/// </summary>
		private List<string> LookupColumns(string symbolKey, T12ToSnowReplacerContext ctx)
		{
			if (string.IsNullOrEmpty(symbolKey))
			{
				return null;
			}

			var tableSymbol = ctx.GetSymbol<ITableSymbol>(symbolKey);
			if (tableSymbol == null)
			{
				return null;
			}

			// Column symbols are preferred; otherwise the declared element names are used.
			var symbolColumns = tableSymbol.Symbols.OfType<IColumnSymbol>()
				.Select(column => column.Name).ToList();
			if (symbolColumns.Any())
			{
				return symbolColumns;
			}

			// The element names of an altered table are not used.
			if (!alteredTables.IsAltered(((ISqlSymbol)tableSymbol).Name))
			{
				var typeElementNames = tableSymbol.TypeElementNameList;
				if (typeElementNames != null && typeElementNames.Count > 0)
				{
					return typeElementNames.ToList();
				}
			}
			return null;
		}

		private static bool TryResolveExcludedColumns(List<string> tokens, List<string> sourceColumns,
			out List<string> excludedColumns)
		{
			excludedColumns = new List<string>();
			// Comparison ignores case, so "Qty" and "qty" count as one column and it is listed
			// once.
			var excluded = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
			var order = new List<string>();

			foreach (var token in tokens)
			{
				// Tokens are never empty because ReadExcludeTokens drops them, so token[0] is in
				// range. A negated token removes columns already excluded by earlier tokens.
				// Because tokens apply in order, a negation only affects tokens that come before
				// it.
				var isNegated = token[0] == NegationPrefix;
				var body = isNegated ? token.Substring(1).Trim() : token;

				if (!TryExpandToken(body, sourceColumns, out var names))
				{
					return false;
				}

				foreach (var name in names)
				{
					if (isNegated)
					{
						excluded.Remove(name);
					}
					else if (excluded.Add(name))
					{
						order.Add(name);
					}
				}
			}

			// Excluded columns follow the source column order when it is known, else the token order.
			excludedColumns = sourceColumns == null ? order.Where(excluded.Contains).Distinct(System.StringComparer.OrdinalIgnoreCase).ToList()
				: sourceColumns.Where(excluded.Contains).ToList();

			return true;
		}

		private static bool TryExpandToken(string token, List<string> sourceColumns, out List<string> names)
		{
			names = new List<string>();
			var isIndexRange = IsBracketed(token);

			if (!isIndexRange && token.IndexOf(RangeSeparator) < 0)
			{
				// A plain name is kept even when it is not among the source columns. When
				// sourceColumns is null it is emitted exactly as written.
				names.Add(ResolveDeclaredCasing(token, sourceColumns));
				return true;
			}

			if (sourceColumns == null)
			{
				return false;
			}
			else
			{
				var body = isIndexRange ? token.Substring(1, token.Length - 2) : token;
				var separatorIndex = body.IndexOf(RangeSeparator);
				int firstIndex, lastIndex;

				if (separatorIndex < 0)
				{
					if (!TryResolveBound(body.Trim(), sourceColumns, isIndexRange, 0, out firstIndex))
					{
						return false;
					}
					else
					{
						lastIndex = firstIndex;
					}
				}
				else
				{
					var firstText = body.Substring(0, separatorIndex).Trim();
					var lastText = body.Substring(separatorIndex + 1).Trim();
					if (!TryResolveBound(firstText, sourceColumns, isIndexRange, 0, out firstIndex)
						|| !TryResolveBound(lastText, sourceColumns, isIndexRange, sourceColumns.Count - 1, out lastIndex))
					{
						return false;
					}
				}

				// A reversed range such as "[4:1]" or "d:a" fails the rewrite instead of producing
				// an empty range.
				if (firstIndex > lastIndex)
				{
					return false;
				}
				else
				{
					for (var index = firstIndex; index <= lastIndex; index++)
					{
						names.Add(sourceColumns[index]);
					}
					return true;
				}
			}
		}

		/// <summary>
		/// Resolves one end of a column range: a 0-based index or a column name.
		/// An empty end defaults to the given open end.
		/// </summary>
		private static bool TryResolveBound(string text, List<string> sourceColumns,
			bool isIndexRange, int openBoundDefault, out int index)
		{
			if (string.IsNullOrEmpty(text))
			{
				index = openBoundDefault;
				return true;
			}

			if (isIndexRange)
			{
				// Indexes are 0-based. Any index outside the source columns fails the whole
				// rewrite, and the operator is then flagged rather than partly converted.
				return int.TryParse(text, out index) && index >= 0 && index < sourceColumns.Count;
			}
			else
			{
				index = sourceColumns.FindIndex(column => IsSameColumn(column, text));
				return index >= 0;
			}
		}

		/// <summary>
		/// Returns the source column matching the token, with its declared casing, or the
		/// token itself when there is no match.
		/// </summary>
		private static string ResolveDeclaredCasing(string token, List<string> sourceColumns)
		{
			return sourceColumns?.FirstOrDefault(column => IsSameColumn(column, token)) ?? token;
		}

		private static bool IsSameColumn(string column, string token)
		{
			return CommonUtils.StripIdentifierDelimiters(column)
				.Equals(CommonUtils.StripIdentifierDelimiters(token), System.StringComparison.OrdinalIgnoreCase);
		}

		private static SqlExpr BuildExcludeAsterisk(List<string> excludedColumns)
		{
			// Every listed column can be negated away. In that case the select becomes a plain '*'
			// with no EXCLUDE.
			if (!excludedColumns.Any())
			{
				return Sql.SingleNameExpr(Asterisk);
			}
			else
			{
				var arguments = excludedColumns.Select<string, SqlArgumentBase>(column => Sql.Argument(Sql.SingleNameExpr(column))).ToList();
				var excludeFunction = Sql.FunctionExpr(Sql.SingleNameExpr(ExcludeArgument), Sql.ArgumentList(arguments));
				return Sf.SelectAsterisk(Sql.SingleNameExpr(Asterisk), excludeFunction);
			}
		}

		private static SqlSelect BuildExcludeSelect(SqlExpr source, SqlExpr asterisk)
		{
			SqlFromElement fromElement;
			switch (source)
			{
				case ISqlName sourceName:
					// The source name is emitted again in case-insensitive identifier form.
					fromElement = Sql.TableOrQueryFactor(CommonUtils.EmitSqlName(sourceName.GetName(NameFormat.IdentifierCaseInsensitive)));
					break;
				case SqlSubQuery subQueryExpr:
					// A subquery source is accepted here for any query expression, even when its
					// columns could not be resolved.
					fromElement = Sql.DerivedTableFactor(Sql.SubQuery(subQueryExpr.QueryExpression, true, true), new List<ISqlTableFactorOption>());
					break;
				// A select expression source becomes a derived table.
				case SqlSelectExpr selectExpr when selectExpr.Select is SqlSelect existsSelect:
					fromElement = Sql.DerivedTableFactor(Sql.SubQuery(existsSelect, true, true), new List<ISqlTableFactorOption>());
					break;
				// A parenthesized select source, e.g. '(SELECT ...) AS st' — unwrapped to a
				// derived table.
				case SqlParenthesizedExpr parenthesized when parenthesized.Expr != null
						&& parenthesized.Expr.Count == 1
						&& parenthesized.Expr.First is SqlSelectExpr innerSelect
						&& innerSelect.Select is SqlSelect selectBody:
					fromElement = Sql.DerivedTableFactor(Sql.SubQuery(selectBody, true, true), new List<ISqlTableFactorOption>());
					break;
				default:
					return null; // other sources are not handled by this rewrite
			}

			var selectColumns = Sequence.Create<SqlExpr, SqlComma>(asterisk);
			var fromClause = Sql.FromClause(true, new List<SqlFromElement> { fromElement });
			return Sql.Select(Sql.SelectBody(null, selectColumns,
				Sql.SelectBodySequence(new SqlSelectBodyClause[] { fromClause })));
		}
	}
}
