namespace Snowflake.SnowConvert.SparkCommon.Contracts.Constants;

/// <summary>
/// Keys are inventory file names. Each array lists column indexes in the order they are emitted,
/// such as 1, 3, 2, 6 for the artifact dependency file.
/// </summary>
public static class Assessment
{
    /// <summary>
    /// Stores the inventory files and the custom order indexes their properties are stored in
    /// </summary>
    public static readonly Dictionary<string, int[]> InventoryIndexOrder = new()
    {
        {"ArtifactDependencyInventory.csv", [1,3,2,6]},
        {"CheckpointsInventory.csv", [11,1,2,3,4,6,5]},
        {"DataFramesInventory.csv", [2,0,3,4,5,7,9]},
        {"ExecutionFlowInventory.csv", [4,5,6,7,0,2]}
    };
}
