/*
 * Static helpers for rewriting pivot and unpivot clauses. They pull the FOR column or columns out
 * of a pivot, read an IN item's alias or column name, turn a column name into an expression, and
 * move identifiers between quoted and unquoted text. Each Try method reports failure through its
 * bool and still fills its out value with a fallback, so callers must check the result first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public static class TdPivotUnpivotHelper
    {
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        /// <summary>
        /// Text that needs no quoting: a letter or underscore, then letters, digits, underscores or
        /// dollar signs. ORDER_ID matches; 1X and A-B do not.
        /// </summary>
        private static readonly Regex BareSnowflakeIdentifier = new(
            @"^[A-Za-z_][A-Za-z0-9_$]*$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Succeeds only for exactly one FOR column, given either as a one-entry name list or as a
        /// single column, so a two-name list fails. On failure the out value is a placeholder named
        /// col.
        /// </summary>
        public static bool TryGetSinglePivotColumn(SqlPivotOperation pivot, out SqlName pivotColumn)
        {
            if (pivot.For.Columns is SqlPivotNameColumnList pivotNameColumnList &&
                pivotNameColumnList.Columns?.ColumnNames != null &&
                pivotNameColumnList.Columns.ColumnNames.Count == 1)
            {
                pivotColumn = pivotNameColumnList.Columns.ColumnNames[0];
                return true;
            }

            if (pivot.For.Columns is SqlPivotSingleColumn pivotSingleColumn)
            {
                pivotColumn = pivotSingleColumn.Column;
                return true;
            }

            pivotColumn = Sql.SimpleName((SqlIdent)"col");
            return false;
        }

        /// <summary>
        /// Accepts a name list of any nonzero length and copies it into a new list. On failure the
        /// out list is empty rather than null.
        /// </summary>
        public static bool TryGetPivotColumns(SqlPivotOperation pivot, out List<SqlName> pivotColumns)
        {
            pivotColumns = new List<SqlName>();

            if (pivot.For.Columns is SqlPivotNameColumnList pivotNameColumnList &&
                pivotNameColumnList.Columns?.ColumnNames != null &&
                pivotNameColumnList.Columns.ColumnNames.Count > 0)
            {
                pivotColumns = pivotNameColumnList.Columns.ColumnNames.ToList();
                return true;
            }

            if (pivot.For.Columns is SqlPivotSingleColumn pivotSingleColumn)
            {
                pivotColumns.Add(pivotSingleColumn.Column);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only SqlPivotInItem and TdPivotInItem that carry an AS alias succeed. Any other item
        /// returns false with the placeholder col.
        /// </summary>
        public static bool TryReadInAlias(ISqlPivotInItem item, out SqlName aliasName)
        {
            if (item is SqlPivotInItem sqlItem && sqlItem.Aas.HasValue)
            {
                aliasName = sqlItem.Aas!.Value.Name;
                return true;
            }

            if (item is TdPivotInItem tdItem && tdItem.Aas.HasValue)
            {
                aliasName = tdItem.Aas!.Value.Name;
                return true;
            }

            aliasName = Sql.SimpleName((SqlIdent)"col");
            return false;
        }

        /// <summary>
        /// Simple and dotted names convert directly. Any other name is flattened to its Nice-format
        /// text and wrapped as one single-part name. Null gives null.
        /// </summary>
        public static SqlExpr? ColumnNameToExpr(SqlName column)
        {
            if (column == null)
            {
                return null;
            }

            if (column is SqlSimpleName simpleName)
            {
                return simpleName.ToNameExpr();
            }

            if (column is SqlDotName dotName)
            {
                return dotName.ToNameExpr();
            }

            return Sql.SingleNameExpr((SqlIdent)column.GetName(NameFormat.Nice));
        }

        /// <summary>
        /// Doubles inner quotes and wraps the value, so a"b becomes "a""b". Text that is a valid
        /// identifier with no line end becomes a normal ident; anything else becomes a raw ident
        /// that may span lines.
        /// </summary>
        public static SqlSimpleName QuotedIdentifier(string value)
        {
            var quoted = $"\"{value.Replace("\"", "\"\"", StringComparison.Ordinal)}\"";
            if (SqlIdent.IsValidIdentifier(quoted) &&
                SqlLanguageServices.Instance.EolFinder.Search(quoted, out _) < 0)
            {
                return Sql.SimpleName(Sql.Ident(quoted));
            }

            return Sql.SimpleName(Sql.IdentMultipleLinesRaw(quoted));
        }

        /// <summary>
        /// Strips one outer quote pair and undoes doubling, so "a""b" gives a"b. Unquoted text
        /// comes back as written.
        /// </summary>
        public static string UnquotedNameText(SqlName name)
        {
            var text = name.GetName(NameFormat.SourceNoEol);
            if (IsQuotedText(text))
            {
                return text.Substring(1, text.Length - 2).Replace("\"\"", "\"", StringComparison.Ordinal);
            }

            return text;
        }

        /// <summary>
        /// Only a simple name counts, so a dotted name returns false even if one of its parts is
        /// quoted.
        /// </summary>
        public static bool IsQuotedSimpleName(SqlName name)
        {
            if (name is SqlSimpleName simpleName &&
                simpleName.Name != null)
            {
                return IsQuotedText(simpleName.Name.Text);
            }

            return false;
        }

        public static bool IsBareSnowflakeIdentifier(string text)
        {
            return BareSnowflakeIdentifier.IsMatch(text);
        }

        /// <summary>
        /// An unpivot item succeeds with a direct column or a one-entry list, and a list of any
        /// other size fails. A plain name item also succeeds. Every failure leaves columnName
        /// empty.
        /// </summary>
        public static bool TryGetInColumnName(ISqlPivotInItem item, out string columnName)
        {
            columnName = string.Empty;

            if (item is TdUnpivotInItem unpivotInItem)
            {
                if (unpivotInItem.Columns.HasValue1)
                {
                    columnName = unpivotInItem.Columns.Value1.GetName(NameFormat.Simple);
                    return true;
                }

                var columns = unpivotInItem.Columns.Value2.ColumnNames;
                if (columns.Count != 1)
                {
                    return false;
                }

                columnName = columns[0].GetName(NameFormat.Simple);
                return true;
            }

            if (item is SqlExprName name)
            {
                columnName = name.GetName(NameFormat.Simple);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The length check stops a lone " from counting as both the opening and the closing quote.
        /// </summary>
        private static bool IsQuotedText(string text)
        {
            return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"';
        }
    }
}
