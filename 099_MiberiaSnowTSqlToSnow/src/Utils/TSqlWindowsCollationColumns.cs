namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.Snow.Assessment;

/// <summary>
/// Remembers, per statement, which table columns carry a Windows collation or a
/// case-insensitive collation, so a column reference can be checked against them.
/// </summary>
public sealed class TSqlWindowsCollationColumns {

    /// <summary>
    /// Canonicalises one name with the dialect's name-comparison rules.
    /// </summary>
    private static readonly IdentifierNameComparer Names = IdentifierNameComparerFactory.Create("Transact", null);

    /// <summary>Times each (canonical) column name is noted.</summary>
    private readonly Dictionary<string, int> columnCounts = new(StringComparer.Ordinal);

    /// <summary>
    /// <c>table + "\n" + column</c> keys where the column carries a Windows collation.
    /// </summary>
    private readonly HashSet<string> windowsKeys = new(StringComparer.Ordinal);

    /// <summary>
    /// <c>table + "\n" + column</c> keys where the column's collation ignores case.
    /// </summary>
    private readonly HashSet<string> caseInsensitiveKeys = new(StringComparer.Ordinal);

    /// <summary><c>table + "\n" + column</c> keys for every noted table column.</summary>
    private readonly HashSet<string> columnKeys = new(StringComparer.Ordinal);

    /// <summary>Every table noted.</summary>
    private readonly HashSet<string> tables = new(StringComparer.Ordinal);

    /// <summary>
    /// Records one column definition.
    /// </summary>
    /// <param name="table">The defining table, or <c>null</c> for an unnamed inline table.</param>
    /// <param name="column">The column's (unquoted) name.</param>
    /// <param name="windowsCollation">Whether the column itself carries a Windows collation.</param>
    /// <param name="caseInsensitiveCollation">Whether the column's collation ignores case.</param>
    public void Note(string table, string column, bool windowsCollation, bool caseInsensitiveCollation) {
        // The column count is kept even when the table is unnamed, so a bare name can still be
        // judged unique across the statement.
        string name = Canonical(column);
        if (string.IsNullOrEmpty(name)) {
            return;
        }
        int times = 0;
        if (columnCounts.TryGetValue(name, out int counted)) {
            times = counted;
        }
        // Example: noting "Id" for two tables leaves its count at 2, which stops the lone-column
        // guess when no query tables are known.
        columnCounts[name] = times + 1;

        // An unnamed inline table stops here, after counting, so it adds no table or column keys.
        string table2 = Canonical(table);
        if (string.IsNullOrEmpty(table2)) {
            return;
        }
        tables.Add(table2);
        // Keys join table and column with a newline so HasColumn can match the column part by
        // suffix.
        columnKeys.Add(table2 + "\n" + name);
        if (windowsCollation) {
            windowsKeys.Add(table2 + "\n" + name);
        }
        if (caseInsensitiveCollation) {
            caseInsensitiveKeys.Add(table2 + "\n" + name);
        }
    }

    /// <summary>
    /// Whether the column a bare name resolves to carries a Windows collation in the statement this
    /// set annotates.
    /// </summary>
    /// <param name="column">The bare (or table-qualified) name under consideration.</param>
    /// <returns><c>true</c> when the name resolves to a Windows-collated column.</returns>
    public bool Declines(TSqlOperandColumn column) => Reads(windowsKeys, column, guessUnresolved: true);

    /// <summary>
    /// Whether the column a bare name resolves to has a case-insensitive collation in the
    /// statement this set annotates.
    /// </summary>
    /// <param name="column">The bare (or table-qualified) name under consideration.</param>
    /// <returns><c>true</c> when the name resolves to a case-insensitively-collated column.</returns>
    public bool IsCaseInsensitiveColumn(TSqlOperandColumn column)
        => Reads(caseInsensitiveKeys, column, guessUnresolved: false);

