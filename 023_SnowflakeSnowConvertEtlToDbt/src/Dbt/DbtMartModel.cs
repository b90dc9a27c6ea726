using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Marts keep their original name unprefixed and pin an alias when renamed, so a renamed mart still
/// targets the table already built.
/// </summary>
public class DbtMartModel(
    string originalName,
    string[]? tags = null,
    string? alias = null,
    DbtModelMaterialization? materialization = null,
    string contents = "",
    DbtIncrementalConfig? incrementalConfig = null,
    string? preHook = null,
    string? postHook = null,
    InstanceLocationOverride? locationOverride = null,
    string[]? targetColumnNames = null,
    IReadOnlyList<string>? postHooks = null,
    UpdateStrategyReplayPlan? updateStrategyReplay = null)
    : DbtModel(originalName, tags, materialization, contents, preHook, postHook, alias, incrementalConfig,
        locationOverride, postHooks)
{
    private readonly string[]? targetColumnNames = targetColumnNames;

    /// <summary>
    /// Strategy-specific replay details for an Update Strategy-backed target mart. Set on the owner mart for
    /// strategy targets so the plain-mart post-hook loop leaves its strategy scratch post-hooks alone — the
    /// strategy execution owns them instead.
    /// </summary>
    public UpdateStrategyReplayPlan? UpdateStrategyReplay { get; } = updateStrategyReplay;

    /// <inheritdoc />
    protected override bool PinsAliasWhenRenamed => true;

    public override string[] GetModelPathParts()
    {
        return ["marts"];
    }

    protected override string GetModelName()
    {
        return OriginalName;
    }

    /// <summary>
    /// Returns a copy of this mart shaped as a cross-data-flow duplicate workaround for a staged target
    /// that another flow already materializes. The returned mart:
    /// <list type="bullet">
    /// <item>takes the supplied temp name</item>
    /// <item>uses <c>materialized='table'</c> (so the contributed rows live in their own concrete table
    /// and are not overwritten by the owner's full-refresh)</item>
    /// <item>keeps this mart's incremental config and pre-hook</item>
    /// <item>owns its own post-hook chain: this mart's post-hooks first, followed by an <c>INSERT INTO
    /// owner SELECT * FROM this</c> replay and a <c>DROP TABLE IF EXISTS this</c>, so the scratch row set
    /// never persists in the target schema.</item>
    /// </list>
    /// <para>
    /// Post-hook ordering matters: the model's own post-hooks run against the rows the model placed there
    /// before the replay adds the contributed rows to the owner.
    /// </para>
    /// </summary>
    /// <param name="tempName">Model name of the temp table the staging lands in.</param>
    /// <param name="firstOwnerModelName">dbt model name (no prefix) of the connector-writing model whose
    /// name the duplicate's INSERT uses in its <c>ref(...)</c>.</param>
    /// <returns>A new <see cref="DbtMartModel"/> configured as the duplicate/workaround.</returns>
    public DbtMartModel AsCrossDataFlowDuplicateWorkaround(string tempName, string firstOwnerModelName)
    {
        // Insert column list, drawn from the original target's TargetColumnNames, so the
        // generated `INSERT INTO <owner> SELECT ... FROM <temp>` post-hook names its columns.
        // When the target's column list is unavailable we fall back to `SELECT *`.
        var insertColumnList = targetColumnNames is { Length: > 0 }
            ? string.Join(", ", targetColumnNames)
            : null;
        // With target columns a and b the hook reads "INSERT INTO {{ ref('owner') }} (a, b) SELECT
        // a, b FROM {{ this }}"; with none it reads "INSERT INTO {{ ref('owner') }} SELECT * FROM
        // {{ this }}".
        var insertClause = insertColumnList is null
            ? string.Empty
            : $" ({insertColumnList})";
        var selectClause = insertColumnList ?? "*";

        // Replay INSERT first, then DROP. Wrapping in dbt's `ref(...)` lets dbt's
        // dependency analysis recognize the cross-model reference. The trailing
        // `DROP TABLE IF EXISTS {{ this }}` collapses the temp.
        var replayPostHook =
            $"INSERT INTO {{{{ ref('{firstOwnerModelName}') }}}}{insertClause} " +
            $"SELECT {selectClause} FROM {{{{ this }}}}";

        // This mart's own post-hooks run first, then the replay and the drop.
        IReadOnlyList<string> postHooks =
        [
            .. PostHooks,
            replayPostHook,
            "DROP TABLE IF EXISTS {{ this }}",
        ];

        // Alias and location override are dropped so the duplicate lands under its temp name, not
        // on the owner's table, and the single post-hook is null because the whole chain is
        // already in postHooks.
        return new DbtMartModel(
            tempName,
            tags: Tags,
            alias: null,
            materialization: DbtModelMaterialization.Table,
            contents: Content,
            incrementalConfig: IncrementalConfig,
            preHook: PreHook,
            postHook: null,
            locationOverride: null,
            targetColumnNames: targetColumnNames,
            postHooks: postHooks);
    }

    /// <summary>
    /// Returns a copy of this mart shaped as an Update Strategy-flow scratch table. The returned mart:
    /// <list type="bullet">
    /// <item>takes the supplied scratch name</item>
    /// <item>uses <c>materialized='table'</c> (its own concrete table, so the source flow's write is never faked)</item>
    /// <item>carries the plan's scratch SQL, or this mart's content when the plan has none</item>
    /// <item>owns only the replay post-hooks supplied by <c>UpdateStrategyReplaySql.BuildPostHooks</c>.</item>
    /// </list>
    /// </summary>
    /// <param name="tempName">Model name of the scratch table the source flow writes.</param>
    /// <param name="ownerModelName">dbt model name (no prefix) of the connector-owner model its replay INSERTs into.</param>
    /// <param name="plan">The strategy-specific replay plan supplying the scratch SQL and the replay post-hooks.</param>
    /// <returns>A new <see cref="DbtMartModel"/> configured as the Update Strategy scratch table.</returns>
    public DbtMartModel AsUpdateStrategyScratch(string tempName, string ownerModelName, UpdateStrategyReplayPlan plan)
    {
        // The scratch model falls back to this mart's content when the plan gives no SQL of its
        // own.
        var scratchSql = plan.ScratchSql ?? Content;
        var postHooks = UpdateStrategyReplaySql.BuildPostHooks(plan, ownerModelName);

        // Unlike the cross-flow duplicate, the scratch keeps no incremental config, pre-hook or
        // own post-hooks; only the plan's replay hooks run, so nothing from the owner mart
        // executes on the scratch table.
        return new DbtMartModel(
            tempName,
            tags: Tags,
            alias: null,
            materialization: DbtModelMaterialization.Table,
            contents: scratchSql,
            incrementalConfig: null,
            preHook: null,
            postHook: null,
            locationOverride: null,
            targetColumnNames: targetColumnNames,
            postHooks: postHooks);
    }
}
