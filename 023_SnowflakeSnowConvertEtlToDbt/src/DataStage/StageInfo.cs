/*
 * Groups a stage's definition record with its input and output pin records.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

public record StageInfo(
    Snowflake.SnowConvert.Dsx.AST.DsxRecord Definition,
    IReadOnlyCollection<Snowflake.SnowConvert.Dsx.AST.DsxRecord> InputPins,
    IReadOnlyCollection<Snowflake.SnowConvert.Dsx.AST.DsxRecord> OutputPins);
