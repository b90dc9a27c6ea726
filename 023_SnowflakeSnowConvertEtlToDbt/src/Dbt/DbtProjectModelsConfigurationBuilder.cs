/*
 * Builds the models configuration with fixed folder materializations: staging as view,
 * intermediate as ephemeral, and marts as incremental with the caller's on_schema_change. Folder
 * hooks then add pre-hook and post-hook SQL.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

public static class DbtProjectModelsConfigurationBuilder
{
    public static DbtProjectModelsConfiguration Build(
        IEnumerable<DbtFolderHook> folderHooks,
        string martsOnSchemaChange,
        ILogger logger)
    {
        var stagingOptions = new DbtProjectModelsConfigurationOptions("view");
        var intermediateOptions = new DbtProjectModelsConfigurationOptions("ephemeral");
        var martsOptions = new DbtProjectModelsConfigurationOptions("incremental")
        {
            OnSchemaChange = martsOnSchemaChange
        };

        // Case-insensitive keys let hooks naming 'Staging' or 'MARTS' reach the right options.
        // Apply mutates these same option objects, which are then returned.
        var optionsByFolder = new Dictionary<string, DbtProjectModelsConfigurationOptions>(StringComparer.OrdinalIgnoreCase)
        {
            ["staging"] = stagingOptions,
            ["intermediate"] = intermediateOptions,
            ["marts"] = martsOptions,
        };

        DbtFolderHookApplier.Apply(folderHooks, optionsByFolder, logger);

        return new DbtProjectModelsConfiguration(stagingOptions, intermediateOptions, martsOptions);
    }
}
