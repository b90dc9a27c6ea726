using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Resolves schema+name effective-target collisions between mart models in the same
/// consolidated dbt project folder. Marts that would merge into one
/// <c>db.schema.name</c> object are routed to separate model identifiers so dbt can
/// materialize them — a scratch upstream for valid Full Join Dedup graph-split PKs
/// when useStrategyAwareDedup is true, otherwise a legacy temporary workaround for
/// non-PK collisions and canary runs. Temporary models are not recorded in the
/// model registry, so downstream refs remain stable.
/// </summary>
public static class DbtConsolidatedTargetCollisionResolver
{
    /// <summary>
    /// In-place replacement preserves each data flow project folder contents and list order.
    /// </summary>
    public static void Resolve(
        IReadOnlyList<string> dataFlowNames,
        IReadOnlyDictionary<string, List<IDbtModel>> modelsToWriteByDataFlow,
        ILogger logger,
        bool strategyAwareReplay = false)
        => Resolve(dataFlowNames, modelsToWriteByDataFlow, logger, _ => strategyAwareReplay);

    /// <summary>
    /// Scans data flows in list order, so the earliest flow to claim a target keeps its mart and
    /// later ones are renamed in place.
    /// </summary>
    public static void Resolve(
        IReadOnlyList<string> dataFlowNames,
        IReadOnlyDictionary<string, List<IDbtModel>> modelsToWriteByDataFlow,
        ILogger logger,
        Func<string, bool> strategyAwareReplayFor)
    {
        ArgumentNullException.ThrowIfNull(dataFlowNames);
        ArgumentNullException.ThrowIfNull(modelsToWriteByDataFlow);
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(strategyAwareReplayFor);

        var firstSeen = new Dictionary<string, (string DataFlow, string ModelName)>(StringComparer.Ordinal);
        // Shared across all flows so temp names stay unique project-wide.
        var usedTempNames = new HashSet<string>(StringComparer.Ordinal);

        foreach (var dataFlow in dataFlowNames)
        {
            if (!modelsToWriteByDataFlow.TryGetValue(dataFlow, out var models))
            {
                continue;
            }

            for (var i = 0; i < models.Count; i++)
            {
                if (models[i] is not DbtMartModel mart)
                {
                    continue;
                }

                var effectiveTarget = mart.EffectiveTargetName;
                if (!firstSeen.TryGetValue(effectiveTarget, out var first))
                {
                    firstSeen[effectiveTarget] = (dataFlow, mart.Name);
                    continue;
                }

                // Same data flow folder: no consolidated-project collision.
                if (string.Equals(first.DataFlow, dataFlow, StringComparison.Ordinal))
                {
                    continue;
                }

                if (strategyAwareReplayFor(dataFlow))
                {
                    // Strategy-owned modes must not fall back to a non-PK rewrite.
                    if (mart.UpdateStrategyReplay is not { } replayContract)
                    {
                        continue;
                    }

                    var scratchName = AllocateTempName(effectiveTarget, usedTempNames);
                    models[i] = mart.AsUpdateStrategyScratch(
                        scratchName,
                        first.ModelName,
                        replayContract);
                    continue;
                }

                var tempName = AllocateTempName(effectiveTarget, usedTempNames);
                models[i] = mart.AsCrossDataFlowDuplicateWorkaround(tempName, first.ModelName);
            }
        }
    }

    /// <summary>
    /// Allocates "temp_{target}", then "_2", "_3" and so on; e.g. a third clash on "orders" yields
    /// "temp_orders_3". Suffix 1 is never used.
    /// </summary>
    private static string AllocateTempName(string effectiveTargetName, HashSet<string> usedTempNames)
    {
        var candidate = $"temp_{effectiveTargetName}";
        var suffix = 1;
        while (!usedTempNames.Add(candidate))
        {
            suffix++;
            candidate = $"temp_{effectiveTargetName}_{suffix}";
        }

        return candidate;
    }
}
