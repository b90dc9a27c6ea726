/*
 * Static helpers that read a column definition for loaders. One works out a replacement column
 * name. The other collects the runtime type names of the column's options, along with its default
 * expression and format value.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.AnsiSql.Loader
{
	public static class ColumnSymbolLoaderLogic
	{
		private const string ExpectedColumnNewNameFormat = "XXX_{0}_XXX";

        /// <summary>
        /// Returns an empty string when no rename applies. A name the callback flags as reserved is
        /// wrapped, so order becomes XXX_order_XXX. Otherwise, a name that starts with three quote
        /// characters has each run of three collapsed to one, so """id""" becomes "id".
        /// </summary>
        public static string GetColumnNewName(SqlName columnName, Func<string, bool>? isColumnNameAReservedWord)
        {
            // The reserved-word check sees the name with its outer quotes trimmed, while the
            // triple-quote check below uses the untrimmed name.
            var value = columnName.GetName(NameFormat.SimpleQualified).Trim('"');
            if (isColumnNameAReservedWord is not null && isColumnNameAReservedWord(value))
			{
				return string.Format(ExpectedColumnNewNameFormat, value);
			}
			if (columnName.GetName(NameFormat.SimpleQualified).StartsWith("\"\"\""))
			{
				return columnName.GetName(NameFormat.SimpleQualified).Replace("\"\"\"", "\"");
			}
			return string.Empty;
		}

		/// <summary>
		/// Options are read in order, so a later default or format option overwrites an earlier
		/// one. The set holds each distinct option type name once, however many options share a
		/// type.
		/// </summary>
		public static HashSet<string> GetColumnConstraintHashSet(SqlColumnDefinition node, out SqlExpr? defaultExpr, out string? formatValue)
		{
			var columnConstraints = new HashSet<string>();
			defaultExpr = null;
			formatValue = null;

			foreach (var item in node.ColumnOptions)
			{
				if (item is SqlColumnConstraint columnConstraint)
				{
					columnConstraints.Add(columnConstraint.GetType().ToString());
				}
				if (item is SqlDefaultColumnConstraint sqlDefaultColumnConstraint)
				{
					// A default constraint always replaces the current default, even when its
					// clause yields null.
					defaultExpr = GetDefaultColumnExpression(sqlDefaultColumnConstraint.DefaultClause);
				}
				else if (item is ISqlDefaultValueColumnOption defaultOption)
				{
					var defaultClause = defaultOption.GetDefaultClause();
					// Other default-bearing options only count when they actually carry a clause.
					if (defaultClause is not null)
					{
						defaultExpr = GetDefaultColumnExpression(defaultClause);
					}
				}
				if (item is ISqlColumnFormatOption sqlColumnFormatOption)
				{
					formatValue = sqlColumnFormatOption.FormatValue;
				}
				columnConstraints.Add(item.GetType().ToString());
			}

			return columnConstraints;
		}


		public static HashSet<string> GetColumnConstraintHashSet(SqlColumnDefinition node, out SqlExpr? defaultExpr)
		{
			return GetColumnConstraintHashSet(node, out defaultExpr, out _);
		}

		/// <summary>
		/// Yields null when the clause has no option, or when the option is neither an expression
		/// nor a default-value option.
		/// </summary>
		private static SqlExpr? GetDefaultColumnExpression(SqlDefaultClause defaultClause)
		{
			if (!defaultClause.DefaultOption.HasValue)
			{
				return null;
			}
			return defaultClause.DefaultOption.Value switch
			{
				SqlDefaultOptionExpression optionExpression => optionExpression.ValueExpression,
				ISqlDefaultValueOption optionDefault => optionDefault.GetDefaultValueExpression(),
				_ => null
			};
		}
	}
}
