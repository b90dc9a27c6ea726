/*
 * Extracts a single-column RANGE or LIST partition layout from a parsed Oracle CREATE TABLE and
 * turns it into a list of PartitionDefinition records. TryGetPartitions finds the partitioning
 * clause and hands it to a range or list reader. Each reader first insists on exactly one key
 * column, then converts every partition's bounds or values into PartitionValue entries tagged
 * "maxvalue", "null" or "expr". The key column is returned through the out parameter and stays
 * null whenever the method returns null.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Builds metadata for Oracle range/list table partitions
    /// from the <c>CREATE TABLE</c> AST.
    /// </summary>
    internal static class OraPartitionCapture
    {
        /// <summary>
        /// Returns the ordered partition children of the single partitioning key,
        /// or <c>null</c> when the table is not a supported Oracle RANGE/LIST
        /// table (no partition clause, system, reference, HASH/INTERVAL, or a
        /// composite/multi-column key).
        /// </summary>
        public static IReadOnlyList<PartitionDefinition> TryGetPartitions(SqlCreateTable node, out string keyColumn)
        {
            // Set before any early return so that every null result also leaves keyColumn null.
            keyColumn = null;

            // Table contents of any other node type make the cast yield null, which ends the
            // capture.
            var oraTable = node.TableContentsSource.Value as OraRelationalTable;
            if (oraTable is null || !oraTable.Properties.HasValue)
            {
                return null;
            }

            // Only the first range or list clause found is used; clauses of any other kind are
            // skipped, and if none match the result is null.
            foreach (var clause in oraTable.Properties.Value.Properties)
            {
                if (clause is OraRangePartitions range)
                {
                    return TryGetRangePartitions(range, out keyColumn);
                }

                if (clause is OraListPartition list)
                {
                    return TryGetListPartitions(list, out keyColumn);
                }
            }

            return null;
        }

        private static IReadOnlyList<PartitionDefinition> TryGetRangePartitions(
            OraRangePartitions range, out string keyColumn)
        {
            keyColumn = null;

            // A table with an INTERVAL clause is rejected before the key column is checked, so
            // keyColumn stays null.
            if (range.PartitionByRange.Interval.HasValue)
            {
                return null; // INTERVAL partitioning is not supported.
            }

            var column = SingleColumn(range.PartitionByRange.Columns);
            if (column is null)
            {
                return null; // composite range key
            }

            // The key column is published only after the single-column check passes.
            keyColumn = column;
            var partitions = new List<PartitionDefinition>();
            foreach (var item in range.Items)
            {
                var values = new List<PartitionValue>();
                foreach (var bound in item.RangeValuesClause.Items)
                {
                    values.Add(RangeBoundValue(bound));
                }

                // A partition whose only bound is MAXVALUE, as in VALUES LESS THAN (MAXVALUE),
                // yields one "maxvalue" value and is marked as the catch-all partition.
                var isDefault = values.Count == 1 && values[0].Kind == "maxvalue";
                partitions.Add(new PartitionDefinition(PartitionName(item.PartitionName), "range", values, isDefault));
            }

            return partitions;
        }

        private static IReadOnlyList<PartitionDefinition> TryGetListPartitions(
            OraListPartition list, out string keyColumn)
        {
            keyColumn = null;

            var column = SingleColumn(list.Body.Columns);
            if (column is null)
            {
                return null; // composite list key
            }

            keyColumn = column;
            var partitions = new List<PartitionDefinition>();
            foreach (var item in list.Items)
            {
                var name = PartitionName(item.PartitionName);
                // A default partition is stored with an empty value list, so any literal values
                // listed next to DEFAULT are dropped.
                if (IsDefaultList(item.ListValuesClause))
                {
                    partitions.Add(new PartitionDefinition(name, "list", new List<PartitionValue>(), true));
                    continue;
                }

                var values = new List<PartitionValue>();
                // Values from every specification are flattened in order into one list for the
                // partition.
                foreach (var specification in item.ListValuesClause.ListValue.Value1.Values)
                {
                    foreach (var value in specification.Values)
                    {
                        values.Add(ListItemValue(value));
                    }
                }

                partitions.Add(new PartitionDefinition(name, "list", values, false));
            }

            return partitions;
        }

        /// <summary>
        /// True for the explicit DEFAULT alternative of the clause, or when any single value in the
        /// value list is the DEFAULT keyword expression.
        /// </summary>
        private static bool IsDefaultList(OraListValuesClause clause)
        {
            if (clause.ListValue.HasValue2)
            {
                return true; // SQL keyword: DEFAULT
            }

            foreach (var specification in clause.ListValue.Value1.Values)
            {
                foreach (var value in specification.Values)
                {
                    if (value.NullOrLiteral is { HasValue1: true, Value1: SqlDefaultKeywordExpr })
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null for a missing list and for any list that does not have exactly one name,
        /// which is how composite keys are rejected.
        /// </summary>
        private static string SingleColumn(SqlNameList? columns)
        {
            if (columns is null || columns.Names.Count != 1)
            {
                return null;
            }

            return columns.Names.First.GetName(Miberia.AnsiSql.AST.NameFormat.SimpleQualified);
        }

        /// <summary>
        /// An unnamed partition gets an empty string as its name.
        /// </summary>
        private static string PartitionName(Zenletia.Common.AST.Option<SqlName> name)
            => name.HasValue ? name.Value.GetName(Miberia.AnsiSql.AST.NameFormat.SimpleQualified) : string.Empty;

        /// <summary>
        /// The first alternative is MAXVALUE and carries no text; otherwise the literal is rendered
        /// inline and trimmed, so '  10 ' becomes "10".
        /// </summary>
        private static PartitionValue RangeBoundValue(OraLiteralOrMaxValue bound)
        {
            return bound.MaxvalueOrLiteral is { HasValue1: true }
                ? new PartitionValue("maxvalue", null)
                : new PartitionValue(
                    "expr",
                    bound.MaxvalueOrLiteral.Value2.RenderInline().Trim());
        }

        /// <summary>
        /// The second alternative is NULL and carries no text; otherwise the literal is rendered
        /// inline, trimmed and tagged "expr".
        /// </summary>
        private static PartitionValue ListItemValue(OraNullOrLiteral nullOrLiteral)
        {
            return nullOrLiteral.NullOrLiteral is { HasValue2: true }
                ? new PartitionValue("null", null)
                : new PartitionValue(
                    "expr",
                    nullOrLiteral.NullOrLiteral.Value1.RenderInline().Trim());
        }
    }
}
