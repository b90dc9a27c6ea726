/*
 * Recognizes Oracle error-logging tables in parsed CREATE TABLE statements and reads their
 * columns. Name checks take the last dotted part of the table name, strip its delimiters, and test
 * for an ERR$_ prefix, ignoring case. The column helpers either count the error columns or turn a
 * list made only of columns into name/quoted pairs. The static members keep no state.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    using Zenletia.Common.AST;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Name has its surrounding double quotes removed, and IsQuoted records whether the raw name
    /// began with one.
    /// </summary>
    public record OraErrorTableColumn(string Name, bool IsQuoted);

    /// <summary>
    /// Shared detection logic for Oracle ERR$_* error logging tables.
    /// All reasoning is Oracle-side naming conventions (ERR$_, ORA_ERR_*$).
    /// </summary>
    internal static class OraErrorTableDetector
    {
        internal static bool IsOracleErrorTable(Miberia.AnsiSql.AST.SqlCreateTable node)
        {
            return HasErrDollarNamePrefix(node);
        }

        internal static bool HasAllOraErrColumns(SqlCreateTable node)
        {
            if (node.TableContentsSource.Value is not SqlTableElementList list)
                return false;

            int oraErrMatchCount = 0;

            foreach (var element in list.TableElements)
            {
                if (element is SqlColumnDefinition column && column.ColumnName is not null)
                {
                    // Quotes and brackets are trimmed from both ends, so "ORA_ERR_TAG$" and
                    // [ora_err_tag$] both match through the set's case-insensitive comparer.
                    var name = column.ColumnName.GetName(NameFormat.NameOnly)?.Trim('"', '\'', '[', ']');

                    if (name is not null && OraErrColumns.Contains(name))
                        oraErrMatchCount++;
                }
            }

            // Extra non-error columns do not change the result, because only matches are counted
            // against the set's size of five.
            return oraErrMatchCount == OraErrColumns.Count;
        }

        internal static bool TryGetColumns(SqlCreateTable node, [NotNullWhen(true)] out List<OraErrorTableColumn>? columns)
        {
            columns = null;

            if (node.TableContentsSource.Value is not SqlTableElementList list)
                return false;

            var result = new List<OraErrorTableColumn>();

            foreach (var element in list.TableElements)
            {
                // stop, this isn't an error table
                if (element is not SqlColumnDefinition column || column.ColumnName is null)
                    return false;

                var name = column.ColumnName.GetName(NameFormat.NameOnly);
                if (name is null or { Length: 0 })
                    return false;

                // For "Msg" the entry is Name Msg with IsQuoted true; for MSG it is MSG with
                // false.
                result.Add(new OraErrorTableColumn(name.Trim('"'), name.StartsWith('"')));
            }

            columns = result;
            // An element list with no entries yields false, even though columns is then assigned
            // an empty list.
            return result.Count > 0;
        }

        internal static bool TryGetBaseTableFromErrDollarName(string tableName, [NotNullWhen(true)] out string? baseName)
        {
            if (tableName.StartsWith("ERR$_", StringComparison.OrdinalIgnoreCase))
            {
                // ERR$_ORDERS gives ORDERS; because the prefix test ignores case, err$_orders
                // gives orders.
                baseName = tableName.Substring("ERR$_".Length);
                return true;
            }

            baseName = null;

            return false;
        }

        private static bool HasErrDollarNamePrefix(SqlCreateTable node)
        {
            // [database_name.[schema_name.]]table_name
            var fullName = node.TableName.GetName(NameFormat.Full) ?? string.Empty;
            // For db.schema.ERR$_T the last part is ERR$_T, while a null name becomes empty and
            // yields one empty part.
            var parts = fullName.Split('.');
            var lastPart = CommonUtils.StripIdentifierDelimiters(parts[parts.Length - 1]);

            return lastPart.StartsWith("ERR$_", StringComparison.OrdinalIgnoreCase);
        }

        internal static string? GetUnqualifiedName(SqlCreateTable createTable)
        {
            var tableName = createTable.TableName.GetName(NameFormat.NameOnly);
            // Returns null when the name-only form is null.
            return tableName == null ? null : CommonUtils.StripIdentifierDelimiters(tableName);
        }

        /// <summary>
        /// Mandatory columns of an Oracle error logging table.
        /// </summary>
        internal static readonly HashSet<string> OraErrColumns = new(StringComparer.OrdinalIgnoreCase)
        {
            "ORA_ERR_NUMBER$",
            "ORA_ERR_MESG$",
            "ORA_ERR_ROWID$",
            "ORA_ERR_OPTYP$",
            "ORA_ERR_TAG$"
        };

        /// <summary>
        /// Maps an error column to a top-level field name; only the error-number column is listed.
        /// </summary>
        internal static readonly IReadOnlyDictionary<string, string> OraErrColumnToTopLevelField = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ORA_ERR_NUMBER$", "error_code" }
        };

        /// <summary>
        /// Maps an error column to a metadata field name; only the message column is listed.
        /// </summary>
        internal static readonly IReadOnlyDictionary<string, string> OraErrColumnToMetadataField = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ORA_ERR_MESG$", "error_message" }
        };
    }
}
