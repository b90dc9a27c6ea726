/*
 * Maps five SQL Server catalog views to roles and, for each role and column, records whether the
 * column has a counterpart in INFORMATION_SCHEMA.TABLES, only links the views together, or has no
 * counterpart. Every lookup builds a string key from a role and a column with Key, JoinKey or
 * PairKey, then probes a frozen collection that ignores case. The public constants name the target
 * columns, functions and literals that the object-name match and the redirect plan also use.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Targeted table-metrics redirects for informational TSQL helpers.
/// </summary>
public static class TSqlTableMetricsCatalog
{
    /// <summary>
    /// Every recognized query is redirected to this view, and
    /// TSqlTableMetricsRedirectPlan.TargetObject prefixes it with a database qualifier when one is
    /// set.
    /// </summary>
    public const string TargetObject = "INFORMATION_SCHEMA.TABLES";

    public const string BaseTableLabel = "BASE TABLE";
    public const string BytesColumn = "BYTES";
    public const string TableTypeColumn = "TABLE_TYPE";

    public static readonly decimal PagesPerMegabyte = 128m;
    public const string KilobytesPerUnit = "1024.0";
    public const string SumFunction = "SUM";
    public const string RoundFunction = "ROUND";

    public const string SystemShippedColumn = "is_ms_shipped";
    public const string ObjectIdColumn = "object_id";
    public const string IndexIdColumn = "index_id";
    public const string TotalPagesColumn = "total_pages";
    public const string PartitionNumberColumn = "partition_number";
    public const string UsedPagesColumn = "used_pages";
    public const string DataPagesColumn = "data_pages";
    public const int UserObjectFlag = 0;
    public const int LastSystemObjectId = 255;
    public const string HeapIndexId = "0";
    public const string ClusteredIndexId = "1";
    /// <summary>
    /// This is an exclusive upper bound for index_id: the values below 2 are 0, a heap, and 1, the
    /// clustered index, which are the ids in HeapIndexId and ClusteredIndexId.
    /// </summary>
    public const int HeapOrClusteredIndexIdBound = 2;

    public const string RowsColumn = "rows";
    public const string NameColumn = "name";
    public const string ObjectIdFunction = "OBJECT_ID";
    public const string AllRowsArgument = "*";
    public const string RowCountColumn = "ROW_COUNT";

    public const string TableSchemaColumn = "TABLE_SCHEMA";
    public const string TableNameColumn = "TABLE_NAME";
    /// <summary>
    /// This schema is assumed when an object name has no schema part; it is written in upper case
    /// because the name match upper-cases both sides before comparing.
    /// </summary>
    public const string DefaultSchemaName = "DBO";
    /// <summary>
    /// Each of these characters is removed from an object name, so [sales].[orders] and
    /// "sales"."orders" both reduce to sales.orders before the name is split on NamePartSeparator.
    /// </summary>
    public const string IdentifierDelimiters = "[]\"";
    public const string NamePartSeparator = ".";

    public const string PartitionIdColumn = "partition_id";
    public const string ContainerIdColumn = "container_id";
    public const string SchemaIdColumn = "schema_id";

    /// <summary>
    /// Recognized source views are keyed by their two-part name and the lookup ignores case, so
    /// sys.Tables matches, but a bracketed or database-qualified spelling finds no role.
    /// </summary>
    static readonly FrozenDictionary<string, TableMetricsRole> Roles =
        new Dictionary<string, TableMetricsRole>(StringComparer.OrdinalIgnoreCase)
        {
            ["SYS.TABLES"] = TableMetricsRole.Tables,
            ["SYS.INDEXES"] = TableMetricsRole.Indexes,
            ["SYS.PARTITIONS"] = TableMetricsRole.Partitions,
            ["SYS.ALLOCATION_UNITS"] = TableMetricsRole.AllocationUnits,
            ["SYS.SCHEMAS"] = TableMetricsRole.Schemas,
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Source columns with a direct counterpart in the target view are keyed as Role.column; for
    /// example, sys.partitions.rows is read as ROW_COUNT.
    /// </summary>
    static readonly FrozenDictionary<string, string> EquivalentColumns =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            [Key(TableMetricsRole.Tables, NameColumn)] = TableNameColumn,
            [Key(TableMetricsRole.Schemas, NameColumn)] = TableSchemaColumn,
            [Key(TableMetricsRole.Partitions, RowsColumn)] = RowCountColumn,
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// These columns only link the catalog views to one another; index_id and partition_id are also
    /// listed in NoEquivalentColumns, so both lookups return true for them.
    /// </summary>
    static readonly FrozenSet<string> JoinKeyColumns =
        new[]
        {
            Key(TableMetricsRole.Tables, ObjectIdColumn),
            Key(TableMetricsRole.Indexes, ObjectIdColumn),
            Key(TableMetricsRole.Partitions, ObjectIdColumn),
            Key(TableMetricsRole.Indexes, IndexIdColumn),
            Key(TableMetricsRole.Partitions, IndexIdColumn),
            Key(TableMetricsRole.Partitions, PartitionIdColumn),
            Key(TableMetricsRole.AllocationUnits, ContainerIdColumn),
            Key(TableMetricsRole.Tables, SchemaIdColumn),
            Key(TableMetricsRole.Schemas, SchemaIdColumn),
        }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// These are the join conditions expected between each pair of roles, keyed by PairKey and
    /// holding JoinKey strings; the Indexes and Partitions pair needs both object_id and index_id
    /// matched, and every other pair needs one condition.
    /// </summary>
    static readonly FrozenDictionary<string, FrozenSet<string>> IdentityJoinKeys =
        new Dictionary<string, FrozenSet<string>>(StringComparer.OrdinalIgnoreCase)
        {
            [PairKey(TableMetricsRole.Tables, TableMetricsRole.Indexes)] = new[]
            {
                JoinKey(TableMetricsRole.Tables, ObjectIdColumn, TableMetricsRole.Indexes, ObjectIdColumn),
            }.ToFrozenSet(StringComparer.OrdinalIgnoreCase),
            [PairKey(TableMetricsRole.Indexes, TableMetricsRole.Partitions)] = new[]
            {
                JoinKey(TableMetricsRole.Indexes, ObjectIdColumn, TableMetricsRole.Partitions, ObjectIdColumn),
                JoinKey(TableMetricsRole.Indexes, IndexIdColumn, TableMetricsRole.Partitions, IndexIdColumn),
            }.ToFrozenSet(StringComparer.OrdinalIgnoreCase),
            [PairKey(TableMetricsRole.Tables, TableMetricsRole.Partitions)] = new[]
            {
                JoinKey(TableMetricsRole.Tables, ObjectIdColumn, TableMetricsRole.Partitions, ObjectIdColumn),
            }.ToFrozenSet(StringComparer.OrdinalIgnoreCase),
            [PairKey(TableMetricsRole.Partitions, TableMetricsRole.AllocationUnits)] = new[]
            {
                JoinKey(TableMetricsRole.Partitions, PartitionIdColumn, TableMetricsRole.AllocationUnits, ContainerIdColumn),
            }.ToFrozenSet(StringComparer.OrdinalIgnoreCase),
            [PairKey(TableMetricsRole.Tables, TableMetricsRole.Schemas)] = new[]
            {
                JoinKey(TableMetricsRole.Tables, SchemaIdColumn, TableMetricsRole.Schemas, SchemaIdColumn),
            }.ToFrozenSet(StringComparer.OrdinalIgnoreCase),
        }.ToFrozenDictionary(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Source columns with no counterpart in INFORMATION_SCHEMA.TABLES include the page counts of
    /// sys.allocation_units and the index and partition columns of sys.partitions.
    /// </summary>
    static readonly FrozenSet<string> NoEquivalentColumns =
        new[]
        {
            Key(TableMetricsRole.Indexes, IndexIdColumn),
            Key(TableMetricsRole.Partitions, IndexIdColumn),
            Key(TableMetricsRole.Partitions, PartitionNumberColumn),
            Key(TableMetricsRole.Partitions, PartitionIdColumn),
            Key(TableMetricsRole.AllocationUnits, UsedPagesColumn),
            Key(TableMetricsRole.AllocationUnits, TotalPagesColumn),
            Key(TableMetricsRole.AllocationUnits, DataPagesColumn),
        }.ToFrozenSet(StringComparer.OrdinalIgnoreCase);

    public static bool TryGetRole(string qualifiedName, out TableMetricsRole role)
    {
        return Roles.TryGetValue(qualifiedName, out role);
    }

    public static bool TryGetEquivalentColumn(
        TableMetricsRole role,
        string column,
        out string targetColumn)
    {
        // The key is built from the role name and the column as given, so (Partitions, "ROWS")
        // becomes Partitions.ROWS, still matches the case-insensitive entry, and yields ROW_COUNT.
        return EquivalentColumns.TryGetValue(Key(role, column), out targetColumn);
    }

    public static bool IsJoinKeyColumn(TableMetricsRole role, string column)
    {
        return JoinKeyColumns.Contains(Key(role, column));
    }

    public static bool HasNoEquivalent(TableMetricsRole role, string column)
    {
        return NoEquivalentColumns.Contains(Key(role, column));
    }

    public static bool TryGetIdentityJoinKeys(
        TableMetricsRole first,
        TableMetricsRole second,
        out FrozenSet<string> keys)
    {
        // PairKey orders the two roles, so asking for (Partitions, Indexes) finds the same set as
        // (Indexes, Partitions).
        return IdentityJoinKeys.TryGetValue(PairKey(first, second), out keys);
    }

    public static string JoinKey(
        TableMetricsRole firstRole,
        string firstColumn,
        TableMetricsRole secondRole,
        string secondColumn)
    {
        // The side whose role has the lower enum value is written first, so a join written either
        // way round gives one string; when both roles are equal, the columns stay in argument
        // order.
        return firstRole <= secondRole
            ? Key(firstRole, firstColumn) + "=" + Key(secondRole, secondColumn)
            : Key(secondRole, secondColumn) + "=" + Key(firstRole, firstColumn);
    }

    static string PairKey(TableMetricsRole first, TableMetricsRole second)
    {
        // This uses the same ordering as JoinKey, so (A, B) and (B, A) both give the same string,
        // A|B.
        return first <= second ? $"{first}|{second}" : $"{second}|{first}";
    }

    static string Key(TableMetricsRole role, string column)
    {
        return $"{role}.{column}";
    }
}
