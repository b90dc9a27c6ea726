/*
 * Immutable pair of a Set name and a ValueFile name, with value equality.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

public record DsxValueFileSelection(string Set, string ValueFile);
