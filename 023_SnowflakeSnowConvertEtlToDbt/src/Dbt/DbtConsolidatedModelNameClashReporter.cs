/*
 * Logs a warning for every dbt model name that appears more than once across the listed data
 * flows, and changes nothing. Data flow names with no entry in the dictionary are skipped. The
 * warning text differs depending on whether any of the duplicates is a mart.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dbt;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Warns when the consolidated dbt project still has more than one model with the same
/// dbt model name after allocation (for example colliding mart_* basenames).
/// </summary>
public static class DbtConsolidatedModelNameClashReporter
{
    public static void Report(
        IReadOnlyList<string> dataFlowNames,
        IReadOnlyDictionary<string, IReadOnlyList<DbtModel>> modelsByDataFlow,
        ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(dataFlowNames);
        ArgumentNullException.ThrowIfNull(modelsByDataFlow);
        ArgumentNullException.ThrowIfNull(logger);

        // The group key is the exact model name compared ordinally, so 'Orders' and 'orders' land
        // in separate groups and are not reported as a clash.
        foreach (var group in dataFlowNames
                     .Where(modelsByDataFlow.ContainsKey)
                     .SelectMany(dataFlowName => modelsByDataFlow[dataFlowName])
                     .GroupBy(model => model.Name, StringComparer.Ordinal))
        {
            // A single-model group is already unique and needs no warning.
            if (group.Count() <= 1)
            {
                continue;
            }

            var includesMart = group.Any(model => model is DbtMartModel);
            if (includesMart)
            {
                logger.LogWarning(
                    "Consolidated dbt project has more than one model named '{ModelName}' including a mart; dbt requires unique model names",
                    group.Key);
            }
            else
            {
                logger.LogWarning(
                    "Consolidated dbt project has more than one non-mart model named '{ModelName}' after name allocation",
                    group.Key);
            }
        }
    }
}
