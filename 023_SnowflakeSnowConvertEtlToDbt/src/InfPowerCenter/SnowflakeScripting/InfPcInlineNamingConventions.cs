namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting;

/// <summary>
/// Shared naming constants for the per-statement INF chain emission:
/// lookup/aggregator/mapplet/hook temp tables and the <c>sp_lift_*</c>
/// bind-name prefix.
/// </summary>
public static class InfPcInlineNamingConventions
{
    /// <summary>
    /// Mangling prefix for temp-table aliases (per-statement variant).
    /// </summary>
    public const string TempTablePrefix = "tmp_";

    /// <summary>
    /// CTE alias prefix.
    /// </summary>
    public const string CtePrefix = "cte_";

    /// <summary>
    /// Prefix on the per-node "effective-expression" LET bindings. Each
    /// candidate gets its own LET keyed by the node name and a slot suffix.
    /// </summary>
    public const string DynamicHookLetPrefix = "effective_";

    /// <summary>
    /// Prefix on the relation names that bind a lifted stored-procedure
    /// call's resolved parameter / return values.
    /// </summary>
    public const string SpLiftBindPrefix = "sp_lift_";

    /// <summary>
    /// Suffix appended to the <c>sp_lift</c> relation name to keep the
    /// materialized rows table distinct from the relation of the same name.
    /// </summary>
    public const string SpRowsTableSuffix = "_sp_rows";

    /// <summary>
    /// Name of the MPLT_in bind parameter: <c>:in_table</c>.
    /// </summary>
    public const string MappletInTableParameterName = "in_table";

    /// <summary>
    /// Reserved column name on every persistent <c>tmp_&lt;lkp_name&gt;_input</c>
    /// table. Holds the 1-based source-row identifier.
    /// </summary>
    public const string RowIdColumnName = "__row_id";

    /// <summary>
    /// Reserved column name on the persistent <c>tmp_&lt;lkp_name&gt;_out</c>
    /// table: the 1-based position of the source row that satisfied a given lookup.
    /// </summary>
    public const string FileRowNumberColumnName = "__file_row_number";

    /// <summary>
    /// Table-name prefix for a MPLT_in leg.
    /// </summary>
    public const string MappletInputTablePrefix = "tmp_mplt_in_";

    /// <summary>
    /// Table-name prefix for a MPLT output.
    /// </summary>
    public const string MappletOutputTablePrefix = "tmp_mplt_out_";

    /// <summary>
    /// Build the CTE name for a node given its logical transformation name.
    /// Lowercases the name.
    /// </summary>
    public static string CteName(string transformationName)
    {
        ArgumentNullException.ThrowIfNull(transformationName);
        return CtePrefix + transformationName.ToLowerInvariant();
    }

    /// <summary>
    /// Build the temp-table alias for a CTE-backed transformation.
    /// </summary>
    public static string TempTableForCteNode(string transformationName)
    {
        ArgumentNullException.ThrowIfNull(transformationName);
        // The CTE prefix comes before the temp prefix, so "Agg1" gives "tmp_cte_agg1", which keeps
        // it apart from the source-qualifier table "tmp_agg1".
        return TempTablePrefix + CteName(transformationName);
    }

    /// <summary>
    /// Temp-table alias for an EXTRACT leg keyed by its Source Qualifier
    /// name.
    /// </summary>
    public static string TempTableForSourceQualifier(string sqName)
    {
        ArgumentNullException.ThrowIfNull(sqName);
        // Unlike CTE-backed nodes there is no "cte_" segment, so a source qualifier and a CTE node
        // with the same name still get different tables.
        return TempTablePrefix + sqName.ToLowerInvariant();
    }

    /// <summary>
    /// Name of the temp table that wraps the given CTE.
    /// </summary>
    public static string TempTableWrappingCteName(string cteName)
        => Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Composition.CtePromotion.TempTableWrappingCteName(cteName);

    /// <summary>
    /// Per-node, per-slot LET-binding name for the effective-expression
    /// pre-resolution. Slot suffixes are caller-supplied.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="nodeName"/> is null.</exception>
    /// <exception cref="ArgumentException"><paramref name="slotSuffix"/> is null or empty.</exception>
    public static string DynamicHookLetName(string nodeName, string slotSuffix)
    {
        ArgumentNullException.ThrowIfNull(nodeName);
        ArgumentException.ThrowIfNullOrEmpty(slotSuffix);
        // The slot suffix is appended as given, with no separator and no lowercasing, so the
        // caller controls both; node "Exp" and suffix "_cond" give "effective_exp_cond".
        return DynamicHookLetPrefix + nodeName.ToLowerInvariant() + slotSuffix;
    }

    /// <summary>
    /// Name of the MPLT input table for a mapplet instance.
    /// </summary>
    public static string MappletInputTableName(string instanceName)
    {
        ArgumentNullException.ThrowIfNull(instanceName);
        // Lowercasing makes instance names that differ only in case map to the same table.
        return MappletInputTablePrefix + instanceName.ToLowerInvariant();
    }

    /// <summary>
    /// Name of the MPLT output table for a mapplet instance.
    /// </summary>
    public static string MappletOutputTableName(string instanceName)
    {
        ArgumentNullException.ThrowIfNull(instanceName);
        return MappletOutputTablePrefix + instanceName.ToLowerInvariant();
    }

    /// <summary>
    /// Name of the persistent INPUT table for a Reusable lookup, keyed by the
    /// lowercased definition name.
    /// </summary>
    public static string ReusableLookupInputTableName(string defName)
    {
        ArgumentNullException.ThrowIfNull(defName);
        // Keyed by the definition name rather than the instance name, so every instance of one
        // reusable lookup shares a single input table.
        return TempTablePrefix + defName.ToLowerInvariant() + "_input";
    }

    /// <summary>
    /// Name of the persistent OUTPUT table for a Reusable lookup; companion to
    /// <see cref="ReusableLookupInputTableName"/>.
    /// </summary>
    public static string ReusableLookupOutputTableName(string defName)
    {
        ArgumentNullException.ThrowIfNull(defName);
        return TempTablePrefix + defName.ToLowerInvariant() + "_out";
    }

    // Reusable AGGREGATOR instances share the same def-name keying as lookups.
    public static string ReusableAggregatorInputTableName(string defName) => ReusableLookupInputTableName(defName);
    /// <summary>
    /// Because these delegate to the lookup names, a reusable aggregator and a reusable lookup with
    /// the same definition name resolve to the same tables.
    /// </summary>
    public static string ReusableAggregatorOutputTableName(string defName) => ReusableLookupOutputTableName(defName);
}
