/*
 * Keeps CREATE TABLE statements per IDecorable instance in a ConditionalWeakTable, so an entry
 * lives only as long as that instance. Register stores each statement by its delimited full name,
 * where a later registration replaces an earlier one, and appends it to a list under its plain
 * name. Find tries the full name first and falls back to the plain name only when exactly one
 * statement carries it. The column helpers read column definitions from a statement's element list
 * and map declared types to the number or varchar cast type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Index of CREATE TABLE statements keyed by <see cref="IDecorable"/> instance, looked up by full or
    /// simple table name.
    /// </summary>
    public static class OraRowIdCreateTableIndex
    {
        /// <summary>
        /// ConditionalWeakTable keys by reference identity and does not keep the key alive.
        /// </summary>
        private static readonly ConditionalWeakTable<IDecorable, Entry> Index = new();

        public static void Clear(IDecorable? instance)
        {
            if (instance is null)
            {
                return;
            }

            // Removing an instance that was never registered has no effect; the returned flag is
            // discarded.
            _ = Index.Remove(instance);
        }

        /// <summary>
        /// A null instance is skipped, as in Clear and Find.
        /// </summary>
        public static void Register(IDecorable? instance, SqlCreateTable createTable)
        {
            // A statement without a table name is ignored entirely.
            if (instance is null || createTable.TableName is null) return;

            // The first registration for an instance creates an empty Entry.
            var entry = Index.GetOrCreateValue(instance);
            var full = createTable.TableName.GetName(NameFormat.SourceCode | NameFormat.IdentifierDelimiters);
            if (!string.IsNullOrEmpty(full))
            {
                // Re-registering the same full name replaces the earlier statement.
                entry.ByFullName[full] = createTable;
            }

            var simple = createTable.TableName.GetName(NameFormat.Plain);
            if (string.IsNullOrEmpty(simple)) return;

            if (!entry.BySimpleName.TryGetValue(simple, out var list))
            {
                list = new List<SqlCreateTable>();
                entry.BySimpleName[simple] = list;
            }

            // Duplicates are kept: HR.EMP and SALES.EMP both land under EMP, which makes a bare
            // lookup of EMP ambiguous.
            list.Add(createTable);
        }

        public static SqlCreateTable? Find(IDecorable? instance, SqlName tableName)
        {
            if (instance is null || !Index.TryGetValue(instance, out var entry)) return null;

            var full = tableName.GetName(NameFormat.SourceCode | NameFormat.IdentifierDelimiters);
            if (!string.IsNullOrEmpty(full) &&
                entry.ByFullName.TryGetValue(full, out var byFull))
            {
                return byFull;
            }

            var simple = tableName.GetName(NameFormat.Plain);
            // Zero or several candidates yield null. Example: with HR.EMP and SALES.EMP
            // registered, bare EMP finds nothing, while HR.EMP is found through the full-name map.
            if (string.IsNullOrEmpty(simple) ||
                !entry.BySimpleName.TryGetValue(simple, out var candidates) ||
                candidates.Count != 1)
            {
                return null;
            }

            return candidates[0];
        }

        public static IReadOnlyList<string> GetColumnNames(SqlCreateTable createTable)
        {
            // Any table-contents form other than an element list yields no names.
            if (createTable.TableContentsSource.Value is not SqlTableElementList elements)
            {
                return Array.Empty<string>();
            }

            var names = new List<string>();
            foreach (var element in elements.TableElements)
            {
                if (element is not SqlColumnDefinition col) continue;

                // Declaration order is kept, and definitions with an empty plain name are skipped.
                var name = col.ColumnName.GetName(NameFormat.Plain);
                if (!string.IsNullOrEmpty(name)) names.Add(name);
            }

            return names;
        }

        /// <summary>
        /// Returns the SQL data type for <paramref name="columnName"/> from the Oracle
        /// <see cref="SqlCreateTable"/>: <c>NUMBER</c>/<c>NUMERIC</c>/<c>DECIMAL</c>/<c>INTEGER</c>/<c>INT</c>
        /// map to the number type, every other type maps to the varchar type.
        /// Returns <see langword="null"/> when no typed column with that name is found.
        /// </summary>
        public static SqlDataType? GetColumnDataType(SqlCreateTable createTable, string columnName)
        {
            if (createTable.TableContentsSource.Value is not SqlTableElementList elements)
            {
                return null;
            }

            foreach (var element in elements.TableElements)
            {
                if (element is not SqlColumnDefinition col) continue;
                // Matching is case-insensitive on the plain name, and a definition without a type
                // is skipped, so the first typed definition with that name is used.
                if (!col.ColumnName.GetName(NameFormat.Plain)
                          .Equals(columnName, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                if (!col.ColumnType.HasValue)
                {
                    continue;
                }

                return MapDataType(col.ColumnType.Value);
            }

            return null;
        }

        private static SqlDataType MapDataType(SqlDataType dataType)
        {
            var typeName = dataType.GetName(NameFormat.Plain);
            // The five numeric names share one number cast, whatever their precision or scale.
            if (typeName.Equals("NUMBER", StringComparison.OrdinalIgnoreCase) ||
                typeName.Equals("NUMERIC", StringComparison.OrdinalIgnoreCase) ||
                typeName.Equals("DECIMAL", StringComparison.OrdinalIgnoreCase) ||
                typeName.Equals("INTEGER", StringComparison.OrdinalIgnoreCase) ||
                typeName.Equals("INT", StringComparison.OrdinalIgnoreCase))
            {
                return OraDataTypesConversionUtils.GetOraTypeCast(SqlType.Number);
            }

            if (typeName.Equals("VARCHAR", StringComparison.OrdinalIgnoreCase) ||
                typeName.Equals("VARCHAR2", StringComparison.OrdinalIgnoreCase) ||
                typeName.Equals("NVARCHAR2", StringComparison.OrdinalIgnoreCase) ||
                typeName.Equals("CHAR", StringComparison.OrdinalIgnoreCase) ||
                typeName.Equals("NCHAR", StringComparison.OrdinalIgnoreCase))
            {
                return OraDataTypesConversionUtils.GetOraTypeCast(SqlType.Varchar);
            }

            // Any other type name, such as DATE, also maps to the varchar cast.
            return OraDataTypesConversionUtils.GetOraTypeCast(SqlType.Varchar);
        }

        private sealed class Entry
        {
            /// <summary>
            /// Both maps compare keys ordinally ignoring case, so EMP and emp are the same key.
            /// </summary>
            public Dictionary<string, SqlCreateTable> ByFullName { get; } = new(StringComparer.OrdinalIgnoreCase);
            public Dictionary<string, List<SqlCreateTable>> BySimpleName { get; } = new(StringComparer.OrdinalIgnoreCase);
        }
    }
}
