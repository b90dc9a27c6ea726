/*
 * Appends each folder hook's SQL to the pre-hook or post-hook list of the matching folder options,
 * creating the list on first use.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

public static class DbtFolderHookApplier
{
    public static void Apply(
        IEnumerable<DbtFolderHook> folderHooks,
        Dictionary<string, DbtProjectModelsConfigurationOptions> optionsByFolder,
        ILogger logger)
    {
        // Sorting by folder, then hook type, then execution order fixes the SQL order within each
        // list whatever the input order.
        foreach (var hook in folderHooks.OrderBy(h => h.FolderName).ThenBy(h => h.HookType).ThenBy(h => h.ExecutionOrder))
        {
            // Hooks naming a folder missing from the map are logged and dropped.
            if (!optionsByFolder.TryGetValue(hook.FolderName, out var options))
            {
                logger.LogWarning("Folder hook targets unknown folder '{FolderName}'; skipping", hook.FolderName);
                continue;
            }

            // A hook type matching neither case is ignored without a log.
            switch (hook.HookType)
            {
                case DbtHookType.PreHook:
                    (options.PreHook ??= []).Add(hook.HookSql);
                    break;
                case DbtHookType.PostHook:
                    (options.PostHook ??= []).Add(hook.HookSql);
                    break;
            }
        }
    }
}
