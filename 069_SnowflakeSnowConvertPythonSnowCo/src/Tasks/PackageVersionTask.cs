/*
 * Fills the package-version inventory: PackageVersionProcessor scans inputPath for the project,
 * and each item it returns is added to the storage one at a time.
 */
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.PythonSnow.Assessment.PackageVersion;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

internal class PackageVersionTask : CustomTaskBase
{
    [TaskParam(Required = true)]
    private string inputPath;

    [TaskParam(Required = true)]
    private PackageVersionsInventoryStorage packageVersionsInventoryStorage;

    internal PackageVersionTask() : base("Collecting package version info")
    {
    }

    /// <summary>
    /// Always returns true; an exception from the processor propagates instead of becoming false.
    /// </summary>
    public override bool ExecuteTask()
    {
        return GeneratePackageVersionInventory();
    }

    private bool GeneratePackageVersionInventory()
    {
        var processor = new PackageVersionProcessor(Logger);
        var inventoryItems = processor.GetItems(inputPath, projectId);
        foreach (var item in inventoryItems)
        {
            packageVersionsInventoryStorage.AddItem(item);
        }

        return true;
    }
}
