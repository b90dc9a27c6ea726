using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;

public static class InfPcKnownLobColumnTypes
{
    private static readonly Dictionary<string, SqlType> TeradataDataTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        ["date"] = SqlType.Date,
        ["time"] = SqlType.Time,
        ["timestamp"] = SqlType.Timestamp,
        ["byteint"] = SqlType.Byteint,
        ["smallint"] = SqlType.Smallint,
        ["integer"] = SqlType.Integer,
        ["bigint"] = SqlType.Bigint,
        ["decimal"] = SqlType.Decimal,
        ["float"] = SqlType.Float
    };

    /// <summary>
    /// Marker for a column known not to be a LOB; the cast makes this a value with no named member
    /// in the shown code, so it cannot be mistaken for a real LOB type.
    /// </summary>
    public const SqlType NonLob = (SqlType)149;

    public static IReadOnlyDictionary<string, SqlType>? Build(IReadOnlyList<Source> sources)
    {
        var map = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
        var rejected = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // Per-name facts for bare (unqualified) keys, so cross-source ambiguity
        // resolves after the loop instead of first-wins. See BareColumnFact.
        var bare = new Dictionary<string, BareColumnFact>(StringComparer.OrdinalIgnoreCase);
        // Qualified keys of every non-LOB column, replayed only for conflicted bare names.
        var replayCandidates = new List<(string Bare, string Key)>();

        foreach (var source in sources)
        {
            // Table name is preferred over the source name as the primary qualifier; a source with
            // neither is skipped entirely.
            var primary = string.IsNullOrEmpty(source.TableName) ? source.Name : source.TableName;
            if (string.IsNullOrEmpty(primary))
            {
                continue;
            }

            foreach (var column in source.Columns)
            {
                if (string.IsNullOrEmpty(column.Name))
                {
                    continue;
                }

                var qualifiedKeys = QualifiedKeys(source, primary, column.Name);
                // When not a LOB, lob holds the default value and is passed on only with isLob
                // false, so it is ignored.
                var isLob = TryMapLobDataType(column.DataType, out var lob);
                if (isLob)
                {
                    foreach (var key in qualifiedKeys)
                    {
                        AddLobKey(map, rejected, key, lob);
                    }
                }
                else if (source.Dialect == SourceLanguage.Teradata)
                {
                    // Teradata non-LOB columns register a known scalar type, or NonLob for
                    // anything unlisted, under the table keys only, not under the source-name key.
                    var teradataType = TeradataDataTypes.GetValueOrDefault(column.DataType?.Trim() ?? string.Empty, NonLob);
                    var tableKeys = TableKeys(source, primary, column.Name);
                    foreach (var key in tableKeys)
                    {
                        AddLobKey(map, rejected, key, teradataType);
                    }
                    foreach (var qualifiedKey in qualifiedKeys.Except(tableKeys))
                    {
                        replayCandidates.Add((column.Name, qualifiedKey));
                    }
                }
                else
                {
                    foreach (var qualifiedKey in qualifiedKeys)
                    {
                        replayCandidates.Add((column.Name, qualifiedKey));
                    }
                }

                // Every named column is folded into its bare-name fact, LOB or not, so a non-LOB
                // arrival can conflict with a LOB one.
                bare[column.Name] = ObserveBareColumn(bare, column.Name, isLob, lob);
            }
        }

        // Pass 2: bare keys fold across every source carrying the same column name, so a
        // first-wins policy would let source order pick the type. A bare LOB key is
        // committed only when every source carrying the name agreed on one LOB type.
        foreach (var entry in bare)
        {
            var fact = entry.Value;
            // A conflicted name never gets a bare key, so an unqualified lookup of it finds
            // nothing rather than a type picked by source order.
            if (!fact.Conflict && fact.HasLob && fact.AgreedLobType is { } lobType)
            {
                AddLobKey(map, rejected, entry.Key, lobType);
            }
        }

        // Pass 3: for a bare name whose sources disagreed and that carried a LOB, the
        // non-LOB arrivals record a non-LOB type under their qualified keys.
        foreach (var candidate in replayCandidates)
        {
            // Replay runs only for names that both conflicted and carried a LOB; for other names
            // the non-LOB qualified keys are never written.
            if (!bare.TryGetValue(candidate.Bare, out var fact) || !fact.Conflict || !fact.HasLob)
            {
                continue;
            }

            // Going through AddLobKey means a qualified key that already holds a LOB type is
            // rejected and removed rather than overwritten.
            AddNonLobKey(map, rejected, candidate.Key);
        }

        // A map holding only NonLob entries carries no LOB information, so null is returned; an
        // empty source list also gives null.
        return map.Count > 0 && map.Values.Any(type => type != NonLob) ? map : null;
    }

    /// <summary>
    /// Folds one Source column into its bare name's cross-source fact. <paramref name="sqlType"/>
    /// is only meaningful when <paramref name="isLob"/> is true; an observation that differs
    /// from the first one marks the name as conflicted.
    /// </summary>
    private static BareColumnFact ObserveBareColumn(Dictionary<string, BareColumnFact> bare, string columnName, bool isLob, SqlType sqlType)
    {
        var lobType = isLob ? sqlType : (SqlType?)null;
        if (!bare.TryGetValue(columnName, out var fact))
        {
            // The struct is returned by value and the caller writes it back into the dictionary,
            // so changes here take effect only through that assignment.
            return new BareColumnFact { AgreedLobType = lobType, HasLob = isLob };
        }

        // Compares nullable types, so LOB against non-LOB (value against null) and two different
        // LOB types both count as disagreement. Example: CLOB then BLOB conflicts, and so does
        // CLOB then a non-LOB.
        if (fact.AgreedLobType != lobType)
        {
            fact.Conflict = true;
        }
        if (isLob)
        {
            fact.HasLob = true;
        }
        return fact;
    }

    private static List<string> QualifiedKeys(Source source, string tableName, string columnName)
    {
        var keys = TableKeys(source, tableName, columnName);
        // The source-name key is added only when it differs from the table name, so the same key
        // is never listed twice. Example: table T, source S, schema X, column C gives T.C, X.T.C
        // and S.C.
        if (!string.IsNullOrEmpty(source.Name) && !string.Equals(source.Name, tableName, StringComparison.OrdinalIgnoreCase))
        {
            keys.Add($"{source.Name}.{columnName}");
        }

        return keys;
    }

    private static List<string> TableKeys(Source source, string tableName, string columnName)
    {
        var keys = new List<string> { $"{tableName}.{columnName}" };
        if (!string.IsNullOrEmpty(source.Schema))
        {
            keys.Add($"{source.Schema}.{tableName}.{columnName}");
        }

        return keys;
    }

    /// <summary>
    /// Records a non-LOB type for the key; a key already registered with a LOB type
    /// is rejected rather than winning by arrival order.
    /// </summary>
    private static void AddNonLobKey(Dictionary<string, SqlType> map, HashSet<string> rejected, string key)
    {
        AddLobKey(map, rejected, key, NonLob);
    }

    /// <summary>
    /// Registers a type for the key. A key that arrives again with a different type is
    /// removed and rejected for good.
    /// </summary>
    private static void AddLobKey(Dictionary<string, SqlType> map, HashSet<string> rejected, string key, SqlType sqlType)
    {
        // Rejection is permanent: a key once in conflict stays out even if later arrivals agree
        // with one side.
        if (rejected.Contains(key))
        {
            return;
        }

        // Same key and same type is a no-op rewrite; only a differing type triggers removal.
        if (map.TryGetValue(key, out var existing) && existing != sqlType)
        {
            map.Remove(key);
            rejected.Add(key);
            return;
        }

        map[key] = sqlType;
    }

    /// <summary>
    /// Cross-source resolution state for one bare (unqualified) column name.
    /// </summary>
    private struct BareColumnFact
    {
        /// <summary>
        /// LOB type of the first observation, or null when it was not a LOB;
        /// only meaningful while <see cref="Conflict"/> is false.
        /// </summary>
        public SqlType? AgreedLobType { get; set; }
        /// <summary>True once two observations disagreed (LOB vs. non-LOB, or
        /// different LOB types). A conflicted name never commits a bare LOB key.</summary>
        public bool Conflict { get; set; }
        /// <summary>True when any observation was a LOB.</summary>
        public bool HasLob { get; set; }
    }

    private static bool TryMapLobDataType(string? dataType, out SqlType sqlType)
    {
        // Matching ignores surrounding whitespace and case; a null data type is not a LOB.
        switch (dataType?.Trim().ToLowerInvariant())
        {
            case "clob":
                sqlType = SqlType.Clob;
                return true;
            case "nclob":
                sqlType = SqlType.NClob;
                return true;
            case "blob":
                sqlType = SqlType.Blob;
                return true;
            default:
                sqlType = default;
                return false;
        }
    }
}
