namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

/// <summary>
/// One statically-resolved field value: the resolved form of a field-style job parameter binding
/// (<see cref="DsxSetFieldKey"/> with a literal expression). Value is a literal string with
/// no outer quotes.
/// </summary>
public record DsxFieldAssignment(string Key, string Value);
