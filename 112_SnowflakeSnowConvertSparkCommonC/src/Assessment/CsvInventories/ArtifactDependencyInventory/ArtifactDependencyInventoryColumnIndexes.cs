/*
 * Members take values 0 to 13 in declaration order, so ExecutionId is 0 and TotalIndirectParents
 * is 13; reordering shifts every later value.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment.CsvInventories.ArtifactDependencyInventory;

public enum ArtifactDependencyInventoryColumnIndexes
{
    ExecutionId,
    FileId,
    Dependency,
    Type,
    Success,
    StatusDetail,
    Arguments,
    Location,
    IndirectDependencies,
    TotalIndirectDependencies,
    DirectParents,
    TotalDirectParents,
    IndirectParents,
    TotalIndirectParents,
}
