using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Inventory;

/// <summary>
/// First function that replaces the legacy Inventory Collector.
/// This will be the first place where we make the separation between which does what.
///  - A dedicated component for getting all the InfPC asts' inventories
/// </summary>
public interface IInfPcInventoryCollectorExecutor
{
    /// <summary>
    /// This collects inventory for every PowerCenter AST into the per-file assessment builder.
    /// </summary>
    void Execute(InfPcSource source, IEtlAssessmentBuilderForFile builder);
}