    /// <summary>Reads the record recorded for one node, or an empty record when there is none.</summary>
    /// <param name="root">The statement's root node.</param>
    /// <param name="instance">The decoratable workspace holding the record.</param>
    /// <returns>The record (never <c>null</c>).</returns>
    public static TSqlWindowsCollationColumns Read(ICompound root, IDecorable instance) {
        // A missing or null record reads as a fresh empty one that is not saved, so later writes
        // go through GetOrCreate.
        if (instance.GetDecoration<TSqlWindowsCollationColumns>(Key).TryGetValue(root, out TSqlWindowsCollationColumns found) && found != null) {
            return found;
        }
        return new TSqlWindowsCollationColumns();
    }

    /// <summary>
    /// Reads the workspace's record for one node, creating it on first use.
    /// </summary>
    /// <param name="root">The statement's root node.</param>
    /// <param name="instance">The decoratable workspace holding the record.</param>
    /// <returns>The record for the node.</returns>
    public static TSqlWindowsCollationColumns GetOrCreate(ICompound root, IDecorable instance) {
        WritableDecoration<TSqlWindowsCollationColumns> decoration = instance.GetDecoration<TSqlWindowsCollationColumns>(Key);
        // A saved null is replaced as well as a missing entry.
        if (!decoration.TryGetValue(root, out TSqlWindowsCollationColumns created) || created is null) {
            created = new TSqlWindowsCollationColumns();
            decoration.Save(root, created);
        }
        return created;
    }

