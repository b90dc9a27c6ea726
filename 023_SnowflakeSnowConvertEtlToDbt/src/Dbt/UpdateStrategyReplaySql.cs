namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Renders semantic update-strategy replay plans into executable dbt post-hooks. The
/// current dialect is SQL Server; inline and scratch plans share the same statement bodies.
/// </summary>
public static class UpdateStrategyReplaySql
{
    public const string DropScratchTable = "DROP TABLE IF EXISTS {{ this }}";

    /// <summary>
    /// Returns hooks in execution order. The scratch drop is always last so the replay statements
    /// can still read {{ this }}.
    /// </summary>
    public static IReadOnlyList<string> BuildPostHooks(UpdateStrategyReplayPlan plan, string ownerModelName)
    {
        // The owner model is the replay destination, referenced through ref();
        // {{ this }} is the scratch relation the changes are read from.
        var ownerExpression = "{{ ref('" + ownerModelName + "') }}";
        var hooks = new List<string>();
        // An unlisted kind adds no replay statement, leaving only the drop.
        switch (plan.Kind)
        {
            case UpdateStrategyReplayKind.Insert:
                hooks.Add(BuildInsert(ownerExpression, plan.InsertColumns));
                break;
            case UpdateStrategyReplayKind.Update:
                hooks.Add(BuildMerge(ownerExpression, plan, includeInsert: false));
                break;
            case UpdateStrategyReplayKind.InsertAndUpdate:
                hooks.Add(BuildMerge(ownerExpression, plan, includeInsert: true));
                break;
            case UpdateStrategyReplayKind.Delete:
                hooks.Add(BuildDelete(ownerExpression, plan.KeyColumns, filterControlColumn: false));
                break;
            case UpdateStrategyReplayKind.ControlColumn:
                hooks.Add(BuildDelete(ownerExpression, plan.KeyColumns, filterControlColumn: true));
                hooks.Add(BuildControlColumnMerge(ownerExpression, plan));
                break;
        }
        // Every hook package ends by dropping the scratch relation.
        hooks.Add(DropScratchTable);
        return hooks;
    }

    /// <summary>
    /// INSERT carries only the Input Port columns; a model without ETL ports falls back to star.
    /// </summary>
    private static string BuildInsert(string ownerExpression, IReadOnlyList<string> columns)
    {
        if (columns.Count == 0)
        {
            // With no columns the scratch and owner must share column order for SELECT * to line
            // up.
            return $"INSERT INTO {ownerExpression} SELECT * FROM {{{{ this }}}}";
        }

        var columnList = string.Join(", ", columns);
        return $"INSERT INTO {ownerExpression} ({columnList}) SELECT {columnList} FROM {{{{ this }}}}";
    }

    /// <summary>Delete normal rows by source keys; control-column deletes use only delete rows.</summary>
    private static string BuildDelete(
        string ownerExpression,
        IReadOnlyList<string> keyColumns,
        bool filterControlColumn)
    {
        // Row-value IN over a key list; an empty key list yields "() IN", so keys are expected to
        // be present.
        var keyList = string.Join(", ", keyColumns);
        return filterControlColumn
            ? $"DELETE FROM {ownerExpression} WHERE ({keyList}) IN " +
              $"(SELECT {keyList} FROM {{{{ this }}}} WHERE {UpdateStrategyReplayPlan.ControlColumnName} = 2)"
            : $"DELETE FROM {ownerExpression} WHERE ({keyList}) IN (SELECT {keyList} FROM {{{{ this }}}})";
    }

    /// <summary>Populated lists keep Informatica change semantics; empty lists omit the clause.</summary>
    private static string BuildMerge(
        string ownerExpression,
        UpdateStrategyReplayPlan plan,
        bool includeInsert)
    {
        // With neither clause populated the MERGE has only the ON condition.
        var sql = $"MERGE INTO {ownerExpression} AS dest USING {{{{ this }}}} AS src ON {BuildOn(plan.KeyColumns)}";
        if (plan.UpdateColumns.Count > 0)
        {
            sql += $" WHEN MATCHED THEN UPDATE SET {BuildSet(plan.UpdateColumns)}";
        }
        if (includeInsert && plan.InsertColumns.Count > 0)
        {
            sql += $" WHEN NOT MATCHED THEN INSERT ({string.Join(", ", plan.InsertColumns)}) " +
                   $"VALUES ({BuildSourceColumns(plan.InsertColumns)})";
        }
        return sql;
    }

    /// <summary>
    /// Compact the full Control-Column change set, then apply T-SQL's unique MERGE
    /// delete/update tier followed by the insert tier.
    /// </summary>
    private static string BuildControlColumnMerge(string ownerExpression, UpdateStrategyReplayPlan plan)
    {
        const string control = UpdateStrategyReplayPlan.ControlColumnName;
        // The control column is projected so the WHEN conditions can read it; delete rows (2) are
        // excluded here because they were handled by the preceding DELETE hook.
        var changedColumns = new List<string>(plan.InsertColumns) { control };
        var changedColumnList = string.Join(", ", changedColumns);
        var source = $"(SELECT {changedColumnList} FROM {{{{ this }}}} WHERE {control} IN (0, 1))";
        var sql = $"MERGE INTO {ownerExpression} AS dest USING {source} AS src ON {BuildOn(plan.KeyColumns)}";
        if (plan.UpdateColumns.Count > 0)
        {
            // Rows flagged 1 that find no match are dropped, and rows flagged 0 that match are
            // left alone.
            sql += $" WHEN MATCHED AND src.{control} = 1 THEN UPDATE SET {BuildSet(plan.UpdateColumns)}";
        }
        if (plan.InsertColumns.Count > 0)
        {
            sql += $" WHEN NOT MATCHED AND src.{control} = 0 THEN INSERT " +
                   $"({string.Join(", ", plan.InsertColumns)}) VALUES ({BuildSourceColumns(plan.InsertColumns)})";
        }
        return sql;
    }

    private static string BuildOn(IReadOnlyList<string> keyColumns) =>
        JoinColumns(keyColumns, key => $"dest.{key} = src.{key}", " AND ");

    private static string BuildSet(IReadOnlyList<string> updateColumns) =>
        JoinColumns(updateColumns, column => $"dest.{column} = src.{column}", ", ");

    private static string BuildSourceColumns(IReadOnlyList<string> columns) =>
        JoinColumns(columns, column => $"src.{column}", ", ");

    private static string JoinColumns(
        IReadOnlyList<string> columns,
        Func<string, string> format,
        string separator)
    {
        var formatted = new List<string>();
        foreach (var column in columns)
        {
            formatted.Add(format(column));
        }
        return string.Join(separator, formatted);
    }
}