    /// <summary>
    /// Whether a collation is a Windows collation (as opposed to the <c>SQL_</c> collations and
    /// the binary ones).
    /// </summary>
    /// <param name="collation">The collation name.</param>
    /// <returns><c>true</c> when the collation is a Windows one.</returns>
    public static bool IsWindows(string collation) {
        if (string.IsNullOrEmpty(collation)) {
            return false;
        }
        // The SQL_ prefix is tested before the binary suffixes; anything non-empty matching
        // neither counts as Windows.
        if (collation.StartsWith("SQL_", StringComparison.OrdinalIgnoreCase)) {
            return false;
        }
        if (collation.EndsWith("_BIN", StringComparison.OrdinalIgnoreCase)
            || collation.EndsWith("_BIN2", StringComparison.OrdinalIgnoreCase)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Whether a collation ignores case.
    /// </summary>
    /// <param name="collation">The collation name.</param>
    /// <returns><c>true</c> when the collation ignores case.</returns>
    public static bool IsCaseInsensitive(string collation) {
        if (string.IsNullOrEmpty(collation)) {
            return false;
        }
        // Only a whole underscore-separated piece counts, so "CI" inside a longer piece does not
        // match.
        foreach (string piece in collation.Split('_')) {
            if (piece.Equals("CI", StringComparison.OrdinalIgnoreCase)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Canonicalises a name the way the collation set canonicalises the names it records, so a
    /// case-different spelling of the same column still matches.
    /// </summary>
    /// <param name="name">The name as written (may be delimited).</param>
    /// <returns>The canonical form.</returns>
    public static string Canonical(string name) => Names.Canonicalize(name);

    private static bool HasColumn(HashSet<string> keys, string columnKey) {
        foreach (string key in keys) {
            // The leading newline in the suffix stops "xId" from matching a column key for "Id".
            if (key.EndsWith("\n" + columnKey, StringComparison.Ordinal)) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// guessUnresolved decides whether an unresolvable reference falls back to any table that has
    /// the column; the Windows check guesses, the case-insensitive check does not.
    /// </summary>
    private bool Reads(HashSet<string> keys, TSqlOperandColumn column, bool guessUnresolved) {
        string name = Canonical(column.Column);
        if (string.IsNullOrEmpty(name)) {
            return false;
        }
        // An unresolved table skips the spelled-table and query-table checks entirely.
        if (column.TableUnresolved) {
            return guessUnresolved && HasColumn(keys, name);
        }
        IReadOnlyList<string> tables = column.QueryTables;
        string spelled = Canonical(column.Table);
        if (!string.IsNullOrEmpty(spelled)) {
            if (keys.Contains(spelled + "\n" + name)) {
                return true;
            }
            // A known table without the key is a firm no; an unknown spelled table falls back to
            // the guess.
            if (this.tables.Contains(spelled)) {
                return false;
            }
            return guessUnresolved && HasColumn(keys, name);
        }
        // With no query tables, the guess holds only when the column was noted exactly once across
        // the statement.
        if (tables.Count == 0) {
            return guessUnresolved && columnCounts.TryGetValue(name, out int lone) && lone == 1 && HasColumn(keys, name);
        }
        string foundTable = null;
        int defining = 0;
        bool pickedWindows = false;
        foreach (string candidate in tables) {
            string table = Canonical(candidate);
            // Query tables that do not define the column are ignored, so only defining tables are
            // counted.
            if (string.IsNullOrEmpty(table) || !columnKeys.Contains(table + "\n" + name)) {
                continue;
            }
            defining++;
            foundTable = table;
            if (keys.Contains(table + "\n" + name)) {
                pickedWindows = true;
            }
        }
        if (defining == 1) {
            return keys.Contains(foundTable + "\n" + name);
        }
        // With several defining tables, any one carrying the key makes the answer true.
        if (defining > 1) {
            return pickedWindows;
        }
        // No query table defines the column, so only the guess remains.
        return guessUnresolved && HasColumn(keys, name);
    }

    /// <summary>The identity under which the workspace stores one statement's record.</summary>
    private static readonly long Key = 639720000000000001L;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    private sealed class TSqlWindowsCollationColumnsSerializer : SerializerDelegate<TSqlWindowsCollationColumns> {

        public override long Key => 639720000000000002L;

        protected override TSqlWindowsCollationColumns CreateObject(SerializerContext ctx) => new();

        protected override void Serialize(TSqlWindowsCollationColumns node, SerializerContext ctx) {
            // Each set is written as a count followed by its items; Deserialize must read them in
            // this same order.
            ctx.Write(node.columnCounts.Count);
            foreach (KeyValuePair<string, int> kv in node.columnCounts) {
                ctx.Write(kv.Key);
                ctx.Write(kv.Value);
            }
            ctx.Write(node.windowsKeys.Count);
            foreach (string key in node.windowsKeys) {
                ctx.Write(key);
            }
            ctx.Write(node.caseInsensitiveKeys.Count);
            foreach (string key in node.caseInsensitiveKeys) {
                ctx.Write(key);
            }
            ctx.Write(node.tables.Count);
            foreach (string table in node.tables) {
                ctx.Write(table);
            }
            ctx.Write(node.columnKeys.Count);
            foreach (string key in node.columnKeys) {
                ctx.Write(key);
            }
        }

        protected override void Deserialize(TSqlWindowsCollationColumns node, SerializerContext ctx) {
            // Counts are read back as int, matching the ints written by Serialize.
            int colCounts = (int)ctx.Read();
            for (int i = 0; i < colCounts; i++) {
                string column = (string)ctx.Read();
                int times = (int)ctx.Read();
                node.columnCounts[column] = times;
            }
            int wc = (int)ctx.Read();
            for (int i = 0; i < wc; i++) {
                node.windowsKeys.Add((string)ctx.Read());
            }
            int ci = (int)ctx.Read();
            for (int i = 0; i < ci; i++) {
                node.caseInsensitiveKeys.Add((string)ctx.Read());
            }
            int tableCount = (int)ctx.Read();
            for (int i = 0; i < tableCount; i++) {
                node.tables.Add((string)ctx.Read());
            }
            int keyCount = (int)ctx.Read();
            for (int i = 0; i < keyCount; i++) {
                node.columnKeys.Add((string)ctx.Read());
            }
        }
    }
}
